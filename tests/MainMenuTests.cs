/*
 * Tests for the main menu and the scene and string helpers. They cover timed menu sounds, store
 * links, the loading bar while Play loads GameOne, localized labels and Escape from GameOne. They
 * also cover a switch to Scenes.None doing nothing, unknown keys returned as they are, the player
 * program going on past malformed input, and the language surviving an engine restart. Count
 * tallies the occurrences of a printed line, escaping it because brackets and parentheses are
 * regex syntax.
 */
using System.Linq;
using System.Text.RegularExpressions;
using OBTAVEL;
using OBTAVEL.SceneManagement;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class MainMenuTests : GameTest
    {
        int Count(string line) => Regex.Matches(Output.ToString(), Regex.Escape(line)).Count;

        [Fact]
        public void MusicBatsAndVoicePhraseFollowTheirIntervals()
        {
            Load("MainMenu");
            Assert.Equal(1, Count("[sound] Scary music 1 (Loop 5)"));
            // The first bats play returned 1 s, so it repeats every 1.1 s.
            Play("wait 5.6");
            // Plays at 0, 1.1, 2.2, 3.3, 4.4 and 5.5 s make six bats within 5.6 s, while the voice
            // phrase has played once.
            Assert.Equal(6, Count("[sound] bats"));
            Assert.Equal(1, Count("[sound] m-1"));
            Play("wait 35");
            // The voice phrase plays a second time only within the further 35 s.
            Assert.Equal(2, Count("[sound] m-1"));
        }

        [Fact]
        public void RateAndMoreGamesOpenTheirStorePages()
        {
            Load("MainMenu");
            Play("click RateButton", "click MoreGamesButton");
            Assert.Contains("[url] market://details?id=com.example.evolution", Output.ToString());
            Assert.Contains("[url] market://details?id=com.example.minigames", Output.ToString());
        }

        [Fact]
        public void PlayButtonLoadsGameOneWhileTheLoadingBarFollows()
        {
            Load("MainMenu");
            var bar = (RectTransform)Find("LoadingBar").transform;
            var percent = Find("LoadingPercent").GetComponent<UnityEngine.UI.Text>();
            Play("click PlayButton");
            float last = 0;
            // Frames are stepped by hand until the scene changes, checking each time that the
            // bar's right anchor never moves back. It must end at full width, with the percent
            // text in the P1 format of 1 for the current culture.
            while (SceneManager.GetActiveScene().name == "MainMenu")
            {
                Assert.True(bar.anchorMax.x >= last);
                last = bar.anchorMax.x;
                Engine.Frame();
            }
            Assert.Equal(1f, last);
            Assert.Equal(1f.ToString("P1"), percent.text);
            Assert.Equal("GameOne", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void LabelsShowTheCurrentLanguage()
        {
            Load("MainMenu");
            Assert.Equal(LocalizationManager.GetString("rate"), Find("RateLabel").GetComponent<UnityEngine.UI.Text>().text);
            Assert.NotEqual("rate", LocalizationManager.GetString("rate"));
        }

        [Fact]
        public void EscapeSwitchesBackToTheTargetScene()
        {
            PlayerPrefs.SetInt("tutor", 1);
            Load("GameOne");
            Play("key Escape", "wait 1");
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void SceneAndStringRules()
        {
            Load("MainMenu");
            // A switch to Scenes.None returns null and leaves MainMenu active even a second later.
            Assert.Null(SceneLoader.SwitchToScene(Scenes.None));
            Play("wait 1");
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.Equal("no_such_key", LocalizationManager.GetString("no_such_key"));
        }

        [Fact]
        public void AMalformedCommandPrintsItsMessageAndThePlayerGoesOn()
        {
            // Standard input holds a drag with no coordinates, a wait with no number, show and
            // quit. The bad lines must not stop the program: Main returns 0 after quit and the
            // output includes the scene line.
            System.Console.SetIn(new System.IO.StringReader("drag PlayButton\nwait x\nshow\nquit\n"));
            Assert.Equal(0, Player.Program.Main(new[] { "MainMenu" }));
            Assert.Contains("scene MainMenu", Output.ToString());
        }

        [Fact]
        public void StaticInitializersRunOnce()
        {
            Languages.SetLanguage(Languages.Language.English);
            // Starting the engine again on the game assembly must leave the English language set
            // just before.
            Engine.Start(typeof(C_InitGame).Assembly);
            Assert.Equal(Languages.Language.English, Languages.GetLanguage());
        }
    }
}
