// The start: the engine's part, as Unity plays the game's scene. It builds the scene that GameMaster's
// public fields expect, turns typed commands into taps, drags and messages, and plays frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// The order sets each planet's slot in the row built below, from the Sun at the left to
    /// Voidless at the right; these names are what NearestPlanet hands to StartGame.
    /// </summary>
    private static readonly string[] planets = { "Sun", "Venus", "Mercury", "Earth", "Mars", "Jupiter", "Saturn", "Uranus", "Neptune", "Voidless" };

    /// <summary>
    /// Each non-blank input line is one command. After it runs, the line is echoed with the game's
    /// status, until standard input ends.
    /// </summary>
    public static void Main()
    {
        GameMaster gameMaster = BuildScene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0)
                continue;
            Run(gameMaster, line);
            Console.WriteLine(line + ": " + Status(gameMaster));
        }
    }

    /// <summary>
    /// Engine.NewScene empties the static scene first, so each call discards the previous scene.
    /// Engine.Frame visits objects in the order they are made here, and that is the order in which
    /// their scripts get Start and Update.
    /// </summary>
    public static GameMaster BuildScene()
    {
        Engine.NewScene();
        GameObject cam = new GameObject("Main Camera");
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(0f, 0f, -10f);
        GameObject scroller = Child("Scroller", cam);
        scroller.AddComponent<SideScroll>();
        // A 512-pixel sprite at 100 pixels a unit is 5.12 units wide.
        Child("Background", scroller).AddComponent<SpriteRenderer>().sprite = new Sprite { rect = new Rect { width = 512f }, pixelsPerUnit = 100f };

        GameObject master = new GameObject("GameMaster");
        GameMaster gameMaster = master.AddComponent<GameMaster>();
        // GetComponent<AudioSource> on the master finds this source, not ClickSound's, because it
        // looks only at the object's own components.
        master.AddComponent<AudioSource>();
        master.AddComponent<Rigidbody2D>();
        Child("ClickSound", master).AddComponent<AudioSource>();

        // The fields are filled before any frame, so a Start on GameMaster, run in the first
        // Engine.Frame, finds them set.
        gameMaster.cam = cam;
        gameMaster.player = new GameObject("Player");
        gameMaster.player.AddComponent<Rigidbody2D>();
        gameMaster.player.AddComponent<CharacterMove>();
        gameMaster.currentLevel = new GameObject("Level");

        // The planets in a row within the camera's view, 1.5 units (72 pixels) apart.
        gameMaster.planetSelectScreen = new GameObject("PlanetSelect");
        gameMaster.planetSelectScreen.AddComponent<PlanetSelectScreen>().gameMaster = gameMaster;
        for (int i = 0; i < planets.Length; i++)
        {
            GameObject planet = Child(planets[i], gameMaster.planetSelectScreen);
            // Slot i goes to x = 1.5·i − 6.75, so the Sun (i = 0) lands at −6.75 and Voidless (i =
            // 9) at 6.75; the tacks below start over the Sun and over Venus, 1.5 units higher.
            planet.transform.position = new Vector3(1.5f * i - 6.75f, 0f, 0f);
            planet.AddComponent<Wobble>();
        }
        Child("StartTack", gameMaster.planetSelectScreen).AddComponent<Tack>().transform.position = new Vector3(-6.75f, 1.5f, 0f);
        Child("EndTack", gameMaster.planetSelectScreen).AddComponent<Tack>().transform.position = new Vector3(-5.25f, 1.5f, 0f);
        // With the parent inactive, activeInHierarchy is false for every planet and tack, so Frame
        // skips them and messages are dropped until the screen is shown.
        gameMaster.planetSelectScreen.SetActive(false);

        gameMaster.score = new GameObject("Score");
        Child("Points", gameMaster.score).AddComponent<GUIText>();
        gameMaster.score.SetActive(false);
        gameMaster.instructions = new GameObject("Instructions");
        gameMaster.instructions.AddComponent<GUIText>();
        gameMaster.instructions.SetActive(false);
        gameMaster.gameOverMenu = new GameObject("GameOverMenu");
        Child("GameOver", gameMaster.gameOverMenu).AddComponent<GUIText>();
        gameMaster.restart = Child("Restart", gameMaster.gameOverMenu);
        gameMaster.gameOverMenu.SetActive(false);
        gameMaster.mainMenuItems = new GameObject("MainMenu");
        GameObject tapToStart = Child("TapToStart", gameMaster.mainMenuItems);
        tapToStart.AddComponent<GUIText>();
        tapToStart.AddComponent<TextFadeInOut>();
        return gameMaster;
    }

    /// <summary>
    /// Commands are tap, drag &lt;tack&gt; &lt;screen x&gt;, go, fall, a frame count, or any other
    /// word, which is sent to GameMaster as a message carrying the player's position. Each command
    /// then plays one frame, or the count given; for example, "drag EndTack 652" drags the end tack
    /// to screen x 652 and plays one frame.
    /// </summary>
    public static void Run(GameMaster gameMaster, string command)
    {
        string[] words = command.Split(' ');
        int frames = 1;
        GameObject player = gameMaster.player;
        // Engine.Frame clears the flag at its end, so a tap lasts only the frame this command
        // plays.
        if (words[0] == "tap")
            Input.tap = true;
        else if (words[0] == "drag")
        {
            // An unknown tack name makes FindChild return null, and this line throws; the whole
            // drag happens in one call, before the frame.
            GameObject tack = gameMaster.planetSelectScreen.transform.FindChild(words[1]).gameObject;
            Input.mousePosition = new Vector3(float.Parse(words[2], CultureInfo.InvariantCulture), 0f, 0f);
            tack.SendMessage("OnMouseDown");
            tack.SendMessage("OnMouseDrag");
            tack.SendMessage("OnMouseUp");
        }
        else if (words[0] == "go")
            gameMaster.planetSelectScreen.SendMessage("OnMouseDown");
        else if (words[0] == "fall")
            player.transform.position = new Vector3(player.transform.position.x, -18f, player.transform.position.z);
        else if (!int.TryParse(words[0], out frames))
        {
            // TryParse leaves frames at 0 on failure, hence the reset; a given count of 0 or below
            // plays no frame.
            frames = 1;
            gameMaster.gameObject.SendMessage(words[0], player.transform.position);
        }
        for (int i = 0; i < frames; i++)
            Engine.Frame();
    }

    public static List<string> Stages(GameMaster gameMaster)
    {
        List<string> stages = new List<string>();
        foreach (Transform stage in gameMaster.currentLevel.transform)
            stages.Add(stage.name);
        return stages;
    }

    private static string Status(GameMaster gameMaster)
    {
        Vector3 player = gameMaster.player.transform.position;
        return string.Format(CultureInfo.InvariantCulture, "{0} | score {1} | {2} | {3} | camera {4:0.00} | player {5:0.00}, {6:0.00} | time x{7} | gravity {8} | level: {9}",
            gameMaster.gameState, Text(gameMaster.score.transform.FindChild("Points").gameObject), Text(gameMaster.instructions),
            Text(gameMaster.gameOverMenu.transform.FindChild("GameOver").gameObject), gameMaster.cam.transform.position.x, player.x, player.y,
            Time.timeScale, gameMaster.player.GetComponent<Rigidbody2D>().gravityScale, string.Join(" ", Stages(gameMaster)));
    }

    private static string Text(GameObject shown)
    {
        return shown.activeInHierarchy ? shown.GetComponent<GUIText>().text : "-";
    }

    /// <summary>
    /// Only the parent link is set, so the child stays at (0, 0, 0) until moved, because a
    /// transform holds world positions.
    /// </summary>
    private static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }
}
