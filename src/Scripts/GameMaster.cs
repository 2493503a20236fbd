/*
 * Runs a side-scrolling runner with a title screen, a planet picker and a play loop. In play, the
 * camera, this object and the player move forward on each physics step, and a tap flips the
 * player's gravity. GameState decides what Update and FixedUpdate do. StartGame sets the stage
 * range, SpawnNextStage places the next stage prefab under currentLevel, and SpeedChange applies
 * the speed tier for stageNum. A death in a finite run rewinds to the last checkpoint, an endless
 * run ends instead, and GAMEOVER clears the level and shows the menu.
 */
using UnityEngine;
using System.Collections.Generic;
using GoogleMobileAds.Api;

/// <summary>
/// DEATH is short-lived: FixedUpdate rewinds the camera and then returns to PLAYING, or goes to
/// GAMEOVER in an endless run. PAUSED makes both Update and FixedUpdate return at once.
/// </summary>
public enum GameState
{
    TITLE = 0,
    SELECT,
    PLAYING,
    GAMEOVER,
    DEATH,
    PAUSED
};

public class GameMaster : MonoBehaviour 
{
    public GameObject cam;
    public GameObject player;
    public GameObject currentLevel;

    public GameObject planetSelectScreen;

    public GameObject score;

    public GameObject instructions;

    public GameObject gameOverMenu;

    public GameObject mainMenuItems; 

    public GameObject restart;

    /// <summary>
    /// Keyed by stage number and sparse (0–6, 10, 13, 24 and so on). SpawnNextStage shows the entry
    /// for the stage it loads, or clears the text when there is none.
    /// </summary>
    private Dictionary<int, string> instructionText = new Dictionary<int, string>();

    private float TIER_I_SPEED = 20f;
    private float TIER_II_SPEED = 26f;

    private float TIER_I_GRAVITY = 150f;
    private float TIER_II_GRAVITY = 175f;

    private float moveSpeed = 40;

    private float gameTime = 0;
    /// <summary>
    /// Spawn timers; each is reset to zero once it passes its threshold in FixedUpdate.
    /// </summary>
    private float cometSpawn = 0;
    private float asteroidSpawn = 0;

    /// <summary>
    /// X position where camera and player resume after a death in a finite run. StartGame sets it
    /// to 0 and CheckPoint sets it later.
    /// </summary>
    private float checkpoint = 0;

    /// <summary>
    /// Grows only while PLAYING. A tap flips gravity only after it passes 0.25 s, and pausing or
    /// game over sets it back to 0.
    /// </summary>
    private float inputDelay = 0f;

    /// <summary>
    /// stageNum is the last stage loaded and picks the "Stages/Stage_N" prefab. endStage is the
    /// last stage of a finite run and is -1 in endless mode.
    /// </summary>
    private int stageNum = 43;
    private int endStage = 99;
    /// <summary>
    /// Each AddSpeed call raises this count and adds 2.5 times it, so repeated boosts grow.
    /// SpeedChange sets it back to 1.
    /// </summary>
    private int moveSpeedCounter = 1;

    private float points = 0;

    public GameState gameState;

    /// <summary>
    /// StartGame copies the value into stageNum, and SpawnNextStage adds one before loading. So
    /// "Venus" (8) first loads Stage_9 and "Sun" (-1) loads Stage_0. "Neptune" starts endless mode
    /// whatever its value.
    /// </summary>
    private Dictionary<string, int> levelCorrespond = new Dictionary<string, int>();

    private bool endless = false;

    private string adUnitId = "YOUR_AD_UNIT_ID";

    private InterstitialAd inter;

