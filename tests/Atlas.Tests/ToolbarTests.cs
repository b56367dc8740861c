using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Atlas.Tests
{
    // The tablet's bars (UIBarManager on iPadCanvas/Bars), their buttons tapped.
    public class ToolbarTests : AppTest
    {
        const string Black = "background=RGBA(0.000, 0.000, 0.000, 1.000)", White = "background=RGBA(1.000, 1.000, 1.000, 1.000)";

        [Fact]
        public void TheGenderButtonSwitchesTheGridsPictureAndItsOwnLook()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            Assert.Contains("ui iPadCanvas/Bars/topBarMaleFemale image downSprite", app.Run("screen"));   // the body starts female
            app.Run("press iPadCanvas/Bars/topBarMaleFemale");
            string male = app.Run("screen");
            Assert.Contains("ui Canvas/GridScreen/reproductiveImage image maleSprite", male);
            Assert.Contains("ui iPadCanvas/Bars/topBarMaleFemale image upSprite", male);
            app.Run("press iPadCanvas/Bars/topBarMaleFemale");
            string female = app.Run("screen");
            Assert.Contains("ui Canvas/GridScreen/reproductiveImage image femaleSprite", female);
            Assert.Contains("ui iPadCanvas/Bars/topBarMaleFemale image downSprite", female);
        }

        [Fact]
        public void GenderAndBackgroundSwitchAndBackAndTheBackgroundIsKeptAfterARestart()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press iPadCanvas/Bars/topBarMaleFemale");
            string male = app.Run("screen");
            Assert.Contains("body Testicular Artery~004301 shown", male);
            Assert.Contains("body Ovarian Artery~004302 hidden", male);
            app.Run("press iPadCanvas/Bars/topBarMaleFemale");
            Assert.Contains("body Testicular Artery~004301 hidden", app.Run("screen"));
            app.Run("press iPadCanvas/Bars/topBarBlackWhite");
            Assert.Contains(Black, app.Run("screen"));
            app.Run("press iPadCanvas/Bars/topBarBlackWhite");
            Assert.Contains(White, app.Run("screen"));
            app.Run("press iPadCanvas/Bars/topBarBlackWhite");
            app = Start("tablet");
            app.Run("wait 5");
            Assert.Contains(Black, app.Run("screen"));
        }

        [Fact]
        public void RefreshResetsTheViewFullscreenHidesTheBarsMultiSelectSelectsTwo()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("tap 297 133");
            app.Run("key h");
            app.Run("drag 512 700 712 700");
            app.Run("click Refresh View");
            app.Run("wait 30");
            string reset = app.Run("screen");
            Assert.Contains("body Frontal Bone~002101 shown\n", reset);
            Assert.Contains("camera x=0 y=0 distance=20", reset);
            app.Run("press iPadCanvas/Bars/topBarMaxMin");
            Assert.DoesNotContain("iPadCanvas/Bars/bottomBarDraw", app.Run("screen"));
            app.Run("press iPadCanvas/Bars/topBarMaxMin");
            Assert.Contains("iPadCanvas/Bars/bottomBarDraw", app.Run("screen"));
            app.Run("press iPadCanvas/Bars/bottomBarMultiSelect");
            app.Run("tap 297 133");
            app.Run("tap 297 250");
            string both = app.Run("screen");
            Assert.Contains("body Frontal Bone~002101 shown selected", both);
            Assert.Contains("body Mandible~002102 shown selected", both);
            Assert.Contains("ui iPadCanvas/Bars/bottomBarMultiSelect toggle on", both);
        }

        [Fact]
        public void DrawAStrokeLeaveDrawModeAddMoveAndRemoveANote()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press iPadCanvas/Bars/bottomBarDraw");
            app.Run("drag 300 300 500 400");
            string drawn = app.Run("screen");
            Assert.Contains("style=TS_Overlay", drawn);
            Assert.Contains("stroke 21 points from (300.0, 300.0) to (500.0, 400.0)", drawn);
            Assert.Contains("camera x=0 y=0", drawn);
            app.Run("press iPadCanvas/Bars/bottomBarDraw");
            string left = app.Run("screen");
            Assert.DoesNotContain("TS_Overlay", left);
            Assert.DoesNotContain("stroke", left);

            app.Run("press iPadCanvas/Bars/bottomBarNotes");
            app.Run("doubletap 500 400");
            Assert.Contains("gui button [400,370 200x60] \"\" style=textbox", app.Run("screen"));
            app.Run("drag 500 400 700 500");
            Assert.Contains("gui button [600,470 200x60] \"\" style=textbox", app.Run("screen"));
            app.Run("press iPadCanvas/Bars/bottomBarNotes");
            Assert.Contains("alert Save your notes to My Notecards before closing them? |  [Yes|No]", app.Run("screen"));
            app.Run("click No");
            Assert.DoesNotContain("style=textbox", app.Run("screen"));
        }

        [Fact]
        public void EmailAScreenshotRateUsAndSaveToPhotos()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press iPadCanvas/Bars/bottomBarShare");
            app.Run("press iPadCanvas/Bars/shareScreen/emailButton");
            app.Run("wait 5");
            string attachment = Regex.Match(app.Run("screen"), "email to=\"\" subject=\"Human Anatomy Atlas Screenshot\" attachment=\"([^\"]+\\.png)\"").Groups[1].Value;
            Assert.True(File.Exists(attachment));
            app.Run("press iPadCanvas/Bars/bottomBarShare");
            app.Run("press iPadCanvas/Bars/shareScreen/rateUsButton");
            Assert.Contains("url https://play.google.com/store/apps/details?id=com.example.atlasandroid&hl=en", app.Run("screen"));
            app.Run("press iPadCanvas/Bars/bottomBarShare");
            app.Run("press iPadCanvas/Bars/shareScreen/saveToPhotosButton");
            app.Run("wait 5");
            string folder = Path.Combine(UnityEngine.Application.persistentDataPath, "Screenshots");
            Assert.Equal(2, Directory.GetFiles(folder, "*.png").Length);
        }

        // each option leaves the share panel as its close button does: the close button goes, the content box is back
        [Fact]
        public void EachShareOptionLeavesTheSharePanelWithTheContentBoxBack()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("tap 297 133");
            foreach (string option in new[] { "emailButton", "rateUsButton", "saveToPhotosButton" })
            {
                app.Run("press iPadCanvas/Bars/bottomBarShare");
                app.Run("press iPadCanvas/Bars/shareScreen/" + option);
                app.Run("wait 5");
                string left = app.Run("screen");
                Assert.DoesNotContain("closeShareButton", left);
                Assert.Contains("ui Canvas/ContentBox/normalTitleText \"Frontal Bone\"", left);
            }
        }

        [Fact]
        public void HistoryHelpAndLampshadeButtonsAndTheSearchFavouritesAndStoreCloseButtons()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press iPadCanvas/Bars/topBarHistory");
            Assert.Contains("ui iPadCanvas/Bars/historyPopup toggle", app.Run("screen"));
            app.Run("press iPadCanvas/Bars/topBarHistory");
            Assert.DoesNotContain("historyPopup", app.Run("screen"));
            app.Run("press iPadCanvas/Bars/topBarHelp");
            Assert.Contains("\"Tap a structure to select it; double-tap to zoom to it.\"", app.Run("screen"));
            app.Run("press iPadCanvas/Bars/topBarHelp");
            Assert.DoesNotContain("Tap a structure", app.Run("screen"));
            app.Run("press iPadCanvas/Bars/topBarAtlas");
            app.Run("press iPadCanvas/Bars/rightLampshadeButton");
            string closed = app.Run("screen");
            Assert.Contains("ui iPadCanvas/Bars/topBarAtlas toggle off", closed);
            Assert.DoesNotContain("LampshadeButton", closed);
            foreach (var (open, close) in new[] { ("bottomBarSearch", "closeSearchButton"), ("topBarFavorite", "closeFavoritesButton"), ("bottomBarStore", "closeStoreButton"), ("bottomBarShare", "closeShareButton") })
            {
                app.Run("press iPadCanvas/Bars/" + open);
                Assert.Contains("ui iPadCanvas/Bars/" + close + " button", app.Run("screen"));
                app.Run("press iPadCanvas/Bars/" + close);
                Assert.DoesNotContain(close, app.Run("screen"));
            }
        }

        [Fact]
        public void EscapeClosesTheOpenPanelElseAsksToCloseTheApp()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press iPadCanvas/Bars/topBarFavorite");
            Assert.Contains("ui iPadCanvas/Bars/closeFavoritesButton button", app.Run("screen"));
            app.Run("key escape");
            string closed = app.Run("screen");
            Assert.DoesNotContain("closeFavoritesButton", closed);
            Assert.DoesNotContain("Close App?", closed);
            app.Run("press iPadCanvas/Bars/bottomBarSearch");
            app.Run("key escape");
            Assert.DoesNotContain("closeSearchButton", app.Run("screen"));
            app.Run("key escape");
            Assert.Contains("alert \"Close App?\" \"Do you want to close Human Anatomy Atlas?\" [Close] [Cancel]", app.Run("screen"));
        }
    }
}
