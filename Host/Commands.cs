// The start (not part of the game): the player's input and the screen. There is no touch screen and no
// renderer here, so the Host reads commands, one a line, between frames (see README):
//   tap NAME            the active object NAME (under the topmost open popup that holds one, else anywhere;
//                       NAME may end a path, a/b; a copy's "(Clone)" may be left out; NAME#N is the Nth of
//                       that name, as the screen lists them) gets OnPress(true), OnPress(false) and OnClick,
//                       as NGUI's camera sends them when a touch hits it
//   type NAME TEXT      the UIInput NAME takes TEXT, as the device keyboard gives it, and submits
//   drag X1 Y1 X2 Y2 S  a finger down at (X1, Y1) (pixels, origin bottom left), moved evenly to (X2, Y2) over
//                       S seconds of frames, then lifted
//   back                the Android back key for one frame
//   home S              the home key: the app goes to the background for S seconds of real time (no
//                       frames run), then comes back
//   wait S              the frames go on; the next line is read after S seconds
//   screen              prints the open popups, top first: their labels, sliders and the names one can tap
//   quit                Application.Quit
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Olympic.Host
{
    public sealed class Commands
    {
        private readonly TextWriter m_out;
        private float m_wait;
        private bool m_backDown;
        private Vector2 m_dragFrom;
        private Vector2 m_dragTo;
        private float m_dragTime;
        private float m_dragElapsed = -1f;
        private Vector2 m_dragLast;

        public Commands(TextWriter output)
        {
            m_out = output;
        }

        /// <summary>True while a drag, a wait or the back key is still going on; the next line waits.</summary>
        public bool IsBusy
        {
            get { return m_wait > 0f || m_backDown || m_dragElapsed >= 0f; }
        }

        /// <summary>
        /// Runs one command line; a drag, a wait and the back key go on in the frames that follow.
        /// </summary>
        public void Execute(string line)
        {
            string[] words = (line ?? string.Empty).Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#", StringComparison.Ordinal))
            {
                return;
            }
            try
            {
                switch (words[0])
                {
                    case "tap":
                        Tap(Rest(line, 1));
                        break;
                    case "type":
                        Type(words[1], Rest(line, 2));
                        break;
                    case "drag":
                        m_dragFrom = new Vector2(Number(words[1]), Number(words[2]));
                        m_dragTo = new Vector2(Number(words[3]), Number(words[4]));
                        m_dragTime = Math.Max(0f, Number(words[5]));
                        m_dragElapsed = 0f;
                        break;
                    case "back":
                        Input.SetKey(KeyCode.Escape, true);
                        m_backDown = true;
                        break;
                    case "home":
                        EngineLoop.ApplicationPause(true);
                        System.Threading.Thread.Sleep(TimeSpan.FromSeconds(Number(words[1])));
                        EngineLoop.ApplicationPause(false);
                        break;
                    case "wait":
                        m_wait = Number(words[1]);
                        break;
                    case "screen":
                        m_out.Write(Screen());
                        break;
                    case "quit":
                        Application.Quit();
                        break;
                    default:
                        m_out.WriteLine("? unknown command: " + words[0]);
                        break;
                }
            }
            catch (IndexOutOfRangeException)
            {
                m_out.WriteLine("? missing argument: " + line.Trim());
            }
            catch (FormatException)
            {
                m_out.WriteLine("? not a number: " + line.Trim());
            }
        }

        /// <summary>
        /// Called before each frame with its time: moves the finger on, lifts the back key after its
        /// frame, counts a wait down.
        /// </summary>
        public void BeforeFrame(float deltaTime)
        {
            if (m_backDown && !Input.GetKeyDown(KeyCode.Escape))
            {
                // The key was down for the frame that just ran.
                Input.SetKey(KeyCode.Escape, false);
                m_backDown = false;
            }
            if (m_dragElapsed >= 0f)
            {
                StepDrag(deltaTime);
            }
            else if (m_wait > 0f)
            {
                m_wait -= deltaTime;
            }
        }

        // ---- tap and type ----

        private void Tap(string name)
        {
            GameObject target = FindTarget(name);
            if (target == null)
            {
                m_out.WriteLine("? nothing to tap named " + name);
                return;
            }
            UICamera camera = UnityEngine.Object.FindObjectOfType<UICamera>();
            if (camera != null && !camera.useTouch)
            {
                m_out.WriteLine("? the screen takes no touch now (a popup is moving): " + name);
                return;
            }
            target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }

        private void Type(string name, string text)
        {
            GameObject target = FindTarget(name);
            UIInput input = target != null ? target.GetComponent<UIInput>() : null;
            if (input == null)
            {
                m_out.WriteLine("? no text field named " + name);
                return;
            }
            input.value = text;
            input.Submit();
        }

        // The active object of that name (or path end) under the topmost open popup holding one, else
        // anywhere in the scene; NAME#N is the Nth one there.
        private static GameObject FindTarget(string name)
        {
            int nth = 1;
            int hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out nth))
            {
                name = name.Substring(0, hash);
            }
            List<Transform> places = new List<Transform>();
            foreach (UIPopupPanel panel in OpenPopups())
            {
                places.Add(panel.transform);
            }
            foreach (GameObject root in SceneRoots())
            {
                places.Add(root.transform);
            }
            foreach (Transform place in places)
            {
                List<GameObject> found = new List<GameObject>();
                FindUnder(place, name, found);
                if (found.Count > 0)
                {
                    return nth >= 1 && nth <= found.Count ? found[nth - 1] : null;
                }
            }
            return null;
        }

        private static void FindUnder(Transform t, string path, List<GameObject> found)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            if (EndsPath(t, path))
            {
                found.Add(t.gameObject);
            }
            for (int i = 0; i < t.childCount; i++)
            {
                FindUnder(t.GetChild(i), path, found);
            }
        }

        private static bool EndsPath(Transform t, string path)
        {
            string[] parts = path.Split('/');
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
            {
                if (t == null || ShownName(t) != parts[i] && t.name != parts[i])
                {
                    return false;
                }
            }
            return true;
        }

        // An object's name as the screen shows it: a copy without its "(Clone)".
        private static string ShownName(Transform t)
        {
            return t.name.EndsWith("(Clone)", StringComparison.Ordinal) ? t.name.Substring(0, t.name.Length - 7) : t.name;
        }

        // ---- drag ----

        private void StepDrag(float deltaTime)
        {
            Touch touch = new Touch();
            touch.fingerId = 0;
            touch.tapCount = 1;
            touch.deltaTime = deltaTime;
            Vector2 position;
            if (m_dragElapsed == 0f)
            {
                position = m_dragFrom;
                touch.phase = TouchPhase.Began;
                m_dragElapsed = Mathf.Epsilon;
            }
            else
            {
                m_dragElapsed += deltaTime;
                float t = m_dragTime > 0f ? Mathf.Clamp01(m_dragElapsed / m_dragTime) : 1f;
                position = m_dragFrom + (m_dragTo - m_dragFrom) * t;
                touch.phase = t >= 1f ? TouchPhase.Ended : TouchPhase.Moved;
                touch.deltaPosition = position - m_dragLast;
            }
            touch.position = position;
            touch.rawPosition = position;
            m_dragLast = position;
            Input.SetTouches(touch);
            Input.SetMouse(new Vector3(position.x, position.y, 0f), touch.phase != TouchPhase.Ended);
            if (touch.phase == TouchPhase.Ended)
            {
                m_dragElapsed = -1f;
            }
        }

        // ---- screen ----

        /// <summary>
        /// What would be drawn: the open popups, top first, each with its active labels' texts, its
        /// sliders' values and the names one can tap.
        /// </summary>
        public static string Screen()
        {
            StringBuilder text = new StringBuilder();
            text.AppendFormat("[{0:0.00} s] scene {1}", Time.realtimeSinceStartup, Application.loadedLevelName).AppendLine();
            foreach (UIPopupPanel panel in OpenPopups())
            {
                text.Append("  popup ").Append(panel.name).AppendLine();
                List<string> taps = new List<string>();
                Describe(panel.transform, panel.transform, text, taps);
                if (taps.Count > 0)
                {
                    text.Append("    tap:");
                    for (int i = 0; i < taps.Count; i++)
                    {
                        int count = taps.FindAll(n => n == taps[i]).Count;
                        if (taps.IndexOf(taps[i]) == i)
                        {
                            text.Append(' ').Append(taps[i]).Append(count > 1 ? "#1-" + count : string.Empty);
                        }
                    }
                    text.AppendLine();
                }
            }
            return text.ToString();
        }

        private static void Describe(Transform t, Transform panel, StringBuilder text, List<string> taps)
        {
            if (!t.gameObject.activeInHierarchy || (t != panel && t.GetComponent<UIPopupPanel>() != null))
            {
                return;
            }
            UILabel label = t.GetComponent<UILabel>();
            if (label != null && label.text.Length > 0)
            {
                text.Append("    ").Append(ShownName(t)).Append(": ").Append(label.text.Replace("\n", " / ")).AppendLine();
            }
            UIProgressBar bar = t.GetComponent<UIProgressBar>();
            if (bar != null)
            {
                text.Append("    ").Append(t.name).Append(" = ").Append(bar.value.ToString("0.00", CultureInfo.InvariantCulture)).AppendLine();
            }
            UIInput input = t.GetComponent<UIInput>();
            if (input != null)
            {
                text.Append("    ").Append(t.name).Append(" [").Append(input.value).Append("]").AppendLine();
            }
            if (t != panel && Tappable(t.gameObject))
            {
                taps.Add(ShownName(t));
            }
            for (int i = 0; i < t.childCount; i++)
            {
                Describe(t.GetChild(i), panel, text, taps);
            }
        }

        // An object a touch does something on: a listener with a click handler, or a script with OnClick.
        private static bool Tappable(GameObject go)
        {
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            {
                UIEventListener listener = script as UIEventListener;
                if (listener != null)
                {
                    if (listener.onClick != null)
                    {
                        return true;
                    }
                    continue;
                }
                if (script.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The active popups, the one drawn on top first.</summary>
        public static List<UIPopupPanel> OpenPopups()
        {
            List<UIPopupPanel> panels = new List<UIPopupPanel>();
            foreach (UIPopupPanel panel in UnityEngine.Object.FindObjectsOfType<UIPopupPanel>())
            {
                if (panel.transform.parent == null || panel.transform.parent.GetComponentInParent<UIPopupPanel>() == null)
                {
                    panels.Add(panel);
                }
            }
            List<UIPopupPanel> ordered = new List<UIPopupPanel>(panels);
            ordered.Sort((a, b) =>
            {
                int byDepth = b.PanelDepth.CompareTo(a.PanelDepth);
                return byDepth != 0 ? byDepth : panels.IndexOf(b).CompareTo(panels.IndexOf(a));
            });
            return ordered;
        }

        private static List<GameObject> SceneRoots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                if (t.parent == null)
                {
                    roots.Add(t.gameObject);
                }
            }
            return roots;
        }

        private static string Rest(string line, int skip)
        {
            string rest = line.Trim();
            for (int i = 0; i < skip; i++)
            {
                int space = rest.IndexOfAny(new[] { ' ', '\t' });
                rest = space < 0 ? string.Empty : rest.Substring(space + 1).TrimStart();
            }
            return rest;
        }

        private static float Number(string word)
        {
            return float.Parse(word, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
