// One test for each job of the game, played through host/ as a user would.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class JobTests
    {
        static bool Splash(string[] lines) => lines.Any(l => l.StartsWith("gui texture IxnezoScreen"));

        [Fact]
        public void Start_ShowsTheSplashThenTheTitle_ATapSkipsIt_MainMenuSkipsItOnce()
        {
            using var p = new Play();
            Assert.True(Splash(p.Output.Split('\n', System.StringSplitOptions.TrimEntries)));
            Assert.True(Splash(p.Do("wait 4", "show")));
            var title = p.Do("wait 1.5", "show");
            Assert.Contains("scene 0_Startscene, screen title", title);
            Assert.False(Splash(title));

            p.Restart();
            Assert.False(Splash(p.Do("tap", "wait 0.1", "show")));

            p.PlayLevel(1);
            Assert.False(Splash(p.Do("click Do_ToPauseMenu_", "click Do_MainMenu_", "wait 2", "show")));
            p.Do("quit");
            p.Restart();
            Assert.True(Splash(p.Do("wait 0.1", "show")));
        }

        [Fact]
        public void Menus_TitleToStartScreenWithFourEvenSeasonViews_AndBack_KeysSwitchScreens()
        {
            using var p = new Play();
            p.ToStartScreen();
            var start = p.Do("wait 0.5", "show");
            Assert.Contains("scene 0_Startscene, screen start", start);
            Assert.Contains("camera Backgroundsystem/springcamera: x 0 w 0.25", start);
            Assert.Contains("camera Backgroundsystem/earlycamera: x 0.25 w 0.25", start);
            Assert.Contains("camera Backgroundsystem/latecamera: x 0.5 w 0.25", start);
            Assert.Contains("camera Backgroundsystem/wintercamera: x 0.75 w 0.25", start);
            Assert.Contains("scene 0_Startscene, screen title", p.Do("click Do_ToMenu2", "wait 1.5", "show"));
            Assert.Contains("scene 0_Startscene, screen start", p.Do("key A", "wait 1.5", "show"));
            Assert.Contains("scene 0_Startscene, screen levelselect", p.Do("key D", "wait 1.5", "show"));
            Assert.Contains("scene 0_Startscene, screen title", p.Do("key S", "wait 1.5", "show"));
        }

        [Fact]
        public void Tutorial_ThreePagesWithTheirTexts_ThenTheLevelSelect_AndAgainOnRequest()
        {
            using var p = new Play();
            p.ToStartScreen();
            var page1 = p.Do("click Do_RequestMenu4", "show");
            Assert.Contains("UICamera/tutorial/tutorialpicture: sprite tutorial1", page1);
            Assert.Contains("UICamera/tutorial/title: text Tap the blocks", page1);
            Assert.Contains(page1, l => l.StartsWith("UICamera/tutorial/text: text Tap a block to take it away."));
            var page2 = p.Do("click Do_TutorialOK_", "show");
            Assert.Contains("UICamera/tutorial/title: text Bring the family down", page2);
            Assert.Contains("UICamera/tutorial/tutorialpicture: sprite tutorial2", page2);
            Assert.Contains("UICamera/tutorial/title: text Mind the abyss", p.Do("click Do_TutorialOK_", "show"));
            var select = p.Do("click Do_TutorialOK_", "wait 1.5", "show");
            Assert.Contains("scene 0_Startscene, screen levelselect", select);
            Assert.DoesNotContain(select, l => l.StartsWith("UICamera/tutorial"));
            Assert.Contains("UICamera/tutorial/title: text Tap the blocks", p.Do("click Do_ToTutorial_", "show"));
        }

        [Fact]
        public void LevelSelect_OpenLockedAndNewLevels_SeasonArrowsStopAtTheUnlockedSeasons()
        {
            using var p = new Play();
            p.ToLevelSelect();
            var first = p.Show();
            Assert.Contains("1c_LevelSelect/Do_LoadLevel1: sprite 1", first);
            Assert.Contains("1c_LevelSelect/Do_LoadLevel1/new: sprite new", first);
            Assert.Contains("1c_LevelSelect/Do_LoadLevel2: sprite locked", first);
            Assert.DoesNotContain("1c_LevelSelect/Do_LoadLevel2/new: sprite new", first);
            Assert.Contains("1c_LevelSelect/seasonText1: text Spring", first);
            Assert.Contains("Do_LoadLevel2 does not respond", p.Do("click Do_LoadLevel2"));
            Assert.Contains("no active object Do_SwitchSeason2", p.Do("click Do_SwitchSeason2"));

            p.Accept("5s", 3);
            p.Win();
            p.Do("click Do_ToLevelSelect_", "wait 2");
            var spring = p.Show();
            Assert.Contains("1c_LevelSelect/Do_LoadLevel6: sprite 6", spring);
            Assert.Contains("1c_LevelSelect/Do_LoadLevel7: sprite locked", spring);
            Assert.DoesNotContain("1c_LevelSelect/Do_LoadLevel5/new: sprite new", spring);
            Assert.Contains("1c_LevelSelect/Do_LoadLevel6/new: sprite new", spring);
            Assert.DoesNotContain("1c_LevelSelect/Do_SwitchSeason1", string.Join("\n", spring));
            var early = p.Do("click Do_SwitchSeason2", "show");
            Assert.Contains("1c_LevelSelect/seasonText1: text Early Summer", early);
            Assert.Contains("1c_LevelSelect/portraitsprite: sprite portrait-early", early);
            Assert.Contains("1c_LevelSelect/Do_LoadLevel2: sprite locked", early);
            Assert.Contains("no active object Do_SwitchSeason2", p.Do("click Do_SwitchSeason2"));
            Assert.Contains("1c_LevelSelect/seasonText1: text Spring", p.Do("click Do_SwitchSeason1", "show"));
        }

        [Fact]
        public void PlayingALevel_SeasonsFamilyCameraAndMusic_TapsRemoveBlocks_FirstTapFreesThem_TappedCharacterIsAngry()
        {
            using var p = new Play();
            p.PlayLevel(1);
            var level = p.Show();
            Assert.Contains("scene Level_1s, screen game", level);
            Assert.Contains("music music3", level);
            Assert.Contains("camera Backgroundsystem/springcamera: x 0 w 1", level);
            Assert.DoesNotContain(level, l => l.StartsWith("camera Backgroundsystem/earlycamera"));
            Assert.Contains("Teenager/face: sprite normal", level);
            Assert.DoesNotContain(level, l => l.StartsWith("Mann_Early"));
            Assert.True(GameObject.Find("Block3").GetComponent<Rigidbody2D>().isKinematic);

            Assert.Contains("sound: sfx0", p.Do("tap Block1"));
            Assert.False(GameObject.Find("Block3").GetComponent<Rigidbody2D>().isKinematic);
            var one = p.Show();
            Assert.Contains("2a_Game/moves: text 1", one);
            Assert.DoesNotContain("Block1/sprite: sprite block", one);

            Assert.DoesNotContain("sound: sfx0", p.Do("tap Block2"));
            Assert.Contains("Block2/sprite: sprite block", p.Show());
            Assert.Contains("sound: sfx0", p.Do("wait 1"));
            var two = p.Show();
            Assert.Contains("2a_Game/moves: text 2", two);
            Assert.DoesNotContain("Block2/sprite: sprite block", two);

            Assert.Contains("Teenager/face: sprite angry", p.Do("tap Teenager", "show"));
            Assert.Contains("Teenager/face: sprite normal", p.Do("wait 0.6", "show"));
        }

        [Fact]
        public void Winning_ShowsTheResultAndSavesProgress_Level5UnlocksTheNextSeasonWithItsName()
        {
            using var p = new Play();
            p.PlayLevel(1);
            Assert.Contains("sound: sfx3", p.Win());
            var result = p.Show();
            Assert.Contains("scene Level_1s, screen result", result);
            Assert.Contains("Teenager/face: sprite happy", result);
            Assert.DoesNotContain(result, l => l.StartsWith("2c_Result/unlock"));
            Assert.Equal(2, PlayerPrefs.GetInt("season1Levels"));

            p.Do("click Do_MainMenu_", "wait 2");
            p.Accept("5s", 3);
            p.Win();
            var unlocked = p.Show();
            Assert.Contains("2c_Result/unlocksprite: sprite unlock-early", unlocked);
            Assert.Contains("2c_Result/unlockedseason: text Early Summer", unlocked);
            Assert.Equal(2, PlayerPrefs.GetInt("unlockedSeasons"));
        }

        [Fact]
        public void Losing_ACharacterInTheAbyssGivesTheLostScreenWithSadFaces()
        {
            using var p = new Play();
            p.Accept("2l", 4);
            var lost = p.Do("enter Kind Abyss", "wait 1", "show");
            Assert.Contains("scene Level_2l, screen resultloose", lost);
            Assert.Contains("Mann_Late/face: sprite sad", lost);
            Assert.Contains("Frau_Late/face: sprite sad", lost);
            Assert.Contains("Kind/face: sprite sad", lost);
            Assert.Contains("sound: sfx2", p.Output);
        }

        [Fact]
        public void PauseResumeRestartNextLevel_Level15GoesBackToTheMenu_BackToTheLevelSelect()
        {
            using var p = new Play();
            p.PlayLevel(1);
            Assert.Contains("scene Level_1s, screen pause", p.Do("tap Block2", "click Do_ToPauseMenu_", "wait 1", "show"));
            Assert.DoesNotContain("sound: sfx0", p.Do("tap Block1", "wait 1"));
            var resumed = p.Do("click Do_ResumeGame_", "wait 1", "show");
            Assert.Contains("scene Level_1s, screen game", resumed);
            Assert.Contains("2a_Game/moves: text 1", resumed);
            Assert.Contains("sound: sfx0", p.Do("tap Block1"));
            var restarted = p.Do("click Do_ToPauseMenu_", "click Do_Restart_", "wait 2", "show");
            Assert.Contains("scene Level_1s, screen game", restarted);
            Assert.Contains("Block1/sprite: sprite block", restarted);
            Assert.Contains("2a_Game/moves: text 0", restarted);

            p.Win();
            Assert.Contains("scene Level_2s, screen game", p.Do("click Do_NextLevel_", "wait 2", "show"));
            Assert.Contains("scene 0_Startscene, screen levelselect", p.Do("click Do_ToLevelSelect_", "wait 2", "show"));

            p.Accept("15s", 5);
            p.Win();
            var menu = p.Do("click Do_NextLevel_", "wait 2", "show");
            Assert.Contains("scene 0_Startscene, screen title", menu);
            Assert.False(Splash(menu));
        }

        [Fact]
        public void ProgressAndSettings_SurviveARestartOfTheGame()
        {
            using var p = new Play();
            p.ToLevelSelect();
            p.Accept("5s", 3);
            p.Win();
            p.Do("click Do_ToLevelSelect_", "wait 2", "click Do_SwitchSeason2", "quit");
            p.Restart();
            p.ToStartScreen();
            var select = p.Do("click Do_RequestMenu4", "wait 1.5", "show");
            Assert.Contains("scene 0_Startscene, screen levelselect", select);
            Assert.Contains("1c_LevelSelect/seasonText1: text Early Summer", select);
            var spring = p.Do("click Do_SwitchSeason1", "show");
            Assert.Contains("1c_LevelSelect/Do_LoadLevel6: sprite 6", spring);
            Assert.DoesNotContain("1c_LevelSelect/Do_LoadLevel5/new: sprite new", spring);
        }

        [Fact]
        public void Sound_TurnsOffAndOnWithItsIcon_AndStaysOffInALevel()
        {
            using var p = new Play();
            p.ToStartScreen();
            var off = p.Do("click Do_AudioToggle_", "show");
            Assert.Contains("UICamera/audiosymbol: sprite audio-off", off);
            Assert.Contains("music off", off);
            var on = p.Do("click Do_AudioToggle_", "show");
            Assert.Contains("UICamera/audiosymbol: sprite audio-on", on);
            Assert.Contains("music music0", on);

            p.Do("click Do_AudioToggle_");
            p.PlayLevel(1);
            var level = p.Show();
            Assert.Contains("UICamera/audiosymbol: sprite audio-off", level);
            Assert.Contains("music off", level);
        }

        [Fact]
        public void ChallengeFromAFriend_ShowsLevelSeasonAndDraws_AcceptPlaysIt_DeclineGoesToStart_InvalidShowsNothing()
        {
            using var p = new Play();
            p.Do("tap", "wait 0.1");
            p.Link("level=3e&draws=7");
            var offer = p.Show();
            Assert.Contains("scene 0_Startscene, screen challengefromfriend", offer);
            Assert.Contains("1e_ChallengeFromFriend/message: text Level 3 Season Early Summer", offer);
            Assert.Contains("1e_ChallengeFromFriend/draws: text 07", offer);
            var level = p.Do("click Do_ActivateChallenge_", "wait 2", "show");
            Assert.Contains("scene Level_3e, screen game", level);
            Assert.Contains("camera Backgroundsystem/earlycamera: x 0 w 1", level);
            Assert.Contains("music music4", level);
            Assert.Contains("Mann_Early/face: sprite normal", level);
            Assert.Contains("Frau_Early/face: sprite normal", level);
            Assert.DoesNotContain(level, l => l.StartsWith("Teenager"));
            Assert.Contains("2a_Game/challengebar/draws: text 7", level);
            p.Win();
            var next = p.Do("click Do_NextLevel_", "wait 2", "show");
            Assert.Contains("scene Level_4e, screen game", next);
            Assert.Contains("music music4", next);

            p.Do("click Do_MainMenu_", "wait 2");
            p.Link("level=4w&draws=2");
            Assert.Contains("scene 0_Startscene, screen start", p.Do("click Do_DeclineChallenge_", "wait 1.5", "show"));
            Assert.False(PlayerPrefs.HasKey("Challenge"));

            var invalid = p.Link("level=16s&draws=2");
            Assert.Contains("Error: Exception: Challenge Data is invalid! Ignoring Challenge.", invalid);
            Assert.Contains("scene 0_Startscene, screen start", p.Do("wait 2", "show"));
        }

        [Fact]
        public void ChallengeAFriend_InvalidMailTurnsTheBarRed_AValidOneMailsTheLinkWithTheMovesMade()
        {
            using var p = new Play();
            p.PlayLevel(1);
            p.Do("tap Block1", "click Do_ToPauseMenu_", "wait 1", "click Do_ToFriendChallenge_", "wait 1");
            Assert.Contains("2e_ChallengeToFriend/TellAFriend/E-MailBar/background: color RGBA(1, 0, 0, 1)", p.Do("click BtnChallenge", "show"));
            var typing = p.Do("click E-MailBar", "type friend@example", "show");
            Assert.Contains("2e_ChallengeToFriend/TellAFriend/E-MailBar/background: color RGBA(1, 1, 1, 1)", typing);
            Assert.Contains("2e_ChallengeToFriend/TellAFriend/E-MailBar/text: text friend@example", typing);
            p.Do("type .com", "done");
            var mail = p.Do("click BtnChallenge").Single(l => l.StartsWith("open URL"));
            Assert.StartsWith("open URL mailto:friend@example.com?subject=Your%20friend%20is%20challenging%20you!&body=", mail);
            Assert.EndsWith("challenge%2F%3Flevel%3D1s%26draws%3D1", mail);
        }

        [Fact]
        public void FacebookAndTwitter_LogInFirst_ThenPostTheMessage_TwitterAsksFirst()
        {
            using var p = new Play();
            p.ToStartScreen();
            var login = p.Do("click Do_ToFacebook_");
            Assert.Contains("*******fb session opened", login);
            Assert.DoesNotContain(login, l => l.StartsWith("facebook dialog"));
            Assert.Contains(p.Do("click Do_ToFacebook_"), l => l.StartsWith("facebook dialog feed: ") && l.EndsWith("description=Balance, skill, fun - come and play with me!"));

            Assert.Contains("alert: Post to Twitter? / Balance, skill, fun - play with me! [OK] [Cancel]", p.Do("click Do_ToTwitter_"));
            Assert.Contains("twitter status update: Balance, skill, fun - play with me! http://share.example/app", p.Do("alert OK"));
            p.Do("click Do_ToTwitter_");
            var cancelled = p.Do("alert Cancel");
            Assert.Contains("cancelled tweet action", cancelled);
            Assert.DoesNotContain(cancelled, l => l.StartsWith("twitter status update"));
        }

        [Fact]
        public void SponsorLinks_OpenTheWebsiteAndTheTwoApps()
        {
            using var p = new Play();
            p.ToStartScreen();
            Assert.Contains("open URL http://www.sponsor-insurance.example", p.Do("click Do_GoToWebsite_"));
            Assert.Contains("open URL https://play.google.com/store/apps/details?id=com.example.sponsorapp.one", p.Do("click Do_GoToApp1"));
            Assert.Contains("open URL https://play.google.com/store/apps/details?id=com.example.sponsorapp.two", p.Do("click Do_GoToApp2"));
        }

        [Fact]
        public void Rating_StoresTheRatingForTheLevel_AndListsIt()
        {
            using var p = new Play();
            p.PlayLevel(1);
            p.Win();
            Assert.Contains("scene Level_1s, screen result", p.Do("click RateAndResult3", "wait 1", "show"));
            Assert.Equal(3, PlayerPrefs.GetInt("Level_1s"));
            var list = p.Do("click ShowMeResult_", "show");
            Assert.Contains(list, l => l.StartsWith("gui label Level_1s: 3 /Plays 1 // Level_1e: Not Rated"));
        }
    }
}
