/*
 * Runs a level's goal and menus: it loads and saves the best star count for each level, detects
 * the player reaching the goal, and draws the in-play, pause, win and fail screens with Unity's
 * immediate GUI. Start reads 25 digit scores from the PlayerPrefs key "levelProgress" and sums
 * them into totalScore. Hazards call Gameov, and the goal collision sets win and may overwrite the
 * stored best. OnGUI picks one screen per call, shows the ad object once per menu and hides it on
 * return to play, while Update handles Escape and the gradual time-scale ramp after resume.
 */
using UnityEngine;

public class Finish : MonoBehaviour
{

    private GameObject player;
    private PlayerController playerScript;

    /// <summary>
    /// Set on goal contact and never cleared here; it selects the win screen.
    /// </summary>
    private bool win;

    /// <summary>
    /// Top offset of the pause and fail panels in pixels; the panel boxes also lose 2 * border of
    /// height.
    /// </summary>
    public int border;
    private bool pause;

    /// <summary>
    /// One digit character per level, 25 in all, in the format stored under "levelProgress".
    /// </summary>
    private string levelStarsString;
    /// <summary>
    /// Best stored stars for this level; it stays 0 when no progress is saved, so any positive
    /// score gets saved.
    /// </summary>
    private int absoluteLvlStars;
    private int currentLvlStars;
    private int[] levelStars = new int[25];
    private int lvlNumber;

    /// <summary>
    /// Sum of all stored level stars; it gates the Next and skip buttons.
    /// </summary>
    private int totalScore;

    /// <summary>
    /// Counts Escape presses while a menu is open; pausing sets it to 1, and another Escape returns
    /// to scene 0 only once it is above 1.
    /// </summary>
    private int escCount;
    public GUISkin buttonSkin;

    public Texture[] stars;
    public Texture pauseButton;

    /// <summary>
    /// True after resume until Update has ramped timeScale back to 1.
    /// </summary>
    private bool smoothStart;

    private GameObject adGameObj;
    private MyAdvertisment adScript;
    /// <summary>
    /// Makes Show run once per menu opening and Hide run once on return to play.
    /// </summary>
    private bool adShown;
    private bool gameOver;

    public AudioClip clickClip;
    public AudioClip winClip;
    public AudioClip failClip;


    private int notEnoughScore;

    // Use this for initialization
    void Start()
    {
        adGameObj = GameObject.Find("AdObj");
        // The ad object is optional; every Show and Hide call checks adGameObj for null.
        if (adGameObj != null)
        {
            adScript = adGameObj.GetComponent<MyAdvertisment>();
            adScript.Hide();
        }
        adShown = false;
        escCount = 0;
        totalScore = 0;
        win = false;
        // Scene 0 is the menu, so scene 1 maps to slot 0; for example scene 3 reads and writes
        // levelStars[2].
        lvlNumber = Application.loadedLevel - 1;

        player = GameObject.Find("Player");
        playerScript = player.GetComponent<PlayerController>();
        
        // Without saved progress every star count and totalScore stay 0.
        if (PlayerPrefs.HasKey("levelProgress"))
        {
            levelStarsString = PlayerPrefs.GetString("levelProgress");
            for(int i = 0; i < 25; i++)
            {
                // Subtracting 48, the character code of '0', turns each digit character into its
                // value, so "3" becomes 3; the saved string must hold at least 25 characters.
                levelStars[i] = levelStarsString[i]-48;
                totalScore += levelStars[i];
            }
            absoluteLvlStars = levelStars[lvlNumber];
            
        }
    }

    public void Gameov()
    {
        // OnGUI checks this flag before win, so the fail screen takes priority.
        gameOver = true;
        audio.PlayOneShot(failClip);
    }

    void OnCollisionEnter2D(Collision2D fin)
    {
        if (fin.gameObject.name == "Player")
        {
            // The win clip plays only on the first goal contact; later contacts still rerun the
            // save below.
            if (!win)
            {
                audio.PlayOneShot(winClip);
            }
            win = true;
            
            // Slows play to a tenth of normal speed behind the win screen rather than stopping it.
            Time.timeScale = 0.1f;
            
            currentLvlStars = playerScript.score;
            // Only a result better than the stored best is saved: with 2 stored, a score of 3
            // writes 3 and a score of 2 writes nothing.
            if(currentLvlStars > absoluteLvlStars)
            {
                levelStars[lvlNumber] = currentLvlStars;
                levelStarsString = string.Empty;
                totalScore = 0;

                // Rebuilds the full 25-digit string and recomputes totalScore, so the Next gate
                // sees the new stars at once.
                for (int i = 0; i < 25; i++)
                {
                    levelStarsString += levelStars[i];
                    PlayerPrefs.SetString("levelProgress", levelStarsString);
                    totalScore += levelStars[i];
                }
            }
            
            

        }

    }

