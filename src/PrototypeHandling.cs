/*
 * Runs one level: clicking a block tagged "blk" selects it and removes it once a one-second
 * cooldown has run out, and the current season's characters decide whether the level is won. Awake
 * looks up scene objects by name and fills empty slots of the season character arrays. Start then
 * calls Init, which turns on only the current season's characters, points activechars at them and
 * tells SeasonCamera which camera to show. Update runs the cooldown, clicks and win check, and
 * GameOver ends the run once, reports a win to UnlockManager and hands over to MenuSwitcher.
 */
using System;
using UnityEngine;

public class PrototypeHandling : MonoBehaviour {

    public enum Season
    {
        Spring,
        EarlySummer,
        LaterSummer,
        Winter
    }

    public bool won = false; // Prüft, ob der Spieler gewonnen hat
    public bool firstmove = true; // Prüft, ob der Spieler visher einen Zug gemacht hat
    /// <summary>
    /// Update lowers this by deltaTime every unpaused frame, and each block removal sets it back to
    /// waittime. Because it starts at 0 and is lowered before the click check, the very first click
    /// removes its block at once.
    /// </summary>
    public float timer = 0; // Zeit zwischen Tiereliminierung und freischalten
    private float waittime = 1; // How Much shall the time rise?
    public bool paused = false; // Prüft, ob das Spiel gerade pausiert ist
    private bool gameoverdone = false; // Prüft, ob gameover für einen beendeten Spieldurchlauf schon geteriggert wurde
    /// <summary>
    /// Rises by one per removed block, and each new value is passed to
    /// MenuSwitcher.UpdateNrButtons.
    /// </summary>
    private int nrofmoves = 0;
    public string levelname = String.Empty; // Name des Levels
    
    public Rigidbody2D[] allbodys;

    public GameObject circletimer;

    public MenuSwitcher menuswitch; // Referenz
    public SeasonCamera seasoncam; // Referenz

    public Season currentSeason; // derzeitige Season

    /// <summary>
    /// Init points this at one of the four season arrays; Update and GameOver read it, so Init must
    /// have run before the first Update.
    /// </summary>
    public Character[] activechars;

    public Character[] SpringChars; //Spring Characters


    public Character[] EarlyChars; //Early Summer Characters
    public Character[] LateChars; //Late Summer Characters
    public Character[] WinterChars; //Winter Characters

    public SpriteRenderer spriteren;
    /// <summary>
    /// The last clicked block; Update destroys it when the cooldown reaches zero, so a click made
    /// during the cooldown still takes effect later.
    /// </summary>
    private GameObject preselected; // Welches Objekt wurde als letztes ausgewählt

    public GameObject deleteparticle; // Prtikeleffekt beim Verschwinden einer Blase
    public GameObject happyparticle;
    public GameObject unhappyparticle;
    /// <summary>
    /// Set by GameOver(true); while it is true, Update skips the win check.
    /// </summary>
    public bool showwin;
    public bool showloose;

	// Use this for initialization
    void Awake()
    {
        // Each named object must exist in the scene, or GetComponent is called on null and Awake
        // throws.
        seasoncam = GameObject.Find("Backgroundsystem").GetComponent<SeasonCamera>(); // Referenz
        circletimer = GameObject.Find("timebar"); // Referenz
        menuswitch = GameObject.Find("UICamera").GetComponent<MenuSwitcher>(); // Referenz
		
		
		levelname = Application.loadedLevelName;
		// Drops the last character of the scene name, then removes the "Level_" prefix, so
		// "Level_3b" becomes "Level_3" and then "3".
		levelname = levelname.Substring(0, levelname.Length-1);
		levelname = levelname.Replace("Level_", String.Empty);
        // The inspector arrays must already have at least these lengths (Spring 1, Early 2, Late
        // 3, Winter 3), or these indexes throw.
        if (SpringChars[0] == null)
            SpringChars[0] = GameObject.Find("Teenager").GetComponent<Character>();
        if (EarlyChars[0] == null)			
            EarlyChars[0] = GameObject.Find("Mann_Early").GetComponent<Character>();
        if (EarlyChars[1] == null)
            EarlyChars[1] = GameObject.Find("Frau_Early").GetComponent<Character>();

        if (LateChars[0] == null)
            LateChars[0] = GameObject.Find("Mann_Late").GetComponent<Character>();
        if (LateChars[1] == null)
            LateChars[1] = GameObject.Find("Frau_Late").GetComponent<Character>();
        if (LateChars[2] == null)
            LateChars[2] = GameObject.Find("Kind").GetComponent<Character>();

        if (WinterChars[0] == null)
            WinterChars[0] = GameObject.Find("Mann_Alt").GetComponent<Character>();
        if (WinterChars[1] == null)
            WinterChars[1] = GameObject.Find("Frau_Alt").GetComponent<Character>();
        if (WinterChars[2] == null)
            WinterChars[2] = GameObject.Find("Hund").GetComponent<Character>();
        
   }

