/*
 * Keeps per-season progress in PlayerPrefs and mirrors it in public fields of one scene-surviving
 * instance reached through Instance. Awake seeds defaults on a first run, then loads. Levels
 * report plays and wins by name; a win raises the season counter, may unlock the next season or
 * show a finish screen through a MenuSwitcher, and SaveState then writes, flushes and reloads so
 * fields and storage match.
 */
using System;

using UnityEngine;

public class UnlockManager : MonoBehaviour
{
    /// <summary>
    /// When true, Awake erases every PlayerPrefs key before seeding, forcing a fresh first run.
    /// </summary>
    bool deleteprefs = false;

    /// <summary>
    /// One flag per level, indexed by level number minus one, loaded from keys such as
    /// playedSpring0 through playedSpring14.
    /// </summary>
    public bool[] playedSpring = new bool[15];
    public bool[] playedEarly = new bool[15];
    public bool[] playedLate = new bool[15];
    public bool[] playedWinter = new bool[15];

    public int played = 0;
    public int won = 0;
    public int lost = 0;

	/// <summary>
	/// Each counter holds one more than the highest level number won in its season, starting at 1,
	/// so 4 means level 3 was the best win.
	/// </summary>
	public int season1Levels = 0;
	public int season2Levels = 0;
	public int season3Levels = 0;
	public int season4Levels = 0;
	public int unlockedSeasons = 0;

    /// <summary>
    /// Per-season flags, index 0 to 3, recording that the finish screen was already shown so it
    /// appears once.
    /// </summary>
    public bool[] shownfinish = new bool[4];

    public MenuSwitcher menuswitcher;

    /// <summary>
    /// Each Awake overwrites this, so Instance returns the most recently awakened manager.
    /// </summary>
    private static UnlockManager instance;

    void Awake()
    {
        if (deleteprefs)
            PlayerPrefs.DeleteAll();

        DontDestroyOnLoad(gameObject);

        instance = this;
		// A missing key reads as 0 while Reset stores 1, so 0 marks a first run; seeding must come
		// before LoadState so the fields get the defaults.
		if (PlayerPrefs.GetInt ("season1Levels") == 0) {
			print(PlayerPrefs.GetInt ("season1Levels"));
			Reset ();
		}

        LoadState();

    }

