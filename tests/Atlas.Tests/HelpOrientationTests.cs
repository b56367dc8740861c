using System.Linq;
using Xunit;

namespace Atlas.Tests
{
    // Help tips (HelpTipsManager under Canvas/HelpTips) from the bars' help toggles, turning the device, and the
    // atlas grid's pages (the regional views fill two pages of the tablet's grid).
    public class HelpOrientationTests : AppTest
    {
        static string[] Tips(string screen)
        {
            return screen.Split('\n').Where(l => l.StartsWith("ui Canvas/HelpTips/")).Select(l => l.Split('"')[1]).ToArray();
        }

        static string[] Markers(string screen)
        {
            return screen.Split('\n').Where(l => l.Contains("pageMarkerPrefab(Clone)")).Select(l => l.Split(' ')[3]).ToArray();
        }

        [Fact]
        public void HelpShowsTheTipsOfWhatIsOnScreenUntilTurnedOffOrBack()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press iPadCanvas/Bars/topBarHelp");
            string help = app.Run("screen");
            Assert.Contains("Tap a structure to select it; double-tap to zoom to it.", Tips(help));
            Assert.Contains("ui iPadCanvas/Bars/topBarHelp toggle on", help);   // help() shows its button pressed
            app.Run("key escape");
            Assert.Empty(Tips(app.Run("screen")));
            app.Run("tap 297 133");
            app.Run("press iPadCanvas/Bars/topBarHelp");
            Assert.Contains("Hear the name, read the definition and see the pathologies.", Tips(app.Run("screen")));
            app.Run("press iPadCanvas/Bars/topBarHelp");
            app.Run("press iPadCanvas/Bars/topBarAtlas");
            app.Run("press iPadCanvas/Bars/topBarHelp");
            string[] atlas = Tips(app.Run("screen"));
            Assert.Contains("Tap a view to open it.", atlas);
            Assert.DoesNotContain("Tap a structure to select it; double-tap to zoom to it.", atlas);
            app.Run("press iPadCanvas/Bars/topBarHelp");
            Assert.Empty(Tips(app.Run("screen")));

            app = Start("phone");
            app.Run("wait 5");
            app.Run("click Accept");
            app.Run("click Atlas");
            app.Run("press iPhoneCanvas/BottomBarLandscape/barButtons/menuToggle");
            app.Run("press iPhoneCanvas/BottomBarLandscape/barButtons/helpToggle");
            Assert.Contains("Tap a system bubble to see its views.", Tips(app.Run("screen")));
            app.Run("press iPhoneCanvas/BottomBarLandscape/barButtons/helpToggle");
            Assert.Empty(Tips(app.Run("screen")));
        }

        // the content box's tips sit beside it, on the screen
        [Fact]
        public void TheContentBoxsTipsAreOnTheScreen()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("tap 297 133");
            app.Run("press Canvas/ContentBox/helpButton");
            string tips = app.Run("screen");
            Assert.Contains("ContentTips(Clone)/UpperPanel/Tip \"Hear the name, read the definition and see the pathologies.\"\n", tips);
            Assert.Contains("ContentTips(Clone)/LowerPanel/Tip \"Hide, fade or isolate the selected structure.\"\n", tips);
        }

        [Fact]
        public void TurningLaysOutTheMenuBarsAndTipsAndKeepsTheBodysSize()
        {
            var app = Start("phone");
            app.Run("wait 5");
            app.Run("click Accept");
            app.Run("click Atlas");
            app.Run("press iPhoneCanvas/BottomBarLandscape/barButtons/helpToggle");
            app.Run("turn portrait");
            string portrait = app.Run("screen");
            Assert.Contains("gui box [0,0 640x100] \"\" style=topBarBackground", portrait);
            Assert.Contains("ui iPhoneCanvas/BottomBarLandscape/barButtons/menuToggle toggle off offscreen", portrait);
            Assert.Contains("ui iPhoneCanvas/BottomBarPortrait/barButtons/menuToggle toggle off\n", portrait);
            Assert.Contains("ui Canvas/HelpTips/helpParent/MainScreenTipsPortrait(Clone)/MovePanel P1/Tip", portrait);
            Assert.DoesNotContain("TipsLandscape", portrait);
            Assert.Contains("distance=29.06", portrait);
            app.Run("turn landscape");
            string landscape = app.Run("screen");
            Assert.Contains("ui iPhoneCanvas/BottomBarPortrait/barButtons/menuToggle toggle off offscreen", landscape);
            Assert.Contains("ui iPhoneCanvas/BottomBarLandscape/barButtons/menuToggle toggle off\n", landscape);
            Assert.Contains("MainScreenTipsLandscape(Clone)/MovePanel L1/Tip", landscape);
            Assert.DoesNotContain("TipsPortrait", landscape);
            Assert.Contains("distance=20 ", landscape);
        }

        [Fact]
        public void TurningTheTabletSwapsTheAtlasTipsToTheNewLayout()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press iPadCanvas/Bars/topBarAtlas");
            app.Run("press iPadCanvas/Bars/topBarHelp");
            app.Run("turn portrait");
            app.Run("wait 5");
            Assert.Contains("ui Canvas/HelpTips/helpParent/AtlasAllTips(Clone)/AltPanel P1/Tip \"Tap a system to see its views.\"", app.Run("screen"));
        }

        [Fact]
        public void SwipesTurnTheGridsPagesAndASlowDragSettlesOnTheNearest()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press iPadCanvas/Bars/topBarAtlas");
            app.Run("wait 40");
            app.Run("press Regional");
            Assert.Equal(new[] { "on", "off" }, Markers(app.Run("screen")));
            app.Run("drag 900 400 300 400");
            app.Run("wait 60");
            string second = app.Run("screen");
            Assert.Equal(new[] { "off", "on" }, Markers(second));
            Assert.Equal(12, second.Split('\n').Count(l => l.EndsWith("ThumbnailButton(Clone) button offscreen")));
            app.Run("drag 300 400 900 400");
            app.Run("wait 60");
            Assert.Equal(new[] { "on", "off" }, Markers(app.Run("screen")));
            app.Run("drag 800 400 450 400");
            Assert.Contains("ThumbnailButton(Clone) button offscreen", app.Run("screen"));
            app.Run("wait 60");
            string settled = app.Run("screen");
            Assert.Equal(new[] { "on", "off" }, Markers(settled));
            Assert.DoesNotContain("button offscreen", settled);
        }

        // upright, a page of the grid is 756 pixels wide: a slow drag (390 pixels in 20 frames) past its half settles on the next
        [Fact]
        public void ASlowDragPastHalfAPageSettlesOnTheNextPage()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("turn portrait");
            app.Run("press iPadCanvas/Bars/topBarAtlas");
            app.Run("wait 40");
            app.Run("press Regional");
            app.Run("drag 700 500 310 500");
            app.Run("wait 60");
            Assert.Equal(new[] { "off", "on" }, Markers(app.Run("screen")));
        }
    }
}
