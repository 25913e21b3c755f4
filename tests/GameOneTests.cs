/*
 * Tests for one run in the GameOne scene. They cover the new-game start, buying creatures for
 * points or crystals and how prices grow, merging twins up the types and across eras, and jars
 * paying out. They also cover the run surviving restarts and scene changes, offline earnings,
 * reset, and the ideas-per-second total staying the sum of the creatures' rates. NewGame stores
 * the tutor key as 1 before loading, Spawn places a creature through the game's initializer, and
 * DragOnto turns a drag from one creature onto another into a player command. Assertions read the
 * game's static data, UI texts and printed output lines.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class GameOneTests : GameTest
    {
        static C_GameData Data => C_GameData.Instance;
        /// <summary>
        /// Filters the live creature list by type, so an empty array means no creature of that type
        /// is on the field.
        /// </summary>
        static C_Bear[] Bears(int type) => Data.ml_Bear.Where(b => b.m_data.m_BearType == type).ToArray();
        string Text(string name) => Find(name).GetComponent<Text>().text;

        void NewGame()
        {
            PlayerPrefs.SetInt("tutor", 1);
            Load("GameOne");
        }

        /// <summary>
        /// Places the creature at depth 1 at (x, y), by default at (0, -2).
        /// </summary>
        C_Bear Spawn(int type, float x = 0, float y = -2) =>
            C_InitGame.Instance.f_InitNewBear(type, new Vector3(x, y, 1), null, false).GetComponent<C_Bear>();

        void DragOnto(C_Bear bear, C_Bear twin)
        {
            // Commands address objects by name, so same-named creatures get a "#n" suffix, where n
            // is one plus the creature's place among the active "bear" objects of that name. The
            // second of two "bear1(Clone)" becomes "bear1(Clone)#2".
            var name = bear.name + "#" + (Commands().Where(g => g.name == bear.name).ToList().IndexOf(bear.gameObject) + 1);
            var at = twin.transform.position;
            // InvariantCulture keeps the decimal separator a dot whatever the current culture, so
            // the coordinates read the same in the command.
            Play(string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {2}", name, at.x, at.y), "wait 2");
        }

        /// <summary>
        /// Only active objects whose names start with "bear" count for the numbering.
        /// </summary>
        static System.Collections.Generic.IEnumerable<GameObject> Commands() =>
            Player.Commands.Active().Where(g => g.name.StartsWith("bear"));

        [Fact]
        public void NewGameGivesPointsCrystalsAndOneCreature()
        {
            NewGame();
            Assert.Equal("2000", Text("Points"));
            Assert.Equal("5", Text("Crystals"));
            Assert.Equal("1.0", Text("IdeasPerSecond"));
            Assert.Single(Data.ml_Bear);
            Assert.Equal(0, Data.ml_Bear[0].m_data.m_BearType);
            Assert.True(Data.ml_ShopItem[0].isActive);
            Assert.False(Data.ml_ShopItem[1].isActive);
        }

        [Fact]
        public void BuyingForPointsRaisesThePriceAndForCrystalsKeepsIt()
        {
            NewGame();
            // One buy for points and one for crystals add two type-0 creatures. Points go from
            // 2000 to 1900 and crystals from 5 to 4. The points price rises from 100 to 100 × 1.15
            // = 115, while the crystal price stays 1.
            Play("click ShopButton", "click BuyCoin", "click BuyCrystal");
            Assert.Equal(3, Bears(0).Length);
            Assert.Equal(1900m, C_GameData.m_BearIdea);
            Assert.Equal(4, C_GameData.m_BearCry);
            Assert.Equal("115", Text("Price"));
            Assert.Equal("1", Text("00"));
        }

        [Fact]
        public void PriceGrowsFifteenPercentBelowType18AndLessFrom18()
        {
            NewGame();
            Data.ml_ShopItem[0].s_countBuyItems = 2;
            Data.ml_ShopItem[18].s_countBuyItems = 2;
            // After two buys, type 0 costs 100 × 1.15 × 1.15 = 132.25, while type 18 grows by
            // 1.104 a buy from its own start price.
            Assert.Equal(100m * 1.15m * 1.15m, Data.f_CalculatePrice(0));
            Assert.Equal(Data.ml_BearPriceStart[18] * 1.104m * 1.104m, Data.f_CalculatePrice(18));
        }

        [Fact]
        public void BuyButtonsAreDisabledWhenUnaffordableOrTheEraIsFull()
        {
            NewGame();
            Play("click ShopButton");
            var buy = Find("BuyCoin").GetComponent<Button>();
            Assert.True(buy.interactable);
            // Points of 50, below the price of 100, disable the button once the shop refreshes.
            C_GameData.m_BearIdea = 50;
            C_ShopControl.insctance.f_SetEnabledButtonsInBearShop();
            Assert.False(buy.interactable);

            C_GameData.m_BearIdea = 100000;
            // Thirteen spawns plus the starting creature make 14 type-0s. Type 5, of that era,
            // then has no free place while type 6 still has one, so the buy is refused and the
            // count stays 14.
            for (int i = 0; i < 13; i++) Spawn(0);
            Assert.False(Data.HaveFreePlace(5));
            Assert.True(Data.HaveFreePlace(6));
            Play("click BuyCoin");
            Assert.False(buy.interactable);
            Assert.Equal(14, Bears(0).Length);
        }

        [Fact]
        public void ANewTopTypeOpensItsShopItemAndTheWowPanel()
        {
            NewGame();
            // A type-3 creature is beyond any owned so far. It opens the second shop element and
            // the NewSign, shows its localized name in the WOW panel and prints an analytics
            // unlock.
            Spawn(3);
            Assert.True(C_ShopControl.insctance.ml_ShopElement[1].gameObject.activeSelf);
            Assert.True(Find("NewSign").activeSelf);
            Assert.Equal(OBTAVEL.LocalizationManager.GetString("bear_3"), Text("WowName"));
            Assert.Contains("[analytics] BearUnlock", Output.ToString());
            Play("click WowClose", "click ShopButton");
            Assert.False(C_InitGame.Instance.m_Hren.activeSelf);
        }

        [Fact]
        public void DraggingOntoTheTwinMergesIntoTheNextType()
        {
            NewGame();
            var twin = Spawn(0, 1, -2);
            // The original type-0 dragged onto its twin at x = 1 leaves a single type-1 at the
            // twin's x and shows "+1" for the rate gain.
            DragOnto(Data.ml_Bear[0], twin);
            var merged = Assert.Single(Data.ml_Bear);
            Assert.Equal(1, merged.m_data.m_BearType);
            Assert.Equal(1f, merged.transform.position.x, 1);
            Assert.Equal("+1", Text("IpsPlus"));
        }

        [Fact]
        public void AnEraEndMergeSendsItsCardToTheNextEra()
        {
            NewGame();
            var one = Spawn(5, -1);
            var two = Spawn(5, 1);
            // f_AutoCollide merges the pair without a drag. Its type-6 result is of the next era,
            // so a card shows and is gone 2 s later, and the Era2 button is active.
            C_Distance.instance.f_AutoCollide(one, two);
            Play("wait 1.5");
            Assert.Single(Bears(6));
            var card = Find("card(Clone)");
            Play("wait 2");
            // Unity's overloaded == is true for a destroyed object, so this checks that the card
            // was destroyed.
            Assert.True(card == null);
            Assert.True(Find("Era2").activeSelf);
        }

        [Fact]
        public void TwoFinalTypesMakeTheFinalCreature()
        {
            NewGame();
            // Two type-28s make type 29: none of 28 remain, the active type becomes 29 and the
            // final window shows its name.
            C_Distance.instance.f_AutoCollide(Spawn(28, -1), Spawn(28, 1));
            Play("wait 2");
            Assert.Empty(Bears(28));
            Assert.Equal(29, Data.m_CurenActiveType);
            Assert.True(Find("TrueBearWindow").activeSelf);
            Assert.Equal(OBTAVEL.LocalizationManager.GetString("bear_29"), Text("WowName"));
        }

        [Fact]
        public void JarsPayWhenTappedOrWhenTheirTimeIsUp()
        {
            NewGame();
            // The tap at 3.6 s pays three times the rate of 1, taking points to 2003. Nothing more
            // comes by 6.6 s, and a jar nobody taps pays on its own by 11.6 s, making 2006.
            Play("wait 3.6", "tap jar(Clone)");
            Assert.Equal(2003m, C_GameData.m_BearIdea);
            Play("wait 3");
            Assert.Equal(2003m, C_GameData.m_BearIdea);
            Play("wait 5");
            Assert.Equal(2006m, C_GameData.m_BearIdea);
        }

        void Restart()
        {
            // Quits and resets the engine but keeps PlayerPrefs, then loads again as a new launch
            // of the same player would.
            Engine.Quit();
            Engine.Reset();
            Load("GameOne");
        }

        [Fact]
        public void QuitAndStartAgainResumesTheRun()
        {
            NewGame();
            Play("click ShopButton", "click BuyCoin", "click BuyCrystal");
            // Item 1 takes 10 of the 20 crystals and raises the IdeaFast level to 1. These values,
            // with points, creature places, shop counts and the active type, must all survive the
            // restart.
            C_GameData.m_BearCry = 20;
            C_ShopControl.insctance.f_BuyItem(1);
            Spawn(1, 1.5f, -1);
            // Pairs of type and x, sorted together, give a snapshot of the field that does not
            // depend on list order.
            var places = Data.ml_Bear.Select(b => (b.m_data.m_BearType, b.transform.position.x)).OrderBy(p => p).ToList();
            Restart();
            Assert.Equal(1900m, C_GameData.m_BearIdea);
            Assert.Equal(10, C_GameData.m_BearCry);
            Assert.Equal(places, Data.ml_Bear.Select(b => (b.m_data.m_BearType, b.transform.position.x)).OrderBy(p => p).ToList());
            Assert.Equal(1, Data.ml_ShopItem[0].s_countBuyItems);
            Assert.False(Data.ml_ShopItem[1].isActive);
            Assert.Equal(1, C_SkillsPanelControl.instance.ButtomIdeaFast.m_data.m_lvlPUp);
            Assert.Equal("1", Text("IdeaFastLevel"));
            Assert.Equal(1, Data.m_CurenActiveType);
        }

        [Fact]
        public void LeavingTheSceneAndComingBackKeepsTheRun()
        {
            NewGame();
            // Escape goes to the menu and Play comes back. Points, both creatures and the 2.0 rate
            // are unchanged.
            Play("click ShopButton", "click BuyCoin", "key Escape", "wait 1", "click PlayButton", "wait 1");
            Assert.Equal("GameOne", SceneManager.GetActiveScene().name);
            Assert.Equal(1900m, C_GameData.m_BearIdea);
            Assert.Equal(2, Data.ml_Bear.Count);
            Assert.Equal("2.0", Text("IdeasPerSecond"));
        }

        [Fact]
        public void TimeAwayWithTheTractorPaysEveryCreaturesRate()
        {
            NewGame();
            Spawn(3);
            C_GameData.m_BearCry = 5;
            // Item 3 costs the 5 crystals and makes time away pay. With types 0 and 3 on the field
            // the rates are 1 and 4, 5 in all.
            C_ShopControl.insctance.f_BuyItem(3);
            Engine.Reset();
            // The last time is stored as the text of DateTime.ToBinary, set 60 minutes back.
            PlayerPrefs.SetString("TractorLastTime", DateTime.Now.AddMinutes(-60).ToBinary().ToString());
            Load("GameOne");
            // 3600 s times the rates 1 and 4, within a second of rounding.
            Assert.InRange(C_GameData.m_BearIdea - 2000, 3600m * 5, 3601m * 5);
            Play("wait 0.5");
            // The earnings text must start with "+ 18", matching the 3600 × 5 = 18000 earned.
            Assert.StartsWith("+ 18", Text("TractorCount"));

            Engine.Reset();
            PlayerPrefs.SetString("TractorLastTime", DateTime.Now.AddMinutes(-600).ToBinary().ToString());
            // before is read after the earlier loads, so only this absence's earnings are
            // measured.
            decimal before = C_GameData.m_BearIdea;
            Load("GameOne");
            // Past the 120 minute limit: the offline rate (a tenth) for 120 minutes.
            Assert.Equal(120 * 60 * (0.1m + 0.4m), Math.Round(C_GameData.m_BearIdea - before, 2));

            // A network that does not answer (a loopback port where nothing listens): local time
            // stands in for the web clock.
            Engine.Reset();
            // Forcing reachability on makes the load go to the network for the time. The payout
            // must still be the 60 minutes' 18000.
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("http://127.0.0.1:9");
            PlayerPrefs.SetString("TractorLastTime", DateTime.Now.AddMinutes(-60).ToBinary().ToString());
            before = C_GameData.m_BearIdea;
            Load("GameOne");
            Assert.InRange(C_GameData.m_BearIdea - before, 3600m * 5, 3601m * 5);
        }

        [Fact]
        public void ResetStartsTheGameOver()
        {
            NewGame();
            Play("click ShopButton", "click BuyCoin");
            Spawn(9);
            // Reset after a buy and a type-9 spawn reloads GameOne with 2000 points and one type-0
            // creature.
            Play("click ResetButton", "wait 1");
            Assert.Equal("GameOne", SceneManager.GetActiveScene().name);
            Assert.Equal(2000m, C_GameData.m_BearIdea);
            var bear = Assert.Single(Data.ml_Bear);
            Assert.Equal(0, bear.m_data.m_BearType);
        }

        [Fact]
        public void IdeasPerSecondStaysTheSumOfTheRatesAfterMergesAndJars()
        {
            NewGame();
            // Two type-1s make a type 2, and another type 2 dragged onto it makes a type 3 with
            // rate 4.
            DragOnto(Spawn(1, -1), Spawn(1, 1));
            DragOnto(Spawn(2, -1, -1), Bears(2)[0]);
            var merged = Assert.Single(Bears(3));
            Assert.Equal(4, merged.m_data.m_BearIPS);
            // The total rate is compared with the sum of every creature's rate, after the merges
            // and again after a jar has paid.
            Assert.Equal(Data.ml_Bear.Sum(b => b.m_data.m_BearIPS), C_GameData.m_BearIdeaPerSecond);
            // A jar pays three times the rate and leaves the rate as it was.
            Play("wait 3");
            Assert.Equal(4, merged.m_data.m_BearIPS);
            Assert.Equal(Data.ml_Bear.Sum(b => b.m_data.m_BearIPS), C_GameData.m_BearIdeaPerSecond);
        }
    }
}
