// The host's command runner: plays the player's input into the scenes and prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

namespace Play
{
    /// <summary>
    /// Turns text lines into input for the scenes. A command that goes through, other than wait and
    /// show, ends with exactly one Engine.Step, so its effects run before the next line is read. A
    /// command refused with a message returns before that step and costs no game time.
    /// </summary>
    public class Runner
    {
        /// <summary>
        /// The constructor also assigns this writer to Engine.Output. Echoed commands, refusals,
        /// Show's report, script errors and Debug lines therefore come out in one stream, in the
        /// order they happen.
        /// </summary>
        readonly TextWriter output;

        /// <summary>Registers the scenes, keeps PlayerPrefs in prefsFile and loads scene 0.</summary>
        public Runner(string prefsFile, TextWriter output)
        {
            this.output = output;
            Engine.Output = output;
            Engine.Reset();
            PlayerPrefs.FilePath = prefsFile;
            // Reset keeps registered scenes, so ClearScenes drops whatever an earlier Runner
            // registered before this one's three are added.
            Engine.ClearScenes();
            Engine.RegisterScene(0, "Menu", MenuScene.Build);
            Engine.RegisterScene(1, "Game", GameScene.Build);
            Engine.RegisterScene(2, "TestAds", TestAdsScene.Build);
            // Builds and awakens the menu at once, with no frame stepped yet; Start methods first
            // run on the first command's step.
            Engine.LoadScene(0);
        }

        public void Run(string session)
        {
            // A '\r' left by Windows line ends is removed by Trim in Execute. Lines after the one
            // that sets Engine.Quit are not run.
            foreach (var line in session.Split('\n'))
            {
                if (Engine.Quit) break;
                Execute(line);
            }
        }

        public void Execute(string line)
        {
            line = line.Trim();
            // Blank and comment lines are skipped before the echo, so they leave no trace in the
            // output.
            if (line.Length == 0 || line.StartsWith("#")) return;
            output.WriteLine("> " + line);
            // w[0] always exists here, because the line is non-empty after Trim and empty entries
            // are dropped. The next check only requires one argument. Further missing ones show up
            // as IndexOutOfRangeException.
            var w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string error;
            if (System.Array.IndexOf(Commands, w[0]) < 0) error = "unknown command " + w[0];
            else if (w.Length < 2 && w[0] != "show") error = "usage: " + w[0] + " needs arguments";
            else
            {
                // Example: 'axis 0.5' reads w[2] past the end, and 'wait soon' fails float.Parse.
                // Both are reported as 'cannot read the numbers of: ...' and the session goes on;
                // other exceptions are not caught here.
                try { error = Do(w); }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { error = "cannot read the numbers of: " + line; }
            }
            if (error != null) output.WriteLine(error);
            // Saved after every non-blank line, whether or not it was refused.
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Every word listed has a case in Do; a first word not listed is refused before Do runs.
        /// </summary>
        static readonly string[] Commands = { "click", "down", "up", "slide", "axis", "mouse", "enter", "exit", "hit", "wait", "show" };

        /// <summary>
        /// Invariant culture, so '0.5' reads the same in any locale. Text that is not a number
        /// throws FormatException, which Execute reports.
        /// </summary>
        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>
        /// Returns null when the command ran, or otherwise the refusal text.
        /// </summary>
        string Do(string[] w)
        {
            switch (w[0])
            {
                // Example: 'wait 1' with a FrameLength of 0.02 steps 50 frames, and 'wait 0' still
                // steps one. It returns here, so no extra frame is added.
                case "wait": Engine.Run(F(w[1])); return null;
                case "show": Show(); return null;
                case "axis":
                    // Axes keep their values across frames until the next axis command or an
                    // Engine.Reset; 'axis 0 0' stops them.
                    CrossPlatformInputManager.SetAxis("Horizontal", F(w[1]));
                    CrossPlatformInputManager.SetAxis("Vertical", F(w[2]));
                    break;
                case "mouse":
                    // 'mouse down' sets held and the down flag. The following step lets scripts
                    // see GetMouseButtonDown, then Input.EndFrame clears the flag, while held
                    // stays set until 'mouse up'. Any other first argument is read as the x and y
                    // of the position.
                    if (w[1] == "down") Input.PressMouse();
                    else if (w[1] == "up") Input.ReleaseMouse();
                    else Input.SetMouse(F(w[1]), F(w[2]));
                    break;
                case "click":
                case "down":
                case "up":
                case "slide":
                    {
                        var go = Find(w[1]);
                        if (go == null) return "no active object named " + w[1];
                        // down and up only fire PointerDown or PointerUp on the object's
                        // EventTrigger, so a hold lasts over every later frame until its 'up'.
                        // Objects without an EventTrigger are refused.
                        if (w[0] == "click")
                        {
                            var button = go.GetComponent<Button>();
                            if (button == null) return w[1] + " is not a button";
                            // A disabled or non-interactable button is refused. Otherwise onClick
                            // is invoked directly, with no pointer events.
                            if (!button.enabled || !button.interactable) return w[1] + " does not respond";
                            button.onClick.Invoke();
                        }
                        else if (w[0] == "slide")
                        {
                            var slider = go.GetComponent<Slider>();
                            if (slider == null) return w[1] + " is not a slider";
                            // The value change is wrapped in PointerDown and PointerUp on any
                            // EventTrigger of the slider, so listeners see a press around it.
                            Fire(go, EventTriggerType.PointerDown);
                            slider.value = F(w[2]);
                            Fire(go, EventTriggerType.PointerUp);
                        }
                        else if (go.GetComponent<EventTrigger>() == null) return w[1] + " is not a hold button";
                        else Fire(go, w[0] == "down" ? EventTriggerType.PointerDown : EventTriggerType.PointerUp);
                        break;
                    }
                case "enter":
                case "exit":
                case "hit":
                    {
                        var a = Find(w[1]);
                        var b = w.Length > 2 ? Find(w[2]) : null;
                        // Example: 'enter Bird' passes Execute's argument check, b stays null, and
                        // the reply is 'no active object named (missing)'.
                        if (a == null || b == null) return "no active object named " + (a == null ? w[1] : w.Length > 2 ? w[2] : "(missing)");
                        // Enter also records the pair, so OnTriggerStay is sent every step while
                        // both are active, until 'exit' or until either object is destroyed.
                        if (w[0] == "enter") Engine.Enter(a, b);
                        else if (w[0] == "exit") Engine.Exit(a, b);
                        else Engine.Hit(a, b);
                        break;
                    }
            }
            // One frame after each input, so Start, Update, coroutines and queued destroys react
            // before the next line.
            Engine.Step();
            return null;
        }

        /// <summary>
        /// Without an EventTrigger this does nothing, so sliding a plain slider only changes its
        /// value.
        /// </summary>
        static void Fire(GameObject go, EventTriggerType type)
        {
            var trigger = go.GetComponent<EventTrigger>();
            if (trigger != null) trigger.Fire(type);
        }

        /// <summary>The first active object of that name; NAME#k takes the k-th.</summary>
        public static GameObject Find(string name)
        {
            // Example: 'Coin#3' splits at the last '#', giving k = 3 and name 'Coin'; two matches
            // are skipped and the third active Coin is returned, or null if there are fewer. If
            // the text after '#' is no number, TryParse leaves k at 0 and the whole name is looked
            // up. A k of 0 or less skips nothing. A name starting with '#' is never split.
            int k = 1, hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out k)) name = name.Substring(0, hash);
            return Engine.Objects(false).Where(o => o.name == name).Skip(k - 1).FirstOrDefault();
        }