    void Start()
    {
        // The time scale goes back to 1 before Start returns, so the tiny value is in force only
        // while Init runs.
        Time.timeScale = 0.0001f;
        Init();
        Time.timeScale = 1;
    }

    /// <summary>
    /// Any null entry in any of the four arrays throws here. A Season value without a case leaves
    /// every character and activechars as they were.
    /// </summary>
    public void Init()
    {

        switch (currentSeason)
        {
            case Season.Spring:
                for (int i = 0; i < SpringChars.Length; i++)
                {
                    SpringChars[i].gameObject.SetActive(true);
                    SpringChars[i].therigid.isKinematic = false;
                }

                for (int i = 0; i < EarlyChars.Length; i++)
                    EarlyChars[i].gameObject.SetActive(false);

                for (int i = 0; i < LateChars.Length; i++)
                    LateChars[i].gameObject.SetActive(false);
                
                for (int i = 0; i < WinterChars.Length; i++)
                    WinterChars[i].gameObject.SetActive(false);
                
                activechars = SpringChars;
                // ShowSeason takes the enum position plus one: Spring is 1 and Winter is 4.
                seasoncam.ShowSeason(1);
                break;
            case Season.EarlySummer:
                for (int i = 0; i < SpringChars.Length; i++)
                    SpringChars[i].gameObject.SetActive(false);

                for (int i = 0; i < EarlyChars.Length; i++)
                {
                    EarlyChars[i].gameObject.SetActive(true);
                    EarlyChars[i].therigid.isKinematic = false;
                }

                for (int i = 0; i < LateChars.Length; i++)
                    LateChars[i].gameObject.SetActive(false);

                for (int i = 0; i < WinterChars.Length; i++)
                    WinterChars[i].gameObject.SetActive(false);

                activechars = EarlyChars;
                seasoncam.ShowSeason(2);
                
                break;
            case Season.LaterSummer:
                for (int i = 0; i < SpringChars.Length; i++)
                    SpringChars[i].gameObject.SetActive(false);

                for (int i = 0; i < EarlyChars.Length; i++)
                    EarlyChars[i].gameObject.SetActive(false);

                for (int i = 0; i < LateChars.Length; i++)
                {
                    LateChars[i].gameObject.SetActive(true);
                    LateChars[i].therigid.isKinematic = false;
                }


                for (int i = 0; i < WinterChars.Length; i++)
                    WinterChars[i].gameObject.SetActive(false);
                activechars = LateChars;
                seasoncam.ShowSeason(3);
                break;
            case Season.Winter:
                for (int i = 0; i < SpringChars.Length; i++)
                    SpringChars[i].gameObject.SetActive(false);

                for (int i = 0; i < EarlyChars.Length; i++)
                    EarlyChars[i].gameObject.SetActive(false);

                for (int i = 0; i < LateChars.Length; i++)
                    LateChars[i].gameObject.SetActive(false);


                for (int i = 0; i < WinterChars.Length; i++)
                {
                    WinterChars[i].gameObject.SetActive(true);
                    WinterChars[i].therigid.isKinematic = false;
                }
                activechars = WinterChars;
                seasoncam.ShowSeason(4);
                break;
            default:
                break;
        }
    }

