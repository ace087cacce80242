// The build list, as builders: each scene makes just the objects that the scripts find by name,
// tag or inspector field, with the values an inspector would set. Art, sound and animations are
// blank placeholders.
using System.Collections.Generic;
using System.Linq;
using Challenge;
using UnityEngine;
using S = MenuSwitcher.screen;

namespace Host
{
    static class Scenes
    {
        /// <summary>
        /// Season order used throughout: index 0 to 3 picks the season camera, portrait, background
        /// and complete sprite, and is the season number that Level takes.
        /// </summary>
        static readonly string[] SeasonNames = { "spring", "early", "late", "winter" };
        /// <summary>
        /// Buttons collected since the last Menu call; it is static, so Menu clears it and each
        /// builder copies it into wiredButtons after its last wired button.
        /// </summary>
        static readonly List<tk2dUIItem> wired = new();

        public static void Register()
        {
            // Loader is added first, so it is the scene that Application.LoadLevel(0) loads.
            Engine.AddScene("Loader", Loader);
            Engine.AddScene("0_Startscene", Startscene);
            // Fifteen levels in four seasons, each name ending in a season letter: n 3 and s 2
            // give "Level_3l".
            for (int n = 1; n <= 15; n++)
                for (int s = 0; s < 4; s++)
                {
                    // A copy per pass: the lambda would otherwise capture the one loop variable s,
                    // and every level would see 4 by the time it loads.
                    int season = s;
                    Engine.AddScene("Level_" + n + "selw"[s], () => Level(season));
                }
        }

        static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
        {
            var g = new GameObject(name);
            if (parent != null) g.transform.parent = parent.transform;
            // Position is set after parenting, always with z 0; Level moves Main Camera to z -10
            // afterwards.
            g.transform.position = new Vector3(x, y, 0);
            return g;
        }

        /// <summary>
        /// The new object carries the name given, so in Menu "UICamera" names the object that holds
        /// the MenuSwitcher.
        /// </summary>
        static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();
        static Sprite Sprite(string name) => new Sprite { name = name };
        static Sprite[] Sprites(params string[] names) => names.Select(Sprite).ToArray();
        /// <summary>
        /// Clips last half a second, which is how long an AudioSource or Animation playing them
        /// stays busy in game time.
        /// </summary>
        static AudioClip Clip(string name) => new AudioClip { name = name, length = 0.5f };
        static AnimationClip Anim(string name) => new AnimationClip { name = name, length = 0.5f };
        static Texture2D Texture(string name, int size) => new Texture2D(size, size) { name = name };

        /// <summary>
        /// A null sprite leaves the renderer blank, and Show skips a SpriteRenderer that is
        /// disabled or has no sprite.
        /// </summary>
        static SpriteRenderer Picture(string name, GameObject parent, string sprite, bool enabled = true)
        {
            var r = Add<SpriteRenderer>(name, parent);
            r.sprite = sprite == null ? null : Sprite(sprite);
            r.enabled = enabled;
            return r;
        }

        /// <summary>
        /// Names keep their order, so a name's position is its index: Startscene's level buttons
        /// get "1" to "15" and then "locked" at 15.
        /// </summary>
        static tk2dSprite Tk2dSprite(GameObject g, params string[] names)
        {
            var s = g.AddComponent<tk2dSprite>();
            s.spriteNames.AddRange(names);
            return s;
        }

        // A tk2d button: wired ones are handed to the scene's MenuSwitcher.
        static tk2dUIItem Button(string name, GameObject parent, bool wire = true)
        {
            var item = Add<tk2dUIItem>(name, parent);
            // Game.Click checks this collider's enabled flag; the level buttons' colliders are
            // also handed to MenuSwitcher.
            item.gameObject.AddComponent<BoxCollider>();
            if (wire) wired.Add(item);
            return item;
        }

        static void Buttons(GameObject parent, params string[] names)
        {
            foreach (var name in names) Button(name, parent);
        }

        static tk2dTextMesh Text(string name, GameObject parent) => Add<tk2dTextMesh>(name, parent);

        // Scene 0: the objects that keep themselves across loads, and the loader.
        static void Loader()
        {
            Add<ApplicationLoader>("ApplicationLoader");
            Add<ChallengeManager>("ChallengeManager");
            var sm = Add<SoundMachine>("Soundmachine");
            // One music source, four more in multitrack, five music clips and fifteen effects, all
            // on the Soundmachine object.
            sm.musicTrack = sm.gameObject.AddComponent<AudioSource>();
            sm.multitrack = Enumerable.Range(0, 4).Select(_ => sm.gameObject.AddComponent<AudioSource>()).ToArray();
            sm.music = Enumerable.Range(0, 5).Select(i => Clip("music" + i)).ToArray();
            sm.sfx = Enumerable.Range(0, 15).Select(i => Clip("sfx" + i)).ToArray();
            Add<UnlockManager>("UnlockManager");
        }

