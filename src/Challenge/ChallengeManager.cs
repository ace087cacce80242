using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Specialized;

namespace Challenge
{
	public class ChallengeManager : MonoBehaviour
	{
        #region Constructors (None)
		
		#endregion


		#region Properties

        private static string PP_CHALLENGE_KEY = "Challenge";
        public const string CHALLENGE_PATH = "games/seasons-of-life/challenge/";

        private bool SIMULATE_CHALLENGE = false;
        private MenuSwitcher menuSwitcher;

        public ChallengeData CurrentChallengeData
        {
            get { return _currentChallengeData; }
        }
        private ChallengeData _currentChallengeData;
        private int _draws;
        public int Draws
        {
            get { return _draws; }
            set { _draws = value; }
        }
		
		#endregion
		
		
		#region Methods

        void Awake()
        {
            DontDestroyOnLoad(this);
        }
		
		private void OnApplicationPause (bool pauseStatus)
		{
            if (pauseStatus == false)
            {
                CheckForChallenge();
                StartCoroutine(CheckAgain(1, true));
            }
		}

        public void CheckForChallenge ()
        {
            Debug.Log("checking for challenge");

            if (menuSwitcher == null && GameObject.Find("UICamera") != null)
            {
                menuSwitcher = GameObject.Find("UICamera").GetComponent<MenuSwitcher>();

            }

            if (SIMULATE_CHALLENGE)
            {
                PlayerPrefs.SetString(PP_CHALLENGE_KEY, "?level=15w&draws=10");
                SIMULATE_CHALLENGE = false;
            }

            // Check whether user was opened through a challenge link
            string queryString = string.Empty;

            #if UNITY_ANDROID
            AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
            
            queryString = currentActivity.Call<string>("GetChallengeData");
            #endif

            if (queryString != null && queryString != string.Empty)
            {
                queryString = queryString
                                        .ToLower()
                                        .Replace("seasonsoflife://"+CHALLENGE_PATH+"?", string.Empty);

                PlayerPrefs.SetString(PP_CHALLENGE_KEY, queryString);
                
                Debug.Log("queryString is "+queryString);
            }
			

            if (HasChallenge() == true)
            {
                NotifyChallenge();
            }
        }

        public bool HasChallenge()
        {
            if (_currentChallengeData != null)
                return true;

            return PlayerPrefs.HasKey(PP_CHALLENGE_KEY);
        }

        public void ClearCurrentChallengeData()
        {
            _currentChallengeData = null;
            PlayerPrefs.DeleteKey(PP_CHALLENGE_KEY);
            PlayerPrefs.Save();
        }

        private void NotifyChallenge()
        {
            if (_currentChallengeData != null) // already live and doing
            {
                menuSwitcher.NotifyChallenge();
            }
            else
            {
                string challengeString = GetChallengeString();
		
                if (challengeString != null)
                {
                    NameValueCollection param = ParseQueryString(challengeString);
                    try
                    {
                        string level = param["level"];
                        int draws = Convert.ToInt32(param["draws"]);

                        _currentChallengeData = new ChallengeData(level, draws);
                    }
                    catch (Exception) // no level, or a value that is not a number
                    {
                        ClearCurrentChallengeData();
                        throw;
                    }

                    if (_currentChallengeData.IsValid == true)
                    {
                        menuSwitcher.NotifyChallenge();
                    }
                    else
                    {
                        ClearCurrentChallengeData();
                        throw new Exception("Challenge Data is invalid! Ignoring Challenge.");
                    }
                }
                else
                {
                    throw new Exception("Challenge Data is corrupt! Ignoring Challenge.");
                }
            }
        }

        private string GetChallengeString()
        {
            return PlayerPrefs.GetString(PP_CHALLENGE_KEY, string.Empty);
        }

        public static NameValueCollection ParseQueryString(string s)
        {
            NameValueCollection nvc = new NameValueCollection();

            // remove anything other than query string from url
            if (s.Contains("?"))
            {
                s = s.Substring(s.IndexOf('?') + 1);
            }

            foreach (string vp in Regex.Split(s, "&"))
            {
                string[] singlePair = Regex.Split(vp, "=");
                if (singlePair.Length == 2)
                {
                    nvc.Add(singlePair[0], singlePair[1]);
                }
                else
                {
                    // only one key with no value specified in query string
                    nvc.Add(singlePair[0], string.Empty);
                }
            }

            return nvc;
	    }

        // this is here for robustness when this game is already running
        // and another instance gets called through a challenge link.

        public IEnumerator CheckAgain(float timedelay, bool recheck)
        {
            float i = 0;
            while (i < timedelay)
            {
                yield return new WaitForEndOfFrame();
                i += Time.deltaTime;
            }

            CheckForChallenge();

            if (recheck)
                StartCoroutine(CheckAgain(1, false));
        }

		#endregion
	}
}
