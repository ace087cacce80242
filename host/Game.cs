// The engine's part: registers the build list, loads scene 0, runs frames and plays the commands
// typed on standard input (see README.md), printing what the game prints and what `show` asks for.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Host
{
    public class Game
    {
        readonly TextWriter output;

        /// <summary>
        /// Engine.Reset comes before Register so the build list is made on a fresh engine;
        /// LoadLevel(0) loads Loader, the first scene Register adds.
        /// </summary>
        public Game(string prefsFile, TextWriter output)
        {
            this.output = output;
            Engine.Reset(prefsFile, output);
            Scenes.Register();
            Application.LoadLevel(0);
            for (int i = 0; i < 3; i++) Engine.Frame();
            Show();
        }

        public static void Main(string[] args)
        {
            // The first argument names the prefs file; with none, playerprefs.txt is used.
            var game = new Game(args.Length > 0 ? args[0] : "playerprefs.txt", Console.Out);
            string line;
            // Stops at the end of input or once Do returns false; only the first case sends quit
            // below, so PlayerPrefs.Save runs once either way.
            while ((line = Console.ReadLine()) != null && game.Do(line)) { }
            if (line == null) game.Do("quit");
        }

        // Plays one command; false once the game has ended.
        public bool Do(string line)
        {
            // Only the first space splits: in "type hello world" the command is type and arg is
            // "hello world", typed whole; args splits arg again for the commands that take several
            // names or numbers.
            var words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            var args = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (words[0])
                {
                    case "": return true;
                    // At 60 frames a second, parsed with the invariant culture so "0.5" reads the
                    // same everywhere; wait runs its own frames and none after.
                    case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); return true;
                    case "show": Show(); return true;
                    case "quit": PlayerPrefs.Save(); return false;
                    case "click": Click(arg); break;
                    case "tap": Tap(arg); break;
                    // Key names match KeyCode without regard to case; an unknown name throws
                    // ArgumentException, which is caught below.
                    case "key": Input.Press(Enum.Parse<KeyCode>(arg, true)); break;
                    case "type": var keyboard = Keyboard(); if (keyboard != null) keyboard.text += arg; break;
                    case "done": Keyboard()?.Close(); break;
                    case "alert":
                        if (!EtceteraAndroidManager.AnswerAlert(arg)) output.WriteLine("no open alert has the button " + arg);
                        break;
                    case "link":
                        // Sets the link that GetChallengeData will answer, then sends a pause and
                        // a resume, as when the app is brought back by that link.
                        AndroidJavaObject.openedWith = arg;
                        Engine.Broadcast("OnApplicationPause", true);
                        Engine.Broadcast("OnApplicationPause", false);
                        break;
                    case "touch": Pair(args, Physics2D.Touch); break;
                    case "part": Pair(args, Physics2D.Part); break;
                    case "enter": Pair(args, Physics2D.Enter); break;
                    case "exit": Pair(args, Physics2D.Exit); break;
                    case "velocity":
                        // For example "velocity Block1 3 0"; with fewer than three words the
                        // missing index is caught below as unreadable.
                        var body = Find(args[0])?.GetComponent<Rigidbody2D>();
                        if (body != null) body.velocity = new Vector2(float.Parse(args[1], CultureInfo.InvariantCulture), float.Parse(args[2], CultureInfo.InvariantCulture));
                        break;
                    default: output.WriteLine("unknown command: " + words[0]); return true;
                }
            }
            catch (Exception e) when (e is FormatException or ArgumentException or IndexOutOfRangeException)
            {
                output.WriteLine("cannot read: " + line);
                return true;
            }
            // Every command that reaches this point, even one that found nothing to act on, is
            // followed by exactly one frame.
            Engine.Frame();
            return true;
        }

        static void Wait(float seconds)
        {
            // Rounds to whole frames: 0.5 s gives 30, 0.01 s gives 1 (0.6 rounds up), 0.005 s
            // gives none.
            for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Frame();
        }

        GameObject Find(string name)
        {
            var g = GameObject.Find(name);
            if (g == null) output.WriteLine("no active object " + name);
            return g;
        }

        TouchScreenKeyboard Keyboard()
        {
            if (TouchScreenKeyboard.current == null) output.WriteLine("no keyboard is open");
            return TouchScreenKeyboard.current;
        }

        void Pair(string[] names, Action<GameObject, GameObject> act)
        {
            // Both names are looked up so each missing one is reported; the act runs only when
            // both exist.
            GameObject a = Find(names[0]), b = Find(names[1]);
            if (a != null && b != null) Engine.Run(() => act(a, b));
        }

        // A button whose collider is off does not take the press.
        void Click(string name)
        {
            var g = Find(name);
            if (g == null) return;
            var item = g.GetComponent<tk2dUIItem>();
            var collider = g.GetComponent<Collider>();
            if (item == null) output.WriteLine(name + " is not a button");
            else if (collider != null && !collider.enabled) output.WriteLine(name + " does not respond");
            else Engine.Run(item.Click);
        }

        void Tap(string name)
        {
            // With no name the tap lands at screen point (0, 0, 0); with a name it lands where the
            // main camera sees the object, or at that same origin when no camera is tagged
            // MainCamera.
            if (name == "") { Input.Tap(Vector3.zero); return; }
            var g = Find(name);
            var camera = Camera.main;
            if (g != null) Input.Tap(camera != null ? camera.WorldToScreenPoint(g.transform.position) : Vector3.zero);
        }

        /// <summary>
        /// Joins names from the root down, as in "UICamera/tutorial/title".
        /// </summary>
        static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

        public void Show()
        {
            // The screen part is printed only while an object named UICamera has a MenuSwitcher.
            var menu = GameObject.Find("UICamera")?.GetComponent<MenuSwitcher>();
            output.WriteLine("scene " + Application.loadedLevelName + (menu != null ? ", screen " + menu.currentScreen : ""));
            var music = SoundMachine.Instance?.musicTrack;
            output.WriteLine("music " + (music != null && music.isPlaying ? music.clip.name : "off"));
            foreach (var c in UnityEngine.Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled))
                output.WriteLine($"camera {Path(c.transform)}: x {c.rect.x:0.##} w {c.rect.width:0.##}");
            foreach (var g in UnityEngine.Object.FindObjectsOfType(typeof(Component)).Cast<Component>())
            {
                // The first matching case wins; a text with no shown text or a disabled
                // MeshRenderer is not printed as text (a missing renderer counts as enabled), a
                // tk2d sprite is printed whether or not it is enabled, and a SpriteRenderer must
                // be enabled and hold a sprite.
                string shown = g switch
                {
                    tk2dTextMesh t when t.shownText != "" && (t.GetComponent<MeshRenderer>()?.enabled ?? true) => "text " + t.shownText,
                    tk2dSprite s => "sprite " + s.spriteName,
                    tk2dSlicedSprite s => "color " + s.color,
                    SpriteRenderer r when r.enabled && r.sprite != null => "sprite " + r.sprite.name,
                    _ => null
                };
                if (shown != null) output.WriteLine(Path(g.transform) + ": " + shown);
            }
            foreach (var d in GUI.Drawn) output.WriteLine("gui " + d);
            // The keyboard line shows what has been typed so far, until done closes it.
            if (TouchScreenKeyboard.current != null) output.WriteLine("keyboard: " + TouchScreenKeyboard.current.text);
        }
    }
}
