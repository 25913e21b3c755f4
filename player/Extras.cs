using System;
using System.Collections.Generic;
using System.Linq;
using DordeTia;
using OBTAVEL;
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    /// <summary>
    /// More GameOne objects: the rate-me dialog of the era switch, the banner's external link,
    /// the WOW light, the jar text's sorting layer, the era bar's switch animation, the pause menu and
    /// the DordeTia side buttons.
    /// </summary>
    public static class Extras
    {
        public static void AddToGameOne(GameObject game, Transform canvas)
        {
            var epoha = game.GetComponent<C_EpohaCwitch>();
            UnityEngine.Object.DestroyImmediate(epoha.m_RateMe);
            epoha.m_RateMe = RateMeCanvas.Build();
            epoha.m_RateMe.SetActive(false);

            // The banner gives way while a dialog that links out (the rate-me) is up.
            var link = Go("BannerLink").Add<ExternalLinkComponent>();
            link.OnExternalLinkHide.AddListener(() => ManagerGoogle.HideSmallBanner());
            link.OnExternalLinkShow.AddListener(() => ManagerGoogle.ShowSmallBanner());

            var light = Go("WowLight", game.GetComponent<C_WOWPanel>().m_Panel.transform);
            light.Add<ParticleSystem>();
            light.Add<LightEffect>();

            var jar = game.GetComponent<PoolController>().elementsSettings.First(s => s.type == TypeElement.Jar).elements[0].prefab;
            var jarValue = jar.transform.Find("JarValue").gameObject;
            jarValue.Add<MeshRenderer>();
            jarValue.Add<C_OrderLayer>(o => { o.order = 5; o.orderName = "Jars"; });

            // The era bar's "switch" clip: its events keep the era buttons from taps while the era changes.
            var bar = Ui("EraBar", canvas);
            var group = bar.Add<ToggleGroup>();
            var animator = bar.Add<Animator>();
            var reset = bar.Add<C_RessetAnimation>();
            bar.Add<ClipEvents>(c =>
            {
                c.parameter = "switch";
                c.events.Add((0f, () => reset.f_BoxColEpohaButtonSwitch("false")));
                c.events.Add((0.5f, () => reset.f_BoxColEpohaButtonSwitch("true")));
                c.events.Add((0.5f, () => reset.f_ResetBool("switch")));
            });
            foreach (var toggle in epoha.ml_EpochaBut.Select(b => b.GetComponent<Toggle>()))
            {
                toggle.group = group;
                toggle.onValueChanged.AddListener(on => { if (on) animator.SetBool("switch", true); });
            }

            var hud = C_GameController.Search(canvas, "Hud");
            var menu = Ui("PauseMenu", canvas);
            Button("PauseButton", hud, () => menu.SetActive(true), "||").gameObject.Add<PauseButton>(p => p.pause = true);
            Button("ResumeButton", menu.transform, () => menu.SetActive(false), ">").gameObject.Add<PauseToggleButton>();
            menu.SetActive(false);

            // DordeTia: sound at the left edge, pause at the right; CK_Manager places them.
            var sides = Go("SideButtons").Add<CK_Manager>();
            SpriteRenderer SideButton(string name, UnityEngine.Events.UnityAction onClick, List<Transform> side)
            {
                var button = Button(name, canvas, onClick);
                button.transform.localPosition = new Vector3(0, 4.5f, 0);
                Collider(button.gameObject, 0.8f, 0.8f);
                side.Add(button.transform);
                return button.gameObject.Add<SpriteRenderer>();
            }
            var sound = new CK_SpriteData { ms_On = Sprite("sound_on"), ms_Off = Sprite("sound_off"), m_bool = AudioListener.volume > 0 };
            var pause = new CK_SpriteData { ms_On = Sprite("pause_on"), ms_Off = Sprite("pause_off"), m_bool = Time.timeScale == 0 };
            sound.ms_SpriteRendererSound = SideButton("SoundSwitch", CK_Manager.f_SoundChek, sides.ml_LeftPos);
            pause.ms_SpriteRendererSound = SideButton("PauseSwitch", CK_Manager.f_PauseCheck, sides.ml_RightPos);
            sound.ms_SpriteRendererSound.sprite = sound.m_bool ? sound.ms_On : sound.ms_Off;
            pause.ms_SpriteRendererSound.sprite = pause.m_bool ? pause.ms_On : pause.ms_Off;
            CK_Manager.f_InitSprite(sound, pause);
        }
    }

    /// <summary>
    /// Stand-in for an animation clip with events on the object's Animator: while the bool parameter is
    /// set the clip plays and each event is called when the clip time passes it.
    /// </summary>
    public class ClipEvents : MonoBehaviour
    {
        public string parameter;
        internal readonly List<(float time, Action call)> events = new List<(float, Action)>();
        float played = -1;

        void Update()
        {
            if (!GetComponent<Animator>().GetBool(parameter))
            {
                played = -1;
                return;
            }
            float from = played;
            played = played < 0 ? 0 : played + Time.deltaTime;
            foreach (var e in events.ToArray())
                if (e.time > from && e.time <= played) e.call();
        }
    }
}
