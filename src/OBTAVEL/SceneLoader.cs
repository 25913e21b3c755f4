/*
 * Adds a Scenes-enum layer over the string-based scene loader. Current and target scene names are
 * converted to the enum with None as the fallback, and switch calls are passed to the base by
 * name. A legacy scene-changed event hooks Unity's activeSceneChanged only while it has
 * subscribers and reports both scenes as enum values. Simulated transitions can show an
 * interstitial once the screen is covered, and two helpers send banner overrides to the receivers
 * found through ServiceFade before the next transition resets them.
 */
namespace OBTAVEL
{
    using OBTAVEL.ADS;
    using OBTAVEL.IAP;
    using OBTAVEL.SceneManagement;
    using System;
    using UnityEngine;

    /// <summary>
    /// Scene loader static class.
    /// </summary>
    public class SceneLoader : SceneLoaderBase
    {
        #region CUSTOM IMPLEMENTATION

        /// <summary>
        /// Both arguments are Scenes values converted from scene names, with Scenes.None passed as
        /// the fallback.
        /// </summary>
        public delegate void OnSceneLoadedDelegate(Scenes from, Scenes to);

        [Obsolete("Better use SceneManager.activeSceneChanged event instead")]
        public static event OnSceneLoadedDelegate OnSceneLoaded
        {
            // Only the first subscriber attaches SceneLoadedReady to activeSceneChanged, so Unity
            // is hooked once however many handlers are added.
            add
            {
                if (onSceneLoaded == null)
                    UnityEngine.SceneManagement.SceneManager.activeSceneChanged += SceneLoadedReady;
                onSceneLoaded += value;
            }
            // Once the last handler is removed the delegate becomes null and the Unity hook is
            // detached, which keeps the add and remove accessors balanced.
            remove
            {
                onSceneLoaded -= value;
                if (onSceneLoaded == null)
                    UnityEngine.SceneManagement.SceneManager.activeSceneChanged -= SceneLoadedReady;
            }
        }

        /// <summary>
        /// Backing delegate for OnSceneLoaded; it is null when no handler is subscribed, and both
        /// accessors rely on that to decide when to hook or unhook Unity.
        /// </summary>
        private static OnSceneLoadedDelegate onSceneLoaded;

        /// Cast name to Scene
        [Obsolete("Better use SceneManager.activeSceneChanged event instead")]
        private static void SceneLoadedReady(UnityEngine.SceneManagement.Scene last, UnityEngine.SceneManagement.Scene next)
        {
            // Unity passes the previous and the new active scene; their names are converted with
            // Scenes.None as the fallback before the handlers receive them.
            if (onSceneLoaded != null)
                onSceneLoaded.Invoke(last.name.ToEnum(Scenes.None), next.name.ToEnum(Scenes.None));
        }

        #endregion
        #region OVERRIDE METHODS

        /// <summary> Get current loaded scene name </summary>
        /// <returns> Return Current Scene </returns>
        public static new Scenes GetCurrentScene()
        {
            return SceneLoaderBase.GetCurrentSceneName().ToEnum(Scenes.None);
        }

        /// <summary> Gets the target scene name. </summary>
        /// <returns> The target scene name. </returns>
        public static new Scenes GetTargetScene()
        {
            return SceneLoaderBase.GetTargetSceneName().ToEnum(Scenes.None);
        }

        /// <summary> Save target scene in SceneLoader</summary>
        /// <param name="scene">Scene enum</param>
        public static void SetTargetScene(Scenes scene)
        {
            SetTargetScene(scene.ToString());
        }

        /// <summary> Perform transition method and return "TransitionChanging" component, which is responsible for in-out effect. </summary>
        /// <param name="target_scene">Name of target Scene</param>
        /// <param name="transition_type">Choice which Transition to use</param>
        /// <param name="fade_duration">Override transition duration</param>
        /// <param name="scene_load_mode">Set scene loading mode method</param>
        /// <returns>Return TransitionHandler inherited monobeh</returns>
        public static TransitionHandler SwitchToScene(Scenes target_scene, TransitionMethod transition_type = TransitionMethod.Fade, float fade_duration = -1f, UnityEngine.SceneManagement.LoadSceneMode scene_load_mode = UnityEngine.SceneManagement.LoadSceneMode.Single)
        {
            // None never names a real scene, so the error is logged, no transition starts and the
            // caller gets null instead of a handler.
            if (target_scene == Scenes.None)
                Debug.LogError("SceneLoader: Switch to None scene is impossible!");
            else
                return SwitchToScene(target_scene.ToString(), transition_type, fade_duration, scene_load_mode);

            return null;
        }

        #endregion

        /// <summary> Simulate not-authorized transition(can be use in settings privacy policy etc). </summary>
        /// <param name="on_screen_obscured"> 1 event call.</param>
        /// <param name="show_ads"> Show ads after screen be obscured. </param>
        public static TransitionHandler SimulateTransition(Action on_screen_obscured, bool show_ads = true, float override_duration = -1)
        {
            // With show_ads the interstitial method is handed to the base overload as the
            // callback, otherwise null; the duration is forwarded unchanged.
            return SimulateTransition(on_screen_obscured, show_ads ? (System.Action)ManagerGoogle.ShowInterstitial : null, override_duration);
        }

        /// <summary> Alter current Banner position and size before scene loading.<para/>
        /// At transition moment, settings reset. </summary>
        /// <param name="visible"> If has value show/hide banner. If skip remains current value. </param>
        /// <param name="pos"> Target banner position on screen. </param>
        /// <param name="size"> Target banner size. </param>
        public static void OverrideBannerSettings(bool? visible = default(bool?), AdPosition pos = AdPosition.Default, AdSize size = null)
        {
            // If ServiceFade finds no small-banner receiver, the override is dropped without any
            // message.
            var smallBanner = ServiceFade.FindReceiver<SmallBannerLifecycle>();
            if (smallBanner != null)
                smallBanner.OverrideSettings(visible, pos, size);
        }

        /// <summary> Alter current Banner position and size before scene loading.<para/>
        /// At transition moment, settings reset. </summary>
        /// <param name="visible"> If has value show/hide banner. If skip remains current value. </param>
        /// <param name="pos"> Target banner position on screen. </param>
        /// <param name="size"> Target banner size. </param>
        public static void OverrideNativeSettings(bool? visible = default(bool?), AdPosition pos = AdPosition.Default, AdSize size = null)
        {
            // If ServiceFade finds no native-banner receiver, the override is dropped without any
            // message.
            var nativeBanner = ServiceFade.FindReceiver<NativeBannerLifecycle>();
            if (nativeBanner != null)
                nativeBanner.OverrideSettings(visible, pos, size);
        }
    }
}
