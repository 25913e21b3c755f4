using Xunit;

namespace Tests
{
    public class MainMenuTests : GameTest
    {
        [Fact]
        public void PlayButtonSwitchesToGameOne()
        {
            Load("MainMenu");
            Play("click PlayButton", "wait 1", "show");
            Assert.Contains("scene GameOne", Output.ToString());
        }
    }
}