        /// <summary>
        /// Prints a header, then the widget lines of each active object in Engine.Objects order,
        /// then the player, and last the images and the buttons, each gathered on one line.
        /// </summary>
        void Show()
        {
            var scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
            output.WriteLine(string.Format(CultureInfo.InvariantCulture, "scene {0} ({1}), time {2:0.00} s, time scale {3:0.##}",
                scene.name, scene.buildIndex, Time.time, Time.timeScale));
            var buttons = new StringBuilder();
            var images = new StringBuilder();
            foreach (var go in Engine.Objects(false))
            {
                var text = go.GetComponent<Text>();
                // Trailing line breaks are dropped and inner ones become ' | ', so 'Score\n10\n'
                // prints as 'Score | 10'. Disabled or empty texts are left out.
                if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
                    output.WriteLine("  text " + go.name + ": " + text.text.TrimEnd('\n').Replace("\n", " | ") + Alpha(text.color));
                var statBar = go.GetComponent<StatBar>();
                if (statBar != null) output.WriteLine(string.Format(CultureInfo.InvariantCulture, "  bar {0}: {1:0.00}", go.name, statBar.FillAmount));
                var bar = go.GetComponent<Bar>();
                if (bar != null) output.WriteLine("  bar " + go.name + ": " + bar.Fill + "/" + bar.total);
                var slider = go.GetComponent<Slider>();
                if (slider != null) output.WriteLine(string.Format(CultureInfo.InvariantCulture, "  slider {0}: {1:0.##}", go.name, slider.value));
                var scroll = go.GetComponent<ScrollRect>();
                if (scroll != null) output.WriteLine(string.Format(CultureInfo.InvariantCulture, "  scroll {0}: {1:0.00}", go.name, scroll.horizontalNormalizedPosition));
                var button = go.GetComponent<Button>();
                var image = go.GetComponent<Image>();
                // '(locked)' marks a disabled button and '(off)' a non-interactable one, the two
                // states click refuses. An image on a button only adds its alpha to the button's
                // entry and never goes into the images line.
                if (button != null)
                    buttons.Append(" " + go.name + (!button.enabled ? " (locked)" : !button.interactable ? " (off)" : "") + (image != null ? Alpha(image.color) : ""));
                else if (image != null && image.sprite != null && image.enabled)
                    images.Append(" " + go.name + "=" + image.sprite.name);
            }
            var player = Player.Instance;
            if (player != null)
            {
                var p = player.transform.position;
                // Lists each StatAbility of the player as its type name, Value and maxValue, such
                // as '12.5/100'. 'flying' stands for a kinematic rigidbody.
                var stats = string.Join(", ", player.abilities.OfType<StatAbility>()
                    .Select(s => string.Format(CultureInfo.InvariantCulture, "{0} {1:0.#}/{2:0.#}", s.GetType().Name, s.Value, s.maxValue)));
                output.WriteLine(string.Format(CultureInfo.InvariantCulture, "  player at ({0:0.0}, {1:0.0}, {2:0.0}) {3}; {4}",
                    p.x, p.y, p.z, player.rb.isKinematic ? "flying" : "on the ground", stats));
            }
            if (images.Length > 0) output.WriteLine("  images:" + images);
            // Printed even when empty, as 'buttons:' alone.
            output.WriteLine("  buttons:" + buttons);
        }

        static string Alpha(Color c)
        {
            // Opaque colours add nothing; an alpha of 0.5 adds ' (alpha 0.50)'.
            return c.a < 1 ? string.Format(CultureInfo.InvariantCulture, " (alpha {0:0.00})", c.a) : "";
        }
    }
}
