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

        // a system's toggle on the tablet's systems tab or the phone's wheel hides or shows the whole system and
        // reads its state; the tab opens and closes them (the phone's wheel, locked, stays open)
        [Theory]
        [InlineData("tablet", "iPadCanvas/Bars/systemsButtonToggle", "iPadCanvas/SystemsTab/systemsPanel/")]
        [InlineData("phone", "iPhoneCanvas/SystemWheel/tab", "iPhoneCanvas/SystemWheel/wheel/")]
        public void ASystemsToggleHidesOrShowsTheWholeSystemAndReadsItsState(string device, string tab, string panel)
        {
            var app = Start(device);
            app.Run("wait 5");
            if (device == "phone") { app.Run("click Accept"); app.Run("click Atlas"); }
            string skeletal = "ui " + panel + "Skeletal System~001245 toggle ";
            Assert.DoesNotContain(skeletal, app.Run("screen"));
            app.Run("press " + tab);
            Assert.Contains(skeletal + "on", app.Run("screen"));
            app.Run("press " + panel + "Skeletal System~001245");
            string hidden = app.Run("screen");
            Assert.Contains(skeletal + "off", hidden);
            Assert.Contains("body Frontal Bone~002101 hidden", hidden);
            Assert.Contains("body Sternum~002201 hidden", hidden);
            Assert.Contains("body Biceps Brachii~003101 shown", hidden);
            app.Run("press " + panel + "Skeletal System~001245");
            string shown = app.Run("screen");
            Assert.Contains(skeletal + "on", shown);
            Assert.Contains("body Sternum~002201 shown", shown);
            if (device == "phone") app.Run("press iPhoneCanvas/SystemWheel/lockToggle");
            app.Run("press " + tab);
            Assert.Equal(device == "phone", app.Run("screen").Contains(skeletal));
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
