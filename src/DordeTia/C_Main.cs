/*
 * CK_Manager moves two lists of transforms to the screen's left and right edges in Awake, and
 * holds shared sprite data for the pause and sound toggles. Its toggle methods pass that data to
 * CK_Main's static helpers, which invert the flag, swap the sprite, and set Time.timeScale or
 * AudioListener.volume. The new flag is written back. The default data objects have no
 * SpriteRenderer, so f_InitSprite must supply real data before a toggle, or assigning the sprite
 * throws.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DordeTia
{
    public class CK_Manager : MonoBehaviour
    {
        /// <summary>
        /// Static defaults, replaced by f_InitSprite; both start with m_bool true.
        /// </summary>
        public static CK_SpriteData mc_Sound = new CK_SpriteData();
        public static CK_SpriteData mc_Pause = new CK_SpriteData();
        public List<Transform> ml_LeftPos = new List<Transform>();
        public List<Transform> ml_RightPos = new List<Transform>();

        private void Awake()
        {
            // Needs Camera.main to exist during Awake, since f_SetSide reads it.
            CK_Main.f_SetSide(CK_Main.me_BorderSide.left, ml_LeftPos);
            CK_Main.f_SetSide(CK_Main.me_BorderSide.right, ml_RightPos);
        }

        /// <summary>
        /// A null argument keeps the current data. The given objects are stored by reference, so
        /// later edits to them show up in the toggles.
        /// </summary>
        public static void f_InitSprite(CK_SpriteData sound, CK_SpriteData pause)
        {
            if (sound != null)
            {
                mc_Sound = sound;
            }
            if (pause != null)
            {
                mc_Pause = pause;
            }
        }

        public static void f_PauseCheck()
        {
            print(mc_Pause.m_bool);
            print(mc_Pause.ms_SpriteRendererSound);
            // The first call flips m_bool from true to false, which unpauses (timeScale 1) and
            // shows ms_Off.
            mc_Pause.m_bool = CK_Main.f_PauseCheck(mc_Pause.m_bool, mc_Pause.ms_On, mc_Pause.ms_Off,
                mc_Pause.ms_SpriteRendererSound);
        }

        public static void f_SoundChek()
        {
            // The first call flips m_bool from true to false, which sets the volume to 0 and shows
            // ms_Off.
            mc_Sound.m_bool = CK_Main.f_SoundCheck(mc_Sound.m_bool, mc_Sound.ms_On, mc_Sound.ms_Off,
                mc_Sound.ms_SpriteRendererSound);
        }
    }

    [System.Serializable]
    public class CK_SpriteData
    {
        public Sprite ms_On;
        public Sprite ms_Off;
        public SpriteRenderer ms_SpriteRendererSound;
        public bool m_bool = true;
    }

    public class CK_Main : MonoBehaviour
    {
        public static void f_ButtonDown(Transform m_trans)
        {
            // Multiplies the current scale, so two presses without a release compound to 0.7225.
            // f_ButtonUp restores exactly one whatever the scale was.
            m_trans.localScale *= 0.85f;
        }

        /// <summary>
        /// Unlike the other helpers this is an instance method, so it needs a CK_Main component to
        /// call it.
        /// </summary>
        public void f_ButtonUp(Transform m_trans)
        {
            m_trans.localScale = Vector3.one;
        }

        /// <summary>
        /// Takes the world x of the screen's bottom-left corner, and for the right side negates it,
        /// which mirrors around x = 0. For a left edge of -5, right-side transforms move to x = 5.
        /// Every side other than right uses the left x; y and z are kept.
        /// </summary>
        public static void f_SetSide(me_BorderSide side, List<Transform> list)
        {
            Vector3 bottomLeftCorner = Camera.main.ScreenToWorldPoint(Vector3.zero);
            float borderPositionX = bottomLeftCorner.x;
            if (side == me_BorderSide.right)
            {
                borderPositionX *= -1;
            }
            for (int i = 0; i < list.Count; i++)
            {
                list[i].position = new Vector3(borderPositionX, list[i].position.y, list[i].position.z);
            }
        }

        /// <summary>
        /// Returns the inverted flag. true means paused: timeScale 0 and msOn shown. false restores
        /// timeScale 1 and shows msOff.
        /// </summary>
        public static bool f_PauseCheck(bool m_typebool, Sprite msOn, Sprite msOff, SpriteRenderer ms_SpriteRenderer)
        {
            var m_bool = m_typebool;
            m_bool = m_bool ? false : true;

            if (m_bool)
            {
                Time.timeScale = 0;
                ms_SpriteRenderer.sprite = msOn;
            }

            if (!m_bool)
            {
                ms_SpriteRenderer.sprite = msOff;
                Time.timeScale = 1;
            }

            return m_bool;
        }

        /// <summary>
        /// Returns the inverted flag. true means sound on: volume 1 and msOn shown. false mutes
        /// with volume 0 and shows msOff.
        /// </summary>
        public static bool f_SoundCheck(bool m_typebool, Sprite msOn, Sprite msOff, SpriteRenderer ms_SpriteRenderer)
        {
            var m_bool = m_typebool;
            print(ms_SpriteRenderer);

            m_bool = m_bool ? false : true;

            if (m_bool)
            {
                AudioListener.volume = 1;
                ms_SpriteRenderer.sprite = msOn;
            }

            if (!m_bool)
            {
                ms_SpriteRenderer.sprite = msOff;
                AudioListener.volume = 0;
            }

            return m_bool;
        }

        /// <summary>
        /// Only right changes f_SetSide's result; every other member is treated like left.
        /// </summary>
        public enum me_BorderSide
        {
            left,
            right,
            center,
            leftOffScene,
            rightOffScene
        };
    }
}
