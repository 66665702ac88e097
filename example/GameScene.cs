/*
 * Creates a fresh launch and then drives it from outside the engine loop. The constructor first
 * clears the shared static player loop, then adds the objects and components and fills their
 * public fields. button() records each clickable object and its handler in the two dictionaries
 * that click() later reads. click, press, move, release and wait advance the game only through
 * frame(), so a command's effects appear only after Start, Update and coroutines have run. show()
 * then reads back the live, visible objects as text lines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds in code the scene the engine would load, wiring each field as the
/// Inspector would, and plays it through buttons, the pointer and frames. Tests build the same
/// scene.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Seconds of game time per simulated frame; wait() divides by it, so one second is 30 frames.
    /// </summary>
    public const float frameTime = 1 / 30f;

    public GamePlay gamePlay;
    public AudioController audioController;
    public EpisodeUI episodeUI;
    public EnemyGenerator generator;
    /// <summary>
    /// Filled by hero(): index i is the lane whose hero stands at x = 150 + 300 * i.
    /// </summary>
    public LaneCollider[] lanes = new LaneCollider[3];

    // What each button calls, and the object that must be on screen for a click
    Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
    /// <summary>
    /// Both dictionaries are keyed by the button's object name; a second button with the same name
    /// replaces the first in both.
    /// </summary>
    Dictionary<string, Action> handlers = new Dictionary<string, Action>();

    /// <summary>
    /// A new launch on a 900 x 1600 screen. controls "swipe" or "touch" puts SwapControllerSwipe or
    /// SwapControllerTouch in charge of the pointer instead of SwapControllerSwipe2D.
    /// </summary>
    public GameScene(string controls = null)
    {
        // Must come before any object is made: each new GameObject registers itself in the loop's
        // object list, which Clear empties. Clear also resets time, input, stored preferences and
        // social state.
        PlayerLoop.Clear();
        Screen.width = 900;
        Screen.height = 1600;
        // The camera sits at the screen centre, (450, 800), half of 900 x 1600.
        make("Main Camera", null, 450, 800).AddComponent<Camera>().transform.position = new Vector3(450, 800, -10);

        GameObject root = make("Game", null, 0, 0);
        gamePlay = root.AddComponent<GamePlay>();
        // One AudioController serves both this field and GamePlay's reference.
        audioController = gamePlay.audioController = root.AddComponent<AudioController>();
        Analytics analytics = root.AddComponent<Analytics>();
        analytics.googleAnalytics = root.AddComponent<GoogleAnalyticsV3>();
        root.AddComponent<Ad>();
        Leaderboard leaderboard = root.AddComponent<Leaderboard>();
        generator = root.AddComponent<EnemyGenerator>();
        root.AddComponent<SaveLoad>();
        root.AddComponent<Utility>();
        root.AddComponent<JellyFish>();

        // Sound
        audioController.sourceBackground = make("Music", root, 0, 0).AddComponent<AudioSource>();
        // Each clip is created with only its name set.
        audioController.clipStarSuccess = new AudioClip { name = "success" };
        audioController.clipStarFault = new AudioClip { name = "fault" };
        audioController.clipSwipeStart = new AudioClip { name = "swipe_start" };
        audioController.clipSwipeEnd = new AudioClip { name = "swipe_end" };

        // Round screen
        GameObject game = make("GameCanvas", null, 450, 800);
        game.AddComponent<Canvas>();
        gamePlay.textScore = text("Score", game, 450, 1550, "");
        gamePlay.textX = text("Multiplier", game, 800, 1550, "");
        gamePlay.textLevel = text("Level", game, 100, 1550, "");
        gamePlay.textHighest = text("Highest", game, 450, 1500, "");
        gamePlay.textGameOver = text("GameOver", game, 450, 1000, "Game Over");
        gamePlay.textScoreGameOver = text("GameOverScore", game, 450, 950, "");
        gamePlay.textRestart = text("RestartText", game, 450, 900, "Game Over: restart or home");
        // The game-over texts start hidden.
        foreach(Text t in new Text[] { gamePlay.textGameOver, gamePlay.textScoreGameOver, gamePlay.textRestart })
            t.gameObject.SetActive(false);
        // The pause button is registered for click() but hidden at launch, so click("pause")
        // returns false until something activates it.
        gamePlay.buttonPause = button("pause", game, 850, 1450, gamePlay.pauseClicked);
        gamePlay.buttonPause.SetActive(false);
        // Counters sit at y 50 under the three lane centres, x 150, 450 and 750.
        gamePlay.rc = counter("CounterRed", game, 150);
        gamePlay.gc = counter("CounterGreen", game, 450);
        gamePlay.bc = counter("CounterBlue", game, 750);
        gamePlay.smileyGameOver = smileys("SmileysGameOver", game, 450, 800);
        // The restart and home buttons and the game-over smileys start hidden, so click("restart")
        // fails until they are shown.
        gamePlay.restartSceneObjects = new GameObject[] {
            button("restart", game, 300, 650, gamePlay.startGame),
            button("home", game, 600, 650, gamePlay.backToHome),
            gamePlay.smileyGameOver.gameObject };
        foreach(GameObject go in gamePlay.restartSceneObjects)
            go.SetActive(false);
        // Heroes go in lanes 0, 1 and 2 from left to right, as red, green and blue; hero() also
        // builds each lane's collider.
        gamePlay.r = hero("HeroRed", ColorType.Red, Color.red, 0, game);
        gamePlay.g = hero("HeroGreen", ColorType.Green, Color.green, 1, game);
        gamePlay.b = hero("HeroBlue", ColorType.Blue, Color.blue, 2, game);
        gamePlay.curveScoreX = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

        // The template stays inactive, so FindObjectsOfType skips it: it gets no Start or Update,
        // never collides and is not listed by show(). Instantiate copies that inactive state, so
        // the generator must activate each copy.
        GameObject enemy = make("Enemy", game, 0, 0);
        enemy.AddComponent<Image>();
        enemy.AddComponent<BoxCollider2D>().size = new Vector2(120, 120);
        enemy.AddComponent<Enemy>();
        enemy.SetActive(false);
        generator.enemyTemplate = enemy;
        // The delay between enemies falls from 2 s at levelSpeed 0 to 0.5 s at maxLevelSpeed; with
        // this linear curve, levelSpeed 50 of 100 reads t = 0.5 and gives 1.25 s.
        generator.curveDelay = new AnimationCurve(new Keyframe(0, 2), new Keyframe(1, 0.5f));

        // Start screen, with the episode screen that GamePlay.Start shows
        GameObject start = make("StartCanvas", null, 450, 800);
        gamePlay.canvasStart = start.AddComponent<Canvas>();
        GameObject episodes = make("Episodes", start, 450, 800);
        episodeUI = episodes.AddComponent<EpisodeUI>();
        // Hidden at launch, so its episode buttons are not clickable. EpisodeUI.Start, which reads
        // the saved episode data, waits until the object is shown.
        episodes.SetActive(false);
        gamePlay.episodeUI = episodes;
        // The arrays are sized for three episodes, matching the default of
        // EpisodeUI.totalEpisodes.
        episodeUI.locks = new GameObject[3];
        episodeUI.textHighest = new Text[3];
        episodeUI.smileys = new Smileys[3];
        for(int i = 0; i < 3; i++)
        {
            // A copy is made on each pass because the lambda captures this variable. Capturing i
            // instead would leave every button calling episodeClicked(3).
            int episode = i;
            // Rows sit at y 1200, 900 and 600, top to bottom.
            float y = 1200 - 300 * i;
            button("episode" + i, episodes, 450, y, () => episodeUI.episodeClicked(episode));
            // Each row has a grey lock on the left, the best score 60 px below the button and
            // smileys on the right.
            episodeUI.locks[i] = image("Lock" + i, episodes, 250, y, new Color(0.5f, 0.5f, 0.5f)).gameObject;
            episodeUI.textHighest[i] = text("EpisodeHighest" + i, episodes, 450, y - 60, "");
            episodeUI.smileys[i] = smileys("EpisodeSmileys" + i, episodes, 700, y);
        }
        button("achievements", start, 200, 200, leaderboard.showAchievements);
        button("leaderboard", start, 450, 200, leaderboard.showLeaderBoard);
        button("help", start, 700, 200, gamePlay.showHelp);
        // The on and off images are children of the sound button, at the same spot, so both hide
        // whenever the button does.
        GameObject sound = button("sound", start, 800, 1500, audioController.toggleAudio);
        audioController.soundOn = new Image[] { image("SoundOn", sound, 800, 1500, new Color(1, 1, 1)) };
        audioController.soundOff = new Image[] { image("SoundOff", sound, 800, 1500, new Color(0.3f, 0.3f, 0.3f)) };

        GameObject tutorial = make("TutorialCanvas", null, 450, 800);
        gamePlay.canvasTutorial = tutorial.AddComponent<Canvas>();
        text("Tutorial", tutorial, 450, 900, "Drag each enemy into the lane of the hero of its colour");
        button("closehelp", tutorial, 450, 300, gamePlay.exitHelp);
        // The tutorial canvas starts hidden, so click("closehelp") fails until help is shown.
        tutorial.SetActive(false);

        // Controls
        SwapControllerSwipe2D swipe2D = root.AddComponent<SwapControllerSwipe2D>();
        swipe2D.left = gamePlay.r;
        swipe2D.mid = gamePlay.g;
        swipe2D.right = gamePlay.b;
        if(controls == "swipe")
            root.AddComponent<SwapControllerSwipe>();
        else if(controls == "touch")
            root.AddComponent<SwapControllerTouch>();
        // Disabled behaviours get neither Start nor Update from the loop, so with "swipe" or
        // "touch" only the added controller reads the pointer. Any other value, null included,
        // leaves SwapControllerSwipe2D on.
        swipe2D.enabled = controls != "swipe" && controls != "touch";
    }

    public void frame()
    {
        PlayerLoop.RunFrame(frameTime);
    }

    public void wait(float seconds)
    {
        // The bound is recomputed on each pass and rounded half to even. wait(0.5) runs 15 frames,
        // while wait(0.01) gives 0.3, so no frame runs.
        for(int i = 0; i < Math.Round(seconds / frameTime); i++)
            frame();
    }

    /// <summary>
    /// Calls the button's handler and runs a frame; false when the button is not on screen.
    /// </summary>
    public bool click(string name)
    {
        // An unknown name returns false instead of throwing, and so does a button whose object or
        // any ancestor is inactive.
        if(!buttons.ContainsKey(name) || !buttons[name].activeInHierarchy)
            return false;
        // The handler runs outside the frame; the frame that follows lets Start, Update and
        // coroutines react before the caller looks.
        handlers[name]();
        frame();
        return true;
    }

    public void press(float x, float y)
    {
        // buttonHeld goes true before the frame, so that frame sees GetMouseButtonDown: the button
        // is held now and was not held at the last frame's end.
        Input.buttonHeld = true;
        move(x, y);
    }

    public void move(float x, float y)
    {
        // Sets the pointer and runs a frame. With the button held this is a drag; otherwise the
        // pointer only moves.
        Input.mousePosition = new Vector3(x, y, 0);
        frame();
    }

    public void release()
    {
        // The next frame sees GetMouseButtonUp once; Input.endFrame then clears the edge.
        Input.buttonHeld = false;
        frame();
    }

    /// <summary>
    /// One line per object on screen that shows something: name, position, and its text, colour,
    /// or for an enemy its colour, power mode and image colour.
    /// </summary>
    public List<string> show()
    {
        List<string> lines = new List<string>();
        // Only live objects active in the hierarchy are returned, in creation order, so hidden
        // screens and destroyed enemies drop out.
        foreach(Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            // Invariant culture and one optional decimal: x 150 prints "150" and 133.333 prints
            // "133.3".
            string line = string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.#}, {2:0.#})", t.gameObject.name, t.position.x, t.position.y);
            Enemy e = t.GetComponent<Enemy>();
            Text tx = t.GetComponent<Text>();
            Image im = t.GetComponent<Image>();
            // Enemy is tested first because an enemy also has an Image. Text comes before renderer
            // and renderer before Image, so a hero shows its material colour. Objects with none of
            // these, such as the lanes and the root, are skipped.
            if(e)
                line += " " + e.type + (e.isPowerMode ? " power " : " ") + im.color;
            else if(tx)
                line += " \"" + tx.text + "\"";
            else if(t.renderer)
                line += " " + t.renderer.material.color;
            else if(im)
                line += " " + im.color;
            else
                continue;
            lines.Add(line);
        }
        return lines;
    }

    static GameObject make(string name, GameObject parent, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        // Parenting only links activeness; the position set above stays a world position.
        if(parent != null)
            go.transform.parent = parent.transform;
        return go;
    }

    static Text text(string name, GameObject parent, float x, float y, string value)
    {
        Text t = make(name, parent, x, y).AddComponent<Text>();
        t.text = value;
        return t;
    }

    static Image image(string name, GameObject parent, float x, float y, Color color)
    {
        Image im = make(name, parent, x, y).AddComponent<Image>();
        im.color = color;
        return im;
    }

    GameObject button(string name, GameObject parent, float x, float y, Action handler)
    {
        // A button is a white Image plus its entries in buttons and handlers.
        GameObject go = image(name, parent, x, y, new Color(1, 1, 1)).gameObject;
        buttons[name] = go;
        handlers[name] = handler;
        return go;
    }

    static Counter counter(string name, GameObject parent, float x)
    {
        Text t = text(name, parent, x, 50, "0");
        Counter c = t.gameObject.AddComponent<Counter>();
        c.textCount = t;
        return c;
    }

    static Smileys smileys(string name, GameObject parent, float x, float y)
    {
        Smileys s = make(name, parent, x, y).AddComponent<Smileys>();
        s.smileys = new Image[3];
        for(int i = 0; i < 3; i++)
            s.smileys[i] = image(name + i, s.gameObject, x - 60 + 60 * i, y, new Color(1, 0.9f, 0, 0.2f));
        return s;
    }

    /// <summary>
    /// A hero at the bottom of lane i, and the lane's collider behind it.
    /// </summary>
    Hero hero(string name, ColorType type, Color color, int i, GameObject parent)
    {
        // Hero centres are x 150, 450 and 750 at y 200, the same x at which EnemyGenerator spawns
        // in each lane (900 * (lane + 0.5) / 3). Its 2D box spans the lane's full 300 px width.
        GameObject go = make(name, parent, 150 + 300 * i, 200);
        go.AddComponent<Image>().color = color;
        go.AddComponent<BoxCollider2D>().size = new Vector2(300, 200);
        go.AddComponent<BoxCollider>().size = new Vector3(300, 200, 10);
        go.AddComponent<Renderer>().material.color = color;
        Hero h = go.AddComponent<Hero>();
        h.type = type;

        // The lane object has no parent, so it stays active when the game canvas is hidden. Its
        // box is the lane's width and the full screen height, centred at y 800.
        GameObject lane = new GameObject("Lane" + i);
        lane.transform.position = new Vector3(150 + 300 * i, 800, 10);
        lane.AddComponent<BoxCollider>().size = new Vector3(300, 1600, 10);
        lanes[i] = lane.AddComponent<LaneCollider>();
        // The lane keeps a reference to the hero in front of it.
        lanes[i].hero = h;
        return h;
    }
}
