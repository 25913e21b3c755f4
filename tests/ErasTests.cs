/*
 * Tests for the eras. They cover era buttons appearing once a creature of a later era exists, and
 * switching eras by scaling the era scenes. They also cover the rate-me dialog taking the
 * interstitial's place, the hand hint after an era-end merge with no room, reopening on the era a
 * saved run holds, and the type-to-era bounds. Each test starts through LoadGame, places creatures
 * with Bear and drives input with Play, then checks scene scales, printed output lines and
 * PlayerPrefs. World finds an object by name beneath the parent that holds the era scenes.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ErasTests : GameOneTest
    {
        static GameObject World(string name) => C_GameController.Search(C_EpohaCwitch.Instance.ml_EpohaScenes[0].transform.parent, name).gameObject;

        [Fact]
        public void AnErasButtonAppearsWithItsCreaturesAndPulsesOnlyTheFirstTime()
        {
            LoadGame();
            // Before any era-2 creature exists there is no Era2 button, and Find reports a missing
            // name by throwing ArgumentException.
            Assert.Throws<System.ArgumentException>(() => Find("Era2"));
            Bear(6, 0, 0);
            Play("wait 0.3");
            // A scale other than one after 0.3 s means the first-time pulse is still running, and
            // the PlayerPrefs key records that era 2 has been seen.
            Assert.NotEqual(Vector3.one, Find("Era2").transform.localScale);
            Assert.True(PlayerPrefs.HasKey("Era2epoha"));
            // The next game: the arrival pulses (MarkEpohaByBear), the button's own first-time pulse does not come again.
            Load("GameOne");
            Bear(6, 0, 0);
            // DOKill(true) completes the arrival tween so the scale ends where it should.
            // Re-enabling the buttons must then start no new pulse, because the key from the first
            // game is still in PlayerPrefs.
            Find("Era2").transform.DOKill(true);
            C_EpohaCwitch.Instance.f_EnableorDisableButtons();
            Play("wait 0.3");
            Assert.Equal(Vector3.one, Find("Era2").transform.localScale);
        }

        [Fact]
        public void SwitchingShowsThatErasCreaturesAndJarsWhereTheyWere()
        {
            LoadGame();
            Play("drag bear1(Clone) -2 -3", "wait 3.2");
            var jar = Find("jar(Clone)").transform;
            var bear = Find("bear1(Clone)").transform;
            Vector3 jarAt = jar.position, bearAt = bear.position;
            // A type-6 creature belongs to era index 1, so the Era2 button exists.
            Bear(6, 1, 1);
            Play("click Era2", "wait 1");
            // Switching hides the other era scene by scaling it to zero and shows the chosen one
            // at scale one, with that era's music and an interstitial printed.
            Assert.Equal(Vector3.zero, C_EpohaCwitch.Instance.ml_EpohaScenes[0].transform.localScale);
            Assert.Contains("[sound] Era music 2", Output.ToString());
            Assert.Contains("[ad] interstitial", Output.ToString());
            Assert.Equal(Vector3.one, C_EpohaCwitch.Instance.ml_EpohaScenes[1].transform.localScale);
            Play("click Era1");
            // The positions are cast to Vector2, so only x and y must match on coming back to era
            // 1.
            Assert.Equal((Vector2)bearAt, (Vector2)bear.position);
            Assert.Equal((Vector2)jarAt, (Vector2)jar.position);
        }

        [Fact]
        public void TheRateMeDialogShowsInsteadOfTheInterstitialWhenDue()
        {
            LoadGame();
            Bear(6, 0, 0);
            // After 61 s the rate-me dialog is due, so the switch opens it instead of the
            // interstitial.
            Play("wait 61", "click Era2", "wait 1");
            Assert.True(Find("RateMe").activeSelf);
            Assert.DoesNotContain("[ad] interstitial", Output.ToString());
            Play("click RateMeClose");
            Assert.False(C_EpohaCwitch.Instance.m_RateMe.activeSelf);
        }

        [Fact]
        public void AnEraEndMergeWithTheNextEraFullPointsTheHandThereAndArrowsMarkTwins()
        {
            LoadGame();
            // Fourteen creatures fill era 2: types cycle 6, 7, 8, x runs from -2 in steps of 0.5
            // over seven columns, and the first seven sit at y -2, the rest at 0. For example, i =
            // 8 gives type 8 at (-1.5, 0).
            for (int i = 0; i < 14; i++) Bear(6 + i % 3, -2 + i % 7 * 0.5f, i < 7 ? -2 : 0);
            Bear(5, -2, -3);
            Bear(5, 2, -3);
            // The drag brings one type-5 creature onto its twin at (2, -3), a merge whose type-6
            // result has no place in the full era.
            Play("drag bear6(Clone) 2 -3", "wait 3");
            // No place for the new creature: the pair comes back and the hand points at the next era.
            Assert.Equal(2, Count(5));
            var hand = World("EraHand");
            Assert.True(hand.activeSelf);
            // The hand sits half a unit left of and above the Era2 button.
            Assert.Equal(Find("Era2").transform.position + new Vector3(-0.5f, 0.5f), hand.transform.position);
            Play("click Era2", "wait 1.2");
            Assert.False(hand.activeSelf);
            // Busy hint arrows are traced to their parent creatures, which must be exactly one
            // pair of the same type.
            var marked = Object.FindObjectsOfType<HintArrow>().Where(h => h.isBusy).Select(h => h.transform.parent.GetComponent<C_Bear>()).ToList();
            Assert.Equal(2, marked.Count);
            Assert.Equal(marked[0].m_data.m_BearType, marked[1].m_data.m_BearType);
        }

        [Fact]
        public void ARunWhoseFirstCreatureIsOfAnotherEraOpensOnThatEra()
        {
            LoadGame();
            Bear(6, 1, 1);
            Bear(0, 2, -3);
            Play("drag bear1(Clone) 2 -3", "wait 2");
            // Saving before the reload makes the next load read this run. It opens on era index 1
            // with that scene at scale one, and the Era1 button is active to go back.
            C_SaveData.instance.SaveProperties();
            Load("GameOne");
            Assert.Equal(1, C_EpohaCwitch.Instance.m_CurentSceneCount);
            Assert.Equal(new[] { Vector3.zero, Vector3.one }, C_EpohaCwitch.Instance.ml_EpohaScenes.Take(2).Select(s => s.transform.localScale));
            Assert.True(Find("Era1").activeSelf);
        }

        [Fact]
        public void TheEraOfATypeFollowsTheBounds()
        {
            LoadGame();
            // The bounds are checked at each era's edges: types 0–5 are era 0, 6–11 era 1, 12–17
            // era 2, 18–23 era 3 and 24–30 era 4. -1 and 31 lie outside and give -1.
            int[] types = { -1, 0, 5, 6, 11, 12, 17, 18, 23, 24, 30, 31 }, eras = { -1, 0, 0, 1, 1, 2, 2, 3, 3, 4, 4, -1 };
            Assert.Equal(eras, types.Select(C_InitGame.Instance.f_GetToEpoha));
        }
    }
}
