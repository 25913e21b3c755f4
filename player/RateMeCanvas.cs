/*
 * Builds the rate-me popup (a canvas with a transparent background, text, five stars, an OK button
 * and a close label) and registers it under Path, so that Resources.Load finds it there.
 */
using RateMePlugin;
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    /// <summary>The rate-me plugin's RateMeCanvas prefab: a fading background, the text, five stars (4 and 5 positive), rate and close.</summary>
    public static class RateMeCanvas
    {
        public const string Path = "RateMeModuleRes/RateMeCanvas";

        /// <summary>Registers the prefab once, for RateMeModule to load.</summary>
        public static void Register()
        {
            // If the path already loads, the prefab is not built again, so repeated calls register
            // it once.
            if (Resources.Load<GameObject>(Path) != null) return;
            var prefab = Build();
            prefab.transform.SetParent(Engine.AssetHolder().transform, false);
            Engine.RegisterPrefab(Path, prefab);
        }

        public static GameObject Build()
        {
            var root = Ui("RateMe");
            root.Add<Canvas>();
            root.Add<Image>(i => i.color = new Color(0, 0, 0, 0));
            root.Add<PanelScript>();
            Label("RateMeText", root.transform).gameObject.Add<TextScript>();
            for (int i = 1; i <= 5; i++)
                Ui("Star" + i, root.transform, i - 3, 0).Add<Image>().gameObject.Add<StarScript>(s => s.positive = i >= 4);
            var rate = Button("RateMeButton", root.transform, null, "OK");
            // The Animator is added to the button's own object and stored in the script.
            rate.gameObject.Add<RateButtonScript>(r => r.animator = rate.gameObject.Add<Animator>());
            Label("RateMeClose", root.transform, "X").gameObject.Add<CloseButton>();
            return root;
        }
    }
}
