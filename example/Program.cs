using System;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Does the engine's part: builds each scene as it loads, starts at the intro (scene 0) and runs
    /// one command a line from standard input until its end.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Engine.SceneBuilder = Scenes.Build;
            Engine.Start(Scenes.Intro);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                Commands.Execute(line);
            }
        }
    }
}
