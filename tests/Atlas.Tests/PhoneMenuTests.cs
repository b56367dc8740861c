using Host;
using Xunit;

namespace Atlas.Tests
{
    // The phone's own menu (guiMenu_iPhone): the licence, the home screen, the bars and their menus, the Back and Menu keys.
    public class PhoneMenuTests : AppTest
    {
        const string Home = "\"Atlas\" style=homeButton", Bars = "style=moreBtn";
        const string Land = "iPhoneCanvas/BottomBarLandscape/barButtons/", Port = "iPhoneCanvas/BottomBarPortrait/barButtons/";

        Player Atlas()
        {
            var app = Start("phone");
            app.Run("wait 5");
            app.Run("click Accept");
            app.Run("click Atlas");
            return app;
        }

        [Fact]
        public void FirstStartShowsTheLicenceAndAcceptingItIsRemembered()
        {
            var app = Start("phone");
            app.Run("wait 5");
            Assert.Contains("\"End User License Agreement\"", app.Run("screen"));
            app.Run("click Accept");
            Assert.Contains(Home, app.Run("screen"));
            app = Start("phone");
            app.Run("wait 5");
            string again = app.Run("screen");
            Assert.Contains(Home, again);
            Assert.DoesNotContain("License", again);
        }

        [Fact]
        public void TheBarsOpenTheMenusAndTheirBackButtonsReturn()
        {
            var app = Atlas();
            // the button, the menu's header, what its back button returns to (the home screen while no view was chosen)
            foreach (var (button, header, back) in new[] {
                ("animationsBtn", "\"Animations\" style=animationsHeader", Bars), ("actionsBtn", "\"Tools\" style=viewsHeader", Bars),
                ("moreBtn", "\"More\" style=viewsHeader", Bars), ("viewsBtn", "\"Views\" style=viewsHeader", Home),
                ("Quizzes", "\"Quizzes\" style=viewsHeader", Home), ("My Library", "\"My Library\" style=viewsHeader", Home) })
            {
                app.Run("click " + button);
                Assert.Contains(header, app.Run("screen"));
                app.Run("click menuButtonBack");
                Assert.Contains(back, app.Run("screen"));
            }
            app.Run("click Atlas");
            foreach (string step in new[] { "click moreBtn", "drag 568 600 568 100", "drag 568 600 568 100", "click Contact Us" })
                app.Run(step);
            Assert.Contains("\"Contact Us\" style=menuHeader", app.Run("screen"));
            app.Run("click menuButtonBack");
            Assert.Contains("\"More\" style=viewsHeader", app.Run("screen"));
        }

        [Fact]
        public void BackLeavesAMenuAndAsksToCloseOnTheHomeScreenMenuKeyShowsTheControls()
        {
            var app = Atlas();
            app.Run("click moreBtn");
            app.Run("key escape");
            string atlas = app.Run("screen");
            Assert.Contains(Bars, atlas);
            Assert.DoesNotContain("alert", atlas);
            // the menu-visible state is a constant false: the Menu key always shows the controls, the bars stay
            app.Run("key menu");
            app.Run("key menu");
            Assert.Contains(Bars, app.Run("screen"));
            app.Run("click homeBtn");
            app.Run("key escape");
            Assert.Contains("alert \"Close App?\"", app.Run("screen"));
            app.Run("click Close");
            Assert.Contains("quit", app.Run("screen"));
        }

        // the uGUI bottom bar: the menu's atlas page, the gender and full screen (the other orientation's bar in step)
        [Fact]
        public void TheBottomBarsAtlasGenderAndFullScreenButtons()
        {
            var app = Atlas();
            const string Bar = "iPhoneCanvas/BottomBarLandscape/", Other = "ui iPhoneCanvas/BottomBarPortrait/";
            app.Run("press " + Bar + "barButtons/menuToggle");
            app.Run("press " + Bar + "barButtons/atlasToggle");
            string atlas = app.Run("screen");
            Assert.Contains("ui Canvas/GridScreen/titleText \"Skeletal Views\"", atlas);
            Assert.Contains(Other + "barButtons/atlasToggle toggle on", atlas);
            app.Run("press " + Bar + "barButtons/genderToggle");
            string male = app.Run("screen");
            Assert.Contains("body Testicular Artery~004301 shown", male);
            Assert.Contains(Other + "barButtons/genderToggle toggle on", male);
            app.Run("press " + Bar + "barButtons/menuToggle");
            app.Run("press " + Bar + "fullscreenButton");
            string full = app.Run("screen");
            Assert.Contains("ui " + Bar + "fullscreenButton toggle on", full);
            Assert.Contains(Other + "fullscreenButton toggle on", full);
            Assert.DoesNotContain("barButtons/", full);     // the bars keep only their full screen buttons
        }

