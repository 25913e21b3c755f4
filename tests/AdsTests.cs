/*
 * Checks the game's ad wiring: the shop's rewarded-ad offer, the banner's pixel size together with
 * the panel that keeps crystals out of the banner, and how an ad provider asks again for rewarded
 * ads. The first two tests drive a loaded game through GameOneTest helpers such as Bear, Play and
 * Find, and read ad events from the printed output. The third test builds its own provider
 * subclass that only counts requests, so the retry timing can be traced against the game time that
 * Play("wait ...") advances.
 */
using System.Collections.Generic;
using System.Linq;
using OBTAVEL.ADS;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AdsTests : GameOneTest
    {
        [Fact]
        public void TheShopOffersOneOfTheTopThreeOpenCreaturesForARewardedAd()
        {
            LoadGame();
            // Types 2 to 7 open the shop entries 1 to 6.
            for (int t = 2; t <= 7; t++) Bear(t, 0, 0);
            Assert.True(ManagerGoogle.IsRewardedReady());
            Play("click ShopButton");
            // An entry counts as offered when its "Rewarded" child, found with
            // C_GameController.Search, is active; exactly one of the six may show it.
            var offered = Enumerable.Range(1, 6).Where(e => C_GameController.Search(Find("ShopEntry" + e).transform, "Rewarded").gameObject.activeSelf).ToList();
            Assert.Single(offered);
            // With six entries open, 4 to 6 are the top three.
            Assert.InRange(offered[0], 4, 6);
            // The count is taken before the click, so the check below sees exactly one more
            // creature of that type.
            int type = offered[0] - 1, before = Count(type);
            Play("click Rewarded");
            Assert.Contains("[ad] rewarded", Output.ToString());
            Assert.Equal(before + 1, Count(type));
        }

        [Fact]
        public void TheBannerPanelCoversTheBannerAndCrystalsLandAboveIt()
        {
            // The banner size follows dp times dpi / 160, so 320 dp becomes 320 x 2 = 640 pixels
            // and 50 dp becomes 100 pixels.
            LoadGame();
            // 320x50 dp at 320 dpi.
            Assert.Equal(new Vector2(640, 100), ManagerGoogle.GetBannerSizeInPX());
            var panel = Object.FindObjectOfType<BannerPannelCollider>();
            var box = panel.GetComponent<BoxCollider2D>();
            Assert.Equal(-6.4f, panel.transform.position.y, 3);
            Assert.Equal(6.6f, box.size.x, 3);
            Assert.Equal(1.2f, box.size.y, 3);
            Assert.Equal(0.5f, box.offset.y, 3);
            // A crystal that would fall into the banner jumps above its creature instead.
            Bear(0, 0, -5.2f).f_SetUpgrade(3);
            // One second lets the upgrade's crystal appear; the expected -3.9 is 1.3 units above
            // the creature's -5.2.
            Play("wait 1");
            Assert.Equal(-3.9f, Object.FindObjectOfType<C_Crystal>().transform.position.y, 3);
        }

        /// <summary>A network whose rewarded ads load when asked.</summary>
        class Network : OBTAVEL.AdProviderBase
        {
            public int requests, interstitials;
            public readonly List<string> errors = new List<string>();
            public Network() { OnMessageLogged += (message, error) => { if (error) errors.Add(message); }; }
            protected override string GetRewardedParam() => "R";
            protected override string GetInterstitialParam() => "I";
            /// <summary>
            /// Only marks the ad as loading and stamps last_rewarded_request with the current game
            /// time, which is what the 10 s interval below is measured from; no load finishes until
            /// Rewarded is called.
            /// </summary>
            protected override void RequestRewardedAd(string id, bool forse) { requests++; rewarded_loading = true; last_rewarded_request = Time.time; }
            protected override void RequestInterstitial(string id, bool forse) { interstitials++; }
            public void Rewarded(bool ready) => RewardedReadyChanged(ready);
        }

        [Fact]
        public void AnAdLostIsAskedForAgainAtOnceOrAfterTheInterval()
        {
            var net = new Network();
            var ready = new List<bool>();
            net.OnRewardedEvent += (n, r) => ready.Add(r);
            // The ids are looked up by the keys the two Get*Param overrides return, "R" and "I".
            net.Init(false, false, false, false, new Dictionary<string, string> { ["R"] = "rewarded", ["I"] = "inter" });
            // Ads switched off still load rewarded ads, not interstitials.
            Assert.Equal(1, net.requests);
            Assert.Equal(0, net.interstitials);
            // Losing a ready ad (true, then false) asks again at once, so requests go from 1 to 2.
            net.Rewarded(true);
            net.Rewarded(false);
            Assert.Equal(2, net.requests);
            // A failed load within 10 s of the last request waits out the interval.
            net.Rewarded(false);
            Assert.Equal(2, net.requests);
            // The wait of 10.1 s passes the interval counted from the second request, so the third
            // request is made.
            Play("wait 10.1");
            Assert.Equal(3, net.requests);
            // OnRewardedEvent received each of the three Rewarded calls, in order.
            Assert.Equal(new[] { true, false, false }, ready);

            var empty = new Network();
            // An empty id for "R" means no request is made; an error ending in
            // "RewardedRequestError empty id" is logged instead.
            empty.Init(true, false, false, false, new Dictionary<string, string> { ["R"] = "" });
            Assert.Equal(0, empty.requests);
            Assert.Contains(empty.errors, e => e.EndsWith("RewardedRequestError empty id"));
        }
    }
}
