/*
 * Walks the tutorial from its first step to completion. Presses outside the current step are
 * ignored, and the counted shop presses advance the steps. A guiding hand then moves between the
 * two type-0 creatures, and dragging one onto the other finishes the tutorial. `Shown` reports
 * whether a step's object is active.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class TutorialTests : GameTest
    {
        bool Shown(int step) => Find("TutorialStep" + step).activeSelf;

        [Fact]
        public void TheCountedPressesLeadToTheFirstMergeThatCompletesIt()
        {
            Load("GameOne");
            Assert.True(Shown(1));
            // Only the step's own items answer.
            Assert.False(Find("LanguageButton").GetComponent<Button>().interactable);
            Play("click LanguageButton", "click AutoCreateCrystal");
            Assert.True(Shown(1));
            // The click on the locked skill bought nothing.
            Assert.Equal(0, C_SkillsPanelControl.instance.ButtonCreate.m_data.m_lvlPUp);
            Play("click ShopButton");
            Assert.True(Shown(2));
            // These three presses move the tutorial from step 2 to step 5.
            Play("click ShopClose", "click SkillsToggle", "click ShopButton");
            Assert.True(Shown(5));
            Play("click BuyCoin", "wait 0.5");
            Assert.True(Shown(6));

            // The hand goes from above one type-0 creature to the other, and again.
            var bears = C_GameData.Instance.ml_Bear;
            // The hand's path runs between points offset (-0.5, 1) from each of the two creatures.
            Vector3 from = bears[0].transform.position + new Vector3(-0.5f, 1), to = bears[1].transform.position + new Vector3(-0.5f, 1);
            var hand = Find("TutorialStep6").transform.GetChild(0);
            float length = Vector3.Distance(from, to), last = -1;
            for (int i = 0; i < 10; i++)
            {
                Play("wait 0.3");
                float along = Vector3.Distance(from, hand.position);
                // At each sample the hand lies on the segment: its distances to both ends add up
                // to the segment length, within 3 decimals, and it has moved since the last
                // sample.
                Assert.Equal(length, along + Vector3.Distance(hand.position, to), 3);
                Assert.NotEqual(last, along);
                last = along;
            }
            Assert.False(Find("BuyCoin").GetComponent<BoxCollider>().enabled);

            // The drag merges the two creatures, which completes the tutorial.
            Play($"drag bear1(Clone) {bears[1].transform.position.x} {bears[1].transform.position.y}", "wait 2");
            Assert.True(C_TutorialController.f_isComplete());
            // `Find` throws once the step-6 object no longer exists.
            Assert.Throws<System.ArgumentException>(() => Find("TutorialStep6"));
            Assert.True(Find("BuyCoin").GetComponent<BoxCollider>().enabled);
            Assert.True(Find("LanguageButton").GetComponent<Button>().interactable);
            Play("click AutoCreateCrystal");
            // With the tutorial done, the locked buy now works.
            Assert.Equal(1, C_SkillsPanelControl.instance.ButtonCreate.m_data.m_lvlPUp);
        }
    }
}