        static void Backgroundsystem()
        {
            // Four season cameras in SeasonNames order plus maincamera, all children of
            // Backgroundsystem; none is tagged MainCamera, so in Startscene Camera.main finds no
            // camera.
            var sc = Add<SeasonCamera>("Backgroundsystem");
            sc.seasoncams = SeasonNames.Select(n => Add<Camera>(n + "camera", sc.gameObject)).ToArray();
            sc.springcamera = sc.seasoncams[0];
            sc.earlycamera = sc.seasoncams[1];
            sc.latecamera = sc.seasoncams[2];
            sc.wintercamera = sc.seasoncams[3];
            sc.maincamera = Add<Camera>("maincamera", sc.gameObject);
        }

        // UICamera's MenuSwitcher with what both kinds of scene give it.
        static MenuSwitcher Menu(bool startwithswitch, S first)
        {
            // Must come first: the list outlives a scene, and without clearing, the previous
            // scene's buttons would be wired again.
            wired.Clear();
            var ms = Add<MenuSwitcher>("UICamera");
            var ui = ms.gameObject;
            ms.startwithswitch = startwithswitch;
            // Current and target screen both start at first, so no switch is pending when the
            // scene opens.
            ms.currentScreen = ms.targetScreen = first;
            ms.miniswitch = Texture("miniswitch", 64);
            ms.blackblack = Texture("blackblack", 4);
            ms.audiosymbol = Tk2dSprite(Make("audiosymbol", ui), "audio-on", "audio-off");
            ms.switchanimation = Add<Animation>("switch", ui);
            ms.switchopen = Anim("switch-open");
            ms.switchclose = Anim("switch-close");
            // Arrays are sized by the number of screen values because Screen indexes them by the
            // screen's value.
            int screens = System.Enum.GetValues<S>().Length;
            ms.screenanims = new Animation[screens];
            ms.startanims = new AnimationClip[screens];
            ms.endanims = new AnimationClip[screens];

            var tutorial = Make("tutorial", ui);
            ms.tutorial = tutorial;
            ms.tutorialpicture = Picture("tutorialpicture", tutorial, null);
            ms.tutorialpictures = Sprites("tutorial1", "tutorial2", "tutorial3");
            ms.tutorialtoptext1 = Text("title", tutorial);
            ms.tutorialtoptext2 = Text("titleshadow", tutorial);
            ms.tutorialbottomtext1 = Text("text", tutorial);
            ms.tutorialbottomtext2 = Text("textshadow", tutorial);
            // Wired although the tutorial is deactivated below, so clicking it by name reports no
            // active object until the tutorial is shown.
            Button("Do_TutorialOK_", tutorial);
            tutorial.SetActive(false);
            return ms;
        }

        // A screen's root object, with the animation that MenuSwitcher plays on it.
        static GameObject Screen(MenuSwitcher ms, string name, S screen)
        {
            // Screen roots are made at the top level, not under UICamera; the in and out clips are
            // named after the root, as in "1b_Start-in".
            var anim = Add<Animation>(name);
            ms.screenanims[(int)screen] = anim;
            ms.startanims[(int)screen] = Anim(name + "-in");
            ms.endanims[(int)screen] = Anim(name + "-out");
            return anim.gameObject;
        }

