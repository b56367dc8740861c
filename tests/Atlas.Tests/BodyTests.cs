using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Atlas.Tests
{
    // The 3D body on the placeholder model: Frontal Bone is drawn at (297,133) on the tablet, its Skull group
    // holds the Mandible, and (512,700) is empty space.
    public class BodyTests : AppTest
    {
        static float Camera(string screen, string value)
        {
            return float.Parse(Regex.Match(screen, "camera .*?\\b" + value + "=\\(?([-0-9.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
        }

        static string[] Selected(string screen)
        {
            return screen.Split('\n').Where(l => l.EndsWith(" selected")).Select(l => l.Substring(5, l.IndexOf('~') - 5)).ToArray();
        }

        [Fact]
        public void DragTurnsKeysZoomWithinLimitsAndPanMovesTheBody()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("drag 297 133 397 133 space");
            Assert.Contains("body=(1.4, 0.0, 0.0)", app.Run("screen"));
            app.Run("drag 512 700 612 700 middle");
            Assert.Contains("body=(2.8, 0.0, 0.0)", app.Run("screen"));
            app.Run("key d");
            Assert.True(Camera(app.Run("screen"), "pivot") < 0);
            app.Run("drag 512 700 712 700");
            Assert.Equal(60, Camera(app.Run("screen"), "x"));
            app.Run("key =");
            Assert.True(Camera(app.Run("screen"), "distance") < 20);
            for (int i = 0; i < 100; i++) app.Run("key -");
            Assert.Equal(30, Camera(app.Run("screen"), "distance"));
        }

        [Fact]
        public void PhonePinchZoomsAndTwoFingersPan()
        {
            var app = Start("phone");
            app.Run("wait 5");
            app.Run("click Accept");
            app.Run("click Atlas");
            app.Run("pinch 568 500 100 300");
            Assert.True(Camera(app.Run("screen"), "distance") < 10);
            app.Run("twofinger 568 500 668 500");
            Assert.True(Camera(app.Run("screen"), "body") > 0.5f);
        }

        // English hides the joystick (Main_VB.setJoystickEnabled); another language's build shows it with the controls
        [Fact]
        public void MenuShowsTheJoystickAndPushingItMovesTheBody()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("key menu");
            Assert.DoesNotContain("joystick", app.Run("screen"));
            UnityEngine.GameObject.Find("RefMan").GetComponent<SystemLoader>().currentLanguage = "de";
            app.Run("key menu");
            Assert.Contains("joystick at (146,170)", app.Run("screen"));
            app.Run("drag 146 170 196 170");
            Assert.True(Camera(app.Run("screen"), "pivot") < 0);
        }

        [Fact]
        public void PresetViewsStoredViewsAndHome()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("key 2");
            Assert.Equal(180, Camera(app.Run("screen"), "x"));
            app.Run("key 5");
            Assert.Equal(90, Camera(app.Run("screen"), "y"));
            app.Run("key left ctrl+8");
            app.Run("key 3");
            Assert.Equal(90, Camera(app.Run("screen"), "x"));
            app.Run("key 8");
            string recalled = app.Run("screen");
            Assert.Equal(0, Camera(recalled, "x"));
            Assert.Equal(90, Camera(recalled, "y"));
            app.Run("key home");
            string home = app.Run("screen");
            Assert.Equal(0, Camera(home, "x"));
            Assert.Equal(0, Camera(home, "y"));
        }

        [Fact]
        public void ADragAfterTheViewFromBelowTurnsOnFromBelow()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("key 6");
            app.Run("wait 60");
            app.Run("drag 512 700 530 700");
            Assert.Equal(-90, Camera(app.Run("screen"), "y"));
        }

        [Fact]
        public void HAndTheColumnHideAndFadeAGroupSelectedWithP()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("doubletap 440 305 p");
            app.Run("wait 60");
            app.Run("key h");
            string hidden = app.Run("screen");
            Assert.Contains("body Rectus Femoris~003201 hidden selected", hidden);
            Assert.Contains("body Sartorius~003202 hidden selected", hidden);
            app.Run("click Show");
            app.Run("click Fade");
            Assert.Contains("body Sartorius~003202 faded selected", app.Run("screen"));
        }

        [Fact]
        public void PhoneASecondPanAndAPinchAfterATurnMoveOnFromWhereTheBodyIs()
        {
            var app = Start("phone");
            app.Run("wait 5");
            app.Run("click Accept");
            app.Run("click Atlas");
            app.Run("twofinger 568 400 668 400");
            app.Run("twofinger 568 400 568 300");
            Assert.Contains("body=(1.6, 1.6, 0.0)", app.Run("screen"));
            app.Run("drag 568 450 668 450");
            app.Run("pinch 568 400 100 300");
            Assert.True(Camera(app.Run("screen"), "distance") < 10);
        }

        [Fact]
        public void TapSelectsDoubleTapFliesAndPSelectsTheGroup()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("tap 297 133");
            Assert.Equal(new[] { "Frontal Bone" }, Selected(app.Run("screen")));
            app.Run("tap 512 700");
            Assert.Empty(Selected(app.Run("screen")));
            app.Run("doubletap 297 133");
            app.Run("wait 60");
            string flown = app.Run("screen");
            Assert.Equal(new[] { "Frontal Bone" }, Selected(flown));
            Assert.Contains("distance=8 pivot=(-3.0, 3.5, 0.0)", flown);
            app.Run("key home");
            app.Run("doubletap 440 305 p");
            Assert.Equal(new[] { "Rectus Femoris", "Sartorius" }, Selected(app.Run("screen")));
        }
    }
}