    void OnGUI()
    {
        
        GUI.skin = buttonSkin;

       // Branch order sets priority: fail first, then win, then pause, otherwise the in-play HUD.
       if (gameOver)
        {
            if (!adShown)
            {
                if (adGameObj != null)
                {
                    adScript.Show();
                }
                adShown = true;
            }

            // Freezes the game while the fail panel is up; each OnGUI call reapplies this.
            Time.timeScale = 0f;
            GUI.BeginGroup(new Rect(Screen.width / 12, border, (Screen.width * 5) / 6, Screen.height - border));
                
            GUI.Box(new Rect(0, 0, (Screen.width * 5) / 6, Screen.height - 2 * border), "FAIL level - " + Application.loadedLevel);
            if (GUI.Button(new Rect(10, 60, (Screen.width * 5) / 6 - 20, Screen.height / 4 - 20), "retry"))
            {
                audio.PlayOneShot(clickClip);
                Application.LoadLevel(Application.loadedLevel);
            }
            if (GUI.Button(new Rect(10, Screen.height /4 + 60, (Screen.width * 5) / 12 - 20, Screen.height / 4 - 20), "exit"))
            {
                audio.PlayOneShot(clickClip);
                Application.LoadLevel(0);
            }

            // Skip on fail needs totalScore of at least loadedLevel * 2.2 rounded: scene 5 needs
            // 11 and scene 3 needs 7. GUI.enabled greys out only the skip button and is restored
            // right after it.
            if(totalScore < Mathf.RoundToInt(Application.loadedLevel*2.2f)){
                GUI.enabled = false;
            }
            if (GUI.Button(new Rect((Screen.width * 5) / 12 + 10, Screen.height / 4 + 60, (Screen.width * 5) / 12 - 20, Screen.height / 4 - 20), "skip"))
            {
                audio.PlayOneShot(clickClip);
                Application.LoadLevel(Application.loadedLevel + 1);
            }
            GUI.enabled = true;


            // The first Escape here only raises escCount; once it is above 1, Escape returns to
            // scene 0.
            if (escCount > 1)
            {
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                    Application.LoadLevel(0);
                }
            }
            else if (Input.GetKeyUp(KeyCode.Escape))
            {
                escCount++;
            }

            GUI.EndGroup();
        }
        else if (win)
        {
            if (!adShown)
            {
                if (adGameObj != null)
                {
                    adScript.Show();
                }
                adShown = true;
            }
            GUI.BeginGroup(new Rect(Screen.width / 12, 10, (Screen.width * 5) / 6, Screen.height - 20));
                
            GUI.Box(new Rect(0, 0, (Screen.width*5)/6, Screen.height-20), "level - " + Application.loadedLevel);
            // The star texture is picked by the current score, so the score must stay within the
            // stars array.
            GUI.DrawTexture(new Rect(Screen.width / 3 - Screen.width / 12, -Screen.height / 12, (Screen.width * 5) / 12, Screen.height / 4), stars[playerScript.score], ScaleMode.ScaleToFit, true);

            // Scenes below 25 offer Next; scene 25 and later show a chapter-end button that leads
            // to scene 0.
            if (Application.loadedLevel < 25)
            {
                // Next needs loadedLevel * 2.6 rounded; scene 3 needs 8, so with 5 stars the
                // button reads "You need 3 points more" and does nothing.
                if (totalScore < Mathf.RoundToInt(Application.loadedLevel*2.6f))
                {
                    notEnoughScore = Mathf.RoundToInt(Application.loadedLevel * 2.6f) - totalScore;
                    GUI.Button(new Rect(10, Screen.height / 4 + 60, (Screen.width * 5) / 6 - 20, Screen.height / 4 - 20), "You need " + notEnoughScore + "\n points more");
                }
                else if (GUI.Button(new Rect(10, Screen.height / 4 + 60, (Screen.width * 5) / 6 - 20, Screen.height / 4 - 20), "Next"))
                {
                    audio.PlayOneShot(clickClip);
                    Application.LoadLevel(Application.loadedLevel + 1);
                }
            }
            else if(GUI.Button(new Rect(10, Screen.height / 4 + 60, (Screen.width * 5) / 6 - 20, Screen.height / 4 - 20), "Chapter end!"))
            {
                audio.PlayOneShot(clickClip);
                Application.LoadLevel(0);
            }

           
            if (GUI.Button(new Rect(10, Screen.height / 2 + 60, (Screen.width * 5) / 12 - 20, Screen.height / 4 - 20), "Menu"))
            {
                audio.PlayOneShot(clickClip);
                Application.LoadLevel(0);
            }
            if (GUI.Button(new Rect((Screen.width * 5) / 12 + 10, Screen.height / 2 + 60, (Screen.width * 5) / 12 - 20, Screen.height / 4 - 20), "Retry"))
            {
                audio.PlayOneShot(clickClip);
                Application.LoadLevel(Application.loadedLevel);
            }
            // On the win screen a single Escape goes straight to the menu.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                audio.PlayOneShot(clickClip);
                Application.LoadLevel(0);
            }
            GUI.EndGroup();
        }
        else if (pause)
        {
            if (!adShown)
            {
                if (adGameObj != null)
                {
                    adScript.Show();
                }
                adShown = true;
            }

            Time.timeScale = 0f;
            GUI.BeginGroup(new Rect(Screen.width / 12, border, (Screen.width * 5) / 6, Screen.height - border));
            GUI.Box(new Rect(0, 0, (Screen.width * 5) / 6, Screen.height - 2 * border), "level - " + Application.loadedLevel);
            if (GUI.Button(new Rect(10, 60, (Screen.width * 5) / 6 - 20, Screen.height / 4 - 20), "resume"))
            {
                audio.PlayOneShot(clickClip);
                pause = false;
                // Resume starts the ramp in Update instead of jumping timeScale to 1, and resets
                // escCount for the next pause.
                smoothStart = true;
                escCount = 0;
            }
            if (GUI.Button(new Rect(10, Screen.height / 4 + 60, (Screen.width * 5) / 12 - 20, Screen.height / 4 - 20), "exit"))
            {
                audio.PlayOneShot(clickClip);
                Application.LoadLevel(0);
            }

            // Skip from pause uses the same 2.6 threshold as Next, which is stricter than the fail
            // screen's 2.2.
            if (totalScore < Mathf.RoundToInt(Application.loadedLevel * 2.6f))
            {
                GUI.enabled = false;
            }
            if (GUI.Button(new Rect((Screen.width * 5) / 12 + 10, Screen.height / 4 + 60, (Screen.width * 5) / 12 - 20, Screen.height / 4 - 20), "skip"))
            {
                audio.PlayOneShot(clickClip);
                Application.LoadLevel(Application.loadedLevel + 1);
            }
            GUI.enabled = true;

            if (GUI.Button(new Rect(10, Screen.height / 2 + 60, (Screen.width * 5) / 6 - 20, Screen.height / 4 - 20), "retry"))
            {
                audio.PlayOneShot(clickClip);
                Application.LoadLevel(Application.loadedLevel);
            }

            if (escCount > 1)
            {
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                    Application.LoadLevel(0);
                }
            }
            else if (Input.GetKeyUp(KeyCode.Escape))
            {
                escCount++;
            }

            GUI.EndGroup();
        }
        else
        {
            
            // Returning to play hides the ad once and rearms adShown for the next menu.
            if (adShown)
            {
                adShown = false;
                if (adGameObj != null)
                {
                    adScript.Hide();
                }
            }
            GUI.DrawTexture(new Rect(10, -Screen.height / 6, (Screen.width * 5) / 12, Screen.height / 4), stars[playerScript.score], ScaleMode.ScaleToFit, true);

            if(GUI.Button(new Rect(Screen.width - 60, 10, 50, 50), pauseButton))
            {
                audio.PlayOneShot(clickClip);
                pause = true;
                // The on-screen pause button sets escCount to 1, as Escape does in Update.
                escCount = 1;
            }
            GUI.DrawTexture(new Rect(Screen.width * - 60, 10, 50, 50), pauseButton, ScaleMode.ScaleToFit, true);
            
        }
        
    }

    
     void Update()
    {



        
        // While below 0.8, timeScale rises by 0.01 each frame, then snaps to 1; starting from 0
        // this takes about 80 frames.
        if (smoothStart)
        {
            if (Time.timeScale < 0.8f)
            {
                Time.timeScale += 0.01f;
            }
            else
            {
                Time.timeScale = 1f;
                smoothStart = false;
            }
        }
        

        // Escape always sets pause, but the fail and win branches in OnGUI take priority, so the
        // pause menu appears only while neither is set.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            pause = true;
            escCount = 1;
        }
    }
}
