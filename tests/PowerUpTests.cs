/*
 * Tests for power-ups and the upgrades they give creatures. They cover when and where one falls,
 * its use only on a creature of the era on screen, and one bonus sound for each release of a
 * reused item. They also cover speed-up levels dividing a creature's jar time, an upgrade carried
 * through a merge and its crystal jar, the red upgrade's crystal drops, and the manager's power
 * time and delay tables. Dropped returns the first power-up the scene holds, or null once it is
 * used.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PowerUpTests : GameOneTest
    {
        static C_PowerUp Dropped() => Object.FindObjectOfType<C_PowerUp>();

        [Fact]
        public void APowerUpFallsAndAppliesOnlyToACreatureOfTheShownEraNearby()
        {
            LoadGame();
            Play("drag bear1(Clone) -2 -3");
            var bear = C_GameData.Instance.ml_Bear[0];
            // A creature of the hidden era sits at the hidden scene's origin.
            Bear(6, 0, 0);
            // The first delay is 40 s: none has fallen at 38 s, and one has by 41 s, resting at y
            // = -5 with its collider on.
            Play("wait 38");
            Assert.Null(Dropped());
            Play("wait 3");
            var powerUp = Dropped();
            Assert.Equal(-5, powerUp.transform.position.y, 3);
            Assert.True(powerUp.GetComponent<BoxCollider>().enabled);
            // Dropped on the hidden-era creature at (0, 0) it stays. Dropped on the shown creature
            // at (-2, -3) it is used and gone.
            Play($"drag {powerUp.name} 0 0");
            Assert.Same(powerUp, Dropped());
            Play($"drag {powerUp.name} -2 -3");
            Assert.Null(Dropped());
            // The upgrade either shortened the jar time below the base or made a crystal.
            Assert.True(bear.m_TimeToReload < C_Bear.m_TimeToReload1 || Object.FindObjectOfType<C_Crystal>() != null);
        }

        [Fact]
        public void AReusedPowerUpPlaysOneBonusARelease()
        {
            LoadGame();
            Play("drag bear1(Clone) -2 -3");
            // Each kind touched before, so only the release's bonus sound plays.
            foreach (var kind in System.Enum.GetNames(typeof(TypeCrystales))) PlayerPrefs.SetInt(kind, 1);
            // Two in the pool: the third drop is the first one again.
            for (int i = 0; i < 3; i++)
            {
                // Each pass makes a drop, waits for it to land, then releases it on the creature.
                // Split gives one more piece than there are occurrences, so a difference of one
                // means exactly one new bonus sound.
                C_PowerUpManager.Instance.f_CreateInitNewPowerUp();
                Play("wait 2.1");
                int before = Output.ToString().Split("[sound] bonus").Length;
                Play($"drag {Dropped().name} -2 -3");
                Assert.Equal(before + 1, Output.ToString().Split("[sound] bonus").Length);
            }
        }

        [Fact]
        public void SpeedUpsDivideTheJarTimeForPowerTime()
        {
            LoadGame();
            var bear = C_GameData.Instance.ml_Bear[0];
            // Level 0 sets a jar time of 1 s. After 5.1 s, past level 0's 5 s of power time, it is
            // back to 3. Level 2 sets 0.25 s, and level 1 sets 0.5 s.
            bear.f_SetUpgrade(0);
            Assert.Equal(1, bear.m_TimeToReload, 3);
            Play("wait 5.1");
            Assert.Equal(3, bear.m_TimeToReload);
            bear.f_SetUpgrade(2);
            Assert.Equal(0.25, bear.m_TimeToReload, 3);
        }

        [Fact]
        public void TheCarriedUpgradePassesOnAMergeWithACrystalJar()
        {
            LoadGame();
            var one = Bear(2, -2, -2);
            var two = Bear(2, 0, -2);
            one.f_SetUpgrade(1);
            Assert.Equal(0.5, one.m_TimeToReload, 3);
            // The new type 3 must keep the 0.5 s jar time of its upgraded parent.
            C_Distance.instance.f_AutoCollide(one, two);
            Play("wait 2");
            var merged = C_GameData.Instance.ml_Bear.Find(b => b.m_data.m_BearType == 3);
            Assert.Equal(0.5, merged.m_TimeToReload, 3);
            var jar = System.Array.Find(Object.FindObjectsOfType<C_Jar>(), j => j.byCrystal);
            // Twice the points price of the tier below the new creature.
            Assert.Equal(C_GameData.Instance.f_CalculatePrice(2) * 2, jar._IPS);
        }

        [Fact]
        public void RedDropsACrystalEvery4_8SecondsAndATapTakesIt()
        {
            LoadGame();
            // Power time level 1 lasts 10 s, so the red upgrade stays on while the tap takes the
            // first crystal and two more fall during the next 9.5 s.
            C_PowerUpManager.Instance.f_SetNewTimePower(1);
            C_GameData.Instance.ml_Bear[0].f_SetUpgrade(3);
            Play("wait 1");
            int crystals = C_GameData.m_BearCry;
            Play("tap crystal(Clone)");
            Assert.Equal(crystals + 1, C_GameData.m_BearCry);
            Assert.Null(Object.FindObjectOfType<C_Crystal>());
            Play("wait 9.5");
            Assert.Equal(2, Object.FindObjectsOfType<C_Crystal>().Length);
        }

        [Fact]
        public void PowerTimeAndDelayFollowTheirLevels()
        {
            LoadGame();
            var manager = C_PowerUpManager.Instance;
            Assert.Equal(40, manager.TimeDalay);
            // Power time is 5 s more for each level, 5 to 30 for levels 0 to 5. Delay levels 1 to
            // 5 go from 540 s down by 60 to 300 s.
            float[] times = { 5, 10, 15, 20, 25, 30 }, delays = { 540, 480, 420, 360, 300 };
            for (int level = 0; level <= 5; level++)
            {
                manager.f_SetNewTimePower(level);
                Assert.Equal(times[level], manager.PowerTime);
                if (level == 0) continue;
                manager.f_SetNewTimeDalay(level);
                Assert.Equal(delays[level - 1], manager.TimeDalay);
            }
            // Other levels keep the last values.
            manager.f_SetNewTimePower(6);
            manager.f_SetNewTimeDalay(0);
            Assert.Equal(30, manager.PowerTime);
            Assert.Equal(300, manager.TimeDalay);
        }
    }
}
