using UnityEngine;
using System.Collections.Generic;

namespace Challenge
{
	public class ChallengeFromAFriend : MonoBehaviour
	{
        #region Constructors (None)
		
		#endregion


		#region Properties
		public tk2dTextMesh messageTextField;
		public tk2dTextMesh drawsTextField;
		
		#endregion
		
		
		#region Methods
		
		private void Awake()
		{
            string s = "Spring";
            string el = "Early Summer";
            string l = "Late Summer";
            string w = "Winter";

            #if UNITY_ANDROID
            s = EtceteraAndroid.getLocalizedString("SEASON_0", "Spring");
            el = EtceteraAndroid.getLocalizedString("SEASON_1", "Early Summer");
            l = EtceteraAndroid.getLocalizedString("SEASON_2", "Late Summer");
            w = EtceteraAndroid.getLocalizedString("SEASON_3", "Winter");
            #endif

            seasons = new Dictionary<string, string>();
            seasons.Add("s", s);
            seasons.Add("e", el);
            seasons.Add("l", l);
            seasons.Add("w", w);
				
			messageTextField.text = string.Empty;
			messageTextField.Commit();
			
			drawsTextField.text = string.Empty;
			drawsTextField.Commit();
		}
		
        public void SetLabel(int level, string season, int draws)
        {
            if (seasons.ContainsKey(season))
            {
                messageTextField.text = string.Format("Level {0} Season {1}", level, seasons[season]);
            }
            else
            {
                messageTextField.text = string.Format("Level {0}", level);
            }
            messageTextField.Commit();
			
			drawsTextField.text = string.Format("{0:00}", Mathf.Max(1,Mathf.Min(draws, 99)));
			drawsTextField.Commit();
        }
		
		#endregion
		
		
		Dictionary<string, string> seasons;
	}
}
