using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test launches the example's scene with its own save folder and reads what the game logged.
/// </summary>
public class Play
{
    protected StringWriter log = new StringWriter();
    protected GameScene scene;
    protected GamePlay game;

    public Play()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Console.SetOut(log);
        launch();
    }

    protected void launch(string controls = null)
    {
        scene = new GameScene(controls);
        game = scene.gamePlay;
        scene.frame();
        scene.frame();
    }

    // The first living enemy that is not other, waiting for the generator if needed; power mode,
    // picked at random, is taken off it.
    protected Enemy enemy(Enemy other = null)
    {
        for(int i = 0; i < 300; i++, scene.frame())
            foreach(Enemy e in UnityEngine.Object.FindObjectsOfType<Enemy>())
                if(!e.dead && e != other)
                {
                    e.isPowerMode = false;
                    return e;
                }
        throw new Exception("No enemy came");
    }

    protected Hero hero(ColorType type)
    {
        foreach(Hero h in new Hero[] { game.r, game.g, game.b })
            if(h.type == type)
                return h;
        return null;
    }

    protected Hero otherHero(ColorType type)
    {
        return hero((ColorType)(((int)type + 1) % 3));
    }

    // Drags the enemy onto the hero with the pointer.
    protected void drag(Enemy e, Hero h)
    {
        scene.press(e.transform.position.x, e.transform.position.y);
        scene.move(h.transform.position.x, h.transform.position.y);
        scene.release();
    }

    protected void gameOver(int score)
    {
        scene.click("episode0");
        game.score = score;
        drag(enemy(), otherHero(enemy().type));
    }

    protected int count(string text)
    {
        return log.ToString().Split(text).Length - 1;
    }
}
