using Xunit;

namespace Atlas.Tests
{
    // Back and forward through the states the content box's buttons record, on each device's history buttons.
    public class HistoryTests : AppTest
    {
        [Theory]
        [InlineData("tablet", "297 133", "297 219", "iPadCanvas/Bars/historyPopup/")]
        [InlineData("phone", "389 111", "389 183", "iPhoneCanvas/BottomBarLandscape/barButtons/")]
        public void BackTwiceAndForwardOnceShowEachEarlierState(string device, string frontal, string mandible, string bar)
        {
            var app = Start(device);
            app.Run("wait 5");
            if (device == "phone") foreach (string step in new[] { "click Accept", "click Atlas" }) app.Run(step);
            app.Run("tap " + frontal);
            app.Run("press visibilityObject/hideToggle");
            app.Run("tap " + mandible);
            app.Run("press visibilityObject/fadeToggle");
            if (device == "tablet") app.Run("press iPadCanvas/Bars/topBarHistory");   // its pop-up holds the buttons
            string now = app.Run("screen");
            Assert.Contains("body Mandible~002102 faded selected", now);
            Assert.Contains("ui " + bar + "historyForwardButton button disabled", now);
            app.Run("press " + bar + "historyBackwardButton");
            string back = app.Run("screen");
            Assert.Contains("body Frontal Bone~002101 hidden selected", back);
            Assert.Contains("body Mandible~002102 shown", back);
            Assert.Contains("ui " + bar + "historyForwardButton button\n", back);
            app.Run("press " + bar + "historyBackwardButton");
            string start = app.Run("screen");
            Assert.Contains("body Frontal Bone~002101 shown", start);
            Assert.Contains("ui " + bar + "historyBackwardButton button disabled", start);
            app.Run("press " + bar + "historyForwardButton");
            string forward = app.Run("screen");
            Assert.Contains("body Frontal Bone~002101 hidden selected", forward);
            Assert.Contains("ui " + bar + "historyBackwardButton button\n", forward);
        }
    }
}