    void Start()
    {
        // The interstitial must exist before RequestInter loads an ad into it.
        inter = new InterstitialAd(adUnitId);
        RequestBanner();
        RequestInter();

        // Zero gravity holds the player still on the title screen until SpeedChange sets a tier
        // gravity.
        player.GetComponent<Rigidbody2D>().gravityScale = 0;

        moveSpeed = TIER_II_SPEED;

        gameState = GameState.TITLE;

        instructionText.Add(0, "TAP anywhere on the screen to go UP or DOWN");
        instructionText.Add(1, "Touching a white panel allows you to turn once!");
        instructionText.Add(2, "Try moving accross the gaps between panels!");
        instructionText.Add(3, "Falling into space will reset the level!");
        instructionText.Add(4, "Blue points guide you on when to turn");
        instructionText.Add(5, "You are ready now! Travel accross the galaxy!");
        instructionText.Add(6, "Green Dots are checkpoints!");
        instructionText.Add(10, "Touching Metal(Grey) does not let you turn!");
        instructionText.Add(13, "Speeding UP!");
        instructionText.Add(24, "Red Skull Panels instantly restarts the level!");
        instructionText.Add(36, "Blue Arrow Panels will speed you up!");
        instructionText.Add(48, "Purple Panels will dissapear after touching them!");
        instructionText.Add(60, "Panels with a square in it are fake!");
        instructionText.Add(72, "Hyper Speeeeed!");
        instructionText.Add(83, "This is the last level, try to make it through!");
        instructionText.Add(84, "Thanks for playing!\n Credits to freesfx.co.uk for sounds!\nAnd Pixelwren and Stonebrook on OpenGameArt.Org for some images!");
        instructionText.Add(85, "And thanks to Jordan Vale & Maplebyte Studio for the fonts!");

        levelCorrespond.Add("Sun", -1);
        levelCorrespond.Add("Venus", 8);
        levelCorrespond.Add("Mercury", 22);
        levelCorrespond.Add("Earth", 34);
        levelCorrespond.Add("Mars", 46);
        levelCorrespond.Add("Jupiter", 58);
        levelCorrespond.Add("Saturn", 70);
        levelCorrespond.Add("Uranus", 82);
        levelCorrespond.Add("Neptune", -1);
        levelCorrespond.Add("Voidless", -1);

        // Replaces any inspector value with the menu's "Restart" child. PauseMenu hides it and
        // GAMEOVER shows it.
        restart = gameOverMenu.transform.FindChild("Restart").gameObject;
    }

    void Update()
    {
        if (gameState == GameState.PAUSED)
            return;

        if (gameState == GameState.PLAYING)
            inputDelay += Time.deltaTime;

        if (Input.GetMouseButtonDown(0))
        {
            // A tap on the title opens planet selection and moves the player, the camera and this
            // object back to the origin.
            if (gameState == GameState.TITLE)
            {
                gameState = GameState.SELECT;
                player.SetActive(false);
                mainMenuItems.SetActive(false);

                player.transform.position = Vector3.zero;
                cam.transform.position = new Vector3(0f, 0f, cam.transform.position.z);
                transform.position = new Vector3(0f, 0f, 0f);

                planetSelectScreen.SetActive(true);
                transform.FindChild("ClickSound").GetComponent<AudioSource>().Play();
            }
            else if (player.GetComponent<CharacterMove>().turnable && gameState == GameState.PLAYING && inputDelay > 0.25f)
            {
                GetComponent<AudioSource>().Play();
                // Negating gravityScale moves the player between floor and ceiling. Clearing
                // turnable allows only one flip until CharacterMove sets it again.
                player.GetComponent<Rigidbody2D>().gravityScale *= -1;
                player.GetComponent<CharacterMove>().turnable = false;
                player.GetComponent<CharacterMove>().isOnPanel = false;
            }
        }
    }

