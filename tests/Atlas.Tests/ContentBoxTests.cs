using Xunit;

namespace Atlas.Tests
{
    // The content box (Canvas/ContentBox) on the selected structure. On the tablet Frontal Bone is at (297,133),
    // Mandible at (297,219) and Biceps Brachii at (440,133).
    public class ContentBoxTests : AppTest
    {
        const string Box = "ContentBox/";

        [Fact]
        public void ShowsNameLatinAndParentChainWhoseParentCanBeSelected()
        {
            var app = Start("phone");
            app.Run("wait 5");
            app.Run("click Accept");
            app.Run("click Atlas");
            app.Run("tap 389 111");
            app.Run("press ContentBox/mainButtonsObject/breadcrumbExpandButton");
            string chain = app.Run("screen");
            Assert.Contains(Box + "normalTitleText \"Frontal Bone\"", chain);
            Assert.Contains(Box + "normalLatinText \"Os frontale\"", chain);
            Assert.Contains(Box + "breadcrumbParent/breadcrumbPrefab(Clone) \"Skull\"", chain);
            app.Run("click Skull");
            string parent = app.Run("screen");
            Assert.Contains(Box + "normalTitleText \"Skull\"", parent);
            Assert.Contains("body Mandible~002102 shown selected", parent);
        }

        [Fact]
        public void DefinitionAndDiseasesOnlyWhereThereAreSome()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("tap 297 133");
            app.Run("press Canvas/ContentBox/mainButtonsObject/definitionButton");
            app.Run("wait 30");
            Assert.Contains(Box + "contentText \"The frontal bone is the bone of the forehead.", app.Run("screen"));
            app.Run("press Canvas/ContentBox/mainButtonsObject/diseasesButton");
            app.Run("wait 30");
            app.Run("click Skull Fracture");
            Assert.Contains("Skull Fracture</size>\n\nA break in one of the bones of the skull", app.Run("screen"));
            app.Run("tap 297 219");
            string mandible = app.Run("screen");
            Assert.Contains(Box + "mainButtonsObject/definitionButton button", mandible);
            Assert.DoesNotContain(Box + "mainButtonsObject/diseasesButton", mandible);
        }