    public bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key) > 0;
    }

    public void SetBool(string key, bool val)
    {
        PlayerPrefs.SetInt(key, val ? 1 : 0);
    }
	
	public void Reset ()
	{
		PlayerPrefs.SetInt("season1Levels", 1);
		PlayerPrefs.SetInt("season2Levels", 1);
		PlayerPrefs.SetInt("season3Levels", 1);
		PlayerPrefs.SetInt("season4Levels", 1);
		PlayerPrefs.SetInt("unlockedSeasons", 1);

        PlayerPrefs.SetInt("shownfinish0", 0);
        PlayerPrefs.SetInt("shownfinish1", 0);
        PlayerPrefs.SetInt("shownfinish2", 0);
        PlayerPrefs.SetInt("shownfinish3", 0);
	}

    public void LoadState()
    {
		season1Levels = PlayerPrefs.GetInt("season1Levels");
		season2Levels = PlayerPrefs.GetInt("season2Levels");
		season3Levels = PlayerPrefs.GetInt("season3Levels");
		season4Levels = PlayerPrefs.GetInt("season4Levels");
		unlockedSeasons = PlayerPrefs.GetInt("unlockedSeasons");

        for (int i = 0; i < shownfinish.Length; i++)
            shownfinish[i] = GetBool("shownfinish" + i);

        for (int i = 0; i < playedSpring.Length; i++)
            playedSpring[i] = GetBool("playedSpring" + i);

        for (int i = 0; i < playedEarly.Length; i++)
            playedEarly[i] = GetBool("playedEarly" + i);

        for (int i = 0; i < playedLate.Length; i++)
            playedLate[i] = GetBool("playedLate" + i);

        for (int i = 0; i < playedWinter.Length; i++)
            playedWinter[i] = GetBool("playedWinter" + i);
    }

    /// <summary>
    /// Played flags are not written here because ReportLevelPlay stores their keys directly; the
    /// closing LoadState pulls them into the arrays and re-syncs every field.
    /// </summary>
    public void SaveState()
    {
		PlayerPrefs.SetInt("season1Levels", season1Levels);
		PlayerPrefs.SetInt("season2Levels", season2Levels);
		PlayerPrefs.SetInt("season3Levels", season3Levels);
		PlayerPrefs.SetInt("season4Levels", season4Levels);
		PlayerPrefs.SetInt("unlockedSeasons", unlockedSeasons);

        for (int i = 0; i < shownfinish.Length; i++)
            SetBool("shownfinish" + i, shownfinish[i]);
        PlayerPrefs.Save();
        LoadState();
    }
	
    /// <summary>
    /// For Level_3s: dropping the last character gives Level_3, removing Level_ leaves 3, the
    /// letter is s, and the key set is playedSpring2. A non-numeric remainder makes int.Parse
    /// throw; an unknown letter writes nothing but still saves.
    /// </summary>
    public void ReportLevelPlay(string levelname)
    {		
		var levelNumber = levelname.Substring(0, levelname.Length - 1);
		levelNumber = levelNumber.Replace("Level_", string.Empty);
		

		var levelLetter = levelname.Substring(levelname.Length - 1, 1);
		
		
        switch (levelLetter)
        {
            case "s":
                SetBool("playedSpring" + (int.Parse(levelNumber) - 1),true);
                break;
            case "e":
                SetBool("playedEarly" + (int.Parse(levelNumber) - 1), true);
                break;
            case "l":
                SetBool("playedLate" + (int.Parse(levelNumber) - 1), true);
                break;
            case "w":
                SetBool("playedWinter" + (int.Parse(levelNumber) - 1), true);
                break;
        }
        SaveState();
    }

    public void ReportLevelWin(string levelname)
    {
		var levelNumber = levelname.Substring(0, levelname.Length - 1);
		levelNumber = levelNumber.Replace("Level_", string.Empty);
		

		var levelLetter = levelname.Substring(levelname.Length - 1, 1);	
		
        switch (levelLetter)
        {
            case "s":
				// This reads the counter before this win updates it, so after Level_14s raises it
				// to 15, the next spring win shows the finish screen, once.
				if (season1Levels == 15 && !shownfinish[0])
				{
					shownfinish[0] = true;
					if (menuswitcher != null)
						menuswitcher.ShowFinish(1);
					else
					{
						// With no MenuSwitcher assigned, it is found on the object named UICamera
						// and cached for later calls.
						menuswitcher = GameObject.Find("UICamera").GetComponent<MenuSwitcher>();
						menuswitcher.ShowFinish(1);
					}
					
				}
			
				// Progress only rises: winning Level_3s sets the counter to at least 4, and
				// replaying a lower level leaves it unchanged.
				if (season1Levels < (int.Parse(levelNumber) + 1))
					season1Levels = int.Parse(levelNumber) + 1;
			
			
            	// Above 5 means a level numbered 5 or higher was won; the < 2 guard fires this
            	// only while the second season is locked.
            	if (season1Levels > 5 && unlockedSeasons < 2)
				{
					unlockedSeasons = 2;
					if (menuswitcher != null)
						menuswitcher.ShowUnlock(2);
                    else
                    {
                        menuswitcher = GameObject.Find("UICamera").GetComponent<MenuSwitcher>();
                        menuswitcher.ShowUnlock(2);
                    }
					
				}



                break;
            case "e":
					if (season2Levels == 15 && !shownfinish[1])
					{
						shownfinish[1] = true;
						if (menuswitcher != null)
							menuswitcher.ShowFinish(2);
                        else
                        {
                            menuswitcher = GameObject.Find("UICamera").GetComponent<MenuSwitcher>();
                            menuswitcher.ShowFinish(2);
                        }
						
					}
				
					if (season2Levels < (int.Parse(levelNumber) + 1))
						season2Levels = int.Parse(levelNumber) + 1;
				
					// Same pattern one season on: early progress above 5 unlocks season 3.
					if (season2Levels > 5 && unlockedSeasons < 3)
					{
						unlockedSeasons = 3;
						if (menuswitcher != null)
							menuswitcher.ShowUnlock(3);
                        else
                        {
                            menuswitcher = GameObject.Find("UICamera").GetComponent<MenuSwitcher>();
                            menuswitcher.ShowUnlock(3);
                        }
						
					}


            	break;
            case "l":
					if (season3Levels == 15 && !shownfinish[2])
					{
						shownfinish[2] = true;
						if (menuswitcher != null)
							menuswitcher.ShowFinish(3);
                        else
                        {
                            menuswitcher = GameObject.Find("UICamera").GetComponent<MenuSwitcher>();
                            menuswitcher.ShowFinish(3);
                        }
						
					}
				
					if (season3Levels < (int.Parse(levelNumber) + 1))
						season3Levels = int.Parse(levelNumber) + 1;
				
					if (season3Levels > 5 && unlockedSeasons < 4)
					{
						unlockedSeasons = 4;
						if (menuswitcher != null)
							menuswitcher.ShowUnlock(4);
                        else
                        {
                            menuswitcher = GameObject.Find("UICamera").GetComponent<MenuSwitcher>();
                            menuswitcher.ShowUnlock(4);
                        }
						
					}


            	break;
            // Winter has a finish check and a progress update but no unlock, as no season follows
            // it.
            case "w":
					if (season4Levels == 15 && !shownfinish[3])
					{
						shownfinish[3] = true;
						if (menuswitcher != null)
							menuswitcher.ShowFinish(4);
                        else
                        {
                            menuswitcher = GameObject.Find("UICamera").GetComponent<MenuSwitcher>();
                            menuswitcher.ShowFinish(4);
                        }

					}
				
					if (season4Levels < (int.Parse(levelNumber) + 1))
						season4Levels = int.Parse(levelNumber) + 1;


				break;
        }
        SaveState();
    }

    private void calculateTotalPercentage()
    {

    }

    /// <summary>
    /// Returns the instance set in Awake; it is null before any UnlockManager has awakened.
    /// </summary>
    public static UnlockManager Instance
    {
        get
        {
            return instance;
        }
    }
}
