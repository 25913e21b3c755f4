/*
 * Tests for the rate-me dialog. They cover its fade-in on leaving the encyclopedia, choosing stars
 * and opening the store page, and the limits after which negative ratings, closes or a positive
 * rating stop the offer. They also cover the fallbacks for its text and voice. RateMeTest resets
 * the module's static state by reflection before each test, and again on dispose after clearing
 * PlayerPrefs, so one test's counters never reach the next. Offered loads the encyclopedia, goes
 * back, records whether the panel was showing, presses the given buttons and checks the scene ends
 * on GameOne.
 */
using System.Linq;
using System.Reflection;
using RateMePlugin;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>RateMeModule reads its counters once a program; each of these tests starts and ends as a new program would.</summary>
    public abstract class RateMeTest : GameOneTest
    {
        protected RateMeTest() => Fresh();

        protected static void Fresh()
        {
            // Calling the private GetVariables rereads the counters as a new program would.
            // is_shown and positive are set back to their starting values.
            typeof(RateMeModule).GetMethod("GetVariables", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            typeof(RateMeModule).GetField("is_shown", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, RateMeModule.DialogState.Hided);
            RateMeModule.positive = false;
        }

        public override void Dispose()
        {
            // PlayerPrefs are cleared before Fresh, so the counters it rereads start from nothing.
            PlayerPrefs.DeleteAll();
            Fresh();
            base.Dispose();
        }
    }

    public class RateMeTests : RateMeTest
    {
        static string Scene => SceneManager.GetActiveScene().name;

        [Fact]
        public void BackFromTheEncyclopediaTheDialogFadesInAndAPositiveStarRates()
        {
            LoadGame();
            // Leaving the encyclopedia keeps it on screen while the dialog is up. The background
            // alpha is between 0.1 and 0.3 at 0.2 s and reaches 100/255 by 0.7 s.
            Play("click EncyclopediaButton", "wait 1", "click BackButton", "wait 0.2");
            Assert.Equal("Encyclopedia", Scene);
            var background = Find("RateMe(Clone)").GetComponent<Image>();
            Assert.InRange(background.color.a, 0.1f, 0.3f);
            Assert.Equal("Вам нравится игра? Оцените её!", Text("RateMeText"));
            Assert.Contains("[sound] rateme_RU", Output.ToString());
            Play("wait 0.5");
            Assert.Equal(100 / 255f, background.color.a, 4);
            Assert.False(Find("RateMeButton").GetComponent<Button>().interactable);

            Play("click Star4");
            // Star 4 lights stars 1–4 fully and leaves star 5 at the dim 100/255. The store page
            // opens only after 1.1 s, then the game moves on to GameOne and stores the positive
            // flag.
            Assert.Equal(new[] { 1, 1, 1, 1, 100 / 255f }, Enumerable.Range(1, 5).Select(i => Find("Star" + i).GetComponent<Image>().color.a));
            Assert.True(Find("RateMeButton").GetComponent<Button>().interactable);
            Assert.DoesNotContain("[url]", Output.ToString());
            Play("wait 1.1");
            Assert.Contains("[url] market://details?id=com.example.evolution", Output.ToString());
            Play("wait 1");
            Assert.Equal("GameOne", Scene);
            Assert.Equal(1, PlayerPrefs.GetInt("RateMeModule:positive"));
        }

        /// <summary>Leaves the encyclopedia pressing those in the dialog; true if the dialog held the switch.</summary>
        bool Offered(params string[] presses)
        {
            Load("Encyclopedia");
            Play("click BackButton", "wait 0.2");
            // Unity's implicit bool is false for a null or destroyed panel, so a missing panel
            // counts as not shown.
            bool shown = RateMeModule.rate_me_panel && RateMeModule.rate_me_panel.activeSelf;
            Play(presses);
            Play("wait 2");
            Assert.Equal("GameOne", Scene);
            return shown;
        }

        [Fact]
        public void NegativeRatingsClosesAndAPositiveOneStopTheOfferAtTheirLimits()
        {
            LoadGame();
            // The rate button waits for a star: the first press does nothing, the close counts.
            Assert.True(Offered("click RateMeButton", "click RateMeClose"));
            Assert.True(Offered("click Star3", "click RateMeButton"));
            Assert.True(Offered("click Star1", "click RateMeButton"));
            Assert.False(Offered());
            Assert.Equal((2, 1), (PlayerPrefs.GetInt("RateMeModule:negative"), PlayerPrefs.GetInt("RateMeModule:closed")));

            PlayerPrefs.DeleteAll();
            Fresh();
            // Three closes on their own also end the offer.
            Assert.True(Offered("click RateMeClose"));
            Assert.True(Offered("click RateMeClose"));
            Assert.True(Offered("click RateMeClose"));
            Assert.False(Offered());

            PlayerPrefs.DeleteAll();
            Fresh();
            // One positive star ends it at once.
            Assert.True(Offered("click Star5"));
            Assert.False(Offered());

            // Closed at once after a positive star: one rating, one store page, one close.
            PlayerPrefs.DeleteAll();
            Fresh();
            // The handler counts close events and is removed right after. The '[url]' piece count
            // must grow by exactly one store page.
            int closes = 0, urls = Output.ToString().Split("[url]").Length;
            System.Action<bool> onClose = positive => closes++;
            RateMeModule.OnCloseDialogue += onClose;
            Assert.True(Offered("click Star5", "click RateMeClose"));
            RateMeModule.OnCloseDialogue -= onClose;
            Assert.Equal((1, 1, urls + 1), (closes, PlayerPrefs.GetInt("RateMeModule:positive"), Output.ToString().Split("[url]").Length));
        }

        [Fact]
        public void TextAndVoiceFallBackToSpanishThenEnglish()
        {
            // Portuguese text falls back to Spanish while its voice is the English one. Turkish
            // text is English, and Russian has its own voice.
            Languages.SetLanguage(Languages.Language.Portuguese);
            Assert.Equal("¿Te gusta el juego? ¡Califícalo!", RateMeModule.GetLocalisedText());
            Assert.Equal("rateme_English", RateMeModule.GetLocalisedAudio().name);
            Languages.SetLanguage(Languages.Language.tr);
            Assert.Equal("Do you like the game? Rate it!", RateMeModule.GetLocalisedText());
            Languages.SetLanguage(Languages.Language.RU);
            Assert.Equal("rateme_RU", RateMeModule.GetLocalisedAudio().name);
        }
    }
}