        static void Startscene()
        {
            Backgroundsystem();
            // Startscene passes false and opens on title; Level passes true and opens on game.
            var ms = Menu(false, S.title);

            Button("Do_ToMenu3", Screen(ms, "1a_Title", S.title));

            var start = Screen(ms, "1b_Start", S.start);
            Buttons(start, "Do_RequestMenu4", "Do_ToTutorial_", "Do_AudioToggle_", "Do_ToFacebook_", "Do_ToTwitter_",
                "Do_GoToWebsite_", "Do_GoToApp1", "Do_GoToApp2", "Do_ToMenu2");
            // Four texts carrying the localization IDs SEASON_0 to SEASON_3.
            for (int i = 0; i < 4; i++)
                Text("season" + i, start).gameObject.AddComponent<LocalizeThis>().myID = "SEASON_" + i;
            Add<Rotater>("flower", start);

            var select = Screen(ms, "1c_LevelSelect", S.levelselect);
            // Buttons Do_LoadLevel1 to Do_LoadLevel15; element i of each array below belongs to
            // level i + 1.
            var levels = Enumerable.Range(1, 15).Select(n => Button("Do_LoadLevel" + n, select)).ToArray();
            ms.levelButtonColliders = levels.Select(b => (Collider)b.GetComponent<BoxCollider>()).ToArray();
            var names = Enumerable.Range(1, 15).Select(n => n.ToString()).Append("locked").ToArray();
            ms.levelButtonSprites = levels.Select(b => Tk2dSprite(b.gameObject, names)).ToArray();
            // Each button starts on its own number, spriteId 0 being "1"; index 15, "locked", is
            // not chosen here.
            for (int i = 0; i < 15; i++) ms.levelButtonSprites[i].spriteId = i;
            // The "new" markers start disabled, so Show lists none of them until one is enabled.
            ms.levelButtonsNews = levels.Select(b => Picture("new", b.gameObject, "new", false)).ToArray();
            ms.levelArrows = new[] { Button("Do_SwitchSeason1", select).gameObject, Button("Do_SwitchSeason2", select).gameObject };
            ms.seasonText1 = Text("seasonText1", select);
            ms.seasonText2 = Text("seasonText2", select);
            ms.portraitsprite = Picture("portraitsprite", select, null);
            ms.portraitsprites = Sprites(SeasonNames.Select(n => "portrait-" + n).ToArray());

            var friend = Screen(ms, "1e_ChallengeFromFriend", S.challengefromfriend);
            var challenge = friend.AddComponent<ChallengeFromAFriend>();
            challenge.messageTextField = Text("message", friend);
            challenge.drawsTextField = Text("draws", friend);
            Buttons(friend, "Do_ActivateChallenge_", "Do_DeclineChallenge_");

            // LoadingScreen is built outside UICamera but is handed the same MenuSwitcher.
            var loading = Add<LoadingScreen>("LoadingScreen");
            loading.IxnezoScreen = new Texture2D(1024, 768) { name = "IxnezoScreen" };
            loading.menuswitcher = ms;
            // Last step, so every wired button made above is included.
            ms.wiredButtons = wired.ToArray();
        }

