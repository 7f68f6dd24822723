/*
 * Sets up a driving level chosen by LevelSelectionRikshaw.LevelNo, counts down its time limit and
 * handles the in-game buttons. Awake turns on the objects for that level, moves the Player-tagged
 * object to its start point and sets TotalSeconds. Start then copies TotalSeconds into the running
 * timer, which works because Unity runs Awake before Start. Each frame, Update calls Timer, which
 * shows the time as "mm : ss" and counts down; at zero it shows the fail dialog and freezes time.
 * Pause and resume change Time.timeScale and AudioListener.volume together.
 */
using UnityEngine;
using UnityEngine.UI;

public class uiButtons : MonoBehaviour {
    /// <summary>
    /// Levels, position, levelNoSprite and TruckLoad are indexed by LevelNo minus one, so each
    /// needs at least ten entries. Character is indexed differently: level 2 uses Character[0], and
    /// levels 7 to 10 turn on several entries, so it needs at least five.
    /// </summary>
    public GameObject[] Levels;
    public GameObject[] position;
    public GameObject[] levelNoSprite;
    public GameObject[] TruckLoad;
    public GameObject[] Character;
    public GameObject pauseDia;
    public GameObject failedDia;
    public GameObject levelSprites;
    public bool isFinishedLevel;
    // timer Variables

    public int min = 0;
    public int sec = 0;

    private string minsString;
    private string secString;

    public Text screenTimer;
    public Text score;
    public GameObject ScreenTimerGameObject;
    /// <summary>
    /// Holds the remaining seconds, including the fraction. The initial 900 is replaced in Start by
    /// the budget that Awake chose.
    /// </summary>
    private float timer = 900f;
    public int TotalSeconds = 900;
    /// <summary>
    /// Stays 1 until the time-up branch of Timer has tried to show an ad once.
    /// </summary>
    private int adPending = 1;
    
    // CameraSwitch

    public GameObject btnNext;
    private int cameramode;
    public GameObject UICanvas;
    public GameObject mainCamera;

    public AudioSource hornSound;