    void FixedUpdate() 
    {
        if (gameState == GameState.PAUSED)
            return;

        // Scrolling runs in TITLE, PLAYING and DEATH.
        if (gameState != GameState.SELECT && gameState != GameState.GAMEOVER)
        {
            float playerSpeed = moveSpeed;
            // A player behind the camera moves 15% faster to catch up: at moveSpeed 26 it covers
            // 29.9 units per second.
            if (player.transform.position.x < cam.transform.position.x)
                playerSpeed = moveSpeed + moveSpeed * 0.15f;
            float playerDistance = playerSpeed * Time.deltaTime;

            // The camera's y stays at 0. This object follows the camera, so comets and debris
            // spawned from transform.position stay level with the view.
            cam.transform.position = new Vector3(cam.transform.position.x + moveSpeed * Time.deltaTime, 0, cam.transform.position.z);
            GetComponent<Rigidbody2D>().MovePosition(cam.transform.position);

            player.GetComponent<CharacterMove>().Move(playerDistance);
        }

        if (gameState == GameState.TITLE)
        {
            cometSpawn += Time.deltaTime;

            if (cometSpawn > 0.5f)
            {
                cometSpawn = 0;
                SpawnComet();
            }
        }
        else if (gameState == GameState.PLAYING)
        {
            gameTime += Time.deltaTime;
            cometSpawn += Time.deltaTime;
            asteroidSpawn += Time.deltaTime;

            // Adds moveSpeed × 10 × timeScale points per second of game time. For example, 26 × 10
            // × 1.25 gives 325.
            points += moveSpeed * 10f * Time.deltaTime * Time.timeScale;
            score.transform.FindChild("Points").GetComponent<GUIText>().text = ((int)points).ToString();

            // Comets come every 1 s in play, against every 0.5 s on the title.
            if (cometSpawn > 1f)
            {
                cometSpawn = 0;
                SpawnComet();
            }

            if (asteroidSpawn > 2f)
            {
                asteroidSpawn = 0;
                SpawnAsteroid();
            }

            // The player dies when it is 35 units behind the camera or outside the band from y =
            // -17 to 17.
            if (player.transform.position.x < cam.transform.position.x - 35f ||
                player.transform.position.y > 17f || player.transform.position.y < -17f)
            {
                gameState = GameState.DEATH;
                player.SetActive(false);

            }
        } else if (gameState == GameState.DEATH)
        {
            // While DEATH lasts, points drain ten times faster than they were earned.
            points -= moveSpeed * 10f * Time.deltaTime * Time.timeScale * 10;
            score.transform.FindChild("Points").GetComponent<GUIText>().text = ((int)points).ToString();
            if (endless)
            {
                gameState = GameState.GAMEOVER;
            }
            else if (cam.transform.position.x > checkpoint)
            {
                // The camera rewinds at ten times moveSpeed (260 units per second at 26) until it
                // reaches the checkpoint x.
                cam.transform.position = new Vector3(cam.transform.position.x - (moveSpeed * 10f) * Time.deltaTime, 0, -10);
            }
            else 
            {
                cam.transform.position = new Vector3(checkpoint, 0, -10);
                player.transform.position = new Vector3(checkpoint, 0, 0);

                // Gravity is made positive before SpeedChange, so SpeedChange sees down = 1 and
                // the player respawns on the floor side.
                if (player.GetComponent<Rigidbody2D>().gravityScale < 0f)
                    player.GetComponent<Rigidbody2D>().gravityScale *= -1;

                player.GetComponent<CharacterMove>().turnable = true;
                SpeedChange();
                gameState = GameState.PLAYING;
                player.SetActive(true);
                moveSpeedCounter = 1;
            }
        }
        else if (gameState == GameState.GAMEOVER)
        {
            // The state stays GAMEOVER until Restart or ToMainMenu changes it, so this branch
            // repeats every physics step. That includes showing the interstitial whenever it
            // reports loaded.
            if (inter.IsLoaded())
                inter.Show();

            cam.transform.position = new Vector3(0, cam.transform.position.y, cam.transform.position.z);

            foreach (Transform child in currentLevel.transform)
                GameObject.Destroy(child.gameObject);
            instructions.SetActive(false);
            gameOverMenu.SetActive(true);
            inputDelay = 0f;
            // Positive gravity makes the next run start on the floor side.
            player.GetComponent<Rigidbody2D>().gravityScale = Mathf.Abs(player.GetComponent<Rigidbody2D>().gravityScale);
            gameOverMenu.transform.FindChild("GameOver").GetComponent<GUIText>().text = "-Game Over-";
            restart.SetActive(true);
        }
    }

