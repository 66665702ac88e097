/*
 * Drives the game with the clicks, pointer moves and frames that Play offers, then checks the
 * game's state and the log lines written by the services. Each test starts from a fresh launch
 * with an empty save folder, so only episode 0 is open and no score is stored unless the test
 * makes one. count returns how often a text occurs in the captured console output, so an expected
 * count of 1 also proves the line was not repeated.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, driven as the example drives it.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void launchCreatesProgressSignsInAndShowsEpisodes()
    {
        // The first launch must already have written a save that Load returns as GameData.
        GamePlay.GameData saved = (GamePlay.GameData)SaveLoad.Load();
        Assert.False(saved.episodeData[0].locked);
        Assert.True(saved.episodeData[1].locked && saved.episodeData[2].locked);
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal(1, count("Social: signed in"));
        Assert.Equal(1, count("Analytics: screen start_scene"));
        Assert.True(game.episodeUI.activeInHierarchy);
    }

    [Fact]
    public void episodeScreenStartsOnlyOpenEpisodes()
    {
        Assert.True(scene.episodeUI.locks[1].activeSelf);
        Assert.False(scene.episodeUI.locks[0].activeSelf);
        Assert.Equal("Highest: 0", scene.episodeUI.textHighest[0].text);
        // Clicking the locked episode leaves the start canvas up; only the open episode starts a
        // round.
        scene.click("episode1");
        Assert.True(game.canvasStart.gameObject.activeSelf);
        scene.click("episode0");
        Assert.False(game.canvasStart.gameObject.activeSelf);
        Assert.Equal(1, count("Starting episode: 0"));
    }

    [Fact]
    public void roundGeneratesFallingEnemies()
    {
        scene.click("episode0");
        Enemy e = enemy();
        float y = e.transform.position.y;
        // The colour is the enemy's type used as an index into red, green and blue, and a new
        // enemy starts at the generator's minimum speed.
        Assert.Equal(new Color[] { Color.red, Color.green, Color.blue }[(int)e.type], e.GetComponent<UnityEngine.UI.Image>().color);
        Assert.Equal(scene.generator.minSpeed, e.speed);
        // Three seconds of play must move it down and let the generator add at least one more
        // enemy.
        scene.wait(3);
        Assert.True(e.transform.position.y < y);
        Assert.True(UnityEngine.Object.FindObjectsOfType<Enemy>().Length >= 2);
    }

    [Fact]
    public void dragMovesAndDimsTheEnemy()
    {
        // Set to false so that the swipe_start and swipe_end clips counted below are expected in
        // the log.
        scene.audioController.disableSounds = false;
        scene.click("episode0");
        Enemy e = enemy();
        // While held, the enemy is dimmed to alpha 0.3 and follows the pointer's x (300); it
        // returns to full alpha on release.
        scene.press(e.transform.position.x, e.transform.position.y);
        Assert.Equal(0.3f, e.GetComponent<UnityEngine.UI.Image>().color.a);
        scene.move(300, 1000);
        Assert.Equal(300, e.transform.position.x);
        scene.release();
        Assert.Equal(1, e.GetComponent<UnityEngine.UI.Image>().color.a);
        Assert.Equal(1, count("Audio: swipe_start"));
        Assert.Equal(1, count("Audio: swipe_end"));
    }

    [Fact]
    public void matchScoresAndDestroysTheEnemy()
    {
        scene.click("episode0");
        Enemy e = enemy();
        // A match destroys the enemy, so it compares equal to null. It also adds 10 points, sets
        // the level and level speed to 1, and adds one to the counter for the enemy's colour.
        drag(e, hero(e.type));
        Assert.True(e == null);
        Assert.Equal(10, game.score);
        Assert.Equal(1, game.level);
        Assert.Equal(1, scene.generator.levelSpeed);
        Assert.Equal("1", new Counter[] { game.rc, game.gc, game.bc }[(int)e.type].textCount.text);
        Assert.Equal(1, count("Audio: success at volume 0.35"));
    }

    [Fact]
    public void multiplierFollowsTheCurveInEpisodeOne()
    {
        // Episode 1 is locked after launch, so the test opens it first. A frame after each level
        // change redraws the display: level 250 shows x60 and level 500 shows x100.
        game.gameData.episodeData[1].locked = false;
        scene.click("episode1");
        game.level = 250;
        scene.frame();
        Assert.Equal("x60", game.textX.text);
        Assert.Equal("Lev:250", game.textLevel.text);
        game.level = 500;
        scene.frame();
        Assert.Equal("x100", game.textX.text);
    }

    [Fact]
    public void powerEnemyClearsTheOthers()
    {
        scene.click("episode0");
        Enemy power = enemy();
        Enemy other = enemy(power);
        // Both enemies share a type, so the power match clears the other one as well. After one
        // second it is dead and the score is 20, 10 for each enemy, while the level speed stays at
        // 1.
        power.isPowerMode = true;
        other.type = power.type;
        drag(power, hero(power.type));
        Assert.True(other.applyPowerUp);
        scene.wait(1);
        Assert.True(other.dead);
        Assert.Equal(20, game.score);
        Assert.Equal(1, scene.generator.levelSpeed);
        Assert.Equal("2", new Counter[] { game.rc, game.gc, game.bc }[(int)other.type].textCount.text);
    }

    [Fact]
    public void mismatchEndsTheRoundAndStoresProgress()
    {
        // 2500 lies between the episode 0 thresholds 2000 and 3500 checked in RuleTests, so it
        // earns smiley 1: the first star is lit (alpha 1) and the second stays dimmed at 0.2.
        gameOver(2500);
        Assert.True(game.isGameOver);
        Assert.Equal("Score: 2500", game.textScoreGameOver.text);
        Assert.True(game.textGameOver.gameObject.activeSelf);
        Assert.Equal(1, game.smileyGameOver.smileys[0].color.a);
        Assert.Equal(0.2f, game.smileyGameOver.smileys[1].color.a);
        Assert.Equal(1, count("Audio: fault"));
        Assert.Equal(1, count("Social: score 2500 to YOUR_LEADERBOARD_ID_1"));
        Assert.Equal(1, count("Analytics: screen game_over_scene"));
        Assert.Equal(1, count("Ad: interstitial shown"));
        // Relaunching reads the save back: a best score of 2500, smiley 1, and episode 1 now open.
        launch();
        Assert.Equal(2500, game.gameData.episodeData[0].highestScore);
        Assert.Equal(1, game.gameData.episodeData[0].smileyHighest);
        Assert.False(scene.episodeUI.locks[1].activeSelf);
    }

    [Fact]
    public void restartResetsTheRoundAndHidesTheBanner()
    {
        // A second round is ended by a mismatch between the two restarts. Across both restarts
        // only one hidden banner is logged, and the reset round starts from zero with its stars
        // dimmed and enemies coming again.
        gameOver(2500);
        scene.click("restart");
        drag(enemy(), otherHero(enemy().type));
        scene.click("restart");
        Assert.Equal(1, count("Ad: banner hidden"));
        Assert.False(game.isGameOver);
        Assert.Equal(0, game.score);
        Assert.Equal("0", game.rc.textCount.text);
        Assert.False(game.textGameOver.gameObject.activeSelf);
        Assert.Equal(0.2f, game.smileyGameOver.smileys[0].color.a);
        Assert.NotNull(enemy());
    }

    [Fact]
    public void homeShowsWhatTheRoundStored()
    {
        // 3000 also gives smiley 1, which the episode screen shows through star index 1 of episode
        // 0.
        gameOver(3000);
        scene.click("home");
        Assert.True(game.canvasStart.gameObject.activeSelf);
        Assert.Equal("Highest: 3000", scene.episodeUI.textHighest[0].text);
        Assert.Equal(1, scene.episodeUI.smileys[0].smileys[1].color.a);
        Assert.False(scene.episodeUI.locks[1].activeSelf);
    }

    [Fact]
    public void pauseStopsTimeAndInput()
    {
        scene.click("episode0");
        Enemy e = enemy();
        // While paused, a press does not dim the enemy and time does not move it. After unpausing,
        // a second of play moves it down again.
        scene.click("pause");
        Vector3 p = e.transform.position;
        scene.press(p.x, p.y);
        scene.wait(1);
        Assert.Equal(p.y, e.transform.position.y);
        Assert.Equal(1, e.GetComponent<UnityEngine.UI.Image>().color.a);
        scene.click("pause");
        scene.wait(1);
        Assert.True(e.transform.position.y < p.y);
        Assert.Equal(1, count("Pause On"));
        Assert.Equal(1, count("Pause Off"));
    }

    [Fact]
    public void tutorialOpensAndCloses()
    {
        scene.click("help");
        Assert.True(game.canvasTutorial.gameObject.activeSelf);
        scene.click("closehelp");
        Assert.False(game.canvasTutorial.gameObject.activeSelf);
        Assert.Equal(1, count("Tutorial Opened"));
        Assert.Equal(1, count("Tutorial Closed"));
    }

    [Fact]
    public void soundSettingSwitchesAndIsRemembered()
    {
        // Turning sound off disables the background source and swaps the on icon for the off icon.
        // The setting survives a relaunch, and a later match then logs no Audio line at all.
        scene.click("sound");
        Assert.False(scene.audioController.sourceBackground.enabled);
        Assert.True(scene.audioController.soundOff[0].gameObject.activeSelf);
        Assert.False(scene.audioController.soundOn[0].gameObject.activeSelf);
        Assert.Equal(1, count("Sound Off"));
        launch();
        Assert.False(scene.audioController.playSound);
        Assert.False(scene.audioController.sourceBackground.enabled);
        scene.click("episode0");
        Enemy e = enemy();
        drag(e, hero(e.type));
        Assert.Equal(0, count("Audio:"));
    }

    [Fact]
    public void achievementsAndLeaderboardShowWhatWasReported()
    {
        // A score of 2500 reports three achievements, the 2000 one at 100%, and the leaderboard
        // keeps 2500.
        gameOver(2500);
        scene.click("home");
        scene.click("achievements");
        scene.click("leaderboard");
        Assert.Equal(1, count("Achievements: 3"));
        Assert.Equal(1, count("YOUR_ACHIEVEMENT_ID_2000 100%"));
        Assert.Equal(1, count("  YOUR_LEADERBOARD_ID_1 2500"));
    }

    [Fact]
    public void swipeSwapsHeroesBetweenLanes()
    {
        // The lanes sit at x 150, 450 and 750. Pressing the red hero in lane 0 dims it, and
        // dragging it to lane 2 swaps it with blue, which moves both heroes and updates the lanes'
        // hero fields.
        launch("swipe");
        scene.click("episode0");
        scene.press(150, 800);
        Assert.Equal(0.3f, game.r.renderer.material.color.a);
        scene.release();
        scene.press(150, 800);
        scene.move(750, 800);
        scene.release();
        Assert.Equal(750, game.r.transform.position.x);
        Assert.Equal(150, game.b.transform.position.x);
        Assert.Equal(game.b, scene.lanes[0].hero);
        Assert.Equal(game.r, scene.lanes[2].hero);
        Assert.Equal(1, game.r.renderer.material.color.a);

        Enemy e = enemy();
        // x / 300 gives the lane index, so 450 gives 1. The enemy takes that lane hero's colour
        // and is placed at y 320, so a second of falling ends in a match worth 10.
        e.type = scene.lanes[(int)(e.transform.position.x / 300)].hero.type;
        e.transform.position = new Vector3(e.transform.position.x, 320, 0);
        scene.wait(1);
        Assert.Equal(10, game.score);

        // reset drops a pending press and restores the selected hero's alpha.
        scene.press(450, 800);
        SwapControllerSwipe.Instance.reset();
        Assert.Equal(1, game.g.renderer.material.color.a);
    }

    [Fact]
    public void tapSwapsTwoHeroes()
    {
        // In tap mode the first tap selects and dims a hero, and the second tap swaps it with the
        // tapped hero. reset clears a selection that was left open.
        launch("touch");
        scene.press(150, 200);
        scene.release();
        Assert.Equal(0.3f, game.r.renderer.material.color.a);
        scene.press(450, 200);
        scene.release();
        Assert.Equal(450, game.r.transform.position.x);
        Assert.Equal(150, game.g.transform.position.x);
        Assert.Equal(1, game.r.renderer.material.color.a);

        scene.press(750, 200);
        SwapControllerTouch.Instance.reset();
        Assert.Equal(1, game.b.renderer.material.color.a);
    }

    [Fact]
    public void utilityClampsMapsAndPicks()
    {
        // range maps 5 in 0..10 to 150 in 100..200 and clamps 12 to 200; with the source range
        // reversed, the same 12 gives 100. A zero weight is never picked, and weights summing to
        // less than 1 still yield key 2 within 200 draws.
        int v = 15;
        Utility.boundValueMinMax(ref v, 0, 10);
        Assert.Equal(10, v);
        Assert.Equal(150, Utility.range(0, 10, 100, 200, 5));
        Assert.Equal(200, Utility.range(0, 10, 100, 200, 12));
        Assert.Equal(100, Utility.range(10, 0, 100, 200, 12));
        Assert.Equal(2, Utility.chooseFromDensity(new Dictionary<int, float> { { 1, 0 }, { 2, 5 } }));
        Dictionary<int, float> small = new Dictionary<int, float> { { 1, 0.3f }, { 2, 0.3f } };
        Assert.Contains(2, Enumerable.Range(0, 200).Select(i => Utility.chooseFromDensity(small)));
    }

    [Fact]
    public void saveAcceptsOnlyTheGamesOwnTypes()
    {
        // A save and load round trip keeps a stored value. A List<int> written over the save file
        // must then make Load throw SerializationException.
        game.gameData.episodeData[2].highestScore = 77;
        SaveLoad.Save(game.gameData);
        Assert.Equal(77, ((GamePlay.GameData)SaveLoad.Load()).episodeData[2].highestScore);

        using(FileStream f = File.Create(Application.persistentDataPath + "/changingLanes2.dat"))
            new BinaryFormatter().Serialize(f, new List<int> { 1 });
        Assert.Throws<SerializationException>(() => SaveLoad.Load());
    }
}
