/*
 * Clicks the language button once per available language. Each time it checks that the new
 * language is the one GetNextAvailableLang predicted, and that every listed label shows the
 * translated string rather than its raw key. The list includes the WOW panel's name, shown because
 * a type-1 creature was placed. After the full cycle the starting language is back.
 */
using OBTAVEL;
using Xunit;

namespace Tests
{
    public class LanguageTests : GameOneTest
    {
        [Fact]
        public void TheLanguageButtonCyclesTheLanguagesAndEveryLabelFollows()
        {
            LoadGame();
            // A new top creature opens the WOW panel.
            Bear(1, 0, 0);
            var labels = new[] { "LanguageLabel", "ResetLabel", "AutoMergeName", "PowerUpDelayName", "WowName", "WowCloseLabel" };
            var keys = new[] { "lang", "reset", "item_2", "item_5", "bear_1", "play_btn" };
            var start = Languages.GetLanguage();
            // With two languages, two clicks cycle back to the start.
            Assert.Equal(2, Languages.available_languages.Length);
            for (int i = 0; i < Languages.available_languages.Length; i++)
            {
                var next = C_Locale.Instance.GetNextAvailableLang();
                Assert.NotEqual(Languages.GetLanguage(), next);
                Play("click LanguageButton");
                Assert.Equal(next, Languages.GetLanguage());
                for (int k = 0; k < labels.Length; k++)
                {
                    Assert.NotEqual(keys[k], Text(labels[k]));
                    Assert.Equal(LocalizationManager.GetString(keys[k]), Text(labels[k]));
                }
            }
            Assert.Equal(start, Languages.GetLanguage());
        }
    }
}