	// Update is called once per frame
	void Update () 
	{

        // Pausing stops the countdown, clicks and the win check all together.
        if (paused == false)
        {
            timer -= Time.deltaTime; // Countdown

            

            if (preselected != null && timer <= 0) // Im Countdown wird die zuvor ausgewählte Blase zerstört (umgehen der Pausenlogik)
            {
                if (deleteparticle)
                    Instantiate(deleteparticle, preselected.transform.GetChild(0).transform.position, deleteparticle.transform.rotation);

                nrofmoves++;
                menuswitch.UpdateNrButtons(nrofmoves);

                // After this Destroy, Unity's null check on preselected turns true from the next
                // frame on, so the same block is not removed twice.
                Destroy(preselected);

				SoundMachine.Instance.StartExternalSoundPlay(0);
				
                timer = waittime;
            }

            if (circletimer != null) // Set color of timebar
                circletimer.renderer.material.SetFloat("_Cutoff", Mathf.Lerp(0.011f, 0.989f, timer));
            
 
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                // KeyDown sorgt dafür, dass nur ein Klick als Klick interpretiert wird. Nicht partout.
                // Checkt Welches Objekt angeklickt wurde, falls es eine Schablone ist, die es so sein sollte, so zerstöre diese

                Ray screenray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // 100 is the longest distance the ray is tested.
                RaycastHit2D thehit = Physics2D.GetRayIntersection(screenray, 100);

                if (thehit.collider!=null)
                {
                    if (thehit.transform.gameObject.tag == "blk")
                    {
                        // Only the first block click unfreezes the shapes; ShapeObject keeps
                        // itself kinematic while firstmove is still true.
                        if (firstmove)
                        {
                            firstmove = false;
                            StartPhysics();
                        }
						
						// The previous selection goes back to white and the new one is tinted
						// green, using the first SpriteRenderer that GetComponentsInChildren
						// finds, which can be the block itself.
						if(spriteren != null)
							spriteren.color = new Color(1,1,1);
						spriteren = thehit.transform.gameObject.GetComponentsInChildren<SpriteRenderer>()[0];
						spriteren.color = new Color(0.6f, 0.9f, 0.6f);
						preselected = thehit.transform.gameObject;
						
                        // The test is strictly below zero; the countdown has already run this
                        // frame, so a timer that was 0 is now negative.
                        if (timer < 0)
                        {
                            if (deleteparticle)
                                Instantiate(deleteparticle, thehit.transform.GetChild(0).transform.position, deleteparticle.transform.rotation);

                            nrofmoves++;
                            menuswitch.UpdateNrButtons(nrofmoves);

                            Destroy(thehit.transform.gameObject);

							SoundMachine.Instance.StartExternalSoundPlay(0);
							
                            timer = waittime;
                        }
                    }
                    // Clicking a character tagged "cha" removes nothing; it only calls MakeAngry
                    // on that character.
                    if (thehit.transform.gameObject.tag == "cha")
                    {
                        Character thechar = thehit.transform.gameObject.GetComponent<Character>();
                        if (thechar)
                            thechar.MakeAngry();
                    }
                }
            }

            // A win needs every active character to have readyforwin set and a horizontal velocity
            // of exactly 0. With an empty activechars array the flag stays true and the level is
            // won at once.
            bool thethingswon = true;

            if (!showwin)
            {
                for (int i = 0; i < activechars.Length; i++)
                {
                    if (!activechars[i].readyforwin)
                        thethingswon = false;
                    else
                    {
                        if (activechars[i].rigidbody2D.velocity.x != 0)
                            thethingswon = false;
                    }
                }
            }
            else
            {
                // To Prevent Win Level when Win-Dialogue is open
                thethingswon = false;
            }

            

            if (thethingswon)
            {
                GameOver(true);
            }
        }
	}

    void OnGUI()
    {
    }

    
    /// <summary>
    /// Sets each active character's face and effect to match the result, then disables each
    /// Character component.
    /// </summary>
    public void GameOver(bool win)
    {
        if (!gameoverdone) // Prüft, ob gameover vorher schon mal geteriggert wurde, um es nur einmal zu tun
        {
            gameoverdone = true; // Setzt gameover auf geteriggert, um Wiederholung auszuschließen
            for (int i = 0; i < activechars.Length; i++)
            {
                if (win)
                {
                    if (happyparticle)
                        Instantiate(happyparticle, activechars[i].transform.GetChild(0).transform.position+Vector3.forward, happyparticle.transform.rotation);

                    if (activechars[i].theface != null)
                        activechars[i].theface.sprite = activechars[i].sprite_happy;

                    
                    
                }
                else
                {
                    if (unhappyparticle)
                        Instantiate(unhappyparticle, activechars[i].transform.GetChild(0).transform.position + Vector3.forward, unhappyparticle.transform.rotation);

                    if (activechars[i].theface != null)
                        activechars[i].theface.sprite = activechars[i].sprite_sad;

                }

                activechars[i].enabled = false;
            }

            UnlockManager unlocker = UnlockManager.Instance;
            if (win)
            {
                showwin = true;
                SoundMachine.Instance.StartExternalSoundPlay(3);
                
                // Reports the full scene name, not the shortened levelname.
                unlocker.ReportLevelWin(Application.loadedLevelName);
            }
            else
            {
                showloose = true; // MenuSwitcher - Hat der Spieler verloren, blende Verlust Nachricht ein
                SoundMachine.Instance.StartExternalSoundPlay(2);
            }

            // The game is paused first and the result screen opened second.
            menuswitch.GoIntoPause(); // Lege das Spiel auf Pause
            menuswitch.Do_GoToResultscreen(win);
        }
    }
	
	private void StartPhysics()
	{
        // FindObjectsOfType returns only active objects, so inactive shapes stay kinematic.
        ShapeObject[] shapes = (ShapeObject[])FindObjectsOfType(typeof(ShapeObject));

        foreach (ShapeObject item in shapes)
        {
            item.MakeMeActive();
        }
		
	}
    
}
