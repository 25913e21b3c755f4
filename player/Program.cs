using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    /// <summary>
    /// Stand-in for the Unity player: starts the engine, loads a scene and takes typed commands.
    /// </summary>
    public static class Program
    {
        /// <summary>Engine start and the game's scenes, as the player's build would hold them.</summary>
        public static void Boot()
        {
            Engine.RegisterScene("MainMenu", MainMenuScene.Build);
            Engine.RegisterScene("GameOne", GameOneScene.Build);
            Engine.RegisterScene("Encyclopedia", EncyclopediaScene.Build);
            Engine.Start(typeof(C_InitGame).Assembly);
        }

        public static int Main(string[] args)
        {
            Boot();
            SceneManager.LoadScene(args.Length > 0 ? args[0] : "MainMenu");
            Engine.Frame();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    if (!Commands.Run(line)) return 0;
                }
                catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
                {
                    Console.WriteLine(e.Message);
                }
            }
            Engine.Quit();
            return 0;
        }
    }
}
