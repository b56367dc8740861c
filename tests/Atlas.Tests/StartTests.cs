using UnityEngine;
using Xunit;

namespace Atlas.Tests
{
    public class StartTests : AppTest
    {
        [Theory]
        [InlineData("tablet")]
        [InlineData("phone")]
        public void LoadingScreenShowsItsTextsThenGoesAwayOnceLoaded(string device)
        {
            var app = Start(device);
            string before = app.Run("screen");
            Assert.Contains("Version " + AssetStoreAnalytics.appVersion, before);
            Assert.Contains(Host.Scene.Copyright, before);
            Assert.Contains("Loading the human body...", before);
            if (device == "phone")
                Assert.Contains("ui LoadingCanvas/PhoneLoadingText \"Tap a structure to learn about it.\"", before);
            else
                Assert.Contains("ui LoadingCanvas/LoadingText2 \"Turn the body with one finger, zoom by pinching. Tap a structure to learn about it.\"", before);
            Assert.Equal(device == "phone" ? 0 : 1, PlayerPrefs.GetInt("deviceType"));
            Assert.Contains("distance=20 ", before); // the screen it starts in is no turn

            app.Run("wait 5");
            Assert.DoesNotContain("Loading", app.Run("screen"));
        }
    }
}
