/*
 * Drives the menus and level flow of a season-based puzzle game: it switches between menu screens
 * by playing each screen's end and start animations, and loads level scenes behind a closing
 * switch animation. UI buttons are wired in OnEnable, and OnTK2DClick turns each button's object
 * name into a call to a public method on this class, usually one of the Do_ methods. Player
 * choices and progress are kept in PlayerPrefs keys, and these carry state across scene loads: the
 * selected season, the tutorial flag, the level-menu return flag, challenge draws, and ratings and
 * replay counts per level. Start reads those keys when a scene opens, sets up the counters, screen
 * and season view, and then asks the challenge manager to check for a challenge.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Reflection;

using System.Xml.Serialization;

public class MenuSwitcher : MonoBehaviour
{
    private bool debugversion;

    private bool enabledebuggui;
    /// <summary>
    /// Texture drawn by OnGUI behind the debug rating text while that overlay is on.
    /// </summary>
    public Texture2D blackblack;
    /// <summary>
    /// Replay count for the current level, raised by each restart or replay and saved under the
    /// scene name plus "r".
    /// </summary>
    public int debuglevelreplays;
    /// <summary>
    /// Text built by ShowMeResult and shown by OnGUI once enabledebuggui is set.
    /// </summary>
    private string debugoutput = string.Empty;
	
	/// <summary>
	/// The numeric values double as indices into screenanims, startanims and endanims, and
	/// Do_ToMenu takes the same numbers from buttons, so the order here must match those arrays.
	/// </summary>
	public enum screen {
		loading		= 0,
		splashs		= 1,
		title		= 2,
		start		= 3,
		levelselect	= 4,
		axamenu		= 5,
		challengefromfriend	= 6,
		game		= 7,
		pause		= 8,
		result		= 9,
        resultloose = 10,
        challengetofriend = 11,
        DEBUGRating = 12,
	};
    /// <summary>
    /// Screen whose animation last started; SwitchMenu only updates it after the new screen's start
    /// animation has begun.
    /// </summary>
    public screen currentScreen = screen.title;
	public screen targetScreen = screen.title;
	
	/// <summary>
	/// When true, Start plays the opening switch animation; when false, the scene can open straight
	/// on the level select if the previous scene asked for it.
	/// </summary>
	public bool startwithswitch = true;

    /// <summary>
    /// Zero-based season index: 0, 1, 2 and 3 map to the level suffixes "s", "e", "l" and "w".
    /// </summary>
    public int selectedSeason;

    public int unlockedSeason = 1;
    public int[] unlockedInSeason;
    /// <summary>
    /// Upper bound on how far Do_SwitchSeason can step forward, on top of the unlocked seasons;
    /// with 4 the last index that can be reached is 3.
    /// </summary>
    private int debugseasonsfree = 4;

	/// <summary>
	/// The level button arrays are indexed by level number minus one; UpdateSeasonButtons walks
	/// indices 0 to 14, so each needs at least 15 entries.
	/// </summary>
	public Collider[] levelButtonColliders;
	public tk2dSprite[] levelButtonSprites;
    public SpriteRenderer[] levelButtonsNews;
    public tk2dSprite audiosymbol;
    /// <summary>
    /// Index 0 is the arrow that steps to the previous season and index 1 the arrow that steps to
    /// the next, judging by which one UpdateSeasonButtons hides at season 0.
    /// </summary>
    public GameObject[] levelArrows;

	public tk2dTextMesh seasonText1;
    public tk2dTextMesh seasonText2;
	public SpriteRenderer portraitsprite;
	public Sprite[] portraitsprites;


    //FinishScreen
    public SpriteRenderer unlocksprite;
    public Sprite[] unlocksprites;
    public MeshRenderer[] unlocktexts;
    public tk2dTextMesh[] unlockdynamictext;
    public MeshRenderer[] hideforunlock;

    public SpriteRenderer completesprite;
    public Sprite[] completesprites;
    public MeshRenderer[] completedynamictext;
	
	//Tutorial
	public GameObject tutorial;
    public GameObject tutorial2;
    public SpriteRenderer tutorialpicture;
    public Sprite[] tutorialpictures;
    /// <summary>
    /// Tutorial page index from 0 to 2; the localized text keys use this index plus one.
    /// </summary>
    private int currenttuttorialscreen = 0;
    public tk2dTextMesh tutorialtoptext1;
    public tk2dTextMesh tutorialtoptext2;
    public tk2dTextMesh tutorialbottomtext1;
    public tk2dTextMesh tutorialbottomtext2;
    /// <summary>
    /// Screen number to go to once the tutorial is done; only the level select value leads to a
    /// switch in Do_RequestMenu.
    /// </summary>
    private int pretutorialbuffer = (int)screen.levelselect;

    //Challenge
    public Texture2D miniswitch;
    /// <summary>
    /// Draw counters: 0 counts the draws made, 1 and 6 show the challenge's draw budget, and 2 to 5
    /// mirror the count in other views.
    /// </summary>
    public tk2dTextMesh[] thenumbers;

	/// <summary>
	/// Animations indexed by the screen enum value; a null entry means that screen has no animation
	/// and is switched silently.
	/// </summary>
	public Animation[] screenanims;
	public AnimationClip[] startanims;
	public AnimationClip[] endanims;
	
	public Animation switchanimation;
	public AnimationClip switchopen;
	public AnimationClip switchclose;

    /// <summary>
    /// Buttons whose clicks are routed through OnTK2DClick; null entries are allowed and skipped.
    /// </summary>
    public tk2dUIItem[] wiredButtons;

    public Challenge.ChallengeManager cManager;
    private SeasonCamera cameramanager;

    private SoundMachine sm;


    //---------
	//Functions
	//---------
	
	void OnEnable() {
        // Subscribes here and unsubscribes in OnDisable, so disabling and re-enabling the object
        // does not attach the handler twice.
        foreach (var i in wiredButtons) {
            if (i != null) {
                i.OnClickUIItem += OnTK2DClick;
            }
        }	
	}
	
	void OnDisable() {
        foreach (var i in wiredButtons) {
            if (i != null) {
                i.OnClickUIItem -= OnTK2DClick;
            }
        }		
	}
	
	/// <summary>
	/// The three GameObject.Find lookups need objects with exactly these names in the scene;
	/// without them the later calls fail.
	/// </summary>
	void Start() {
        this.cManager = GameObject.Find("ChallengeManager").transform.GetComponent<Challenge.ChallengeManager>();
        this.sm = GameObject.Find("Soundmachine").GetComponent<SoundMachine>();
        this.cameramanager = GameObject.Find("Backgroundsystem").GetComponent<SeasonCamera>();
		
		
		//now we start in main menu
        int tolevelmenu = 0;
		// A fresh opening resets the draw counters and opens the switch animation; otherwise the
		// ToLevelMenu flag decides whether to start on the level select.
		if (startwithswitch) {
            this.InitNrButtons();

			switchanimation.clip = switchopen;
			switchanimation.Play();
		} else {
            tolevelmenu = PlayerPrefs.GetInt("ToLevelMenu");

            if(tolevelmenu == 1) {
                currentScreen = screen.levelselect;
            }
		}
		
		// Plays the start animation of whichever screen was picked above, title by default.
		StartMenu(currentScreen);

        // The season is read after the screen starts but before UpdateSeasonButtons, so the level
        // buttons and camera layout show the saved season.
        this.selectedSeason = PlayerPrefs.GetInt("SelectedSeason");

        if (tolevelmenu == 1) {
            this.UpdateSeasonButtons();
        }

        // Sets the audio icon from the music track's current enabled state, so it stays right
        // across scene loads.
        if (sm.musicTrack.enabled) {
            this.audiosymbol.spriteId = this.audiosymbol.GetSpriteIdByName("audio-on");
        }
        else {
            this.audiosymbol.spriteId = this.audiosymbol.GetSpriteIdByName("audio-off");
        }

        // The flag is cleared after use, so only the very next scene load opens on the level
        // select.
        PlayerPrefs.SetInt("ToLevelMenu", 0);

        this.cManager.CheckForChallenge();
    }

    /// <summary>
    /// Keyboard shortcuts switch straight to the start, title and level select screens.
    /// </summary>
    void Update() {
        //TrapDoorTester
        if (Input.GetKeyDown(KeyCode.A)) {
            StartCoroutine(SwitchMenu(currentScreen, screen.start));
        }
        if (Input.GetKeyDown(KeyCode.S)) {
            StartCoroutine(SwitchMenu(currentScreen, screen.title));
        }
        if (Input.GetKeyDown(KeyCode.D)) {
            StartCoroutine(SwitchMenu(currentScreen, screen.levelselect));
        }
    }
    /// <summary>
    /// Draws the small switch texture at the top-left corner on every GUI pass.
    /// </summary>
    public void OnGUI() {
        GUI.DrawTexture(new Rect(-2, -2, miniswitch.width, miniswitch.height), miniswitch);

        // When the debug overlay is on, the upper half of the screen is blacked out and the rating
        // text is drawn over it.
        if (enabledebuggui) {
            GUI.DrawTexture(new Rect(-1, -1, Screen.width + 2, Screen.height * 0.5f), blackblack);
            GUI.Label(new Rect(20, 20, Screen.width - 40, Screen.height - 40), this.debugoutput);
        }
    }

    //Triggered by any UI button
	public void Do_ToMenu(int nr) {
        // Maps button numbers 0 to 12 to the screen with the same enum value and runs the side
        // steps some screens need. Any other number leaves targetScreen as it was, and the switch
        // below still runs toward that old target.
        switch (nr) {
            case 0:
                this.targetScreen = screen.loading;
                break;
            case 1:
                this.targetScreen = screen.splashs;
                break;
            case 2:
                this.targetScreen = screen.title;
                break;
            case 3:
                this.targetScreen = screen.start;
                // Season 9 is the layout in SwitchBackgrounds that shows all four season views in
                // equal quarters.
                this.StartCoroutine(SwitchBackgrounds(9));
                break;
            case 4:
                this.targetScreen = screen.levelselect;
                // Refreshes the buttons, arrows and camera layout for the selected season before
                // the level select animates in.
                this.UpdateSeasonButtons();
                break;
            case 5:
                this.targetScreen = screen.axamenu;
                break;
            case 6:
                this.targetScreen = screen.challengefromfriend;
                // Disables the title's start button and fills in the challenge label before the
                // challenge screen appears.
                this.ClearTitleBoxCollider();
                this.SetChallengFromFriendText();
                break;
            case 7:
                this.targetScreen = screen.game;
                // Coming back from the pause screen keeps the counters of the level being played.
                if (this.currentScreen != screen.pause) {
                    this.InitNrButtons();
                }
                break;
            case 8:
                this.targetScreen = screen.pause;
                break;
            case 9:
                this.targetScreen = screen.result;
                break;
            case 10:
                this.targetScreen = screen.resultloose;
                break;
            case 11:
                this.targetScreen = screen.challengetofriend;
                break;
            case 12:
                this.targetScreen = screen.DEBUGRating;
                break;
        }

        // Runs as a coroutine, so the switch finishes over later frames after this method returns.
        StartCoroutine(SwitchMenu(currentScreen, targetScreen));
    }

	/// <summary>
	/// Turns a challenge's season letter into the season index; any letter other than "s", "e", "l"
	/// or "w" falls back to season 0.
	/// </summary>
	public void Do_LoadLevelWithSeason(int nr, string seasonsuffix ) {
        switch (seasonsuffix) {
            case "s":
                this.selectedSeason = 0;
                break;
            case "e":
                this.selectedSeason = 1;
                break;
            case "l":
                this.selectedSeason = 2;
                break;
            case "w":
                this.selectedSeason = 3;
                break;
            default:
                this.selectedSeason = 0;
                break;
        }
        // Saved like a season chosen in the level select, so the level's scene, its next level and
        // its music follow the challenge's season.
        PlayerPrefs.SetInt("SelectedSeason", this.selectedSeason);

        this.Do_LoadLevel(nr);
    }

    /// <summary>
    /// Builds the scene name from the level number and the selected season, for example level 3 in
    /// season 1 gives "Level_3e". The season's music starts, the play is reported to UnlockManager,
    /// and the scene loads once the switch has closed, without leaving pause.
    /// </summary>
    public void Do_LoadLevel(int nr) {
        string seasonsuffix;

        switch (selectedSeason) {
            case 0:
                seasonsuffix = "s";
                break;
            case 1:
                seasonsuffix = "e";
                break;
            case 2:
                seasonsuffix = "l";
                break;
            case 3:
                seasonsuffix = "w";
                break;
            default:
                seasonsuffix = "s";
                break;
        }

        this.PlayRightSound();


        UnlockManager um = UnlockManager.Instance;
        um.ReportLevelPlay("Level_" + nr.ToString() + seasonsuffix);


		StartCoroutine(StartSwitchAndGoTo("Level_" + nr.ToString() + seasonsuffix, false));
    }


    /// <summary>
    /// Direction 2 steps to the next season and any other value to the previous one. Forward needs
    /// the next index to be below both the unlocked count and debugseasonsfree: with selectedSeason
    /// 1 and two unlocked seasons, 1 &lt; 1 fails and the season stays 1.
    /// </summary>
    public void Do_SwitchSeason(int direction) {
        UnlockManager um = UnlockManager.Instance;

        if (direction == 2) {
            if (this.selectedSeason < um.unlockedSeasons - 1 && this.selectedSeason < this.debugseasonsfree - 1) {
                this.selectedSeason += 1;
            }
        }
        else {
            if (this.selectedSeason > 0) {
                this.selectedSeason -= 1;  
            }
        }

        // Saved so that a later scene load, and Do_NextLevel there, keeps this season.
        PlayerPrefs.SetInt("SelectedSeason", this.selectedSeason);

        this.UpdateSeasonButtons();
    }

    /// <summary>
    /// Counts one more replay, saves it under the scene name plus "r", then reloads the current
    /// scene by index with physics unpaused first.
    /// </summary>
    public void Do_Restart() {
        this.debuglevelreplays += 1;
        PlayerPrefs.SetInt(Application.loadedLevelName + "r", this.debuglevelreplays);

        StartCoroutine(StartSwitchAndGoTo(Application.loadedLevel, true));
    }

    /// <summary>
    /// Same steps as Do_Restart: raises and saves the replay count and reloads the current scene
    /// unpaused.
    /// </summary>
    public void Do_Replay() {
        this.debuglevelreplays += 1;
        PlayerPrefs.SetInt(Application.loadedLevelName + "r", this.debuglevelreplays);

        StartCoroutine(StartSwitchAndGoTo(Application.loadedLevel, true));
    }

    /// <summary>
    /// Physics and player input are released before the switch back to the game screen starts.
    /// </summary>
    public void Do_ResumeGame() {
        this.GetOutOfPause();
		Do_ToMenu((int)screen.game);
    }
    /// <summary>
    /// Freezes bodies and input first, so nothing moves while the pause screen animates in.
    /// </summary>
    public void Do_ToPauseMenu() {
        this.GoIntoPause();
		Do_ToMenu((int)screen.pause);
    }

    /// <summary>
    /// Hands the post off to the SocialMedia singleton; this method adds only a log line.
    /// </summary>
    public void Do_ToFacebook() {
        Debug.Log("post to fb");
        SocialMedia.SocialMedia.Instance.PostToFacebook();
    }

    public void Do_ToTwitter() {
        Debug.Log("post to twitter");
        SocialMedia.SocialMedia.Instance.PostToTwitter();
    }

    /// <summary>
    /// Stores where to go after the tutorial, then shows the current tutorial page if the tutorial
    /// is not marked done. When it is done, only a request for the level select actually switches
    /// screens.
    /// </summary>
    public void Do_RequestMenu(int nr) {

        pretutorialbuffer = nr;

        if (PlayerPrefs.GetInt("Tutorialdone") != 1) {
            // The page index picks both the picture and the localized keys, for example page 0
            // uses TUTORIAL_1_TITLE and TUTORIAL_1_TEXT.
            this.tutorialpicture.sprite = this.tutorialpictures[this.currenttuttorialscreen];

            string texttop = EtceteraAndroid.getLocalizedString("TUTORIAL_" + (this.currenttuttorialscreen + 1).ToString() + "_TITLE", string.Empty);
            string textbottom = EtceteraAndroid.getLocalizedString("TUTORIAL_" + (this.currenttuttorialscreen + 1).ToString() + "_TEXT", string.Empty);

            // Both text meshes of each pair get the same string; Commit is needed for a text mesh
            // to show the new text.
            this.tutorialtoptext1.text = texttop;
            this.tutorialtoptext2.text = texttop;
            this.tutorialbottomtext1.text = textbottom;
            this.tutorialbottomtext2.text = textbottom;
            this.tutorialbottomtext1.Commit();
            this.tutorialbottomtext2.Commit();
            this.tutorialtoptext1.Commit();
            this.tutorialtoptext2.Commit();

            this.tutorial.SetActive(true);

        }
        else {
            // Requests for any other screen, such as 0 from Do_ToTutorial or the pause screen from
            // Do_ToReTutorial, end with no screen switch.
            if (this.pretutorialbuffer == (int)screen.levelselect) {
                Do_ToMenu(pretutorialbuffer);
            }
        }

    }

    /// <summary>
    /// Steps through three pages: OK on page 0 shows page 1, on page 1 shows page 2, and on page 2
    /// closes the tutorial.
    /// </summary>
    public void Do_TutorialOK() {

        if (this.currenttuttorialscreen < 2) {
            this.currenttuttorialscreen += 1;

            this.tutorialpicture.sprite = this.tutorialpictures[this.currenttuttorialscreen];

            string texttop = EtceteraAndroid.getLocalizedString("TUTORIAL_" + (this.currenttuttorialscreen + 1).ToString() + "_TITLE", string.Empty);
            string textbottom = EtceteraAndroid.getLocalizedString("TUTORIAL_" + (this.currenttuttorialscreen + 1).ToString() + "_TEXT", string.Empty);

            this.tutorialtoptext1.text = texttop;
            this.tutorialtoptext2.text = texttop;
            this.tutorialbottomtext1.text = textbottom;
            this.tutorialbottomtext2.text = textbottom;
            this.tutorialbottomtext1.Commit();
            this.tutorialbottomtext2.Commit();
            this.tutorialtoptext1.Commit();
            this.tutorialtoptext2.Commit();


        }
        else {
            // The page is reset to 0 so a repeated tutorial starts from the first page.
            this.tutorial.SetActive(false);

            this.currenttuttorialscreen = 0;

            PlayerPrefs.SetInt("Tutorialdone", 1);

            // With the tutorial now marked done, this call takes the done branch and goes on to
            // the stored screen.
            Do_RequestMenu(pretutorialbuffer);
        }
    }

    /// <summary>
    /// Opens the address from the localized strings, falling back to the built-in default when the
    /// key is missing.
    /// </summary>
    public void Do_GoToWebsite() {
        string url = EtceteraAndroid.getLocalizedString("IXNEZO_LINK", "http://www.sponsor-insurance.example");

        Application.OpenURL(url);
    }

    /// <summary>
    /// App numbers 1 and 2 each pick a localized store address; any other number leaves the address
    /// empty before opening it.
    /// </summary>
    public void Do_GoToApp(int appnr) {
        string url = string.Empty;

        if (appnr == 1) {
            url = EtceteraAndroid.getLocalizedString("IXNEZO_APP_1_GOOGLEPLAY", "https://play.google.com/store/apps/details?id=com.example.sponsorapp.one");
        }
        else if (appnr == 2) {
            url = EtceteraAndroid.getLocalizedString("IXNEZO_APP_2_GOOGLEPLAY", "https://play.google.com/store/apps/details?id=com.example.sponsorapp.two");
        }


        Application.OpenURL(url);
    }

    /// <summary>
    /// Clears the done flag so the tutorial shows again; request 0 means no menu switch follows it.
    /// </summary>
    public void Do_ToTutorial() {
        print("redoing tutorial");

        PlayerPrefs.SetInt("Tutorialdone", 0);

        Do_RequestMenu(0);
    }

    /// <summary>
    /// Clears the done flag and shows the tutorial over the pause screen; finishing it does not
    /// leave the pause screen.
    /// </summary>
    public void Do_ToReTutorial() {
        print("redoing tutorial in game");

        PlayerPrefs.SetInt("Tutorialdone", 0);

        Do_RequestMenu((int)screen.pause);
    }

    /// <summary>
    /// Sets the ToLevelMenu flag so Start in the next scene opens on the level select, then loads
    /// scene index 1 with menu music. Clearing fromchallenge makes the next InitNrButtons hide the
    /// challenge counters.
    /// </summary>
    public void Do_ToLevelSelect() {

        PlayerPrefs.SetInt("ToLevelMenu", 1);

        this.sm.StartMusicPlay(0);

        PlayerPrefs.SetInt("fromchallenge", 0);
        PlayerPrefs.SetInt("disablesplash", 1);
        StartCoroutine(StartSwitchAndGoTo(1, true));
    }

    /// <summary>
    /// Returns to scene index 1 with menu music and the challenge draw count cleared; unlike
    /// Do_ToLevelSelect it does not set ToLevelMenu.
    /// </summary>
    public void Do_BackToResult() {
        this.sm.StartMusicPlay(0);

        PlayerPrefs.SetInt("fromchallenge", 0);
        PlayerPrefs.SetInt("disablesplash", 1);
        StartCoroutine(StartSwitchAndGoTo(1, true));
    }

    /// <summary>
    /// Same steps as Do_BackToResult: menu music, challenge count cleared, splash flag set, scene
    /// index 1 loaded with pause lifted.
    /// </summary>
    public void Do_MainMenu() {

        this.sm.StartMusicPlay(0);

        PlayerPrefs.SetInt("fromchallenge", 0);
        PlayerPrefs.SetInt("disablesplash", 1);
        StartCoroutine(StartSwitchAndGoTo(1, true));
    }

    public void Do_ToFriendChallenge() {
        Do_ToMenu((int)screen.challengetofriend);
    }

    /// <summary>
    /// Flips whether the music track component is enabled and sets the icon to match.
    /// </summary>
    public void Do_AudioToggle() {
        this.sm.musicTrack.enabled = !this.sm.musicTrack.enabled;

        if (sm.musicTrack.enabled) {
            this.audiosymbol.spriteId = this.audiosymbol.GetSpriteIdByName("audio-on");
        }
        else {
            this.audiosymbol.spriteId = this.audiosymbol.GetSpriteIdByName("audio-off");
        }
    }

    /// <summary>
    /// A win goes to the result screen, or to the rating screen when debugversion is set; a loss
    /// goes to the losing result screen.
    /// </summary>
    public void Do_GoToResultscreen(bool win) {
        if (win)
        {
            if (this.debugversion)
            {
                this.Do_ToMenu((int)screen.DEBUGRating);
            }
            else
            {
                this.Do_ToMenu((int)screen.result);
            }
        }
        else {
            this.Do_ToMenu((int)screen.resultloose);
        }
    }

    //challenge
    private void InitNrButtons()
    {
        // A draw count of 0 means the level was not started from a challenge: the challenge
        // counter groups are hidden and every counter shows 0. Otherwise the challenge's draws are
        // shown in counters 1 and 6 and the mirrors start as "init".
        int challengedraws = PlayerPrefs.GetInt("fromchallenge");

        if (challengedraws == 0)
        {
            // Counter 1 is hidden through its parent and counter 6 through its grandparent, hiding
            // the whole group each belongs to.
            this.thenumbers[1].transform.parent.gameObject.SetActive(false);
            this.thenumbers[6].transform.parent.parent.gameObject.SetActive(false);

            this.thenumbers[0].text = "0";
            this.thenumbers[0].Commit();

            this.thenumbers[2].text = "0";
            this.thenumbers[2].Commit();
            this.thenumbers[3].text = "0";
            this.thenumbers[3].Commit();
            this.thenumbers[4].text = "0";
            this.thenumbers[4].Commit();
            this.thenumbers[5].text = "0";
            this.thenumbers[5].Commit();
        }
        else {
            this.thenumbers[0].text = "0";
            this.thenumbers[0].Commit();

            this.thenumbers[1].text = string.Empty + challengedraws;
            this.thenumbers[1].Commit();

            this.thenumbers[2].text = "init";
            this.thenumbers[2].Commit();
            this.thenumbers[3].text = "init";
            this.thenumbers[3].Commit();
            this.thenumbers[4].text = "init";
            this.thenumbers[4].Commit();
            this.thenumbers[5].text = "init";
            this.thenumbers[5].Commit();

            this.thenumbers[6].text = string.Empty + challengedraws;
            this.thenumbers[6].Commit();
        }

        // The challenge manager's draw count is reset in both cases, so a new level always starts
        // from zero draws.
        this.cManager.Draws = 0;
    }
    /// <summary>
    /// Writes the same draw count to counter 0 and mirrors 3 to 5, and stores it in the challenge
    /// manager; counter 2 keeps its value.
    /// </summary>
    public void UpdateNrButtons(int nr)
    {
        this.thenumbers[0].text = string.Empty + nr;
        this.thenumbers[0].Commit();

        this.thenumbers[3].text = string.Empty + nr;
        this.thenumbers[3].Commit();
        this.thenumbers[4].text = string.Empty + nr;
        this.thenumbers[4].Commit();
        this.thenumbers[5].text = string.Empty + nr;
        this.thenumbers[5].Commit();

        this.cManager.Draws = nr;
    }

    /// <summary>
    /// Saves the rating under the scene name and the replay count under the scene name plus "r",
    /// then shows the result screen.
    /// </summary>
    public void RateAndResult(int rating) {

        PlayerPrefs.SetInt(Application.loadedLevelName, rating);

        PlayerPrefs.SetInt(Application.loadedLevelName + "r", this.debuglevelreplays);
		
        Do_ToMenu((int)screen.result);
    }

    /// <summary>
    /// Builds one line per level for levels 1 to 15 with four season entries each. A stored rating
    /// of 0 counts as not rated; plays are the saved replays plus one, so a rating of 2 with 3
    /// replays reads "Level_3e: 2 /Plays 4".
    /// </summary>
    public void ShowMeResult() {

        this.debugoutput = string.Empty;


        for (int i = 1; i < 16; i++) {
            if (PlayerPrefs.GetInt("Level_" + i + "s") == 0) {
                this.debugoutput += "Level_" + i + "s: Not Rated // ";
            }
            else {
                this.debugoutput += "Level_" + i + "s: " + PlayerPrefs.GetInt("Level_" + i + "s") + " /Plays " + (PlayerPrefs.GetInt("Level_" + i + "sr") + 1) +  " // ";
            }
            if (PlayerPrefs.GetInt("Level_" + i + "e") == 0) {
                this.debugoutput += "Level_" + i + "e: Not Rated // ";
            }
            else {
                this.debugoutput += "Level_" + i + "e: " + PlayerPrefs.GetInt("Level_" + i + "e") + " /Plays " + (PlayerPrefs.GetInt("Level_" + i + "er") + 1) +  " // ";
            }
            if (PlayerPrefs.GetInt("Level_" + i + "l") == 0) {
                this.debugoutput += "Level_" + i + "l: Not Rated // ";
            }
            else {
                this.debugoutput += "Level_" + i + "l: " + PlayerPrefs.GetInt("Level_" + i + "l") + " /Plays " + (PlayerPrefs.GetInt("Level_" + i + "lr") + 1) +  " // ";
            }
            if (PlayerPrefs.GetInt("Level_" + i + "w") == 0) {
                this.debugoutput += "Level_" + i + "w: Not Rated\n";
            }
            else {
                this.debugoutput += "Level_" + i + "w: " + PlayerPrefs.GetInt("Level_" + i + "w") + " /Plays " + (PlayerPrefs.GetInt("Level_" + i + "wr") + 1) + "\n";
            }
        } 

        // Turns on the overlay that OnGUI draws with the text just built.
        this.enabledebuggui = true;
    }

	/// <summary>
	/// Closes the switch animation, waits until it has stopped playing, optionally lifts the pause,
	/// and then loads the scene by build index. In the debug version the replay count is also saved
	/// first.
	/// </summary>
	private IEnumerator StartSwitchAndGoTo(int level, bool disablepause) {
        if (this.debugversion) {
            PlayerPrefs.SetInt(Application.loadedLevelName + "r", this.debuglevelreplays);
        }


		switchanimation.clip = switchclose;
		switchanimation.Play();
		
        
		// Checking once per frame keeps the scene from changing until the closing animation is
		// fully shown.
		while(switchanimation.isPlaying) {
			yield return new WaitForEndOfFrame();
		}
        // Pause is lifted just before the load because it is applied through bodies and input in
        // the current scene.
        if (disablepause) {
            GetOutOfPause();
        }
		Application.LoadLevel(level);
	}

    /// <summary>
    /// Same sequence as the index version, but loads by scene name and does not save the replay
    /// count.
    /// </summary>
    private IEnumerator StartSwitchAndGoTo(string levelname, bool disablepause) {

        switchanimation.clip = switchclose;
        switchanimation.Play();

        while (switchanimation.isPlaying) {
            yield return new WaitForEndOfFrame();
        }
        if (disablepause) {
            GetOutOfPause();
        }
        Application.LoadLevel(levelname);
    }

    /// <summary>
    /// For the selected season, enables the first N of the 15 buttons with their number sprites and
    /// locks the rest, where N is that season's level count from UnlockManager. It also marks
    /// unplayed levels as new, sets the portrait and arrows, the season title, and the camera
    /// layout.
    /// </summary>
    public void UpdateSeasonButtons() {
        UnlockManager um = UnlockManager.Instance;

        switch (this.selectedSeason) {
            case 0:
                // For example with 5 spring levels, buttons 0 to 4 show "1" to "5" and take
                // clicks, and buttons 5 to 14 show "locked" with their colliders off.
                for (int i = 0; i < 15; i++) {
                    if (i < um.season1Levels) {
						this.levelButtonColliders[i].enabled = true;
                        this.levelButtonSprites[i].spriteId = this.levelButtonSprites[i].GetSpriteIdByName((i + 1).ToString());
                    }
                    else {
						this.levelButtonColliders[i].enabled = false;
                        this.levelButtonSprites[i].spriteId = this.levelButtonSprites[i].GetSpriteIdByName("locked");
                    }

                    // The new marker shows only on unlocked levels that the spring played list has
                    // not flagged yet.
                    if (!um.playedSpring[i] && i < um.season1Levels) {
                        this.levelButtonsNews[i].enabled = true;
                    }
                    else {
                        this.levelButtonsNews[i].enabled = false;
                    }
                }

                this.portraitsprite.sprite = this.portraitsprites[0];

                // Season 0 never shows the back arrow; the forward arrow shows only if a second
                // season is unlocked.
                if (um.unlockedSeasons > 1) {
                    this.levelArrows[0].SetActive(false);
                    this.levelArrows[1].SetActive(true);
                }
                else {
                    this.levelArrows[0].SetActive(false);
                    this.levelArrows[1].SetActive(false);
                }


                break;

            case 1:
                for (int i = 0; i < 15; i++) {
                    if (i < um.season2Levels) {
						this.levelButtonColliders[i].enabled = true;
						
                        this.levelButtonSprites[i].spriteId = this.levelButtonSprites[i].GetSpriteIdByName((i + 1).ToString());
                    }
                    else {
                        this.levelButtonColliders[i].enabled = false;
                        this.levelButtonSprites[i].spriteId = this.levelButtonSprites[i].GetSpriteIdByName("locked");
                    }

                    if (!um.playedEarly[i] && i < um.season2Levels) {
                        this.levelButtonsNews[i].enabled = true;
                    }
                    else {
                        this.levelButtonsNews[i].enabled = false;
                    }
                }
                this.portraitsprite.sprite = this.portraitsprites[1];

                // The forward arrow shows only when the season after this one is unlocked, here
                // when more than two seasons are.
                if (um.unlockedSeasons > 2) {
                    this.levelArrows[0].SetActive(true);
                    this.levelArrows[1].SetActive(true);
                }
                else {
                    this.levelArrows[0].SetActive(true);
                    this.levelArrows[1].SetActive(false);
                }
                break;

            case 2:
                for (int i = 0; i < 15; i++) {
                    if (i < um.season3Levels) {
						this.levelButtonColliders[i].enabled = true;
						
                        this.levelButtonSprites[i].spriteId = this.levelButtonSprites[i].GetSpriteIdByName((i + 1).ToString());
                    }
                    else {
                        this.levelButtonColliders[i].enabled = false;
                        this.levelButtonSprites[i].spriteId = this.levelButtonSprites[i].GetSpriteIdByName("locked");
                    }

                    if (!um.playedLate[i] && i < um.season3Levels) {
                        this.levelButtonsNews[i].enabled = true;
                    }
                    else {
                        this.levelButtonsNews[i].enabled = false;
                    }
                }
                this.portraitsprite.sprite = this.portraitsprites[2];

                if (um.unlockedSeasons > 3) {
                    this.levelArrows[0].SetActive(true);
                    this.levelArrows[1].SetActive(true);
                }
                else {
                    this.levelArrows[0].SetActive(true);
                    this.levelArrows[1].SetActive(false);
                }
                break;

            case 3:

                
                for (int i = 0; i < 15; i++) {
                    if (i < um.season4Levels) {
						this.levelButtonColliders[i].enabled = true;
						
                        this.levelButtonSprites[i].spriteId = this.levelButtonSprites[i].GetSpriteIdByName((i + 1).ToString());
                    }
                    else {
                        this.levelButtonColliders[i].enabled = false;
                        this.levelButtonSprites[i].spriteId = this.levelButtonSprites[i].GetSpriteIdByName("locked");
                    }

                    if (!um.playedWinter[i] && i < um.season4Levels) {
                        this.levelButtonsNews[i].enabled = true;
                    }
                    else {
                        this.levelButtonsNews[i].enabled = false;
                    }
                }
                this.portraitsprite.sprite = this.portraitsprites[3];

                // The last season always shows the back arrow and never the forward one.
                this.levelArrows[0].SetActive(true);
                this.levelArrows[1].SetActive(false);
                
                break;
        }

        // Title keys are zero-based like the season index, so season 2 reads the SEASON_2 string.
        string seasontextstring = EtceteraAndroid.getLocalizedString("SEASON_" + selectedSeason, string.Empty);

        this.seasonText1.text = seasontextstring;
        this.seasonText2.text = seasontextstring;

        this.seasonText1.Commit();
        this.seasonText2.Commit();

        // Starts the camera animation to this season's layout; it runs alongside the menu switch.
        StartCoroutine(SwitchBackgrounds(selectedSeason));


	}

    /// <summary>
    /// Animates the four season cameras and the main camera from their current state to a target
    /// layout over about one second. The selected season's view gets 0.7 of the screen width and
    /// the other three get 0.1 each; 9 gives each view a quarter and pulls the main camera back
    /// with a larger size.
    /// </summary>
    private IEnumerator SwitchBackgrounds(int selectedSeason) {

        Vector3 oldtransform = this.cameramanager.maincamera.transform.position;
        float oldsize = this.cameramanager.maincamera.orthographicSize;

        Rect[] oldrects = new Rect[4];
        oldrects[0] = this.cameramanager.seasoncams[0].rect;
        oldrects[1] = this.cameramanager.seasoncams[1].rect;
        oldrects[2] = this.cameramanager.seasoncams[2].rect;
        oldrects[3] = this.cameramanager.seasoncams[3].rect;

        Vector3 targettransform = Vector3.zero;
        float targetsize = 0f;
        Rect[] targetrects = new Rect[4];

        // In every layout the x offsets add up the widths to their left, for example in season 1
        // the views start at 0, 0.1, 0.8 and 0.9.
        switch (selectedSeason) {
            case 0: 
                targetrects[0] = new Rect(0f, 0f, 0.7f, 1f);
                targetrects[1] = new Rect(0.7f, 0f, 0.1f, 1f);
                targetrects[2] = new Rect(0.8f, 0f, 0.1f, 1f);
                targetrects[3] = new Rect(0.9f, 0f, 0.1f, 1f);

                targettransform = new Vector3(-3.8f, 0.25f, -10f);
                targetsize = 2.5f;
                break;
            case 1: 
                targetrects[0] = new Rect(0f, 0f, 0.1f, 1f);
                targetrects[1] = new Rect(0.1f, 0f, 0.7f, 1f);
                targetrects[2] = new Rect(0.8f, 0f, 0.1f, 1f);
                targetrects[3] = new Rect(0.9f, 0f, 0.1f, 1f);

                targettransform = new Vector3(-1.4f, 0.25f, -10f);
                targetsize = 2.5f;
                break;
            case 2: 
                targetrects[0] = new Rect(0f, 0f, 0.1f, 1f);
                targetrects[1] = new Rect(0.1f, 0f, 0.1f, 1f);
                targetrects[2] = new Rect(0.2f, 0f, 0.7f, 1f);
                targetrects[3] = new Rect(0.9f, 0f, 0.1f, 1f);

                targettransform = new Vector3(1.4f, 0.25f, -10f);
                targetsize = 2.5f;
                break;
            case 3: 
                targetrects[0] = new Rect(0f, 0f, 0.1f, 1f);
                targetrects[1] = new Rect(0.1f, 0f, 0.1f, 1f);
                targetrects[2] = new Rect(0.2f, 0f, 0.1f, 1f);
                targetrects[3] = new Rect(0.3f, 0f, 0.7f, 1f);

                targettransform = new Vector3(3.8f, 0.25f, -10f);
                targetsize = 2.5f;
                break;
            case 9:
                targetrects[0] = new Rect(0f, 0f, 0.25f, 1f);
                targetrects[1] = new Rect(0.25f, 0f, 0.25f, 1f);
                targetrects[2] = new Rect(0.5f, 0f, 0.25f, 1f);
                targetrects[3] = new Rect(0.75f, 0f, 0.25f, 1f);

                targettransform = new Vector3(0f, 1f, -10f);
                targetsize = 3.5f;
                break;
        }

        float elapsedtime = 0f;

        // Elapsed seconds serve directly as the lerp factor, so the move takes about one second at
        // normal time scale.
        while (elapsedtime <= 1.0f) {

            for (int i = 0; i < this.cameramanager.seasoncams.Length; i++) {
                // Only x and width are animated; y is always 0 and height always 1, so each view
                // spans the full screen height.
                this.cameramanager.seasoncams[i].rect = new Rect(Mathf.Lerp(oldrects[i].x, targetrects[i].x, elapsedtime), 0f, Mathf.Lerp(oldrects[i].width, targetrects[i].width, elapsedtime), 1f);
            }
                

            this.cameramanager.maincamera.transform.position = new Vector3(Mathf.Lerp(oldtransform.x, targettransform.x, elapsedtime), Mathf.Lerp(oldtransform.y, targettransform.y, elapsedtime), Mathf.Lerp(oldtransform.z, targettransform.z, elapsedtime));
            this.cameramanager.maincamera.orthographicSize = Mathf.Lerp(oldsize, targetsize, elapsedtime);

            yield return new WaitForEndOfFrame();

            // Time is added after the wait, so the first frame draws the starting state at factor
            // 0.
            elapsedtime += Time.deltaTime;
        }

        // Snaps to the exact target, since the last frame of the loop usually stops short of
        // factor 1.
        for (int i = 0; i < this.cameramanager.seasoncams.Length; i++) {
            this.cameramanager.seasoncams[i].rect = new Rect(targetrects[i].x, 0f, targetrects[i].width, 1f);
            this.cameramanager.maincamera.transform.position = new Vector3(targettransform.x, targettransform.y, targettransform.z);
            this.cameramanager.maincamera.orthographicSize = targetsize;
        }
    }

    /// <summary>
    /// Takes the current scene name, drops its last letter and the "Level_" prefix to get the level
    /// number, and loads the next number. For example "Level_7s" gives 7, and with season 1
    /// selected the next scene is "Level_8e". After level 15 it returns to scene index 1 instead.
    /// </summary>
    public void Do_NextLevel() {

        string currlevelname = Application.loadedLevelName;
        string currlevel = currlevelname.Substring(0, currlevelname.Length - 1);
        currlevel = currlevel.Replace("Level_", string.Empty);

        if (currlevel != "15") {
            int nextnr = int.Parse(currlevel);
            nextnr += 1;

            string seasonsuffix = "s";
            // The suffix comes from selectedSeason, not from the current scene's name, so the two
            // must agree for the next level to stay in the same season.
            switch (this.selectedSeason) {
                case 0:
                    seasonsuffix = "s";
                    break;
                case 1:
                    seasonsuffix = "e";
                    break;
                case 2:
                    seasonsuffix = "l";
                    break;
                case 3:
                    seasonsuffix = "w";
                    break;
            }

            string nextlevelname = "Level_" + nextnr + seasonsuffix;

            this.PlayRightSound();

            UnlockManager um = UnlockManager.Instance;
            um.ReportLevelPlay(nextlevelname);
            StartCoroutine(StartSwitchAndGoTo(nextlevelname, false));
        }
        else {
            this.sm.StartMusicPlay(0);

            PlayerPrefs.SetInt("fromchallenge", 0);
            PlayerPrefs.SetInt("disablesplash", 1);
            StartCoroutine(StartSwitchAndGoTo(1, false));
        }
    }

    /// <summary>
    /// Each season starts its own music track; other season values leave the music unchanged.
    /// </summary>
    public void PlayRightSound() {

        switch (selectedSeason) {
            case 0:
                this.sm.StartMusicPlay(3);
                break;
            case 1:
                this.sm.StartMusicPlay(4);
                break;
            case 2:
                this.sm.StartMusicPlay(1);
                break;
            case 3:
                this.sm.StartMusicPlay(2);
                break;
        }


    }
	

	//switch menu animation
	public void StartMenu(screen current) {
        // Dividing by the time scale keeps screen animations at normal speed when game time is
        // slowed or sped up; for a time scale of 0.5 the speed becomes 2.
        if (this.screenanims[(int)current] != null) {
            this.screenanims[(int)current].clip = startanims[(int)current];
            this.screenanims[(int)current][this.screenanims[(int)current].clip.name].speed = 1f / Time.timeScale;

            this.screenanims[(int)current].Play();
        }
	}

    /// <summary>
    /// Numbers 1 to 4 pick the matching completion sprite; any other number shows whichever sprite
    /// was set before. The completion texts are shown and the hideforunlock meshes hidden either
    /// way.
    /// </summary>
    public void ShowFinish(int nr) {
        this.completesprite.enabled = true;
        for (int i = 0; i < this.completedynamictext.Length; i++) {
            this.completedynamictext[i].enabled = true;
        }
        for (int i = 0; i < this.hideforunlock.Length; i++) {
            this.hideforunlock[i].enabled = false;
        }

        switch (nr) {
            case 1:
                this.completesprite.sprite = this.completesprites[0];
                break;
            case 2:
                this.completesprite.sprite = this.completesprites[1];
                break;
            case 3:
                this.completesprite.sprite = this.completesprites[2];
                break;
            case 4:
                this.completesprite.sprite = this.completesprites[3];
                break;
        }
    }

    /// <summary>
    /// Shows the unlock sprite and texts for seasons 2 to 4; the title key is one lower, so
    /// unlocking season 2 shows SEASON_1, the zero-based index of that season.
    /// </summary>
    public void ShowUnlock(int nr) {
        this.unlocksprite.enabled = true;

        string seasontextstring = EtceteraAndroid.getLocalizedString("SEASON_" + (nr - 1), string.Empty);

        for (int i = 0; i < this.unlockdynamictext.Length; i++) {
            this.unlockdynamictext[i].text = seasontextstring;
            this.unlockdynamictext[i].Commit();
        }
        for (int i = 0; i < this.unlocktexts.Length; i++) {
            this.unlocktexts[i].enabled = true;
        }
        for (int i = 0; i < this.hideforunlock.Length; i++) {
            this.hideforunlock[i].enabled = false;
        }

        switch (nr) {
            case 2:
                this.unlocksprite.sprite = this.unlocksprites[0];
                break;
            case 3:
                this.unlocksprite.sprite = this.unlocksprites[1];
                break;
            case 4:
                this.unlocksprite.sprite = this.unlocksprites[2];
                break;
        }
    }

    //actual switching routine
    public IEnumerator SwitchMenu(screen current, screen target) {
        // Does nothing when both screens are the same. Otherwise the current screen's end
        // animation plays to its end, one more frame passes, and the target's start animation
        // begins; a null animation entry skips that half.
        if (current != target) {
            if (this.screenanims[(int)current] != null) {
                this.screenanims[(int)current].clip = endanims[(int)current];
                this.screenanims[(int)current][this.screenanims[(int)current].clip.name].speed = 1f / Time.timeScale;

                this.screenanims[(int)current].Play();

                //wait for anim end
                while (this.screenanims[(int)current].isPlaying) {
                    yield return new WaitForEndOfFrame();
                }
            }
            
            // One extra frame is waited even when the current screen has no animation.
            yield return new WaitForEndOfFrame();

            if (this.screenanims[(int)target] != null) {
                this.screenanims[(int)target].clip = startanims[(int)target];
                this.screenanims[(int)target][this.screenanims[(int)target].clip.name].speed = 1f / Time.timeScale;

                this.screenanims[(int)target].Play();
            }

            // Until here currentScreen still names the old screen, so a switch started in the
            // meantime also runs from that old screen.
            currentScreen = target;
        }
    }

    /// <summary>
    /// Makes every body tagged "blk" or "cha" kinematic and flags player input as paused; each such
    /// object needs a Rigidbody2D, and the scene needs a "PlayerInput" object.
    /// </summary>
    public void GoIntoPause() {
        GameObject[] blocks = GameObject.FindGameObjectsWithTag("blk");
        foreach (GameObject i in blocks) {
            Rigidbody2D blockbody = i.GetComponent<Rigidbody2D>();
            blockbody.isKinematic = true;
        }
        GameObject[] characters = GameObject.FindGameObjectsWithTag("cha");
        foreach (GameObject i in characters) {
            Rigidbody2D characterbody = i.GetComponent<Rigidbody2D>();
            characterbody.isKinematic = true;
        }
        PrototypeHandling ph = GameObject.Find("PlayerInput").GetComponent<PrototypeHandling>();
        ph.paused = true;
    }

    /// <summary>
    /// Undoes GoIntoPause: the same tagged bodies go back to non-kinematic and player input is
    /// unpaused.
    /// </summary>
    public void GetOutOfPause() {
        GameObject[] blocks = GameObject.FindGameObjectsWithTag("blk");
        foreach (GameObject i in blocks) {
            Rigidbody2D blockbody = i.GetComponent<Rigidbody2D>();
            blockbody.isKinematic = false;
        }
        GameObject[] characters = GameObject.FindGameObjectsWithTag("cha");
        foreach (GameObject i in characters) {
            Rigidbody2D characterbody = i.GetComponent<Rigidbody2D>();
            characterbody.isKinematic = false;
        }
        PrototypeHandling ph = GameObject.Find("PlayerInput").GetComponent<PrototypeHandling>();
        ph.paused = false;
    }


    //------------
    //Button-Class
    //------------
    void OnTK2DClick(tk2dUIItem uiItem)
    {
        
        // The button's object name encodes the call. Names starting with "Do_LoadLevel" treat
        // everything after it as the number, so "Do_LoadLevel12" calls Do_LoadLevel(12). All other
        // names lose exactly their last character, so "Do_ToMenu3" calls Do_ToMenu(3).
        int numberofdigits = 1;

        if (uiItem.name.IndexOf("Do_LoadLevel") == 0) {
            numberofdigits = uiItem.name.Length - "Do_LoadLevel".Length;
        }


        // The last character is stripped even when it is not a digit, so a button calling a method
        // with no argument needs one extra trailing character after the method name.
        string methodname = uiItem.name.Substring(0, uiItem.name.Length - numberofdigits);
        string numbersuffix = uiItem.name.Substring(uiItem.name.Length - numberofdigits, numberofdigits);

        int number = 0;
        bool hasnumber = int.TryParse(numbersuffix, out number);

        if (hasnumber == true) {
            try {
                // GetMethod returns null for an unknown name, and Invoke on that null throws the
                // NullReferenceException caught below, which logs the name instead of stopping.
                this.GetType().GetMethod(methodname).Invoke(this, new object[] { number });
            }
            catch (NullReferenceException) {
                Debug.LogWarning("No Method found with Name: " + methodname);
            }
        }
        else {
            try {
                this.GetType().GetMethod(methodname).Invoke(this, null);
            }
            catch (NullReferenceException) {
                Debug.LogWarning("No Method found with Name: " + methodname);
            }
        }
    }


    /// <summary>
    /// The challenge data is taken before the manager's current challenge is cleared, and its
    /// level, season and draws are used afterwards.
    /// </summary>
    public void Do_ActivateChallenge()
    {
        Challenge.ChallengeData cData = this.cManager.CurrentChallengeData;

        this.cManager.ClearCurrentChallengeData();

        // Saving the draw count makes InitNrButtons in the level scene show the challenge
        // counters.
        PlayerPrefs.SetInt("fromchallenge", cData.Draws);

        this.Do_LoadLevelWithSeason(cData.Level, cData.Season);
    }

    /// <summary>
    /// Clears the pending challenge and returns to the start screen.
    /// </summary>
    public void Do_DeclineChallenge()
    {
        this.cManager.ClearCurrentChallengeData();
        this.Do_ToMenu((int)screen.start);
    }

    /// <summary>
    /// Looks up the title's start button by its hierarchy path and switches its box collider off.
    /// </summary>
    private void ClearTitleBoxCollider()
    {
        GameObject titlebutton = GameObject.Find("1a_Title/Do_ToMenu3");
        Collider titlecollider = titlebutton.GetComponent<BoxCollider>();

        titlecollider.enabled = false;
    }

    /// <summary>
    /// Outside the start scene, loads it, and Start there calls CheckForChallenge; inside it,
    /// switches to the challenge screen directly.
    /// </summary>
    public void NotifyChallenge()
    {
        if (Application.loadedLevelName != "0_Startscene") {
            Application.LoadLevel("0_Startscene");
        }
        else {
            Do_ToMenu((int)screen.challengefromfriend);
        }
    }

    /// <summary>
    /// Passes the pending challenge's level, season and draw count to the label component on the
    /// challenge screen object.
    /// </summary>
    private void SetChallengFromFriendText()
    {
        Challenge.ChallengeData cData = this.cManager.CurrentChallengeData;
        GameObject instructionGO = GameObject.Find("1e_ChallengeFromFriend");
        Challenge.ChallengeFromAFriend cfaf = instructionGO.GetComponent<Challenge.ChallengeFromAFriend>();
        cfaf.SetLabel(cData.Level, cData.Season, cData.Draws);
    }
}
