/*
 * Plays the game through Program's commands, each test on a newly built scene, and checks its
 * state, texts, stages, positions, gravity and console output. Play builds the scene and runs a
 * list of commands. RunUntil repeats one command until a given state arrives, and the small
 * readers pull values off the scene. Tests that read the console redirect it first, because the ad
 * client writes its lines there.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Program;

// The engine stand-in is static: one test at a time, each on a fresh scene built by the start.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Planets on the select screen, at screen x: Sun 76, Venus 148, Earth 292, Mars 364, Saturn 508, Uranus 580, Neptune 652.
public class GameTests
{
    /// <summary>
    /// Each call builds a new scene, so a GameMaster from an earlier call no longer belongs to the
    /// engine's scene.
    /// </summary>
    private static GameMaster Play(params string[] commands)
    {
        GameMaster gameMaster = BuildScene();
        foreach (string command in commands)
            Run(gameMaster, command);
        return gameMaster;
    }

    /// <summary>
    /// Returns how many times the command ran. That is 0 if the state is already there, and 200,
    /// the cap, when the state never comes, which the endless-run test asserts.
    /// </summary>
    private static int RunUntil(GameMaster gameMaster, string command, GameState state)
    {
        int count = 0;
        for (; gameMaster.gameState != state && count < 200; count++)
            Run(gameMaster, command);
        return count;
    }

    private static string Text(GameObject gameObject)
    {
        return gameObject.GetComponent<GUIText>().text;
    }

    private static float X(GameObject gameObject)
    {
        return gameObject.transform.position.x;
    }

    private static float Gravity(GameMaster gameMaster)
    {
        return gameMaster.player.GetComponent<Rigidbody2D>().gravityScale;
    }

    private static float CameraStep(GameMaster gameMaster)
    {
        float x = X(gameMaster.cam);
        Run(gameMaster, "1");
        return X(gameMaster.cam) - x;
    }

    /// <summary>
    /// Console.Out stays on this writer for the rest of the test, so the output holds only lines
    /// written after the call.
    /// </summary>
    private static StringWriter CaptureConsole()
    {
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        return output;
    }

    [Fact]
    public void TitleRunsUntilATapOpensThePlanetSelectScreen()
    {
        // 30 title frames leave the camera at 15.6, which is 0.52 a frame; Find sees the comet
        // copy by the "(Clone)" name that Instantiate gives it.
        GameMaster gameMaster = Play("30");
        Assert.Equal(15.6f, X(gameMaster.cam), 3);
        Assert.NotNull(GameObject.Find("Comet(Clone)"));

        Run(gameMaster, "tap");
        Assert.Equal(GameState.SELECT, gameMaster.gameState);
        Assert.True(gameMaster.planetSelectScreen.activeInHierarchy);
        Assert.False(gameMaster.mainMenuItems.activeInHierarchy || gameMaster.player.activeInHierarchy);
        Assert.True(gameMaster.transform.FindChild("ClickSound").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void DraggedTackLandsOnTheNearestPlanet()
    {
        // Screen x 300 is 8 pixels from Earth at 292 and 64 from Mars at 364, so the tack snaps to
        // Earth.
        Transform screen = Play("tap", "drag StartTack 300").planetSelectScreen.transform;
        Assert.Equal(screen.FindChild("Earth").position.x, screen.FindChild("StartTack").position.x);
    }

    [Fact]
    public void GoStartsTheRouteFromThePlanetUnderTheLeftTack()
    {
        // EndTack still sits over Venus at 148, left of StartTack now on Earth, so Venus is the
        // leftmost and the start of the route.
        GameMaster gameMaster = Play("tap", "drag StartTack 292", "go");
        Assert.Equal(GameState.PLAYING, gameMaster.gameState);
        Assert.Equal(new[] { "Stage_9(Clone)" }, Stages(gameMaster));
        Assert.Equal(string.Empty, Text(gameMaster.instructions));
        Assert.Equal(150f, Gravity(gameMaster));
        // One playing frame moves the camera 0.4 and the score reads 4, ten points a unit, as with
        // the 44.4 and 444 asserted later.
        Assert.Equal("4", Text(gameMaster.score.transform.FindChild("Points").gameObject));
    }

    [Fact]
    public void NeptuneAtAnEndPlaysEndlessRandomStagesWithoutInstructionsOrCheckpoints()
    {
        GameMaster gameMaster = Play("tap", "drag EndTack 652", "go", "SpawnNextStage", "CheckPoint");
        Assert.False(gameMaster.instructions.activeInHierarchy);
        // Random is seeded anew with each scene: stage 39, then not 40.
        Assert.Equal(new[] { "Stage_39(Clone)", "Stage_53(Clone)" }, Stages(gameMaster));
        // Drawing stage 0 does not end the run.
        Assert.Equal(200, RunUntil(gameMaster, "SpawnNextStage", GameState.GAMEOVER));
        Assert.Contains("Stage_0(Clone)", Stages(gameMaster));
    }

    [Fact]
    public void PlayRunsCameraAndPlayerRightCountsScoreAndSpawnsCometsAndAsteroids()
    {
        GameMaster gameMaster = Play("tap", "go", "110");
        Assert.Equal(44.4f, X(gameMaster.cam), 2);
        Assert.Equal(X(gameMaster.cam), X(gameMaster.player), 3);
        Assert.Equal("444", Text(gameMaster.score.transform.FindChild("Points").gameObject));
        Assert.NotNull(GameObject.Find("Comet(Clone)"));
        Assert.Contains(new[] { 0, 1, 2, 3, 4, 5 }, i => GameObject.Find("Debris_" + i + "(Clone)") != null);

        gameMaster.player.transform.position = new Vector3(X(gameMaster.cam) - 1f, 0f, 0f);
        Run(gameMaster, "1");
        // From a gap of 1 behind the camera, the player closes to 0.94 in one frame.
        Assert.Equal(0.94f, X(gameMaster.cam) - X(gameMaster.player), 3);
    }

    [Fact]
    public void TapFlipsGravityWithItsSoundOncePerTurn()
    {
        // Go's frame, 12 more and the tap's own frame make 14 frames, 0.28 s at 0.02 s a frame,
        // past the quarter-second guard; a second tap in the same turn leaves gravity at −150.
        GameMaster gameMaster = Play("tap", "go", "12", "tap");
        Assert.Equal(-150f, Gravity(gameMaster));
        Assert.True(gameMaster.GetComponent<AudioSource>().isPlaying);
        Run(gameMaster, "tap");
        Assert.Equal(-150f, Gravity(gameMaster));
    }

    [Fact]
    public void NextStageFollowsTheLastUntilTheRouteEndsInGameOver()
    {
        GameMaster gameMaster = Play("tap", "go", "10");
        float endPoint = X(gameMaster.player);
        Run(gameMaster, "SpawnNextStage");
        // The new stage is placed at the player's x, read just before the spawn.
        Assert.Equal(endPoint, X(gameMaster.currentLevel.transform.FindChild("Stage_1(Clone)").gameObject));
        Assert.Equal("Touching a white panel allows you to turn once!", Text(gameMaster.instructions));

        // Capturing only now leaves out the banner line written on an earlier frame, so exactly
        // one interstitial line must follow the game over.
        StringWriter output = CaptureConsole();
        RunUntil(gameMaster, "SpawnNextStage", GameState.GAMEOVER);
        Run(gameMaster, "5");
        Assert.Equal("-Game Over-", Text(gameMaster.gameOverMenu.transform.FindChild("GameOver").gameObject));
        Assert.True(gameMaster.gameOverMenu.activeInHierarchy);
        Assert.Empty(Stages(gameMaster));
        Assert.Equal("Interstitial shown: YOUR_AD_UNIT_ID" + System.Environment.NewLine, output.ToString());
    }

    [Fact]
    public void CheckPointKeepsTheCurrentStageAndIsWhereThePlayerStartsAgain()
    {
        GameMaster gameMaster = Play("tap", "drag StartTack 292", "drag EndTack 364", "go", "SpawnNextStage", "SpawnNextStage", "10");
        // The route runs Earth to Mars. The value reached is the GameMaster object's own x, read
        // before CheckPoint, and both respawn checks expect it.
        float reached = X(gameMaster.gameObject);
        Run(gameMaster, "CheckPoint");
        Assert.Equal(new[] { "Stage_37(Clone)" }, Stages(gameMaster));

        Run(gameMaster, "fall");
        RunUntil(gameMaster, "1", GameState.PLAYING);
        Assert.Equal(reached, X(gameMaster.player));
        Assert.Equal(reached, X(gameMaster.cam));

        // A new run from the title forgets the checkpoint, so the respawn comes back to 0.
        Run(gameMaster, "PauseMenu");
        Run(gameMaster, "ToMainMenu");
        Run(gameMaster, "tap");
        Run(gameMaster, "go");
        Run(gameMaster, "fall");
        RunUntil(gameMaster, "1", GameState.PLAYING);
        Assert.Equal(0f, X(gameMaster.cam));
    }

    [Fact]
    public void DeathRewindsARouteToTheCheckpointAndEndsAnEndlessRun()
    {
        // 20 frames and a tap flip gravity before the fall. The respawn takes more than one frame
        // and restores the origin, camera 0 and gravity 150.
        GameMaster gameMaster = Play("tap", "go", "20", "tap", "fall");
        Assert.False(gameMaster.player.activeInHierarchy);
        Assert.True(RunUntil(gameMaster, "1", GameState.PLAYING) > 1);
        Assert.True(gameMaster.player.activeInHierarchy);
        Assert.Equal(0f, X(gameMaster.cam));
        Assert.Equal(Vector3.zero, gameMaster.player.transform.position);
        Assert.Equal(150f, Gravity(gameMaster));

        // Sun to Neptune is endless, so a death there gives GAMEOVER after one frame.
        Assert.Equal(GameState.GAMEOVER, Play("tap", "drag EndTack 652", "go", "fall", "1").gameState);
    }

    [Fact]
    public void SpeedPanelsAddAGrowingStepAndRemoveSpeedGoesBackToTheTier()
    {
        GameMaster gameMaster = Play("tap", "go", "AddSpeed");
        // From the 0.4 base, one AddSpeed gives 0.45 and a second gives 0.55, steps of 0.05 then
        // 0.1; RemoveSpeed returns to 0.4, not 0.45.
        Assert.Equal(0.45f, CameraStep(gameMaster), 3);
        Run(gameMaster, "AddSpeed");
        Assert.Equal(0.55f, CameraStep(gameMaster), 3);
        Run(gameMaster, "RemoveSpeed");
        Assert.Equal(0.4f, CameraStep(gameMaster), 3);
    }

    [Fact]
    public void SpeedTiersChangeAfterStages12And71KeepingGravitysDirection()
    {
        // The route runs Venus at 148 to Uranus at 580. Three spawns put Stage_12 fourth, and the
        // tap after 10 frames turns gravity negative.
        GameMaster gameMaster = Play("tap", "drag StartTack 148", "drag EndTack 580", "go", "SpawnNextStage", "SpawnNextStage", "SpawnNextStage", "10", "tap");
        Assert.Equal("Stage_12(Clone)", Stages(gameMaster)[3]);
        Assert.Equal(0.4f, CameraStep(gameMaster), 3);
        Run(gameMaster, "SpawnNextStage");
        // The stage after 12 lifts the step from 0.4 to 0.52 and timeScale to 1.25, and gravity
        // goes to −175, keeping its sign.
        Assert.Equal(0.52f, CameraStep(gameMaster), 3);
        Assert.Equal(1.25f, Time.timeScale);
        Assert.Equal(-175f, Gravity(gameMaster));

        // A route from Saturn already starts at 1.25, and the stage after 71 raises it to 1.5.
        gameMaster = Play("tap", "drag StartTack 508", "drag EndTack 580", "go");
        Assert.Equal(1.25f, Time.timeScale);
        Run(gameMaster, "SpawnNextStage");
        Assert.Equal("Stage_72(Clone)", Stages(gameMaster)[1]);
        Assert.Equal(1.5f, Time.timeScale);
    }

    [Fact]
    public void PauseMenuPausesAndResumesTheRun()
    {
        GameMaster gameMaster = Play("tap", "go", "PauseMenu");
        Assert.Equal("-Paused-", Text(gameMaster.gameOverMenu.transform.FindChild("GameOver").gameObject));
        Assert.False(gameMaster.restart.activeInHierarchy);
        // While paused, a frame leaves the camera where it is; the pause menu reuses the game-over
        // text and hides Restart.
        Assert.Equal(0f, CameraStep(gameMaster));

        Run(gameMaster, "PauseMenu");
        Assert.False(gameMaster.gameOverMenu.activeInHierarchy);
        Assert.Equal(0.4f, CameraStep(gameMaster), 3);
    }

    [Fact]
    public void RestartFromGameOverBeginsAnEndlessRunFromNoScore()
    {
        // Both tacks on the Sun make a one-stage route, so one spawn ends it; Restart then begins
        // an endless run whose score stays under 10.
        GameMaster gameMaster = Play("tap", "drag EndTack 76", "go", "100", "SpawnNextStage", "1");
        Assert.True(gameMaster.restart.activeInHierarchy);
        Run(gameMaster, "Restart");
        Assert.Equal(GameState.PLAYING, gameMaster.gameState);
        Assert.False(gameMaster.gameOverMenu.activeInHierarchy || gameMaster.instructions.activeInHierarchy);
        Assert.True(int.Parse(Text(gameMaster.score.transform.FindChild("Points").gameObject)) < 10);
    }

    [Fact]
    public void ToMainMenuGoesBackToTheTitle()
    {
        GameMaster gameMaster = Play("tap", "go", "PauseMenu", "ToMainMenu");
        Assert.Equal(GameState.TITLE, gameMaster.gameState);
        Assert.True(gameMaster.mainMenuItems.activeInHierarchy);
        Assert.False(gameMaster.gameOverMenu.activeInHierarchy || gameMaster.instructions.activeInHierarchy);
        Assert.Empty(Stages(gameMaster));
    }

    [Fact]
    public void BannerLoadsAtTheTopWhenTheGameStarts()
    {
        StringWriter output = CaptureConsole();
        Play("1");
        Assert.Equal("Banner 320x50 at Top loaded: YOUR_AD_UNIT_ID" + System.Environment.NewLine, output.ToString());
    }

    [Fact]
    public void BackgroundScrollsLeftAndWrapsEveryQuarterTile()
    {
        GameMaster gameMaster = Play("13");
        Transform scroller = gameMaster.cam.transform.FindChild("Scroller");
        // The scroller drifts 0.2 a frame away from the camera: 13 frames give −2.6, and the 14th
        // brings it to −0.2 instead of −2.8.
        Assert.Equal(-2.6f, scroller.position.x - X(gameMaster.cam), 3);
        Run(gameMaster, "1");
        Assert.Equal(-0.2f, scroller.position.x - X(gameMaster.cam), 3);
    }

    [Fact]
    public void TapToStartFadesInAndOutOverAndOver()
    {
        GameMaster gameMaster = BuildScene();
        GUIText text = gameMaster.mainMenuItems.transform.FindChild("TapToStart").GetComponent<GUIText>();
        // Every 50 frames, one second at 0.02 s a frame, alpha moves by 0.5, so a full fade out
        // and back in takes 200 frames.
        foreach (float alpha in new[] { 0.5f, 1f, 0.5f, 0f, 0.5f, 1f })
        {
            Run(gameMaster, "50");
            Assert.Equal(alpha, text.color.a, 1);
        }
    }

    [Fact]
    public void PlanetsBobUpAndDownWithinTwoUnits()
    {
        Transform sun = Play("tap").planetSelectScreen.transform.FindChild("Sun");
        float highest = 0f;
        for (int i = 0; i < 500; i++)
        {
            Engine.Frame();
            // The range allows 0.05 past 0 and past 2, and over 500 frames the Sun must also rise
            // above 1.9.
            Assert.InRange(sun.position.y, -0.05f, 2.05f);
            highest = System.Math.Max(highest, sun.position.y);
        }
        Assert.True(highest > 1.9f);
    }

    // A route runs to twelve stages past its end planet, unless it ends where it starts or at Uranus.
    [Fact]
    public void RouteEndsAfterItsLastStage()
    {
        // Each count is the number of SpawnNextStage calls before GAMEOVER: Venus to Venus takes
        // 1, Saturn to Uranus takes 13, and Sun to Venus takes 22.
        Assert.Equal(1, RouteLength("148", "148"));
        Assert.Equal(13, RouteLength("508", "580"));
        Assert.Equal(22, RouteLength("76", "148"));
    }

    private static int RouteLength(string start, string end)
    {
        return RunUntil(Play("tap", "drag StartTack " + start, "drag EndTack " + end, "go"), "SpawnNextStage", GameState.GAMEOVER);
    }

    [Fact]
    public void TapIsRefusedWithinAQuarterSecondOfAStartOrAResume()
    {
        // Counting go's frame, this tap falls on frame 12, 0.24 s, inside the quarter second and
        // so is refused; the next tap, on frame 13 at 0.26 s, flips gravity.
        GameMaster gameMaster = Play("tap", "go", "10", "tap");
        Assert.Equal(150f, Gravity(gameMaster));
        Run(gameMaster, "tap");
        Assert.Equal(-150f, Gravity(gameMaster));

        // Resuming from pause starts the quarter second again, so a tap 10 frames after the resume
        // is refused.
        Assert.Equal(150f, Gravity(Play("tap", "go", "20", "PauseMenu", "PauseMenu", "10", "tap")));
    }

    [Fact]
    public void PlayerDiesBehindTheCameraAboveOrBelow17()
    {
        // Falling 36 behind or reaching a height of ±17.5 is death, while 34 behind at a height of
        // 17 is still play.
        Vector3[] places = { new Vector3(-36f, 0f, 0f), new Vector3(0f, 17.5f, 0f), new Vector3(0f, -17.5f, 0f), new Vector3(-34f, 17f, 0f) };
        foreach (Vector3 place in places)
        {
            GameMaster gameMaster = Play("tap", "go");
            gameMaster.player.transform.position = new Vector3(X(gameMaster.cam) + place.x, place.y, 0f);
            Run(gameMaster, "1");
            Assert.Equal(place.x == -34f ? GameState.PLAYING : GameState.DEATH, gameMaster.gameState);
        }
    }
}
