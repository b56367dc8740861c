using System;
using System.IO;
using Xunit;

namespace Atlas.Tests
{
    // The tablet's immediate-mode menu (guiMenu): its top bar, its tool column, its pop-ups, the tips and the Menu
    // and Back keys (its thumbnail rows of the atlas open only from an alert's "Return to Atlas", which no screen shows:
    // the tablet's atlas is the grid).
    public class TabletMenuTests : AppTest
    {
        [Fact]
        public void BarsAndColumnOpenAndCloseTheirPanelsAndTheMenuKeyShowsTheControls()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            string start = app.Run("screen");
            Assert.Contains("gui box [0,0 1024x50] \"\" style=topBarBackground", start);
            Assert.Contains("gui button [52,122 120x30] \"Systems\" style=navButton", start);
            app.Run("click Systems");
            Assert.Contains("\"Systems\" style=popUpTitle", app.Run("screen"));
            app.Run("click Systems");
            Assert.DoesNotContain("popUpTitle", app.Run("screen"));
            TextWriter console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try { app.Run("key menu"); app.Run("key menu"); }
            finally { Console.SetOut(console); }
            Assert.Equal(2, log.ToString().Split("showing the controls").Length - 1);
            Assert.Contains("style=topBarBackground", app.Run("screen"));
        }

        [Fact]
        public void ThePopUpAddsASystemToTheView()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press iPadCanvas/Bars/topBarAtlas");
            app.Run("wait 40");
            app.Run("press Regional");
            app.Run("press Pelvis");
            app.Run("wait 60");
            string pelvis = app.Run("screen");
            Assert.Contains("view regional \"9. Pelvis\"", pelvis);
            Assert.Contains("body Frontal Bone~002101 hidden", pelvis);
            app.Run("click Systems");
            app.Run("tap 346 140");     // on the pop-up's Skeletal "+", over Rectus Femoris
            string added = app.Run("screen");
            Assert.Contains("body Frontal Bone~002101 shown", added);
            Assert.Contains("body Sternum~002201 shown", added);
            Assert.DoesNotContain(" selected", added);
        }

        // the bars slide the grid down from behind the top bar and back: closed, its buttons are out of a finger's reach
        [Fact]
        public void TheGridSlidesOpenAndClosedOutOfReach()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press Muscular");
            app.Run("press Arm");
            app.Run("wait 60");
            Assert.Contains("view skeletal \"\"", app.Run("screen"));
            app.Run("press iPadCanvas/Bars/topBarAtlas");
            app.Run("wait 40");
            Assert.Contains("ui Canvas/GridScreen/titleText \"Skeletal Views\"\n", app.Run("screen"));
            app.Run("press iPadCanvas/Bars/topBarAtlas");
            app.Run("wait 40");
            Assert.Contains("ui Canvas/GridScreen/titleText \"Skeletal Views\" offscreen", app.Run("screen"));
        }

        [Fact]
        public void HideOthersAndDefineInTheColumnActOnTheSelectedStructure()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("tap 297 133");
            app.Run("click Hide Others");
            string hidden = app.Run("screen");
            Assert.Contains("body Frontal Bone~002101 shown selected", hidden);
            Assert.Contains("body Mandible~002102 hidden", hidden);
            app.Run("click Define");
            app.Run("wait 30");
            Assert.Contains("ui Canvas/ContentBox/contentText \"The frontal bone is the bone of the forehead.", app.Run("screen"));
        }

        // the colour button of the menu's top bar saves the colour the bars' toggle saves (UIBarManager.switchBackground)
        [Fact]
        public void TheTopBarsColourButtonIsKeptAfterARestart()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("tap 700 25");
            Assert.Contains("background=RGBA(0.000, 0.000, 0.000, 1.000)", app.Run("screen"));
            app = Start("tablet");
            app.Run("wait 5");
            Assert.Contains("background=RGBA(0.000, 0.000, 0.000, 1.000)", app.Run("screen"));
        }

        // a drag on the open grid turns its page, one on the search results scrolls them: neither turns the body, and a
        // tap on the open grid leaves the selection alone
        [Fact]
        public void DragsOnTheGridOrAListMoveThatAlone()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("tap 297 133");
            app.Run("press iPadCanvas/Bars/topBarAtlas");
            app.Run("wait 40");
            app.Run("drag 900 400 300 400");
            app.Run("tap 512 700");
            app.Run("press iPadCanvas/Bars/topBarAtlas");
            app.Run("key f2");
            app.Run("type cer");
            app.Run("drag 850 300 850 150");
            string screen = app.Run("screen");
            Assert.Contains("camera x=0 y=0 ", screen);
            Assert.Contains("body Frontal Bone~002101 shown selected", screen);
        }

        [Fact]
        public void BackClosesTheOpenPanelThenAsksAndCloseQuits()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("key f2");
            app.Run("type cer");
            Assert.Contains("\"Cerebrum\" style=menuItemSearch", app.Run("screen"));
            app.Run("key escape");
            string closed = app.Run("screen");
            Assert.DoesNotContain("menuItemSearch", closed);
            Assert.DoesNotContain("searchField", closed);
            Assert.DoesNotContain("Close App?", closed);
            app.Run("click Systems");
            app.Run("key escape");
            string popUp = app.Run("screen");
            Assert.DoesNotContain("popUpTitle", popUp);
            Assert.DoesNotContain("Close App?", popUp);
            app.Run("key escape");
            Assert.Contains("alert \"Close App?\" \"Do you want to close Human Anatomy Atlas?\" [Close] [Cancel]", app.Run("screen"));
            app.Run("click Close");
            Assert.EndsWith("alert button \"Close\"\nquit\n", app.Run("screen"));
        }
    }
}