        // the menu is the grid, closed at start; the bars keep its state and the store's in step across a turn
        [Fact]
        public void TheMenuIsTheGridAndTheShownBarClosesWhatTheOtherOpened()
        {
            var app = Atlas();
            Assert.DoesNotContain("ui Canvas/GridScreen/", app.Run("screen"));
            app.Run("press " + Land + "menuToggle");
            Assert.DoesNotContain("ui Canvas/GridScreen/animationButtons/", app.Run("screen"));   // the grid opens on its views
            app.Run("turn portrait");
            app.Run("press " + Port + "menuToggle");
            Assert.DoesNotContain("ui Canvas/GridScreen/", app.Run("screen"));
            app.Run("press " + Port + "storeToggle");
            app.Run("turn landscape");
            app.Run("press " + Land + "storeToggle");
            Assert.DoesNotContain("ui Canvas/Store/", app.Run("screen"));
        }

        [Fact]
        public void LicenceAndHomeScreenKeepTheBarsAndTheWheelOutOfReach()
        {
            var app = Start("phone");
            app.Run("wait 5");
            foreach (string step in new[] { "press iPhoneCanvas/SystemWheel/tab", "click Accept", "press " + Land + "genderToggle", "click Atlas" })
                app.Run(step);
            string screen = app.Run("screen");
            Assert.DoesNotContain("ui iPhoneCanvas/SystemWheel/wheel/", screen);
            Assert.Contains("body Testicular Artery~004301 hidden", screen);
        }

        [Fact]
        public void TheStartLaysOutForTheOrientationThePhoneHas()
        {
            var app = Atlas();
            app.Run("tap 389 111");
            string screen = app.Run("screen");
            Assert.Contains("ui iPhoneCanvas/BottomBarPortrait/fullscreenButton toggle off offscreen", screen);
            Assert.Contains("ui iPhoneCanvas/BottomBarLandscape/ContentBox/normalTitleText \"Frontal Bone\"", screen);
        }

        [Fact]
        public void LicenceAndHomeScreenKeepTouchesAndKeysOffTheBody()
        {
            var app = Start("phone");
            app.Run("wait 5");
            // Frontal Bone under the licence; Biceps Brachii beside the home screen's buttons
            foreach (string step in new[] { "tap 389 111", "drag 568 300 768 300", "key 2", "click Accept", "tap 465 111", "pinch 460 300 100 300", "key 2" })
                app.Run(step);
            string screen = app.Run("screen");
            Assert.DoesNotContain("shown selected", screen);
            Assert.Contains("camera x=0 y=0 distance=20 ", screen);
        }

        [Fact]
        public void BackClosesTheAnimationsMenuMyLibraryAndSystemsAsTheirBackButtonsDo()
        {
            var app = Start("phone");
            app.Run("wait 5");
            string animations = "\"Animations\" style=animationsHeader", library = "\"My Library\" style=viewsHeader";
            // a step, then what the screen shows after it (null: not looked at)
            foreach (var (step, shown) in new[] {
                ("click Accept", null), ("click Animations", null), ("click Cells and Tissues", null), ("key escape", animations), ("key escape", Home),
                ("click My Library", null), ("click My Views", null), ("key escape", library), ("click My Notecards", null), ("key escape", library),
                ("key escape", Home), ("click Atlas", null), ("click moreBtn", null), ("click Systems", null), ("key escape", Bars) })
            {
                app.Run(step);
                if (shown == null) continue;
                string screen = app.Run("screen");
                Assert.Contains(shown, screen);
                Assert.DoesNotContain("alert", screen);
            }
        }

        [Fact]
        public void BreadcrumbButtonsSelectTheParentAndTheStripBesideThemIsTheBodys()
        {
            var app = Atlas();
            app.Run("tap 389 111");
            app.Run("click Skull");
            Assert.Contains("body Mandible~002102 shown selected", app.Run("screen"));
            app.Run("tap 389 130");     // Frontal Bone, under the strip beside its buttons: a selected structure tapped
            string screen = app.Run("screen");
            Assert.Contains("body Frontal Bone~002101 shown\n", screen);
            Assert.Contains("body Mandible~002102 shown selected", screen);
        }

        // upright, only the top bar's 100 pixels keep a touch off the body: zoomed in, Triceps Brachii lies below them
        [Fact]
        public void UprightATapJustBelowTheTopBarSelects()
        {
            var app = Atlas();
            app.Run("turn portrait");
            app.Run("pinch 320 568 100 300");
            app.Run("tap 150 200");
            Assert.Contains("body Triceps Brachii~003102 shown selected", app.Run("screen"));
        }

        [Fact]
        public void BackClosesWhatRegisteredItsBackFunctionFirst()
        {
            var app = Atlas();
            app.Run("press " + Land + "storeToggle");
            Assert.Contains("ui Canvas/Store/", app.Run("screen"));
            app.Run("key escape");
            string screen = app.Run("screen");
            Assert.DoesNotContain("ui Canvas/Store/", screen);
            Assert.DoesNotContain("alert", screen);
        }
    }
}