    void Awake()
    {
        // Time.timeScale and AudioListener.volume are global and persist across scene loads. Pause
        // and failure leave them at 0, so a reloaded or next level would start frozen and muted
        // without this reset.
        Time.timeScale = 1;
        AudioListener.volume = 1;

        // Only LevelNo values 1 to 10 match a branch. Any other value activates no level objects,
        // leaves TotalSeconds at 900 and leaves the player where the scene placed it.
        if (LevelSelectionRikshaw.LevelNo == 1)
        {
            // The time budget rises by 50 seconds per level, from 300 up to 700 at level 9, and
            // then to 800 at level 10.
            TotalSeconds = 300;

            levelNoSprite[0].SetActive(true);

            Levels[0].SetActive(true);
            TruckLoad[0].SetActive(true);

            // This needs exactly one object tagged Player in the scene. FindGameObjectWithTag
            // returns null when none exists, so these lines would then throw.
            GameObject.FindGameObjectWithTag("Player").transform.position = position[0].transform.position;
            GameObject.FindGameObjectWithTag("Player").transform.rotation = position[0].transform.rotation;

            // Hides the level banner after 5 seconds. Invoke runs on scaled time, so pausing right
            // away delays it.
            Invoke("offSprite", 5);
        }
        else if (LevelSelectionRikshaw.LevelNo == 2)
        {
            TotalSeconds = 350;

            levelNoSprite[1].SetActive(true);
            
            Levels[1].SetActive(true);
            TruckLoad[1].SetActive(true);
            // From level 2 on, extra characters are turned on as well as the level and its load.
            // The combinations are hand-picked per level, not derived from the level number.
            Character[0].SetActive(true);
            
            GameObject.FindGameObjectWithTag("Player").transform.position = position[1].transform.position;
            GameObject.FindGameObjectWithTag("Player").transform.rotation = position[1].transform.rotation;

            Invoke("offSprite", 5);

        }
        else if (LevelSelectionRikshaw.LevelNo == 3)
        {
            TotalSeconds = 400;

            levelNoSprite[2].SetActive(true);
            Levels[2].SetActive(true);
            TruckLoad[2].SetActive(true);
            Character[1].SetActive(true);

            GameObject.FindGameObjectWithTag("Player").transform.position = position[2].transform.position;
            GameObject.FindGameObjectWithTag("Player").transform.rotation = position[2].transform.rotation;

            Invoke("offSprite", 5);

        }
        else if (LevelSelectionRikshaw.LevelNo == 4)
        {
            TotalSeconds = 450;

            levelNoSprite[3].SetActive(true);
            Levels[3].SetActive(true);
            TruckLoad[3].SetActive(true);
            Character[2].SetActive(true);

            GameObject.FindGameObjectWithTag("Player").transform.position = position[3].transform.position;
            GameObject.FindGameObjectWithTag("Player").transform.rotation = position[3].transform.rotation;

            Invoke("offSprite", 5);
        }
        else if (LevelSelectionRikshaw.LevelNo == 5)
        {
            TotalSeconds = 500;

            levelNoSprite[4].SetActive(true);
            Levels[4].SetActive(true);
            TruckLoad[4].SetActive(true);
            Character[3].SetActive(true);

            GameObject.FindGameObjectWithTag("Player").transform.position = position[4].transform.position;
            GameObject.FindGameObjectWithTag("Player").transform.rotation = position[4].transform.rotation;

            Invoke("offSprite", 5);
        }
        else if (LevelSelectionRikshaw.LevelNo == 6)
        {
            TotalSeconds = 550;

            levelNoSprite[5].SetActive(true);
            Levels[5].SetActive(true);
            TruckLoad[5].SetActive(true);
            Character[4].SetActive(true);

            GameObject.FindGameObjectWithTag("Player").transform.position = position[5].transform.position;
            GameObject.FindGameObjectWithTag("Player").transform.rotation = position[5].transform.rotation;

            Invoke("offSprite", 5);

        }
        else if (LevelSelectionRikshaw.LevelNo == 7)
        {
            TotalSeconds = 600;

            levelNoSprite[6].SetActive(true);
            Levels[6].SetActive(true);
            TruckLoad[6].SetActive(true);
            Character[0].SetActive(true);
            Character[1].SetActive(true);
            Character[4].SetActive(true);

            GameObject.FindGameObjectWithTag("Player").transform.position = position[6].transform.position;
            GameObject.FindGameObjectWithTag("Player").transform.rotation = position[6].transform.rotation;

            Invoke("offSprite", 5);
        }
        else if (LevelSelectionRikshaw.LevelNo == 8)
        {
            TotalSeconds = 650;

            levelNoSprite[7].SetActive(true);
            Levels[7].SetActive(true);
            TruckLoad[7].SetActive(true);
            Character[0].SetActive(true);
            Character[1].SetActive(true);
            Character[2].SetActive(true);
            Character[4].SetActive(true);

            GameObject.FindGameObjectWithTag("Player").transform.position = position[7].transform.position;
            GameObject.FindGameObjectWithTag("Player").transform.rotation = position[7].transform.rotation;

            Invoke("offSprite", 5);

        }
        else if (LevelSelectionRikshaw.LevelNo ==9)
        {
            TotalSeconds = 700;

            levelNoSprite[8].SetActive(true);
            Levels[8].SetActive(true);
            TruckLoad[8].SetActive(true);
            Character[0].SetActive(true);
            Character[1].SetActive(true);
            Character[2].SetActive(true);
            Character[3].SetActive(true);

            GameObject.FindGameObjectWithTag("Player").transform.position = position[8].transform.position;
            GameObject.FindGameObjectWithTag("Player").transform.rotation = position[8].transform.rotation;

            Invoke("offSprite", 5);
        }
        else if (LevelSelectionRikshaw.LevelNo == 10)
        {
            TotalSeconds = 800;

            levelNoSprite[9].SetActive(true);

            Levels[9].SetActive(true);
            TruckLoad[9].SetActive(true); 
            Character[0].SetActive(true);
            Character[1].SetActive(true);
            Character[2].SetActive(true);
            Character[3].SetActive(true);
            Character[4].SetActive(true);

            GameObject.FindGameObjectWithTag("Player").transform.position = position[9].transform.position;
            GameObject.FindGameObjectWithTag("Player").transform.rotation = position[9].transform.rotation;

            Invoke("offSprite", 5);
            //next level button disable
            btnNext.SetActive(false);
        }



    }

    /// <summary>
    /// Called by name through Invoke, so renaming this method breaks the delayed hide without any
    /// compile error.
    /// </summary>
    public void offSprite()
    {
        levelSprites.SetActive(false);
    }

