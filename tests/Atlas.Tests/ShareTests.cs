using System.Linq;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;

namespace Atlas.Tests
{
    // A view shared as a link in an e-mail, and the app started from that link.
    public class ShareTests : AppTest
    {
        // Frontal Bone hidden, Mandible faded, First Rib selected, the body turned; then e-mailed. Returns the link's target.
        static string ShareView(Player app, string device)
        {
            bool tablet = device == "tablet";
            app.Run("wait 5");
            if (!tablet) { app.Run("click Accept"); app.Run("click Atlas"); }
            app.Run(tablet ? "tap 297 133" : "tap 389 111");
            app.Run("key h");
            app.Run(tablet ? "tap 297 250" : "tap 389 208");
            app.Run("key v");
            app.Run(tablet ? "tap 297 367" : "tap 389 305");
            app.Run(tablet ? "drag 512 700 612 650" : "drag 568 500 668 460");
            // the phone shares through More (its list scrolled) > Share
            foreach (string step in tablet ? new[] { "press iPadCanvas/Bars/bottomBarShare", "press iPadCanvas/Bars/shareScreen/emailButton" }
                     : new[] { "click moreBtn", "drag 568 600 568 100", "click Share", "click Email Screenshot with Link" })
                app.Run(step);
            app.Run("wait 5");
            return Regex.Match(app.Run("screen"), "email .* body=\".*href=\\\\?\"http://[^\"]*\\?target=([^\"\\\\]+)").Groups[1].Value;
        }

        static string View(string screen)
        {
            return string.Join("\n", screen.Split('\n').Where(l => l.StartsWith("body ") || l.StartsWith("camera ")));
        }

        [Theory]
        [InlineData("tablet")]
        [InlineData("phone")]
        public void TheEmailedLinkDecodesToTheViewsTimeline(string device)
        {
            var app = Start(device);
            string target = ShareView(app, device);
            Assert.StartsWith("0GX", target);
            string timeline = GameObject.Find("RefMan").GetComponent<ReferenceManager>().quickviewSaver().generateTimeline();
            Assert.Equal("X" + timeline, TimelineLinkFunctions.decode(target.Substring(2)));
            Assert.Contains("{0||transparent|~002102}{0||select|~002202}", timeline);
        }

        [Fact]
        public void StartingFromTheLinkShowsTheSameViewAndAnotherVersionWarns()
        {
            var app = Start("tablet");
            string target = ShareView(app, "tablet");
            string shared = View(app.Run("screen"));
            app = Player.Start("tablet", "http://apps.atlas-vendor.example/atlas_android/index.php?target=" + target);
            app.Run("wait 100");
            string opened = app.Run("screen");
            Assert.Equal(shared, View(opened));
            Assert.DoesNotContain("alert", opened);
            app = Player.Start("tablet", "atlas://1" + target.Substring(1));
            app.Run("wait 10");
            Assert.Contains("alert \"Alert\" \"This link was shared from a newer version of the Atlas.", app.Run("screen"));
        }

        // a link too short to hold a view is read once: the menu goes on (a screenshot saved says so)
        [Fact]
        public void ALinkTooShortForAViewLeavesTheMenuWorking()
        {
            var app = Player.Start("tablet", "atlas://0");
            app.Run("wait 10");
            app.Run("press iPadCanvas/Bars/bottomBarShare");
            app.Run("press iPadCanvas/Bars/shareScreen/saveToPhotosButton");
            app.Run("wait 5");
            Assert.Contains("\"The screenshot was saved to Photos.\" style=addedObject", app.Run("screen"));
        }
    }
}