        static void Level(int season)
        {
            var main = Add<Camera>("Main Camera");
            // The tag makes this the camera that Camera.main returns, which Game.Tap uses to turn
            // an object's position into a screen point; at z -10 it sits in front of objects at z
            // 0.
            main.gameObject.tag = "MainCamera";
            main.transform.position = new Vector3(0, 0, -10);
            Backgroundsystem();
            var background = Picture("background", null, null);
            // SwitchSprite gets the renderer and one background per season, in SeasonNames order.
            var switcher = background.gameObject.AddComponent<SwitchSprite>();
            switcher.myrenderer = background;
            var backgrounds = Sprites(SeasonNames.Select(n => "background-" + n).ToArray());
            switcher.season1Sprite = backgrounds[0];
            switcher.season2Sprite = backgrounds[1];
            switcher.season3Sprite = backgrounds[2];
            switcher.season4Sprite = backgrounds[3];

            var ms = Menu(true, S.game);
            var game = Screen(ms, "2a_Game", S.game);
            var pause = Screen(ms, "2b_Pause", S.pause);
            var result = Screen(ms, "2c_Result", S.result);
            var lost = Screen(ms, "2d_ResultLoose", S.resultloose);
            var friend = Screen(ms, "2e_ChallengeToFriend", S.challengetofriend);
            // The rating screen is registered under S.DEBUGRating.
            var rating = Screen(ms, "2f_Rating", S.DEBUGRating);
            Buttons(game, "Do_ToPauseMenu_");
            Buttons(pause, "Do_ResumeGame_", "Do_Restart_", "Do_ToReTutorial_", "Do_AudioToggle_", "Do_MainMenu_");
            Buttons(result, "Do_Replay_", "Do_NextLevel_", "Do_ToLevelSelect_", "Do_ToFriendChallenge_", "Do_ToFacebook_", "Do_ToTwitter_");
            Buttons(friend, "Do_BackToResult_");
            Buttons(rating, "RateAndResult1", "RateAndResult2", "RateAndResult3", "RateAndResult4", "RateAndResult5", "ShowMeResult_");

            // Moves made, and in a challenge the draws to beat: [1] and [6] sit under parents
            // that are hidden outside a challenge.
            ms.thenumbers = new[]
            {
                Text("moves", game), Text("draws", Make("challengebar", game)), Text("best", result), Text("moves", result),
                Text("moves", lost), Text("moves", friend), Text("draws", Make("panel", Make("challengebox", result)))
            };
            // The unlock sprite starts hidden; unlocksprites holds three entries, for the seasons
            // after spring.
            ms.unlocksprite = Picture("unlocksprite", result, null, false);
            ms.unlocksprites = Sprites("unlock-early", "unlock-late", "unlock-winter");
            var unlocked = Text("unlockedseason", result);
            ms.unlockdynamictext = new[] { unlocked };
            // The text's MeshRenderer starts disabled, so Show leaves the unlock text out until it
            // is enabled.
            ms.unlocktexts = new[] { unlocked.gameObject.AddComponent<MeshRenderer>() };
            ms.unlocktexts[0].enabled = false;
            ms.hideforunlock = new[] { Add<MeshRenderer>("welldone", result) };
            ms.completesprite = Picture("completesprite", result, null, false);
            ms.completesprites = Sprites(SeasonNames.Select(n => "complete-" + n).ToArray());
            ms.completedynamictext = new[] { Add<MeshRenderer>("seasoncomplete", result) };
            ms.completedynamictext[0].enabled = false;
            // Copied before the TellAFriend buttons, which are made with wire false anyway.
            ms.wiredButtons = wired.ToArray();

            var input = Add<PrototypeHandling>("PlayerInput");
            // The season index 0 to 3 from Register is cast straight to the enum.
            input.currentSeason = (PrototypeHandling.Season)season;
            // Character arrays of 1, 2, 3 and 3 slots, every slot still null here.
            input.SpringChars = new Character[1];
            input.EarlyChars = new Character[2];
            input.LateChars = new Character[3];
            input.WinterChars = new Character[3];
            // Each particle object sits at y 20 and has a child named particles.
            GameObject Particle(string name) { var p = Make(name, null, 0, 20); Make("particles", p); return p; }
            input.deleteparticle = Particle("deleteparticle");
            input.happyparticle = Particle("happyparticle");
            input.unhappyparticle = Particle("unhappyparticle");
            Add<MeshRenderer>("timebar");

            var faces = Sprites("normal", "worried", "falling", "angry", "sad", "happy", "blink");
            var family = new[] { "Teenager", "Mann_Early", "Frau_Early", "Mann_Late", "Frau_Late", "Kind", "Mann_Alt", "Frau_Alt", "Hund" };
            // Nine characters tagged cha, placed along y 2 at x = -8 + 2i: Teenager at -8, Hund at
            // 8.
            for (int i = 0; i < family.Length; i++)
            {
                var c = Make(family[i], null, -8 + 2 * i, 2);
                c.tag = "cha";
                var ch = c.AddComponent<Character>();
                // The face is a child's SpriteRenderer while thesprite is on the character itself,
                // so GetComponent<SpriteRenderer> on the character finds the body, not the face.
                ch.theface = Picture("face", c, null);
                ch.theface.sprite = faces[0];
                ch.thesprite = c.AddComponent<SpriteRenderer>();
                ch.thesprite.sprite = Sprite(family[i]);
                ch.therigid = c.AddComponent<Rigidbody2D>();
                // A default 1 by 1 box: a ray whose origin falls within half a unit of the
                // character's centre hits it.
                c.AddComponent<BoxCollider2D>();
                (ch.sprite_normal, ch.sprite_worried, ch.sprite_falling, ch.sprite_angry, ch.sprite_sad, ch.sprite_happy, ch.sprite_blink) =
                    (faces[0], faces[1], faces[2], faces[3], faces[4], faces[5], faces[6]);
            }
            for (int i = 1; i <= 3; i++)
            {
                // Three blocks tagged blk at x -2, 0 and 2, y -1, each with its picture as a
                // child.
                var b = Make("Block" + i, null, 2 * i - 4, -1);
                b.tag = "blk";
                b.AddComponent<Rigidbody2D>();
                b.AddComponent<BoxCollider2D>();
                b.AddComponent<ShapeObject>();
                Picture("sprite", b, "block");
            }
            // Three floors below the characters, told apart by tag: bdn at y -4, off at -6 and dth
            // at -8.
            Floor("Ground", "bdn", -4);
            Floor("Edge", "off", -6);
            Floor("Abyss", "dth", -8);

            var tell = Add<TellAFriend>("TellAFriend", friend);
            // wire false keeps these buttons out of wiredButtons; TellAFriend holds them itself,
            // and Click still reaches them by name.
            tell.eMailTrigger = Button("E-MailBar", tell.gameObject, false);
            // Show prints this sliced sprite's colour.
            Add<tk2dSlicedSprite>("background", tell.eMailTrigger.gameObject);
            tell.eMailTM = Text("text", tell.eMailTrigger.gameObject);
            tell.messageTrigger = Button("MessageBar", tell.gameObject, false);
            tell.messageTM = Text("text", tell.messageTrigger.gameObject);
            tell.btnChallenge = Button("BtnChallenge", tell.gameObject, false);
        }

        static void Floor(string name, string tag, float y)
        {
            var g = Make(name, null, 0, y);
            g.tag = tag;
            // A point hits a floor when it lies within 20 units across and half a unit up or down
            // of its centre.
            g.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
        }
    }
}