    void OnMouseDown()
    {
    }
    
    void SpawnComet()
    {
    	GameObject comet = GameObject.Instantiate(Resources.Load<GameObject>("Comet"));
    	// Places a comet 20 to 130 units ahead of this object (30 plus a value from -10 to 100)
    	// and 18 units above it.
    	comet.transform.position = new Vector3(transform.position.x + 30 + (Random.Range(-10f, 100f)), transform.position.y + 18, transform.position.z);
	}

	void SpawnAsteroid()
	{
		// The integer Random.Range excludes its upper bound, so this picks Debris_0 through
		// Debris_5.
		GameObject debris = GameObject.Instantiate(Resources.Load<GameObject>("Debris/Debris_" + Random.Range(0,6).ToString()));
		// The debris comes near the top or bottom edge (±15) with up to about 2 units of jitter,
		// 30 units ahead.
		float yPos = Random.Range(0f,1f) > 0.5f ? -15f : 15f;
		debris.transform.position = new Vector3(transform.position.x + 30f, transform.position.y + yPos + Random.Range(-2f, 2.1f), transform.position.z);
	}

    public void SpawnNextStage(Vector3 endPoint)
    {
        // The run ends when stageNum is endStage + 1. Earth to Mars gives stageNum 34 and endStage
        // 58, so Stage_35 through Stage_59 load and the next call ends the run.
        if (!endless && endStage + 1 == stageNum)
        {
            gameState = GameState.GAMEOVER;
            return;
        }

        if (endless)
        {
            // Any stage from 0 to 83 can be picked, and repeats are allowed.
            stageNum = Random.Range(0, 84);
        }
        else
            stageNum++;
        if (instructionText.ContainsKey(stageNum))
            instructions.GetComponent<GUIText>().text = instructionText[stageNum];
        else
            instructions.GetComponent<GUIText>().text = string.Empty;
        GameObject nextLevel = GameObject.Instantiate(Resources.Load<GameObject>("Stages/Stage_" + stageNum.ToString()));
        // The stage takes x and z from endPoint but keeps the prefab's own y.
        nextLevel.transform.position = new Vector3(endPoint.x, nextLevel.transform.position.y, endPoint.z);
        nextLevel.SetActive(true);
        // As a child of currentLevel, the stage is removed by GAMEOVER, Reset and CheckPoint.
        nextLevel.transform.parent = currentLevel.transform;
        // Calling this for each stage makes the tier changes at stages 13 and 72 take effect.
        SpeedChange();
    }

    public void SpeedChange()
    {
        // Keeps the side the player is on: negative gravity means it is on the ceiling.
        bool isGrounded = player.GetComponent<Rigidbody2D>().gravityScale >= 0;

        int down = isGrounded ? 1 : -1;
        moveSpeedCounter = 1;
        // Stages 0–12 run at speed 20 and scale 1. Stages 13–71 run at 26 and 1.25, and stage 72
        // up at 26 and 1.5. For example, stage 13 on the ceiling gives gravity -175. Any AddSpeed
        // boost is discarded.
        if (stageNum <= 12)
        {
            moveSpeed = TIER_I_SPEED;
            player.GetComponent<Rigidbody2D>().gravityScale = TIER_I_GRAVITY * down;
            Time.timeScale = 1f;
        }
        else if (stageNum < 72)
        {
            moveSpeed = TIER_II_SPEED;
            player.GetComponent<Rigidbody2D>().gravityScale = TIER_II_GRAVITY * down;
            Time.timeScale = 1.25f;
        }
        else if (stageNum >= 72)
        {
            moveSpeed = TIER_II_SPEED;
            player.GetComponent<Rigidbody2D>().gravityScale = TIER_II_GRAVITY * down;
            Time.timeScale = 1.5f;
        }
    }

