using Xunit;

namespace Atlas.Tests
{
    // Showing, hiding and fading structures; Frontal Bone is at (297,133) on the tablet and (389,111) on the phone.
    public class VisibilityTests : AppTest
    {
        [Fact]
        public void KeysHideShowFadeHideOthersAndShowAll()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("tap 297 133");
            app.Run("key h");
            Assert.Contains("body Frontal Bone~002101 hidden selected", app.Run("screen"));
            app.Run("key h");
            Assert.Contains("body Frontal Bone~002101 shown selected", app.Run("screen"));
            app.Run("key v");
            Assert.Contains("body Frontal Bone~002101 faded selected", app.Run("screen"));
            app.Run("key v");
            Assert.Contains("body Frontal Bone~002101 shown selected", app.Run("screen"));
            app.Run("key o");
            string others = app.Run("screen");
            Assert.Contains("body Frontal Bone~002101 shown selected", others);
            Assert.Contains("body Mandible~002102 hidden", others);
            app.Run("key end");
            Assert.Contains("body Mandible~002102 shown", app.Run("screen"));
        }

        [Fact]
        public void PhoneTwoFingerTapCyclesSolidTransparentHidden()
        {
            var app = Start("phone");
            app.Run("wait 5");
            app.Run("click Accept");
            app.Run("click Atlas");
            app.Run("tap 389 111");
            app.Run("twofinger 389 111");
            Assert.Contains("body Frontal Bone~002101 faded selected", app.Run("screen"));
            app.Run("twofinger 389 111");
            Assert.Contains("body Frontal Bone~002101 hidden selected", app.Run("screen"));
            app.Run("twofinger 389 111");
            Assert.Contains("body Frontal Bone~002101 shown selected", app.Run("screen"));
        }
    }
}
