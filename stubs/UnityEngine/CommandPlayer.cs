// Stand-in for the Unity engine: the typed-command player, in place of the phone's screen and touch.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class CommandPlayer
    {
        /// <summary>
        /// Starts the app and reads one command a line: wait S, click NAME, key KEY,
        /// swipe X1 Y1 X2 Y2, background, show [NAME], quit. The end of input, quit or
        /// Application.Quit ends the run.
        /// </summary>
        public static void Run(TextReader input, TextWriter output)
        {
            Engine.launch(output);
            string line;
            while (!Engine.quit && (line = input.ReadLine()) != null)
            {
                string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0) continue;
                if (w[0] == "quit") return;
                try
                {
                    switch (w[0])
                    {
                        case "wait":
                            for (int n = (int)Math.Round(number(w[1]) * 60); n > 0 && !Engine.quit; n--) Engine.frame();
                            break;
                        case "click":
                            click(w[1]);
                            break;
                        case "key":
                            Input.keys.Add(Enum.Parse<KeyCode>(w[1]));
                            Engine.frame();
                            break;
                        case "swipe":
                            swipe(number(w[1]), number(w[2]), number(w[3]), number(w[4]));
                            break;
                        case "background":
                            Engine.broadcast("OnApplicationPause", true);
                            break;
                        case "show":
                            show(w.Length > 1 ? w[1] : null);
                            break;
                        default:
                            throw new FormatException();
                    }
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
                {
                    output.WriteLine("commands: wait S, click NAME, key KEY, swipe X1 Y1 X2 Y2, background, show [NAME], quit");
                }
            }
        }

        static float number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>Taps the button on the active object of that name, then runs one frame.</summary>
        static void click(string name)
        {
            GameObject go = GameObject.Find(name);
            Button button = go?.GetComponent<Button>();
            Image image = go?.GetComponent<Image>();
            if (button == null)
            {
                Engine.output.WriteLine("no active button " + name);
                return;
            }
            if (button.interactable && (image == null || image.raycastTarget))
                Engine.guard(name + ".onClick", button.onClick.Invoke);
            else
                Engine.output.WriteLine(name + " takes no clicks");
            Engine.frame();
        }

        /// <summary>The finger goes down, moves over a few frames, and lifts.</summary>
        static void swipe(float x1, float y1, float x2, float y2)
        {
            Input.held = true;
            for (int i = 0; i <= 4; i++)
            {
                Input.mousePosition = new Vector3(x1 + (x2 - x1) * i / 4, y1 + (y2 - y1) * i / 4, 0);
                Engine.frame();
            }
            Input.held = false;
            Input.released = true;
            Engine.frame();
        }

        static void show(string name)
        {
            GameObject go = name == null ? null : GameObject.Find(name);
            if (name != null && go == null)
                Engine.output.WriteLine("no active " + name);
            else if (go != null)
                show(go, 0);
            else
                foreach (GameObject root in Engine.objects.Where(g => g.transform.parent == null).ToArray()) show(root, 0);
        }

        /// <summary>
        /// One line an active object: name, a Text's text, an Image's fill and alpha below 1, a UI object's
        /// place when not (0.00, 0.00, 0.00), a non-UI object's position, a Renderer's colour.
        /// </summary>
        static void show(GameObject go, int depth)
        {
            if (!go.activeInHierarchy) return;
            string line = new string(' ', depth * 2) + go.name;
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            if (text != null) line += " \"" + text.text.Replace("\n", " / ") + "\"";
            if (image != null && image.fillAmount < 1) line += " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
            if (image != null && image.color.a < .995f) line += " alpha " + image.color.a.ToString("0.00", CultureInfo.InvariantCulture);
            if (!(go.transform is RectTransform)) line += " " + go.transform.position;
            else if (go.transform.localPosition.ToString() != "(0.00, 0.00, 0.00)") line += " at " + go.transform.localPosition;
            Renderer renderer = go.GetComponent<Renderer>();
            if (renderer != null) line += " colour " + renderer.shownColor;
            Engine.output.WriteLine(line);
            foreach (Transform child in go.transform.children.ToArray()) show(child.gameObject, depth + 1);
        }
    }
}
