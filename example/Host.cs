/*
 * Drives a windowless run of the game from text commands. Boot clears state from any earlier
 * start, registers the two scene builders from Scenes, loads the menu and steps one frame. Exec
 * splits each line into a verb and the rest of the line. Input verbs become Player touches, tilts
 * or keys, or NGUI messages sent to UI objects found by path or by name. Every command except
 * show, quit, blank lines, unknown verbs and failed lookups ends with one more frame. Show writes
 * the scene, active widgets under the UI roots, audible sounds and, once a race exists, the mount
 * and what lies ahead.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using IceEngine.Patterns;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The Unity player's part: starts the game at Menu_shu, runs the frame loop and passes typed input on.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Names of the root objects searched by bare name and listed by Show; they match the roots
        /// Scenes.UiRoot builds for the main UI and the popups.
        /// </summary>
        private static readonly string[] UiRoots = { "UIRoot", "Popup" };

        /// <summary>A fresh start of the player, reading and writing its saved data under dataPath.</summary>
        public static void Boot(string dataPath)
        {
            // Drops mediators, SDK listener state and the pause flag left by an earlier Boot, so
            // the new start does not inherit them.
            Facade.Instance.RemoveMediator(UIMediator.NAME);
            Facade.Instance.RemoveMediator(GameMediator.NAME);
            RiseSdkListener.Reset();
            Global.m_gamePause = false;
            Player.Reset(dataPath);
            // Scenes.Car puts cars on the layer returned by LayerMask.NameToLayer("NpcCar"), so
            // this name is set before any scene is built.
            Player.Layers[8] = "NpcCar";
            Player.AddScene("Menu_shu", Scenes.Menu);
            Player.AddScene("Game_shu", Scenes.Game);
            Player.LoadScene("Menu_shu");
            // Steps one frame so the menu is in place before the first command is read.
            Player.Frame();
        }

        /// <summary>Runs one command line; false once the player has quit.</summary>
        public static bool Exec(string line, TextWriter output)
        {
            // Splits at most once, so "type Name hello world" gives the verb "type" and the
            // argument "Name hello world".
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            string arg = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "click":
                case "press":
                case "release":
                    // click, press and release act only on an active object with an enabled
                    // collider, as NGUI's raycast would.
                    Collider hit = Clickable(arg);
                    if (hit == null) { output.WriteLine("cannot " + words[0] + " " + arg); return true; }
                    // Set before the message is sent, so handlers that read the last hit see this
                    // collider.
                    UICamera.lastHit = new RaycastHit { collider = hit };
                    if (words[0] == "click") hit.gameObject.SendMessage("OnClick");
                    else hit.gameObject.SendMessage("OnPress", words[0] == "press");
                    break;
                case "touch": Player.Touch(TouchPhase.Began, Vector2.zero); break;
                case "lift": Player.Touch(TouchPhase.Ended, Vector2.zero); break;
                case "swipe":
                    // Expects two numbers, the swipe's x and y, as in "swipe 0 200".
                    float[] d = arg.Split(' ').Select(Number).ToArray();
                    Player.Touch(TouchPhase.Moved, new Vector2(d[0], d[1]));
                    break;
                case "tilt": Player.Tilt(Number(arg)); break;
                // The argument is a KeyCode member name, as in "key Escape".
                case "key": Player.Key((KeyCode)Enum.Parse(typeof(KeyCode), arg)); break;
                case "type":
                    string[] pathText = arg.Split(' ', 2);
                    Find(pathText[0]).GetComponent<UIInput>().value = pathText.Length > 1 ? pathText[1] : "";
                    break;
                case "slide":
                    string[] pathValue = arg.Split(' ');
                    Find(pathValue[0]).GetComponent<UISlider>().value = Number(pathValue[1]);
                    break;
                case "wait":
                    // Steps round(seconds / deltaTime) frames in all, counting the frame stepped
                    // after the switch. With deltaTime 0.02, "wait 1" gives 50: this loop runs 49
                    // frames, then one more follows. A result of 0 or 1 leaves just that final
                    // frame.
                    for (int i = (int)Math.Round(Number(arg) / Time.deltaTime); i > 1; i--) Player.Frame();
                    break;
                case "reward": RiseSdkListener.OnRewardAdSuccess(int.Parse(arg)); break;
                // show steps no frame, so it can be repeated without changing the game.
                case "show": Show(output); return true;
                case "quit": Application.Quit(); return false;
                default: output.WriteLine("unknown command: " + words[0]); return true;
            }
            // One frame after each input lets its effect show before the next command.
            Player.Frame();
            return true;
        }

        /// <summary>
        /// Invariant culture, so "0.5" parses the same whatever the machine's locale.
        /// </summary>
        private static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>An active object by path, or by name under the UI roots.</summary>
        private static GameObject Find(string nameOrPath)
        {
            if (nameOrPath.Contains('/')) return GameObject.Find(nameOrPath);
            // Searches each UI root in Player.Roots order and returns the first match.
            return Player.Roots.Where(r => UiRoots.Contains(r.name)).Select(r => Search(r, nameOrPath)).FirstOrDefault(t => t != null)?.gameObject;
        }

        /// <summary>
        /// Depth-first search that skips inactive subtrees. A name match with an enabled collider
        /// wins at once. Otherwise matching descendants are tried first, and the node itself is
        /// returned last, so a clickable child beats its unclickable parent of the same name.
        /// </summary>
        private static Transform Search(Transform t, string name)
        {
            if (!t.gameObject.activeInHierarchy) return null;
            if (t.name == name && t.GetComponent<Collider>() is Collider c && c.enabled) return t;
            for (int i = 0; i < t.childCount; i++)
            {
                Transform found = Search(t.GetChild(i), name);
                if (found != null) return found;
            }
            return t.name == name ? t : null;
        }

        /// <summary>As NGUI's raycast: only an active object whose collider is enabled.</summary>
        private static Collider Clickable(string nameOrPath)
        {
            GameObject go = Find(nameOrPath);
            Collider c = go == null ? null : go.GetComponent<Collider>();
            return c != null && c.enabled ? c : null;
        }

        /// <summary>What a player sees and hears.</summary>
        public static void Show(TextWriter o)
        {
            o.WriteLine("scene " + Application.loadedLevelName);
            foreach (Transform root in Player.Roots.Where(r => UiRoots.Contains(r.name))) Widgets(root, "/" + root.name, o);
            // Lists only sources whose volume times the listener volume is above zero, so nothing
            // is listed while AudioManager has muted the listener.
            foreach (AudioSource s in Player.FindAll<AudioSource>().Where(s => s.isPlaying && s.volume * AudioListener.volume > 0))
                o.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound {0} volume {1:0.00}{2}", s.clip.name, s.volume * AudioListener.volume, s.loop ? " loop" : ""));
            Game game = Game.Instance;
            // The menu has no Game, so only the scene, widgets and sounds are written there.
            if (game == null || game.myMotoControl == null) return;
            Transform mount = game.myMotoControl.transform;
            o.WriteLine("state " + game.NowGameState + (Global.m_gamePause ? " paused" : ""));
            o.WriteLine(string.Format(CultureInfo.InvariantCulture, "mount {0} x {1:0.00} z {2:0.0} speed {3:0.0}", game.myMotoControl.name.Replace("(Clone)", ""), mount.position.x, mount.position.z, game.myMotoControl.MotoMoveSpeed));
            // Gathers NPC cars, items and the gold car while it is active. Each thing with z
            // greater than the mount's z minus 2 is kept, nearest first. A car at z 110 with the
            // mount at 100 prints "ahead 10.0"; one at 99 prints "ahead -1.0".
            var ahead = Player.FindAll<NpcCarControl>().Select(c => ("car " + c.name, c.transform))
                .Concat(Player.FindAll<ItemControl>().Select(i => ("item " + i.itemType, i.transform)))
                .Concat(NpcCarManager.Instance.npcGoldCar.activeInHierarchy ? new[] { ("goldcar", NpcCarManager.Instance.npcGoldCar.transform) } : new (string, Transform)[0])
                .Where(a => a.Item2.position.z > mount.position.z - 2).OrderBy(a => a.Item2.position.z);
            foreach (var (what, t) in ahead)
                o.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} lane {1:0.0} ahead {2:0.0}", what, t.position.x, t.position.z - mount.position.z));
        }

        /// <summary>
        /// Writes one line per active object that shows text, a slider, an input or an enabled
        /// collider, such as /UIRoot/Camera/Anchor/MainUI/MainDlg/play "play" [click]. Inactive
        /// subtrees are skipped entirely.
        /// </summary>
        private static void Widgets(Transform t, string path, TextWriter o)
        {
            if (!t.gameObject.activeInHierarchy) return;
            string seen = "";
            if (t.GetComponent<UILabel>() is UILabel label) seen += " \"" + label.text + "\"";
            if (t.GetComponent<UISlider>() is UISlider slider) seen += " slider " + slider.value.ToString("0.00", CultureInfo.InvariantCulture);
            if (t.GetComponent<UIInput>() is UIInput input) seen += " input \"" + input.value + "\"";
            if (t.GetComponent<Collider>() is Collider c && c.enabled) seen += " [click]";
            if (seen.Length > 0) o.WriteLine(path + seen);
            for (int i = 0; i < t.childCount; i++) Widgets(t.GetChild(i), path + "/" + t.GetChild(i).name, o);
        }
    }
}
