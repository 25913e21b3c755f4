using System;
using System.IO;
using DG.Tweening;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts from a fresh engine and empty PlayerPrefs, boots the player once per run and
    /// reads what the player prints.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        static bool booted;
        protected readonly StringWriter Output = new StringWriter();

        protected GameTest()
        {
            if (!booted)
            {
                Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".prefs"));
                Program.Boot();
                booted = true;
            }
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            // The game's static run state, as a new process has it.
            C_GameData.m_BearIdea = C_GameData.m_BearIdeaPerSecond = 0;
            C_GameData.m_BearCry = C_GameData.TrueEpocheBearCount = 0;
            UnityEngine.Purchasing.StandardPurchasingModule.TestPaid = false;
            // The same draws each run: a new game's creature lands where the random place puts it.
            UnityEngine.Random.InitState(0);
            Languages.SetLanguage(Languages.Language.RU);
            Console.SetOut(Output);
        }

        protected void Load(string scene)
        {
            SceneManager.LoadScene(scene);
            Engine.Frame();
        }

        /// <summary>Runs player commands, one a line.</summary>
        protected void Play(params string[] commands)
        {
            foreach (var line in commands) Commands.Run(line);
        }

        protected GameObject Find(string name) => Commands.Find(name);

        public virtual void Dispose()
        {
            Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
            Assert.Empty(Engine.Errors);
        }
    }
}
