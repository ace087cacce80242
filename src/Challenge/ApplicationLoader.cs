/*
 * Loads the scene at build index 1 on start. ChallengeData splits a level code into a number and a
 * trailing season letter, then flags whether both are in range.
 */
using System;
using UnityEngine;

public class ApplicationLoader : MonoBehaviour
{
    # region Constructors

    # endregion

    # region Properties (None)

    # endregion

    # region Methods

    private void Start()
    {
        Application.LoadLevel(1);    
    }

	# endregion
}

namespace Challenge
{
    public class ChallengeData
    {
        #region Constructors

        public ChallengeData (string levelstr, int draws)
        {
            // For "15w" the level is 15 and the season is "w"; a non-numeric prefix or a
            // one-character string makes Convert.ToInt32 throw.
            _level = Convert.ToInt32(levelstr.Substring(0, levelstr.Length - 1)); 
            _season = levelstr.Substring(levelstr.Length - 1, 1);
            _draws = draws;

            CheckIntegrity();
        }

        #endregion


        #region Properties

        public int Level
        {
            get { return _level; }
        }
        public string Season
        {
            get { return _season; }
        }
        public int Draws
        {
            get { return _draws; }
        }
        public bool IsValid
        {
            get { return _isValid; }
        }

        #endregion


        #region Methods
		
		private void CheckIntegrity ()
        {
            if (_level >= 1 && _level <= 15)
            {
                // Season is always exactly one character, so only s, e, l or w pass; otherwise
                // _isValid keeps its default false.
                if ("selw".Contains(_season))
                    _isValid = true;
            }
        }

        #endregion


        private int _level;
        private string _season;
        private int _draws;

        private bool _isValid;
    }
}
