/*
 * Turns one typed line into input for the running game. The first word picks the action, and the
 * remaining words are numbers parsed in the invariant culture or the name of a method. Pointer
 * actions set Input.mousePosition before pressing. A tap presses, steps once through Engine and
 * releases. A click calls a script method directly by reflection, and show prints the canvas tree
 * with its texts.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The player's side: typed commands become frames, taps and button presses.
    /// </summary>
    public static class Commands
    {
        public static void Execute(string line)
        {
            // Splitting on spaces and tabs with empty entries dropped means "tap   10 20" gives
            // three words, and a blank line returns at once.
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            switch (words[0])
            {
                case "wait":
                    // Expects a second word, as in "wait 0.5", which passes 0.5 to Engine.Run.
                    Engine.Run(Number(words[1]));
                    break;
                case "click":
                    Click(words[1]);
                    break;
                case "tap":
                    // The last word is a button only with two or four words: "tap 1" presses
                    // button 1 at the screen centre, "tap 100 200" presses button 0 at (100, 200),
                    // and "tap 100 200 1" presses button 1 there.
                    int button = words.Length == 2 || words.Length == 4 ? (int)Number(words[words.Length - 1]) : 0;
                    Point(words.Length >= 3 ? words : null);
                    Input.Press(button);
                    // The press and release are one Engine.Step apart, so scripts see the button
                    // held for that step.
                    Engine.Step();
                    Input.Release(button);
                    break;
                case "hold":
                    // Always uses button 0 and leaves it down until a release command.
                    Point(words.Length >= 3 ? words : null);
                    Input.Press(0);
                    break;
                case "release":
                    Input.Release(0);
                    break;
                case "slide":
                    // FindObjectOfType returns only active sliders, so this fails while the panel
                    // holding the slider is hidden.
                    Slider slider = UnityEngine.Object.FindObjectOfType<Slider>();
                    if (slider) slider.value = Number(words[1]);
                    else Console.WriteLine("No slider is shown");
                    break;
                case "load":
                    // Stands in for the menu, level-choice and store scenes, whose scripts are not
                    // here; like every script of the game they note the scene they leave.
                    GameConstantLocal.SceneIndex.Previous = SceneManager.GetActiveScene().buildIndex;
                    SceneManager.LoadScene((int)Number(words[1]));
                    // LoadScene takes effect at a later frame; the two steps let the new scene
                    // load and run before the next command is read.
                    Engine.Step();
                    Engine.Step();
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("Unknown command: " + line);
                    break;
            }
        }

        /// <summary>
        /// Presses a UI button: calls the public method of the first active script that has it.
        /// </summary>
        static void Click(string method)
        {
            foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
            {
                // Matches only a public instance method with no parameters; overloads that take
                // arguments are ignored.
                MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
                if (info == null) continue;
                try
                {
                    info.Invoke(script, null);
                }
                catch (TargetInvocationException e)
                {
                    // An exception thrown inside the method arrives wrapped and goes to
                    // Engine.Report; the click still ends at the return below, so no later script
                    // is tried.
                    Engine.Report(e);
                }
                return;
            }
            Console.WriteLine("No active script has " + method);
        }

        static void Point(string[] words)
        {
            // With no coordinates the pointer goes to the screen centre, e.g. (400, 300) on an 800
            // by 600 screen.
            Input.mousePosition = words == null
                ? new Vector3(Screen.width / 2.0f, Screen.height / 2.0f, 0)
                : new Vector3(Number(words[1]), Number(words[2]), 0);
        }

        static float Number(string word)
        {
            return float.Parse(word, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The active scene and every active object under its canvas, with its text.
        /// </summary>
        static void Show()
        {
            Console.WriteLine("Scene " + SceneManager.GetActiveScene().buildIndex);
            GameObject canvas = GameObject.Find("Canvas");
            if (!canvas) return;
            foreach (Transform child in canvas.transform) Print(child, 1);
        }

        static void Print(Transform node, int depth)
        {
            // An inactive node is skipped together with its whole subtree, even when its children
            // are active themselves.
            if (!node.gameObject.activeSelf) return;
            Text text = node.GetComponent<Text>();
            // Indents two spaces per level, so children of the canvas start with two spaces.
            Console.WriteLine(new string(' ', 2 * depth) + node.name + (text ? ": " + text.text : ""));
            foreach (Transform child in node) Print(child, depth + 1);
        }
    }
}
