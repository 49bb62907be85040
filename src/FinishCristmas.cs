/*
 * Ends a level and draws its menus. Touching the object named Player stores the player's score as
 * the level's stars. OnGUI then picks one of four screens in priority order: fail, win, pause or
 * the in-play HUD. Star counts for 25 levels are kept as a digit string under the levelProgress2
 * PlayerPrefs key. Start parses that string into levelStars and totalScore, and a collision
 * rewrites it only when the new score beats the stored one. Failing and pausing freeze
 * Time.timeScale, and Update ramps it back up after a resume.
 */
using UnityEngine;

public class FinishCristmas : MonoBehaviour {
	
	private GameObject player;
	private PlayerController playerScript;
	/// <summary>
	/// Becomes true on the first contact and never resets, so the win clip plays only once.
	/// </summary>
	private bool win;
	public int border;
	private bool pause;
	private string levelStarsString;
	private int absoluteLvlStars;
	private int currentLvlStars;
	private int lvlNumber;
	private int totalScore;
	/// <summary>
	/// Counts Escape presses while an overlay is up; the fail and pause screens load the menu only
	/// once it exceeds 1.
	/// </summary>
	private int escCount;
	public GUISkin buttonSkin;
	public Texture[] stars;
	public Texture pauseButton;
	/// <summary>
	/// One entry per level, each a single-digit star count.
	/// </summary>
	private	int[] levelStars = new int[25];
	/// <summary>
	/// Set on resume so that Update raises Time.timeScale gradually instead of jumping to full
	/// speed.
	/// </summary>
	private bool smoothStart;
	private GameObject adGameObj;
	private MyAdvertisment adScript;
	private bool adShown;
	private bool gameOver;
	public AudioClip clickClip;
	public AudioClip winClip;
	public AudioClip failClip;
	private int notEnoughScore;
	