        [Fact]
        public void AudioButtonPlaysThePronunciation()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("tap 297 133");
            app.Run("press Canvas/ContentBox/mainButtonsObject/audioButton");
            Assert.Contains("sound frontal_bone", app.Run("screen"));
        }

        // after a history step the current view is the recorded state, in which Sternum was hidden
        [Fact]
        public void ShowingTheOthersAgainKeepsTheSelectionAndWhatWasShown()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("tap 297 305");
            app.Run("press Canvas/ContentBox/visibilityObject/hideToggle");
            app.Run("tap 297 133");
            app.Run("press Canvas/ContentBox/visibilityObject/hideToggle");
            app.Run("press iPadCanvas/Bars/topBarHistory");
            app.Run("press iPadCanvas/Bars/historyPopup/historyBackwardButton");
            app.Run("press iPadCanvas/Bars/topBarHistory");
            app.Run("press Canvas/ContentBox/visibilityObject/hideToggle");
            app.Run("press Canvas/ContentBox/visibilityObject/hideOthersToggle");
            app.Run("press Canvas/ContentBox/visibilityObject/hideOthersToggle");
            string shown = app.Run("screen");
            Assert.Contains("body Sternum~002201 shown selected", shown);
            Assert.Contains("body Mandible~002102 shown", shown);
            app.Run("press Canvas/ContentBox/visibilityObject/fadeOthersToggle");
            app.Run("press Canvas/ContentBox/visibilityObject/fadeOthersToggle");
            string solid = app.Run("screen");
            Assert.Contains("body Sternum~002201 shown selected", solid);
            Assert.Contains("body Mandible~002102 shown", solid);
        }

        [Fact]
        public void VisibilityTogglesChangeTheBodyAndRecordHistory()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("tap 297 133");
            app.Run("press Canvas/ContentBox/visibilityObject/hideToggle");
            Assert.Contains("body Frontal Bone~002101 hidden selected", app.Run("screen"));
            app.Run("press iPadCanvas/Bars/topBarHistory");
            Assert.Contains("ui iPadCanvas/Bars/historyPopup/historyBackwardButton button\n", app.Run("screen"));
            app.Run("press iPadCanvas/Bars/topBarHistory");
            app.Run("press Canvas/ContentBox/visibilityObject/hideToggle");
            Assert.Contains("body Frontal Bone~002101 shown selected", app.Run("screen"));
            app.Run("press Canvas/ContentBox/visibilityObject/fadeToggle");
            Assert.Contains("body Frontal Bone~002101 faded selected", app.Run("screen"));
            app.Run("press Canvas/ContentBox/visibilityObject/hideOthersToggle");
            string others = app.Run("screen");
            Assert.Contains("body Frontal Bone~002101 shown selected", others);
            Assert.Contains("body Mandible~002102 hidden", others);
            app.Run("press Canvas/ContentBox/visibilityObject/hideOthersToggle");
            Assert.Contains("body Mandible~002102 shown", app.Run("screen"));
            app.Run("tap 297 133");
            app.Run("press Canvas/ContentBox/visibilityObject/fadeOthersToggle");
            Assert.Contains("body Mandible~002102 faded", app.Run("screen"));
        }

        [Fact]
        public void LandmarksAndMuscleViewsAreLockedUntilBought()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("tap 297 133");
            app.Run("press Canvas/ContentBox/mainButtonsObject/iapButton");
            string store = app.Run("screen");
            Assert.Contains("ui Canvas/Store/restoreBtn button", store);
            Assert.DoesNotContain(Box + "contentText \"Tap a landmark", store);
            app.Run("press iPadCanvas/Bars/bottomBarStore");   // closed, the store leaves the body to a tap again
            Unibiller.MarkPurchasedForTest("skeletallandmarks");
            Unibiller.MarkPurchasedForTest("muscularfeatures");
            app.Run("press Canvas/ContentBox/mainButtonsObject/iapButton");
            app.Run("wait 30");
            Assert.Contains(Box + "contentText \"Tap a landmark on the bone to learn about it.\"", app.Run("screen"));
            app.Run("press Canvas/ContentBox/mainButtonsObject/iapBackButton");
            app.Run("wait 60");
            app.Run("tap 440 133");
            app.Run("wait 30");
            app.Run("press Canvas/ContentBox/mainButtonsObject/iapButton");
            app.Run("wait 30");
            Assert.Contains(Box + "musclesTitleText \"Origins and Insertions: Biceps Brachii\"", app.Run("screen"));
            foreach (var (icon, title) in new[] { ("bloodIcon", "Blood Supply:"), ("nerveIcon", "Innervation:"), ("detailsIcon", "Details:"), ("attachmentsIcon", "Origins and Insertions:") })
            {
                app.Run("press Canvas/ContentBox/mainButtonsObject/muscleIAPObject/" + icon);
                app.Run("wait 30");
                Assert.Contains(Box + "musclesTitleText \"" + title + " Biceps Brachii\"", app.Run("screen"));
            }
            app.Run("press Canvas/ContentBox/mainButtonsObject/muscleIAPObject/muscleIAPToggle");
            Assert.DoesNotContain("muscleIAPObject/attachmentsToggle", app.Run("screen"));
            app.Run("click Elbow Flexion");
            app.Run("wait 30");
            string action = app.Run("screen");
            Assert.Contains(Box + "actionObject toggle", action);
            Assert.Contains("body Triceps Brachii~003102 shown", action);
            Assert.Contains("body Frontal Bone~002101 hidden", action);
        }

        // before a selection the main buttons and the muscle views are hidden, their controls with them
        [Fact]
        public void HiddenButtonsAreNotTappedBeforeASelection()
        {
            var app = Start("phone");
            app.Run("wait 5");
            app.Run("click Accept");
            app.Run("click Atlas");
            app.Run("press ContentBox/mainButtonsObject/iapBackButton");
            app.Run("press ContentBox/mainButtonsObject/muscleIAPObject/attachmentsIcon");
            Assert.Contains("ui iPhoneCanvas/BottomBarLandscape/barButtons/menuToggle toggle off\n", app.Run("screen"));
        }

        [Fact]
        public void HelpAndMultiSelectButtons()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press Canvas/ContentBox/helpButton");
            Assert.Contains("ui Canvas/HelpTips/", app.Run("screen"));
            app.Run("press Canvas/ContentBox/helpButton");
            Assert.DoesNotContain("ui Canvas/HelpTips/", app.Run("screen"));
            app.Run("press Canvas/ContentBox/multiSelectToggle");
            app.Run("tap 297 133");
            app.Run("tap 297 219");
            string both = app.Run("screen");
            Assert.Contains("body Frontal Bone~002101 shown selected", both);
            Assert.Contains("body Mandible~002102 shown selected", both);
            Assert.Contains("ui iPadCanvas/Bars/bottomBarMultiSelect toggle on", both);   // both controls show its state
            app.Run("press iPadCanvas/Bars/bottomBarMultiSelect");
            Assert.Contains("ui Canvas/ContentBox/multiSelectToggle toggle off", app.Run("screen"));
        }

        // Triceps Brachii, bought: its muscle views, then back to the body, which the view reloaded leaves unselected
        [Fact]
        public void TricepsMuscleViewsAndBackFromThem()
        {
            var app = Start("tablet");
            Unibiller.MarkPurchasedForTest("muscularfeatures");
            app.Run("wait 5");
            app.Run("tap 440 219");
            app.Run("press Canvas/ContentBox/mainButtonsObject/iapButton");
            app.Run("wait 30");
            Assert.Contains(Box + "musclesTitleText \"Origins and Insertions: Triceps Brachii\"", app.Run("screen"));
            app.Run("press Canvas/ContentBox/mainButtonsObject/iapBackButton");
            app.Run("wait 30");
            Assert.Contains("body Triceps Brachii~003102 shown\n", app.Run("screen"));
        }

        // a bought action picked in the tablet's grid, nothing selected: the grid closes (its bar buttons are back), the action's player shows
        [Fact]
        public void ActionPickedInTheGridClosesIt()
        {
            var app = Start("tablet");
            Unibiller.MarkPurchasedForTest("muscularfeatures");
            app.Run("wait 5");
            app.Run("press iPadCanvas/Bars/bottomBarAnimations");
            app.Run("wait 40");
            app.Run("press Muscle Actions");
            app.Run("click Elbow Flexion");
            app.Run("wait 40");
            string action = app.Run("screen");
            Assert.Contains("ui iPadCanvas/Bars/bottomBarAnimations toggle off", action);
            Assert.Contains("body Biceps Brachii~003101 shown selected", action);
            Assert.Contains(Box + "actionObject/playPauseToggle toggle on", action);
        }

        // Elbow Flexion lasts 4 s (about 190 frames)
        [Fact]
        public void ActionsPlayPauseLoopAndSlider()
        {
            var app = Start("tablet");
            Unibiller.MarkPurchasedForTest("muscularfeatures");
            app.Run("wait 5");
            app.Run("tap 440 133");
            app.Run("press Canvas/ContentBox/mainButtonsObject/iapButton");
            app.Run("wait 30");
            app.Run("click Elbow Flexion");
            app.Run("wait 200");
            Assert.Contains(Box + "actionObject/playPauseToggle toggle on", app.Run("screen"));
            app.Run("press Canvas/ContentBox/actionObject/loopToggle");
            app.Run("wait 200");
            string ended = app.Run("screen");
            Assert.Contains(Box + "actionObject/playPauseToggle toggle off", ended);
            Assert.Contains(Box + "actionObject/actionSlider slider 1\n", ended);
            app.Run("press Canvas/ContentBox/actionObject/playPauseToggle");
            app.Run("press Canvas/ContentBox/actionObject/playPauseToggle");
            Assert.Contains(Box + "actionObject/actionSlider slider 0.01\n", app.Run("screen"));
            app.Run("press Canvas/ContentBox/actionObject/actionSlider");
            app.Run("wait 30");
            Assert.Contains(Box + "actionObject/actionSlider slider 0.5\n", app.Run("screen"));
        }
    }
}
