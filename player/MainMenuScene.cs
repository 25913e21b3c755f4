using OBTAVEL;
using OBTAVEL.IAP;
using OBTAVEL.Localization;
using OBTAVEL.PurchaseDialogue;
using OBTAVEL.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    /// <summary>The MainMenu scene: music and sounds, play, rate and more-games buttons, the loading bar, the hidden
    /// debug window and settings, the remove-ads dialogue and the service panels.</summary>
    public static class MainMenuScene
    {
        public static void Build()
        {
            var menu = Go("MainMenu").Add<MainMenuController>();
            var canvas = Ui("Canvas");
            var play = Ui("PlayButton", canvas.transform).Add<GoToSceneButton>(b => b.target = Scenes.GameOne);
            Label("PlayLabel", play.transform).gameObject.Add<LanguageText>(t => t.alias = LanguageText.AliasNames.play_btn);
            var rate = Button("RateButton", canvas.transform, menu.RateGame);
            Label("RateLabel", rate.transform).gameObject.Add<TranslationPhrase>(t => Set(t, "key", "rate"));
            var more = Button("MoreGamesButton", canvas.transform, menu.ReferenceMashaMinigames);
            Label("MoreGamesLabel", more.transform).gameObject.Add<TranslationPhrase>(t => Set(t, "key", "more_games"));
            Label("LoadingPercent", canvas.transform).gameObject.Add<LoadingPercent>();
            Ui("LoadingBar", canvas.transform).Add<LoadingProgressRect>();

            // Eight quick taps on the logo open the hidden debug window, and the settings panel after it.
            Ui("Logo", canvas.transform).Add<Image>().gameObject.Add<HiddenInformation>();
            var window = Ui("SettingsWindow", canvas.transform);
            Button("SettingsClose", window.transform, () => window.SetActive(false), "X");
            window.SetActive(false);
            var settings = Ui("Settings", canvas.transform).Add<OBTAVEL.Linker.SettingsPanel>(s => s.panel = window);
            Button("SettingsButton", canvas.transform, settings.OpenSettingsPannel, "Settings");

            // The remove-ads offer: the dialogue speaks its phrase when it opens.
            var purchase = Ui("PurchaseDialogue", canvas.transform).Add<PurchaseDialogueUI>();
            purchase.dialogue = Ui("PurchaseWindow", purchase.transform);
            purchase.dialogue.Add<AudioSource>();
            var phrase = purchase.dialogue.Add<DataManager>(d => d.phrase = "m-3");
            purchase.dialogue.Add<PurchasePhrase>(p => p.data_manager = phrase);
            Ui("BuyNoAds", purchase.dialogue.transform).Add<PurchaseAdsButton>();
            Button("PurchaseClose", purchase.dialogue.transform, null, "X").gameObject.Add<PurchaseMeCloseButton>();
            purchase.dialogue.SetActive(false);
            Button("NoAdsButton", canvas.transform, null, "No ads").gameObject.Add<ShowPurchaseDialogue>();

            // The framework's service panels, kept across scenes (made once).
            if (Object.FindObjectOfType<C_DontDestroyOnLoad>() == null)
            {
                var services = Go("Services");
                services.Add<C_DontDestroyOnLoad>();
                services.Add<OBTAVEL.Linker.QuitMenu>();
                services.Add<OBTAVEL.Linker.ServiceMessage>();
                services.Add<OBTAVEL.Linker.WarningPanel>();
                services.Add<OBTAVEL.Linker.Alignment>();
                services.Add<OBTAVEL.Linker.SlidingPanel>();
            }
        }
    }
}