	// Use this for initialization
	void Start () {
		
		// If no AdObj exists, every ad call below is skipped by a null check.
		adGameObj= GameObject.Find("AdObj");
		if(adGameObj!=null)
		{	
			adScript = adGameObj.GetComponent<MyAdvertisment>();
			adScript.Hide();
		}
		adShown = false;
		escCount = 0;
		totalScore = 0;
		win = false;
		// Example: scene 27 gives index 1, while the screen headers show "level - 2".
		lvlNumber = Application.loadedLevel-1-25;
		player = GameObject.Find ("Player");
		playerScript = player.GetComponent<PlayerController>();
		// Without saved progress, levelStars and absoluteLvlStars stay 0, so any positive score is
		// saved.
		if(PlayerPrefs.HasKey("levelProgress2"))
			{
				levelStarsString = PlayerPrefs.GetString("levelProgress2");
				for (int i=0; i<25; i++)
				{
					// Subtracting 48 turns a digit character into its value, e.g. '3' becomes 3,
					// so the string must hold at least 25 digits.
					levelStars[i] = levelStarsString[i]-48;//Doing this because of the way that I save my levelProgress2. It's a string and not a int
					totalScore += levelStars[i];
				}	
				absoluteLvlStars = levelStars[lvlNumber];
			}
	}
	/// <summary>
	/// Sets the flag that makes the next OnGUI draw the fail screen.
	/// </summary>
	public void Gameov()
	{
		gameOver = true;
		audio.PlayOneShot(failClip);
	}
	void OnCollisionEnter2D (Collision2D fin)
	{
		if(fin.gameObject.name=="Player")
		{
			if(win == false)
				audio.PlayOneShot(winClip);
			win = true;
			// Slows the game to a tenth of its speed rather than stopping it behind the win
			// screen.
			Time.timeScale = .1f;
			currentLvlStars = playerScript.score;
			// An equal or lower score leaves the saved string and totalScore untouched.
			if(currentLvlStars > absoluteLvlStars)
			{
				levelStars[lvlNumber] = currentLvlStars;
				levelStarsString = string.Empty;//We start from an empty string to rebuild the levelStarsString
				totalScore = 0;//We clear the totalScore, so we can add new values with out getting a higher value that is the true
				for(int i=0; i<25; i++)
				{
					// A single-digit value appends exactly one character, which keeps the layout
					// that Start reads back.
					levelStarsString += levelStars[i];
					PlayerPrefs.SetString("levelProgress2", levelStarsString);//we then save the levelStarsString
					totalScore += levelStars[i];//We then get the whole amount of stars
				}
			}
		}
	}
	void OnGUI()
	{
		GUI.skin = buttonSkin;
		if(gameOver == true)
		{
			// adShown makes Show run once per overlay; the in-play branch resets it and hides the
			// ad.
			if(adShown == false)
			{
				if(adGameObj != null)
				{
					adScript.Show();
				}
				adShown = true;
			}
			Time.timeScale = 0;
			
			// Child rects below are relative to this group, which is inset a twelfth of the width
			// on each side.
			GUI.BeginGroup(new Rect(Screen.width/12, border, Screen.width*5/6, Screen.height-border));
			GUI.Box(new Rect(0, 0, Screen.width*5/6 ,Screen.height-2*border), "FAIL level - "+ (Application.loadedLevel-25));
			if(GUI.Button (new Rect(10, 60, Screen.width*5/6-20, Screen.height/4-20), "retry"))
			{
				audio.PlayOneShot(clickClip);
				Application.LoadLevel(Application.loadedLevel);
			}
			if(GUI.Button (new Rect(10, Screen.height/4+60, Screen.width*5/12-20, Screen.height/4-20), "exit"))
			{	
				audio.PlayOneShot(clickClip);
				Application.LoadLevel(0);
			}
			// Skip is greyed out until totalScore reaches round((scene-25)*2.2); scene 30 needs 11
			// stars. The pause screen uses 2.6 instead, needing 13.
			if(totalScore < Mathf.RoundToInt((Application.loadedLevel-25)*2.2f))
				GUI.enabled = false;
			if(GUI.Button (new Rect(Screen.width*5/12+10, Screen.height/4+60, Screen.width*5/12-20, Screen.height/4-20), "skip"))
			{	
				audio.PlayOneShot(clickClip);
				Application.LoadLevel(Application.loadedLevel+1);
			}
			// Re-enables the GUI so later controls are not drawn disabled.
			GUI.enabled = true;
			if(escCount > 1)
			{
				if (Input.GetKeyUp (KeyCode.Escape))
				{
					Application.LoadLevel(0);
				}
			}
			else if(Input.GetKeyUp (KeyCode.Escape))
			{
				escCount++;
			}
			GUI.EndGroup();
		}
		//If we have won the game this will be shown
		else if(win == true)
		{
			if(adShown == false)
			{
				if(adGameObj != null)
				{
					adScript.Show();
				}
				adShown = true;
			}
			GUI.BeginGroup(new Rect(Screen.width/12, 10, Screen.width*5/6, Screen.height-20));
			GUI.Box(new Rect(0, 0, Screen.width*5/6 ,Screen.height-20), "level - "+ (Application.loadedLevel-25));
			GUI.DrawTexture (new Rect (Screen.width/3-Screen.width/12, -Screen.height/12, Screen.width*5/12, Screen.height/4), stars[playerScript.score], ScaleMode.ScaleToFit, true);
			// From scene 50 on, the chapter-end button replaces Next.
			if(Application.loadedLevel < 50)
			{
				// Example: scene 30 needs 13 stars, so a totalScore of 10 shows "You need 3 points
				// more". The click result is ignored, so this button does nothing.
				if(totalScore < Mathf.RoundToInt((Application.loadedLevel-25)*2.6f))
				{//If you need to reach a certain amount of stars this is shown the first lap
					notEnoughScore = Mathf.RoundToInt((Application.loadedLevel-25)*2.6f)-totalScore;
					GUI.Button (new Rect(10,Screen.height/4+60, Screen.width*5/6 -20, Screen.height/4-20), "You need "+notEnoughScore+"\n points more");
				}
				else if(GUI.Button (new Rect(10, Screen.height/4+60, Screen.width*5/6-20, Screen.height/4-20), "Next"))
				{//otherwize this one is shown the first lap
					audio.PlayOneShot(clickClip);
					Application.LoadLevel(Application.loadedLevel+1);
				}
			}
			else
			{//when you finnish the game this is shown.
				if(GUI.Button (new Rect(10, Screen.height/4+60, Screen.width*5/6-20, Screen.height/4-20), "Chapter end!"))
				{
					audio.PlayOneShot(clickClip);
					Application.LoadLevel(0);
				}
			}
			if(GUI.Button (new Rect(10, Screen.height/2+60, Screen.width*5/12-20, Screen.height/4-20), "Menu"))
			{
				audio.PlayOneShot(clickClip);
				Application.LoadLevel(0);
			}
			if(GUI.Button (new Rect(Screen.width*5/12+10, Screen.height/2+60, Screen.width*5/12-20, Screen.height/4-20), "Retry"))
			{
				audio.PlayOneShot(clickClip);
				Application.LoadLevel(Application.loadedLevel);
			}
			if (Input.GetKeyUp (KeyCode.Escape))
			{
				audio.PlayOneShot(clickClip);
				Application.LoadLevel(0);
			}
			GUI.EndGroup();
		}
		//If you pause the game this is shown
		else if(pause == true)
		{
			if(adShown == false)
			{
				if(adGameObj != null)
				{
					adScript.Show();
				}
				adShown = true;
			}
			// Freezes the game while the pause screen is up.
			Time.timeScale = 0;

			GUI.BeginGroup(new Rect(Screen.width/12, border, Screen.width*5/6, Screen.height-border));
			GUI.Box(new Rect(0, 0, Screen.width*5/6 ,Screen.height-2*border), "level - "+ (Application.loadedLevel-25));
			if(GUI.Button (new Rect(10, 60, Screen.width*5/6-20, Screen.height/4-20), "resume"))
			{
				audio.PlayOneShot(clickClip);
				pause = false;
				// Time.timeScale is still 0 here; Update raises it over the following frames.
				smoothStart = true;
				escCount=0;
			}
			if(GUI.Button (new Rect(10, Screen.height/4+60, Screen.width*5/12-20, Screen.height/4-20), "exit"))
			{	
				audio.PlayOneShot(clickClip);
				Application.LoadLevel(0);
			}
			if(totalScore < Mathf.RoundToInt((Application.loadedLevel-25)*2.6f))
				GUI.enabled = false;
			if(GUI.Button (new Rect(Screen.width*5/12+10, Screen.height/4+60, Screen.width*5/12-20, Screen.height/4-20), "skip"))
			{	
				audio.PlayOneShot(clickClip);
				Application.LoadLevel(Application.loadedLevel+1);
			}
			GUI.enabled = true;
			if(GUI.Button (new Rect(10, Screen.height/2+60, Screen.width*5/6-20, Screen.height/4-20), "retry"))
			{	
				audio.PlayOneShot(clickClip);
				Application.LoadLevel(Application.loadedLevel);
			}
			if(escCount > 1)
			{
				if (Input.GetKeyUp (KeyCode.Escape))
				{
					Application.LoadLevel(0);
				}
			}
			else if(Input.GetKeyUp (KeyCode.Escape))
			{
				escCount++;
			}
			GUI.EndGroup();
		}
		else
		{
			// Back in play, the ad is hidden once and adShown is cleared.
			if(adShown == true)
			{
				adShown = false;
				if(adGameObj != null)
				{
					adScript.Hide();
				}
			}
			// The negative y places the star image partly above the top edge.
			GUI.DrawTexture (new Rect (10, -Screen.height/6, Screen.width*5/12, Screen.height/4), stars[playerScript.score], ScaleMode.ScaleToFit, true);
		
			if(GUI.Button(new Rect(Screen.width-60, 10, 50, 50), pauseButton))
			{
				audio.PlayOneShot(clickClip);
				pause = true;
				// Starting at 1 means one further Escape in the pause screen raises it to 2.
				escCount = 1;
				
			}
			GUI.DrawTexture (new Rect(-Screen.width*60, 10, 50, 50) , pauseButton ,ScaleMode.ScaleToFit, true);
			
		}
	}
	void Update()
	{
		if(smoothStart == true)
		{
			// Starting from 0, adding 0.01 per frame reaches 0.8 after about 80 frames, then the
			// speed snaps to 1.
			if(Time.timeScale < 0.8f)
				Time.timeScale = Time.timeScale+0.01f;
			else
			{
				Time.timeScale = 1;
				smoothStart = false;
			}
		}
		// Escape always requests a pause, but OnGUI shows the fail and win screens before the
		// pause screen.
		if (Input.GetKeyUp (KeyCode.Escape))
		{
			pause = true;
			escCount = 1;
		}
	}
}