    public void StartGame(string startPoint, string endPoint)
    {
        planetSelectScreen.SetActive(false);
        player.SetActive(true);
        checkpoint = 0;

        // Neptune at either end starts an endless run from a random stage.
        if (startPoint == "Neptune" || endPoint == "Neptune")
        {
            endless = true;
            stageNum = Random.Range(0, 84);
            endStage = -1;
        }
        else
        {
            stageNum = levelCorrespond[startPoint];
            endless = false;
            // startPoint and endPoint must be keys of levelCorrespond, since the Dictionary
            // indexer throws KeyNotFoundException otherwise. Uranus, or the same planet at both
            // ends, stops at the end value. Other ends add 12 stages.
            if (endPoint == "Uranus" || startPoint == endPoint)
            {
                endStage = levelCorrespond[endPoint];
            }
            else
                endStage = levelCorrespond[endPoint] + 12;
        }

        SpawnNextStage(Vector3.zero);
        SpeedChange();
        moveSpeedCounter = 0;
        gameState = GameState.PLAYING;
        score.SetActive(true);
        instructions.SetActive(true);
        if (endless)
            instructions.SetActive(false);
        transform.position = new Vector3(0, 0, -2);
    }

    public void AddSpeed()
    {
        // Starting from SpeedChange (count 1, speed 26), the first call gives 31 and the second
        // gives 38.5.
        moveSpeedCounter++;
        moveSpeed += 2.5f * moveSpeedCounter;
    }

    public void RemoveSpeed()
    {
        // SpeedChange restores the tier speed and leaves the count at 1.
        moveSpeedCounter = 0;
        SpeedChange();
    }

    public void CheckPoint()
    {
        if (endless)
            return;

        // Only finite runs record this object's x. Every stage whose name lacks stageNum as text
        // is then destroyed. This is a substring test, so with stageNum 5 a name containing 15
        // also stays.
        checkpoint = transform.position.x;
        foreach (Transform child in currentLevel.transform)
        {
            if (!child.name.Contains(stageNum.ToString()))
                GameObject.Destroy(child.gameObject);
        }
    }

    public void Restart()
    {
        Reset();
        gameState = GameState.PLAYING; 
        // Always starts a new endless run.
        StartGame("Neptune", "Neptune");
    }

    public void ToMainMenu()
    {
        Reset();
        mainMenuItems.SetActive(true);
        instructions.SetActive(false);
        gameState = GameState.TITLE;
    }

    private void Reset()
    {
        foreach (Transform child in currentLevel.transform)
            GameObject.Destroy(child.gameObject);
        // The player is placed at the camera's x and y so that it appears on screen.
        player.transform.position = new Vector3(cam.transform.position.x, 
                                                cam.transform.position.y, 0);
        gameOverMenu.SetActive(false);

        points = 0;
        score.transform.FindChild("Points").GetComponent<GUIText>().text = ((int)points).ToString();
    }

    public void PauseMenu()
    {
        // Only PLAYING and PAUSED can toggle the pause menu, and the state follows whether the
        // menu is visible.
        if (gameState == GameState.PLAYING || gameState == GameState.PAUSED)
        {
            gameOverMenu.SetActive(!gameOverMenu.activeInHierarchy);
            gameState = gameOverMenu.activeInHierarchy ? GameState.PAUSED : GameState.PLAYING;
            gameOverMenu.transform.FindChild("GameOver").GetComponent<GUIText>().text = "-Paused-";
            inputDelay = 0;
            restart.SetActive(false);
        }
    }

    private void RequestBanner()
    {
        // A standard-size banner at the top of the screen. The reference is not kept.
        BannerView banner = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
        AdRequest req = new AdRequest.Builder().Build();

        banner.LoadAd(req);
    }

    private void RequestInter()
    {
        AdRequest req = new AdRequest.Builder().Build();
        inter.LoadAd(req);
    }
}
