/*
 * Drives the loaded GameOne scene through its skills shop and checks the effects of each skill.
 * The effects covered are prices and levels, the level cap, auto-create, auto-merge, the IdeaFast
 * boost, the sliding panel and the per-level tables. `GameOneTest` supplies the setup and helpers
 * that `SkillsTests` and `ServicesTests` share. The tests combine scripted `Play` steps (clicks,
 * waits, drags) with direct calls, then read game state or on-screen text.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>GameOne past its tutorial (one type-0 creature), with a few shortcuts to its state.</summary>
    public abstract class GameOneTest : GameTest
    {
        protected static C_SkillsPanelControl Skills => C_SkillsPanelControl.instance;

        protected void LoadGame()
        {
            // The "tutor" key is set before loading so the scene starts past the tutorial.
            PlayerPrefs.SetInt("tutor", 1);
            Load("GameOne");
        }

        /// <summary>
        /// Spawns a creature of the given type at (x, y) with z fixed at 1, through the game's own
        /// creation path, and returns its `C_Bear`.
        /// </summary>
        protected static C_Bear Bear(int type, float x, float y) =>
            C_InitGame.Instance.f_InitNewBear(type, new Vector3(x, y, 1), null, false).GetComponent<C_Bear>();

        /// <summary>
        /// Counts the live creatures of one type in the game's creature list.
        /// </summary>
        protected static int Count(int type) => C_GameData.Instance.ml_Bear.Count(b => b.m_data.m_BearType == type);

        /// <summary>Sets the purse and lets the shops' buttons see it.</summary>
        protected static void Money(int crystals, decimal points)
        {
            C_GameData.m_BearCry = crystals;
            C_GameData.m_BearIdea = points;
            C_ShopControl.insctance.f_SetEnabledButtonsInBearShop();
            C_ShopControl.insctance.f_SetEnabledButtonsInSkillsShop();
        }

        protected string Text(string name) => Find(name).GetComponent<Text>().text;

        /// <summary>
        /// Finds a descendant of `go` by name and reads its label, e.g. the "Price" text under a
        /// "Coin" button.
        /// </summary>
        protected static string Under(GameObject go, string name) => C_GameController.Search(go.transform, name).GetComponent<Text>().text;
    }

    public class SkillsTests : GameOneTest
    {
        [Fact]
        public void EachSkillIsBoughtWithCrystalsAndWithPoints()
        {
            LoadGame();
            // This purse covers every buy in the table.
            Money(1000, 1000000000);
            // Each entry pairs an object-name prefix ("<name>Crystal", "<name>Coin",
            // "<name>Level") with its shop item and the factor by which its points price grows per
            // buy.
            var items = new (string name, C_CkilsItemShop item, decimal rise)[]
            {
                ("AutoMerge", Skills.ButtonCollide, 10), ("AutoCreate", Skills.ButtonCreate, 6.5m), ("AutoGrade", Skills.ButtonCreateGrade, 10),
                ("IdeaFast", Skills.ButtomIdeaFast, 10), ("Tractor", Skills.ButtomIdeaTrucktor, 6.5m),
                ("PowerUpTime", Skills.ButtonPowerUpTime, 10), ("PowerUpDelay", Skills.ButtonPowerUpTDalay, 10),
            };
            foreach (var (name, item, rise) in items)
            {
                // The purse and the points price are read before buying, so the deductions can be
                // checked against them.
                int crystals = C_GameData.m_BearCry;
                decimal points = C_GameData.m_BearIdea, price = item.m_data.priceIdea;
                string crystalPrice = Under(Find(name + "Crystal"), "00");
                Play("click " + name + "Crystal");
                Assert.Equal("1", Text(name + "Level"));
                // The first, crystal buy lifts the level to 1 and costs `m_data.price`.
                Assert.Equal(crystals - (int)item.m_data.price, C_GameData.m_BearCry);
                Play("click " + name + "Coin");
                Assert.Equal("2", Text(name + "Level"));
                // The second, points buy lifts the level to 2 and costs the points price read
                // before the buy.
                Assert.Equal(points - price, C_GameData.m_BearIdea);
                // The points price rises by its factor; the crystal price stays.
                Assert.Equal((price * rise).ToString("F0", CultureInfo.InvariantCulture), Under(Find(name + "Coin"), "Price"));
                Assert.Equal(crystalPrice, Under(Find(name + "Crystal"), "00"));
            }
            // After the loop every skill sits at level 2, which sets these derived values.
            Assert.Equal(2, Skills.m_BearAutoCreategrade);
            Assert.Equal(15, C_PowerUpManager.Instance.PowerTime);
            Assert.Equal(480, C_PowerUpManager.Instance.TimeDalay);
        }

        [Fact]
        public void AnUnaffordableBuyChangesNothingAndTheMaxLevelLocksBothButtons()
        {
            LoadGame();
            Money(0, 0);
            var shop = C_ShopControl.insctance;
            // With an empty purse, neither a crystal buy nor a points buy of item 1, the IdeaFast
            // item, changes its level.
            shop.f_BuyItem(1);
            shop.f_BuyItemIdea(1);
            Assert.Equal(0, Skills.ButtomIdeaFast.m_data.m_lvlPUp);
            Assert.False(Find("IdeaFastCrystal").GetComponent<Button>().interactable);

            // Auto-merge ends at level 4.
            Money(1000, 1000000000);
            // Two crystal buys and two points buys reach the cap of level 4.
            Play("click AutoMergeCrystal", "click AutoMergeCrystal", "click AutoMergeCoin", "click AutoMergeCoin");
            Assert.Equal("4", Text("AutoMergeLevel"));
            foreach (var button in new[] { "AutoMergeCrystal", "AutoMergeCoin" })
            {
                // Both a disabled button and a disabled collider are required, so the capped item
                // takes no clicks at all.
                Assert.False(Find(button).GetComponent<Button>().interactable);
                Assert.False(Find(button).GetComponent<BoxCollider>().enabled);
            }
            int crystals = C_GameData.m_BearCry;
            // A direct buy of item 2, the auto-merge item, at its cap changes neither its level
            // nor the crystals.
            shop.f_BuyItem(2);
            Assert.Equal(4, Skills.ButtonCollide.m_data.m_lvlPUp);
            Assert.Equal(crystals, C_GameData.m_BearCry);
        }

        [Fact]
        public void AutoCreateDropsACreatureInACoffinThatStandsUp()
        {
            LoadGame();
            // "X" shows while the skill is unowned or not running.
            Assert.Equal("X", Text("CreateNewBearTimer"));
            Play("click AutoCreateCrystal", "wait 0.5");
            // Half a second after the buy, the 10-second countdown reads 00:09.
            Assert.Equal("00:09", Text("CreateNewBearTimer"));
            Play("wait 10");
            var dropped = C_GameData.Instance.ml_Bear.Last();
            // After 10 s one new type-0 creature exists; it is last in the list, lies in the
            // coffin and is not standing yet.
            Assert.Equal(2, Count(0));
            Assert.False(dropped.isStand);
            Assert.True(Find("Coffin").activeSelf);
            Play("wait 2");
            // Two seconds later it stands and its collider is on, so it can be dragged and merged.
            Assert.True(dropped.isStand);
            Assert.True(dropped.GetComponent<BoxCollider>().enabled);
        }

        [Fact]
        public void AutoMergeMergesTheFirstStandingPair()
        {
            LoadGame();
            // A second type-0 creature gives auto-merge a pair; 50 crystals buy one level.
            Bear(0, 1, -1);
            Money(50, 0);
            Play("click AutoMergeCrystal");
            Assert.Equal("X", Text("AutoMergeButtonTimer"));
            Play("click AutoMergeButton", "wait 1");
            // The skill starts only when its own button is pressed; one second later the countdown
            // shows 00:09.
            Assert.Equal("00:09", Text("AutoMergeButtonTimer"));
            // The pair walks together before it merges.
            Play("wait 12");
            Assert.Equal(0, Count(0));
            // After 12 s both type-0 creatures are gone and one type-1 creature exists in their
            // place.
            Assert.Equal(1, Count(1));
        }

        [Fact]
        public void IdeaFastMultipliesTheRateAndJarsForTenSeconds()
        {
            LoadGame();
            decimal rate = C_GameData.m_BearIdeaPerSecond;
            Money(10, 0);
            Play("click IdeaFastCrystal", "click IdeaFastButton");
            // At level 1 the rate doubles, matching the multiplier of level + 1.
            Assert.Equal(rate * 2, C_GameData.m_BearIdeaPerSecond);
            Play("wait 3.5");
            // 3.5 s into the 10-second boost, the countdown shows 00:06.
            Assert.Equal("00:06", Text("IdeaFastButtonTimer"));
            // The creature's rate 1, times 3, times level + 1.
            Assert.Equal(6, Find("jar(Clone)").GetComponent<C_Jar>()._IPS);
            Play("wait 6.5");
            // After 10 s in total the rate is back to its old value and the timer shows "X".
            Assert.Equal(rate, C_GameData.m_BearIdeaPerSecond);
            Assert.Equal("X", Text("IdeaFastButtonTimer"));
        }

        [Fact]
        public void ABoostEndsWithTheRunAndTheNextRunStartsANewOne()
        {
            LoadGame();
            Money(10, 0);
            Play("click IdeaFastCrystal", "click IdeaFastButton", "wait 3");
            Engine.Quit();
            Engine.Reset();
            // A fresh load does not carry the running boost over.
            Load("GameOne");
            decimal rate = C_GameData.m_BearIdeaPerSecond;
            Assert.Equal("X", Text("IdeaFastButtonTimer"));
            // The bought level survives the reload: the boost button starts a new boost without
            // another buy, and the rate doubles again.
            Play("click IdeaFastButton", "wait 0.5");
            Assert.Equal("00:09", Text("IdeaFastButtonTimer"));
            Assert.Equal(rate * 2, C_GameData.m_BearIdeaPerSecond);
        }

        [Fact]
        public void TheSkillsPanelSlidesAndBack()
        {
            LoadGame();
            // Sets the panel's starting side so the first toggle slides it the expected way.
            C_SkillsPanelControl.side = true;
            var panel = Skills.m_SkillsPanel;
            float start = panel.anchoredPosition.y;
            Play("click SkillsToggle");
            // The toggle stays disabled while the panel moves and is enabled again when the slide
            // ends.
            Assert.False(Find("SkillsToggle").GetComponent<Button>().interactable);
            Play("wait 0.6");
            Assert.Equal(-122, panel.anchoredPosition.y, 3);
            Assert.True(Find("SkillsToggle").GetComponent<Button>().interactable);
            Play("click SkillsToggle", "wait 0.6");
            Assert.Equal(start, panel.anchoredPosition.y, 3);
        }

        [Fact]
        public void TimerDelayAndIdeaFastMultiplierFollowTheLevel()
        {
            LoadGame();
            // The delay is 11 minus the level for levels 1 to 10, e.g. level 3 gives 8; levels
            // outside that range give -1.
            Assert.Equal(Enumerable.Range(1, 10).Reverse(), Enumerable.Range(1, 10).Select(Skills.f_GetTimeDeley));
            Assert.Equal(-1, Skills.f_GetTimeDeley(0));
            Assert.Equal(-1, Skills.f_GetTimeDeley(11));
            for (int level = 1; level <= 5; level++)
            {
                Skills.ButtomIdeaFast.m_data.m_lvlPUp = level;
                // For levels 1 to 5 the multiplier is level + 1, e.g. level 3 gives 4.
                Assert.Equal(level + 1, Skills.f_GetFastIdeaCount());
            }
            // Past the table the last multiplier stays.
            Skills.ButtomIdeaFast.m_data.m_lvlPUp = 6;
            Assert.Equal(6, Skills.f_GetFastIdeaCount());
        }
    }
}
