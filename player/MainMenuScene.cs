using OBTAVEL;
using OBTAVEL.Localization;
using OBTAVEL.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    /// <summary>The MainMenu scene: music and sounds, play, rate and more-games buttons, the loading bar.</summary>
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
        }
    }
}
