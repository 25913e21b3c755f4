/*
 * Exercises single game components in a loaded MainMenu or GameOne scene, from the hidden settings
 * window to Spine and type helpers. Each test drives the scene with Play commands and checks
 * active objects, component state or the lines the stubs print to Output. Tests that change static
 * state (music mute, unlocked progress, the SYSTEM_LANGUAGE variable) put it back at the end, so
 * later tests start from the defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Callano;
using DG.Tweening;
using DordeTia;
using OBTAVEL;
using Spine;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ComponentsTests : GameOneTest
    {
        void Logo(int clicks) => Play(Enumerable.Repeat("click Logo", clicks).ToArray());

        /// <summary>
        /// A name counts as shown when it is among the objects Player.Commands.Active() returns.
        /// </summary>
        bool Shown(string name) => Player.Commands.Active().Any(g => g.name == name);

        [Fact]
        public void TheHiddenWindowsButtonsActAndCloseOrEscapeClosesIt()
        {
            Load("MainMenu");
            Logo(8);
            Assert.False(Shown("SettingsWindow"));
            // Eight taps alone do not show the window; it appears only after one more second of
            // play.
            Play("wait 1");
            Assert.True(Shown("SettingsWindow"));
            // Each click presses one button of the window; the asserts below read the effects from
            // the music group, OBTAVELSettings and the printed output.
            Play("click On/Off Music", "click Rate app", "click Unlock progress", "click Show Interstitial", "click Show Rewarded");
            Assert.True(AudioController.GetGroup(StreamGroup.MUSIC).IsMuted());
            Assert.True(OBTAVELSettings.isUnlockedProgress);
            // The rate link reaches the output through Application.OpenURL, which prints it with
            // the "[url] " prefix.
            Assert.Contains("[url] market://details?id=com.example.evolution", Output.ToString());
            Assert.Contains("[ad] interstitial", Output.ToString());
            Assert.Contains("[ad] rewarded", Output.ToString());
            Assert.Contains("INTER_COMMERCE: HighGoogle Ready;MidGoogle Ready;", Player.Commands.Show());
            Play("key Escape");
            Assert.False(Shown("HiddenInfo"));
            Logo(8);
            // The status Text is taken while the window is open, so it can still be checked after
            // Close.
            var status = Player.Commands.Active().Select(g => g.GetComponent<UnityEngine.UI.Text>()).First(t => t && t.text.Contains("INTER_COMMERCE"));
            Play("click Close");
            Assert.False(Shown("HiddenInfo"));
            // A closed window no longer follows the ads.
            status.text = "";
            ManagerGoogle.ShowInterstitial(false, true);
            Assert.Equal("", status.text);
            // Music mute and unlocked progress are static, so they are reset for the tests that
            // run after this one.
            AudioController.GetGroup(StreamGroup.MUSIC).Mute(false, false);
            OBTAVELSettings.isUnlockedProgress = false;
        }

        [Fact]
        public void EightClicksOpenTheHiddenWindowOnlyWithinEightSeconds()
        {
            Load("MainMenu");
            Logo(7);
            // Eight seconds pass after the first seven taps, so those taps stop counting: seven
            // more taps still leave the window hidden, and only the eighth tap of the new series
            // opens it.
            Play("wait 8");
            Logo(7);
            Assert.False(Shown("HiddenInfo"));
            Logo(1);
            Assert.True(Shown("HiddenInfo"));
        }

        [Fact]
        public void ThePurchaseDialogueOpensWithItsPhraseAndCloses()
        {
            Load("MainMenu");
            Play("click NoAdsButton");
            Assert.True(Shown("PurchaseWindow"));
            // The purchase window plays m-3 when it opens, which shows in the output as "[sound]
            // m-3".
            Assert.Contains("[sound] m-3", Output.ToString());
            Play("click PurchaseClose");
            Assert.False(Shown("PurchaseWindow"));
        }

        [Fact]
        public void PauseAndResumeButtonsStopAndRestartTime()
        {
            LoadGame();
            Play("click PauseButton");
            Assert.Equal((0f, true), (Time.timeScale, Shown("PauseMenu")));
            Play("click ResumeButton");
            Assert.Equal((1f, false), (Time.timeScale, Shown("PauseMenu")));
        }

        [Fact]
        public void SideSwitchesSitAtTheEdgesAndToggleSoundAndPause()
        {
            LoadGame();
            Assert.Equal((-4f, 4f), (Find("SoundSwitch").transform.position.x, Find("PauseSwitch").transform.position.x));
            Play("click SoundSwitch", "click PauseSwitch");
            // One click on each switch sets AudioListener.volume and Time.timeScale to 0, and the
            // sprites change to their off and on names; the second pair of clicks brings both
            // values back to 1.
            Assert.Equal((0f, 0f), (AudioListener.volume, Time.timeScale));
            Assert.Equal(("sound_off", "pause_on"), (CK_Manager.mc_Sound.ms_SpriteRendererSound.sprite.name, CK_Manager.mc_Pause.ms_SpriteRendererSound.sprite.name));
            Play("click SoundSwitch", "click PauseSwitch");
            Assert.Equal((1f, 1f), (AudioListener.volume, Time.timeScale));
        }

        [Fact]
        public void TheBannerHidesWhileTheRateMeLinkIsUp()
        {
            LoadGame();
            C_EpohaCwitch.Instance.m_RateMe.SetActive(true);
            // The position of the "hidden" line is kept, so the "shown at" check below searches
            // only the output after it and proves the banner came back later.
            int hidden = Output.ToString().IndexOf("[ad] banner banner-high hidden");
            Assert.True(hidden >= 0);
            C_EpohaCwitch.Instance.m_RateMe.SetActive(false);
            Assert.Contains("shown at", Output.ToString().Substring(hidden));
        }

        [Fact]
        public void TheWowPanelsLightPlaysWithItsSound()
        {
            LoadGame();
            C_WOWPanel.instance.f_SetAndShow(1);
            var light = Find("WowLight").GetComponent<ParticleSystem>();
            Assert.True(light.isPlaying);
            Assert.Contains("[sound] tadam4", Output.ToString());
            Play("click WowClose");
            Assert.False(light.isPlaying);
        }

        [Fact]
        public void AJarsValueIsDrawnInItsSortingLayer()
        {
            LoadGame();
            // Find throws ArgumentException for a missing name, so the test fails here if no jar
            // exists after six seconds.
            Play("wait 6");
            var value = Find("jar(Clone)").transform.Find("JarValue").GetComponent<Renderer>();
            Assert.Equal((5, "Jars"), (value.sortingOrder, value.sortingLayerName));
        }

        [Fact]
        public void TheEraSwitchClipKeepsTheEraButtonsFromTapsUntilItEnds()
        {
            LoadGame();
            Bear(6, 1, 0);
            // Era2 is clicked 0.3 s after Bear; during the clip both era colliders are off, and
            // 0.6 s more is enough for the clip to end and turn them back on.
            Play("wait 0.3", "click Era2");
            BoxCollider Collider(string era) => Find(era).GetComponent<BoxCollider>();
            Assert.False(Collider("Era1").enabled || Collider("Era2").enabled);
            Play("wait 0.6");
            Assert.True(Collider("Era1").enabled && Collider("Era2").enabled);
            Assert.False(Find("EraBar").GetComponent<Animator>().GetBool("switch"));
            // The flag is passed as a string; "false" hides both era buttons.
            Find("EraBar").GetComponent<C_RessetAnimation>().f_SetEpohaButtonActive("false");
            Assert.False(Shown("Era1") || Shown("Era2"));
        }

        [Fact]
        public void TheServicePanelsOutliveTheSceneThatMadeThem()
        {
            Load("MainMenu");
            var services = Find("Services");
            Load("MainMenu");
            // Assert.Same checks that the second load keeps the very Services object from the
            // first load rather than a new one.
            Assert.Same(services, Find("Services"));
        }

#pragma warning disable CS0618 // LanguageAudio is kept for old callers
        [Fact]
        public void DataLoadsAndTheSystemLanguageFallsBack()
        {
            // Under the stub Resources, a non-text file asked for as AudioClip gives a placeholder
            // clip and asked for as TextAsset gives null, which is what these two asserts expect
            // for the same path.
            Assert.NotNull(CK_LoadData.f_LoadData<AudioClip>("Sounds/zombie"));
            Assert.Null(CK_LoadData.f_LoadData<TextAsset>("Sounds/zombie"));
            var clips = new List<AudioClip>();
            CK_LoadData.f_LoadData(clips, "RateMeModuleRes");
            // Loading into the same list twice appends rather than replaces, so the two clips
            // appear twice, in ordinal name order.
            CK_LoadData.f_LoadData(clips, "RateMeModuleRes");
            Assert.Equal(new[] { "rateme_English", "rateme_RU", "rateme_English", "rateme_RU" }, clips.Select(c => c.name));
            Assert.Same(LocalizationManager.GetSound("zombie"), OBTAVEL.Audio.LanguageAudio.GetSoundByName("zombie"));
            // SYSTEM_LANGUAGE sets Application.systemLanguage here: Ukrainian is expected to give
            // RUS, French gives FRA, and Japanese falls back to ENG.
            foreach (var (system, lang) in new[] { ("Ukrainian", CK_Locale.me_Local.RUS), ("French", CK_Locale.me_Local.FRA), ("Japanese", CK_Locale.me_Local.ENG) })
            {
                Environment.SetEnvironmentVariable("SYSTEM_LANGUAGE", system);
                Assert.Equal(lang, CK_Locale.f_GetLang());
            }
            // Cleared so that later tests get the default English.
            Environment.SetEnvironmentVariable("SYSTEM_LANGUAGE", null);
        }
#pragma warning restore CS0618

        [Fact]
        public void SpineAndTypeHelpersFindWhatTheyAreAskedFor()
        {
            // The one event slot holds a "step" event at 0.4 s, and the timeline goes into a
            // "walk" animation that is 2 s long.
            var events = new EventTimeline(1);
            events.Events[0] = new Spine.Event(0.4f, new EventData("step"));
            var timelines = new ExposedList<Timeline>();
            timelines.Add(events);
            var data = new SkeletonData { name = "zombie" };
            data.animations.Add(new Spine.Animation("walk", timelines, 2f));
            var skeleton = new Skeleton(data);
            // Unknown names give 0 rather than throwing: there is no "run" animation and no "jump"
            // event.
            Assert.Equal((2f, 0f), (skeleton.GetAnimationDuration("walk"), skeleton.GetAnimationDuration("run")));
            Assert.Equal((0.4f, 0f), (skeleton.GetAnimationEventTime("step"), skeleton.GetAnimationEventTime("jump")));
            // A random start lands somewhere within the 2 s clip.
            Assert.InRange(new Spine.AnimationState(data).SetAnimationAtRandomFrame(0, "walk", true).TrackTime, 0f, 2f);
            // A start given in percent of the clip: half way.
            Assert.Equal(1f, new Spine.AnimationState(data).SetAnimationWithDuration(0, "walk", true, 50).TrackTime);

            // The check holds for a subclass and for the type itself, but not from a base type to
            // its subclass.
            Assert.True(typeof(OBTAVEL.Linker.SettingsPanel).IsSameOrSubclassOf(typeof(SettingsPanel)));
            Assert.True(typeof(SettingsPanel).IsSameOrSubclassOf(typeof(SettingsPanel)));
            Assert.False(typeof(SettingsPanel).IsSameOrSubclassOf(typeof(OBTAVEL.Linker.SettingsPanel)));
        }
    }
}
