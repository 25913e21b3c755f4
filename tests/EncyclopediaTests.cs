/*
 * Tests the encyclopedia opened from the game: entries and tabs beyond the reached creature type
 * are drawn black, page buttons appear on demand, the navigation buttons follow the page, and
 * Escape or Back return to GameOne. A missing button is detected by Find throwing
 * ArgumentException.
 */
using System;
using OBTAVEL;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class EncyclopediaTests : RateMeTest
    {
        /// <summary>
        /// Reads an object's Image colour: white for reached entries and black for the rest.
        /// </summary>
        Color Shade(string name) => Find(name).GetComponent<Image>().color;

        [Fact]
        public void EntriesAboveTheReachedTypeAreBlackAndOpenTheirPagesButtons()
        {
            // The setting is static, so it is reset first; opening the encyclopedia must switch it
            // to NeverSleep.
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            LoadGame();
            // With type 6 reached, Entry7 stays white and Entry8 is black.
            C_GameData.Instance.m_CurenActiveType = 6;
            Play("click EncyclopediaButton", "wait 1");
            Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
            Assert.Equal((Color.white, Color.black), (Shade("Entry7"), Shade("Entry8")));
            Assert.Equal((Color.white, Color.black), (Shade("Tab2"), Shade("Tab3")));
            Assert.Throws<ArgumentException>(() => Find("PageButtons2"));
            Play("click Entry8");
            Find("PageButtons2");
        }

        [Fact]
        public void FlippingUpdatesTheNavigationAndEscapeOrBackReturnToTheGame()
        {
            PlayerPrefs.SetInt("RateMeModule:positive", 1);
            Fresh();
            LoadGame();
            Play("click EncyclopediaButton", "wait 1");
            Assert.Throws<ArgumentException>(() => Find("PrevButton"));
            Play("click NextButton");
            Find("PrevButton");
            // Four more flips reach the last page, where NextButton is gone.
            Play("click Book", "click Book", "click Book", "click Book");
            Assert.Throws<ArgumentException>(() => Find("NextButton"));
            Play("click PrevButton");
            Find("NextButton");

            Play("key Escape", "wait 1");
            Assert.Equal("GameOne", SceneManager.GetActiveScene().name);
            Play("click EncyclopediaButton", "wait 1", "click BackButton", "wait 1");
            Assert.Equal("GameOne", SceneManager.GetActiveScene().name);
        }
    }
}