    void Start () 
    {
        // Calls the same reset that CameraChange uses when the pivot counter wraps, so every level
        // starts from that shared state.
        StaticVariables.reset();
        // Shows the stored total score. PlayerPrefs.GetInt returns 0 when the "score" key has
        // never been saved.
        score.text = PlayerPrefs.GetInt("score").ToString();
        // For example, level 3 sets 400 here, which Timer first shows as "06 : 40".
        timer = TotalSeconds;

        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
	}    

    private void CanvasEnable()
    {
        mainCamera.SetActive(true);
        UICanvas.SetActive(true);
    }

    // escape key goes back to the previous scene
    void Update()
    {
        Timer();
        if (Input.GetKey(KeyCode.Escape))
        {
            // Loads the scene whose build index is one lower than the current one.
            Application.LoadLevel(Application.loadedLevel - 1);
        }
    }


    //Button Controller

    public void restart()
    {
        // Reloading the scene runs Awake again, which restores timeScale. Volume is set here too,
        // because pause muted it.
        Application.LoadLevel(Application.loadedLevel);
        AudioListener.volume = 1;
    }

    public void HornBtn()
    {
        hornSound.Play();
    }

    public void pause()
    {
        // The interstitial is shown only if it has already loaded. The game pauses either way.
        if (AppodealAds.Unity.Api.Appodeal.isLoaded(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL))
        {
            AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
        }
        AudioListener.volume = 0;
        pauseDia.SetActive(true);
        // At timeScale 0, Time.deltaTime is 0, so Timer keeps running each frame but the countdown
        // stops.
        Time.timeScale = 0;
    }


    public void CameraChange()
    {
        // Advances a shared camera pivot counter. Once the counter goes above 3,
        // StaticVariables.reset is called to start the cycle again.
        StaticVariables.PivotChange++;
        if (StaticVariables.PivotChange > 3)
        {
            StaticVariables.reset();
        }

    }

    public void resume()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        pauseDia.SetActive(false);
    }

    public void next()
    {
        // Goes to build index 3. The main button below goes to build index 1.
        Application.LoadLevel(3);
    }

    public void main()
    {
        Application.LoadLevel(1);
    }

    void Timer()
    {
        Debug.Log("Timeer Calling");
        if (timer > 0)
        {
            // The cast binds before the division, so this is integer math. For example, timer
            // 125.7 becomes 125, giving min 2 and sec 5, which shows as "02 : 05".
            min = (int)timer / 60;
            sec = (int)timer % 60;

            minsString = min.ToString();
            secString = sec.ToString();

            if (sec < 10)
            {
                // The seconds get a leading zero. In the last nine seconds, with zero minutes left,
                // the timer also turns red.
                secString = "0" + secString;
                if (min == 0)
                {
                    screenTimer.color = Color.red;
                    // Shows the separate countdown object, which gets only the seconds, padded
                    // with two spaces.
                    ScreenTimerGameObject.SetActive(true);
                    screenTimer.text = "  " + secString;
                    ScreenTimerGameObject.GetComponent<Text>().text = "  " + secString;
                    Debug.Log("Time is :" + secString);
                }
            }

            // Minutes reach 10 only when at least 600 seconds remain. For example, level 7 starts
            // at 600 and shows "10 : 00".
            if (min < 10)
            {
                minsString = "0" + minsString;
            }



            screenTimer.text = minsString + " : " + secString;

            // The time is taken away after it is displayed, so the first frame shows the full
            // budget.
            timer -= Time.deltaTime;
        }
        else
        {
            Debug.Log("Fail Dialog");
            // This branch runs on every frame once time is up, because Update keeps running at
            // timeScale 0. The adPending flag limits the ad call to once per scene load.
            if (adPending == 1)
            {
                if (AppodealAds.Unity.Api.Appodeal.isLoaded(130))
                {
                    AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);
                }
                adPending = 0;
            }
            // This runs on every frame once time is up, together with the timeScale line below.
            // Restart or the main button is needed to leave the frozen state.
            failedDia.SetActive(true);
            Time.timeScale = 0;
        }
    }
}
/// <summary>
/// Movement modes declared in the order GroundState = 0, ClimbState = 1.
/// </summary>
public enum PlayerState
{
    GroundState,
    ClimbState,
};
/// <summary>
/// Holds the same two states in the opposite order, climb = 0 and groundState = 1. Casting a value
/// between this enum and PlayerState therefore swaps ground and climb.
/// </summary>
public enum playerstateDemo
{
    climb,
    groundState,
}
