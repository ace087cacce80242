// The rules that the jobs rest on, grouped by the part of the game that holds them.
using System;
using AlvoDor;
using Challenge;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test either calls one rule directly or drives a new Play, which the using statement
    /// disposes so its prefs file is deleted.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void ChallengeData_IsValidForLevels1To15InTheFourSeasons()
        {
            // "15w" splits into level 15 and season "w". In the calls below, 0 and 16 fall outside
            // the level range and "x" is no season, so those are invalid.
            var data = new ChallengeData("15w", 9);
            Assert.True(data.IsValid);
            Assert.Equal((15, "w", 9), (data.Level, data.Season, data.Draws));
            Assert.True(new ChallengeData("1s", 1).IsValid);
            Assert.False(new ChallengeData("0e", 1).IsValid);
            Assert.False(new ChallengeData("16l", 1).IsValid);
            Assert.False(new ChallengeData("3x", 1).IsValid);
            // A code with no leading number throws rather than coming back invalid.
            Assert.Throws<FormatException>(() => new ChallengeData("ws", 1));
        }

        [Fact]
        public void ParseQueryString_ReadsThePartAfterTheQuestionMark_AKeyWithNoValueIsEmpty()
        {
            var plain = ChallengeManager.ParseQueryString("level=3e&draws=7");
            Assert.Equal(("3e", "7"), (plain["level"], plain["draws"]));
            // A full link gives the same pairs as the bare query, because only the text after the
            // question mark is read.
            var url = ChallengeManager.ParseQueryString("http://studio.example/games/seasons-of-life/challenge/?level=12l&draws=4");
            Assert.Equal(("12l", "4"), (url["level"], url["draws"]));
            // A key written without "=" still appears, mapped to an empty string.
            Assert.Equal("", ChallengeManager.ParseQueryString("level&draws=2")["level"]);
        }

        [Fact]
        public void AChallengeLinkDuringALevel_ReloadsTheStartSceneWithTheChallenge()
        {
            using var p = new Play();
            p.PlayLevel(1);
            // The link arrives mid-level. A second later the start scene shows the challenge, with
            // "9l" rendered as Level 9, Late Summer.
            var shown = p.Do("link http://studio.example/games/seasons-of-life/challenge/?level=9l&draws=3", "wait 1", "show");
            Assert.Contains("scene 0_Startscene, screen challengefromfriend", shown);
            Assert.Contains("1e_ChallengeFromFriend/message: text Level 9 Season Late Summer", shown);
        }

        [Fact]
        public void IsValidEmail_AcceptsPlainAndQuotedAddresses_RefusesStrayDotsAndBadDomains()
        {
            // Inside quotes the local part may hold two dots in a row, which the unquoted
            // "fri..end" case below refuses.
            foreach (var good in new[] { "friend@example.com", "First.Last+tag@mail.example.org", "\"two..dots\"@example.com" })
                Assert.True(FHUtility.IsValidEmail(good), good);
            foreach (var bad in new[] { "", "friend.example.com", ".friend@example.com", "friend.@example.com", "fri..end@example.com",
                                        "friend@example", "friend@example.c0m", "friend@-example.com" })
                Assert.False(FHUtility.IsValidEmail(bad), bad);
        }

        [Fact]
        public void UnlockManager_PlayedFlagsByLevelName_ProgressOnlyRises_FinishShownOncePerSeason()
        {
            using var p = new Play();
            p.PlayLevel(1);
            var um = UnlockManager.Instance;
            // The one-based level 12 in the name sets index 11 of the winter flags and the prefs
            // key playedWinter11.
            um.ReportLevelPlay("Level_12w");
            Assert.True(um.playedWinter[11]);
            Assert.False(um.playedSpring[11]);
            Assert.Equal(1, PlayerPrefs.GetInt("playedWinter11"));

            var complete = GameObject.Find("UICamera").GetComponent<MenuSwitcher>().completesprite;
            // Winning 14e raises season2Levels to 15, one past the level won. The finish sprite
            // stays hidden on this win.
            um.ReportLevelWin("Level_14e");
            Assert.Equal((15, 3), (um.season2Levels, um.unlockedSeasons));
            Assert.False(complete.enabled);
            um.ReportLevelWin("Level_6s");
            Assert.Equal((7, 3), (um.season1Levels, um.unlockedSeasons));
            // An earlier level never lowers progress. This later win in the finished season is the
            // one that shows its sprite.
            um.ReportLevelWin("Level_2e");
            Assert.Equal(15, um.season2Levels);
            Assert.True(complete.enabled);
            Assert.Equal("complete-early", complete.sprite.name);
            // The sprite is hidden by hand so the next check can show that a further win does not
            // raise it again.
            complete.enabled = false;
            um.ReportLevelWin("Level_15e");
            Assert.False(complete.enabled);
        }

        [Fact]
        public void Winning_NeedsEveryoneReadyAndStill_ReadinessPassesAlongTheStack()
        {
            using var p = new Play();
            p.Accept("1e", 2);
            // Two members touching each other does not count as a win.
            Assert.Contains("scene Level_1e, screen game", p.Do("touch Frau_Early Mann_Early", "wait 1", "show"));
            // Mann is on the ground, but Frau is still moving, so there is no win yet.
            Assert.Contains("scene Level_1e, screen game", p.Do("velocity Frau_Early 1 0", "touch Mann_Early Ground", "wait 1", "show"));
            // Frau never touches Ground. Once she is still on Mann, his readiness carries up to
            // her and the level is won.
            p.Do("velocity Frau_Early 0 0", "wait 1");
            var won = p.Show();
            Assert.Contains("scene Level_1e, screen result", won);
            Assert.Contains("Frau_Early/face: sprite happy", won);
        }

        [Fact]
        public void ButtonNames_ATwoDigitLevel_ANoArgumentButton_AnUnknownNameOnlyWarns()
        {
            using var p = new Play();
            // The unlock is written before a quit and restart, so the new game reads it and the
            // two-digit Do_LoadLevel12 is open.
            PlayerPrefs.SetInt("season1Levels", 12);
            p.Do("quit");
            p.Restart();
            p.PlayLevel(12);
            Assert.Contains("scene Level_12s, screen game", p.Show());
            Assert.Contains("UICamera/tutorial/title: text Tap the blocks", p.Do("click Do_ToReTutorial_", "show"));
            // A button renamed to a method that does not exist only logs a warning, named without
            // the trailing underscore, and play goes on.
            GameObject.Find("Do_ToPauseMenu_").name = "Do_Nowhere_";
            Assert.Contains("Warning: No Method found with Name: Do_Nowhere", p.Do("click Do_Nowhere_"));
            Assert.Contains("scene Level_12s, screen game", p.Do("wait 1", "show"));
        }
    }
}
