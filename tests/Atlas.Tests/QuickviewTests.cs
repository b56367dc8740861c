using Xunit;

namespace Atlas.Tests
{
    // Ready-made views of the body systems from the atlas grid (tablet and phone) and the phone's views menu,
    // the male and female body, and the views that open the eye's extra scene.
    public class QuickviewTests : AppTest
    {
        [Fact]
        public void TabletViewsFromTheAtlasGridOneAfterTheOther()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press iPadCanvas/Bars/topBarAtlas");
            app.Run("wait 40");
            app.Run("press Muscular");
            app.Run("press Arm");
            app.Run("wait 60");
            string arm = app.Run("screen");
            Assert.Contains("body Biceps Brachii~003101 shown", arm);
            Assert.Contains("body Frontal Bone~002101 hidden", arm);
            Assert.Contains("view muscular \"1. Muscles of the Arm\"", arm);
            Assert.Contains("ui iPadCanvas/Bars/bottomBar toggle", arm); // the grid has closed on the body
            Assert.Contains("distance=8 pivot=(-1.0, 2.9, 0.0)", arm);

            app.Run("press iPadCanvas/Bars/topBarAtlas");
            app.Run("wait 40");
            app.Run("press Nervous");
            app.Run("press Spinal Cord");
            app.Run("wait 60");
            string cord = app.Run("screen");
            Assert.Contains("body Cervical Spinal Cord~005201 shown", cord);
            Assert.Contains("body Biceps Brachii~003101 hidden", cord);
            Assert.Contains("view nervous \"2. Spinal Cord\"", cord);
        }

        // each page of the grid has its systems' buttons: the favourites, a system's quizzes, the muscle actions
        [Fact]
        public void TheGridsSystemButtonsFillItsPages()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            foreach (var (page, system, title) in new[] { ("topBarAtlas", "Favorites", "Favorites and Notecards"),
                ("bottomBarQuiz", "Muscular", "Muscular Quizzes"), ("bottomBarAnimations", "Muscle Actions", "Muscle Actions") })
            {
                app.Run("press iPadCanvas/Bars/" + page);
                app.Run("wait 40");
                app.Run("press " + system);
                Assert.Contains("ui Canvas/GridScreen/titleText \"" + title + "\"", app.Run("screen"));
            }
            Assert.Contains("/Name \"Elbow Flexion\"", app.Run("screen"));
        }

        [Fact]
        public void PhoneOpensAViewFromItsViewsMenu()
        {
            var app = Start("phone");
            app.Run("wait 5");
            foreach (string item in new[] { "Accept", "Views", "Nervous", "Brain" })
            {
                app.Run("click " + item);
                app.Run("wait 3");
            }
            app.Run("wait 60");
            string screen = app.Run("screen");
            Assert.Contains("body Cerebrum~005101 shown", screen);
            Assert.Contains("body Frontal Bone~002101 hidden", screen);
            Assert.Contains("distance=8 pivot=(3.0, 2.9, 0.0)", screen);
            Assert.Contains("view nervous \"1. Brain\"", screen);
            app.Run("press iPhoneCanvas/BottomBarLandscape/barButtons/historyBackwardButton");   // the view is a step of the history
            Assert.Contains("body Frontal Bone~002101 shown", app.Run("screen"));
        }

        [Fact]
        public void PhoneEyeViewShowsTheEyesScene()
        {
            var app = Start("phone");
            app.Run("wait 5");
            foreach (string item in new[] { "Accept", "Views", "Senses", "Eye" })
            {
                app.Run("click " + item);
                app.Run("wait 3");
            }
            app.Run("wait 60");
            string eye = app.Run("screen");
            Assert.Contains("body Lens~006102 shown", eye);
            Assert.Contains("body Frontal Bone~002101 hidden", eye);
            // the Retina tapped fills the content box, and the view shares (both walk up to the scene's component)
            foreach (string step in new[] { "tap 568 101", "click moreBtn", "wait 3", "drag 568 600 568 100", "click Share", "wait 3", "click Email Screenshot with Link" })
                app.Run(step);
            Assert.Contains("ContentBox/normalTitleText \"Retina\"", eye = app.Run("screen"));
            Assert.Contains("6L006aN006103</a>\"", eye);
        }

        [Fact]
        public void FemaleAndMaleBodyShowTheirOwnStructuresAndViews()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press iPadCanvas/Bars/topBarAtlas");
            app.Run("wait 40");
            app.Run("press Reproductive");
            string female = app.Run("screen");
            Assert.Contains("body Ovarian Artery~004302 shown", female);
            Assert.Contains("body Testicular Artery~004301 hidden", female);
            Assert.Contains("\"Female Reproductive Views\"", female);
            app.Run("press iPadCanvas/Bars/topBarMaleFemale");
            string male = app.Run("screen");
            Assert.Contains("body Testicular Artery~004301 shown", male);
            Assert.Contains("body Ovarian Artery~004302 hidden", male);
            Assert.Contains("/Name \"Testicular Artery\"", male);
            app.Run("press iPadCanvas/Bars/topBarMaleFemale");
            string back = app.Run("screen");
            Assert.Contains("body Ovarian Artery~004302 shown", back);
            Assert.Contains("/Name \"Ovarian Artery\"", back);
        }

        [Fact]
        public void EyeViewLoadsItsSceneAndABodyViewTakesItAway()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press iPadCanvas/Bars/topBarAtlas");
            app.Run("wait 40");
            app.Run("press Senses");
            app.Run("press Eye");
            app.Run("wait 60");
            string eye = app.Run("screen");
            Assert.Contains("body Lens~006102 shown", eye);
            Assert.Contains("body Frontal Bone~002101 hidden", eye);
            Assert.Contains("view senses \"1. The Eye\" scene eye", eye);

            app.Run("press iPadCanvas/Bars/topBarAtlas");
            app.Run("wait 40");
            app.Run("press Skeletal");
            app.Run("press Skull");
            app.Run("wait 60");
            string skull = app.Run("screen");
            Assert.DoesNotContain("Lens", skull);
            Assert.Contains("body Frontal Bone~002101 shown", skull);
            Assert.Contains("view skeletal \"1. Skull\"\n", skull);
        }

        // a second view of the scene that is in runs in it: the scene is not loaded again
        [Fact]
        public void SecondViewOfTheLoadedSceneRunsWithoutLoadingItAgain()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press iPadCanvas/Bars/topBarAtlas");
            app.Run("wait 40");
            app.Run("press Senses");
            app.Run("press Eye");
            app.Run("wait 60");
            app.Run("press iPadCanvas/Bars/topBarAtlas");
            app.Run("wait 40");
            app.Run("press Lens and Retina");
            app.Run("wait 60");
            string screen = app.Run("screen");
            Assert.Contains("body Cornea~006101 faded", screen);
            Assert.Contains("body Retina~006103 shown", screen);
            Assert.Single(screen.Split('\n'), l => l == "level eye");
            Assert.Single(screen.Split('\n'), l => l.StartsWith("body Lens~"));
            // a structure of the body found beside the scene is tapped off and on again (not the eye's first)
            foreach (string step in new[] { "press iPadCanvas/Bars/bottomBarSearch", "type front", "click Frontal Bone", "wait 60", "tap 512 384", "wait 20", "tap 512 384", "wait 20" })
                app.Run(step);
            Assert.Contains("body Frontal Bone~002101 shown selected\n", screen = app.Run("screen"));
            Assert.Contains("body Cornea~006101 faded\n", screen);
        }
    }
}
