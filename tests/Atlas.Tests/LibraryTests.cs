using System;
using System.IO;
using System.Linq;
using Host;
using Xunit;

namespace Atlas.Tests
{
    // The library of saved views and notecards on the tablet: saved through the bars' favourites panel, listed on the
    // grid's favourites page; files under ATLAS_DATA/ViewsAndNotecards. Frontal Bone is at (297,133).
    // On the phone: saved through guiMenu_iPhone's More menu (its keyboard takes the name), listed in its My Library;
    // its bar's favourites button opens the grid's favourites page, which sorts. Frontal Bone is at (389,111).
    public class LibraryTests : AppTest
    {
        const string Page = "Canvas/GridScreen/Pages/thumbsParent/LibraryButton(Clone)/";

        static string Folder { get { return Path.Combine(Environment.GetEnvironmentVariable("ATLAS_DATA"), "ViewsAndNotecards"); } }

        // the names the favourites page lists, in its order
        static string[] Listed(string screen)
        {
            return screen.Split('\n').Where(l => l.StartsWith("ui " + Page + "renameBtn/Text ")).Select(l => l.Split('"')[1]).ToArray();
        }

        // saves what the screen shows (a view, or a notecard while drawing) under the name typed ("" = the default)
        static void Save(Player app, string name)
        {
            app.Run("press iPadCanvas/Bars/topBarFavorite");
            app.Run("press iPadCanvas/Bars/favoritesPopup/addToFavoritesButton");
            app.Run("type " + name);
            app.Run("wait 10");
        }

        static string Favorites(Player app)
        {
            app.Run("press iPadCanvas/Bars/topBarFavorite");
            app.Run("press iPadCanvas/Bars/favoritesPopup/goToFavoritesButton");
            app.Run("wait 40");
            return app.Run("screen");
        }

        [Fact]
        public void ViewsSavedWithTypedAndDefaultNamesAreListedAndOpenOneReturnsTheBody()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("tap 297 133");
            app.Run("key h");
            app.Run("drag 512 700 712 700");
            Save(app, "Heart");
            Save(app, "");
            Save(app, "");
            app.Run("key end");
            app.Run("key home");
            app.Run("tap 512 700");
            Assert.Contains("body Frontal Bone~002101 shown", app.Run("screen"));
            Assert.Equal(new[] { "Heart", "Saved View", "Saved View 1" }, Listed(Favorites(app)));
            app.Run("press " + Page + "activateBtn");
            app.Run("wait 60");
            string opened = app.Run("screen");
            Assert.Contains("body Frontal Bone~002101 hidden selected", opened);
            Assert.Contains("camera x=60 ", opened);
            Assert.Contains("ui iPadCanvas/Bars/bottomBar toggle", opened); // the grid has closed on the body
        }

        [Fact]
        public void SortByNameAndByCreationOrderAndThePreferenceSurvivesARestart()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            Save(app, "Spine");
            Save(app, "Arm");
            Assert.Equal(new[] { "Spine", "Arm" }, Listed(Favorites(app)));
            app.Run("press Canvas/GridScreen/sortButton");
            string byName = app.Run("screen");
            Assert.Equal(new[] { "Arm", "Spine" }, Listed(byName));
            Assert.Contains("sortButton/Text \"Sort by Date\"", byName);

            app = Start("tablet");
            app.Run("wait 5");
            Assert.Equal(new[] { "Arm", "Spine" }, Listed(Favorites(app)));
            app.Run("press Canvas/GridScreen/sortButton");
            Assert.Equal(new[] { "Spine", "Arm" }, Listed(app.Run("screen")));
        }

        [Fact]
        public void RenameAndDeleteAnEntryTheListAndTheFilesFollow()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            Save(app, "Spine");
            Save(app, "Arm");
            Favorites(app);
            app.Run("press Canvas/GridScreen/editToggle");
            app.Run("press " + Page + "renameBtn");
            app.Run("type Lungs");
            Assert.Equal(new[] { "Lungs", "Arm" }, Listed(app.Run("screen")));
            Assert.Contains(Directory.GetFiles(Folder, "*.view"), f => File.ReadAllText(f).Contains("<name>Lungs</name>"));

            // the list rebuilt leaves edit mode while the toggle stays on: off, then on again; an empty name keeps the old one
            app.Run("press Canvas/GridScreen/editToggle");
            app.Run("press Canvas/GridScreen/editToggle");
            app.Run("press " + Page + "renameBtn");
            app.Run("type");
            Assert.Equal(new[] { "Lungs", "Arm" }, Listed(app.Run("screen")));
            app.Run("press Canvas/GridScreen/editToggle");
            app.Run("press Canvas/GridScreen/editToggle");
            app.Run("press " + Page + "deleteBtn");
            Assert.Equal(new[] { "Arm" }, Listed(app.Run("screen")));
            string[] views = Directory.GetFiles(Folder, "*.view");
            Assert.Single(views);
            Assert.Contains("<name>Arm</name>", File.ReadAllText(views[0]));
            Assert.Single(Directory.GetFiles(Path.Combine(Folder, "thumbs")));

            app = Start("tablet");
            app.Run("wait 5");
            Assert.Equal(new[] { "Arm" }, Listed(Favorites(app)));
        }

        // four entries on the atlas grid's favourites page lie on the screen: the fourth's name is renamed in edit mode
        [Fact]
        public void TheFourthEntryOfTheFavouritesPageCanBeTapped()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            foreach (string name in new[] { "Spine", "Arm", "Leg", "Skull" })
                Save(app, name);
            app.Run("press iPadCanvas/Bars/topBarAtlas");
            app.Run("wait 40");
            app.Run("press Favorites");
            app.Run("press Canvas/GridScreen/editToggle");
            app.Run("press Skull");
            app.Run("type Lungs");
            Assert.Equal(new[] { "Spine", "Arm", "Leg", "Lungs" }, Listed(app.Run("screen")));
        }

        // the notes with a note's keyboard open, Back › Yes: the name typed goes to the notecard creator's field
        [Fact]
        public void NotesSavedOnBackTakeTheNameTypedWhileANotesKeyboardWasOpen()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            foreach (string step in new[] { "press iPadCanvas/Bars/bottomBarNotes", "doubletap 500 400", "key escape", "click Yes", "type Arm notes", "wait 10" })
                app.Run(step);
            Assert.Contains("\"Arm notes was saved to My Notecards.\"", app.Run("screen"));
        }

        // a notecard of the favourites page shows in the notecard display; its close button or Back closes it
        [Fact]
        public void NotecardOpenedOnTheFavouritesPageClosesWithItsButtonOrBack()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press iPadCanvas/Bars/bottomBarDraw");
            Save(app, "Skull");
            app.Run("press iPadCanvas/Bars/bottomBarDraw");
            Favorites(app);
            foreach (string close in new[] { "press Canvas/NotecardDisplay/xButton", "key escape" })
            {
                app.Run("press " + Page + "activateBtn");
                Assert.Contains("ui Canvas/NotecardDisplay/textBox \"Skull\"", app.Run("screen"));
                app.Run(close);
                Assert.DoesNotContain("Canvas/NotecardDisplay", app.Run("screen"));
            }
        }

        // a view of the eye's extra scene saved and e-mailed, reopened on the body from the favourites page and from the link
        [Fact]
        public void EyeViewSavedOrEmailedReopensInItsSceneWithTheBodyHidden()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            foreach (string step in new[] { "press iPadCanvas/Bars/topBarAtlas", "wait 40", "press Senses", "press Lens and Retina", "wait 60" })
                app.Run(step);
            string eye = string.Join("\n", app.Run("screen").Split('\n').Where(l => l.StartsWith("body ")));
            Assert.Contains("body Cornea~006101 faded", eye);
            Save(app, "Lens");
            app.Run("press iPadCanvas/Bars/bottomBarShare");
            app.Run("press iPadCanvas/Bars/shareScreen/emailButton");
            string link = System.Text.RegularExpressions.Regex.Match(app.Run("screen"), "href=\\\\?\"(http://[^\"\\\\]+)").Groups[1].Value;
            foreach (string step in new[] { "press iPadCanvas/Bars/topBarAtlas", "wait 40", "press Skeletal", "press Skull", "wait 60" })
                app.Run(step);
            Assert.DoesNotContain("Lens", app.Run("screen"));
            Favorites(app);
            app.Run("press " + Page + "activateBtn");
            app.Run("wait 60");
            string opened = app.Run("screen");
            Assert.Contains(eye, opened);
            Assert.Contains("\"Lens\" scene eye", opened);

            app = Player.Start("tablet", link);
            app.Run("wait 100");
            Assert.Contains(eye, app.Run("screen"));
        }

        // the phone past its licence and its first menu, on the body
        Player Phone()
        {
            var app = Start("phone");
            app.Run("wait 5");
            app.Run("click Accept");
            app.Run("click menuButtonBack");
            app.Run("click Atlas");
            app.Run("wait 20");
            return app;
        }

        // an item of the phone's More menu (the bottom bar's More), its list scrolled up to the lower items
        static void More(Player app, string item)
        {
            app.Run("click moreBtn");
            if (item != "Save View") app.Run("drag 568 600 568 300");
            app.Run("wait 30");
            app.Run("click " + item);
        }

        static void PhoneSave(Player app, string name)
        {
            More(app, "Save View");
            app.Run("type " + name);
            app.Run("wait 10");
        }

        // the phone's My Library, at "My Views" or "My Notecards": the names it lists, in its order
        static string[] PhoneLibrary(Player app, string section)
        {
            More(app, "My Library");
            app.Run("click " + section);
            app.Run("wait 5");
            return PhoneListed(app.Run("screen"));
        }

        static string[] PhoneListed(string screen)
        {
            return screen.Split('\n').Where(l => l.Contains("style=quickviewsThumb")).Select(l => l.Split('"')[1].Trim()).ToArray();
        }

        [Fact]
        public void PhoneSavesViewsWithTypedAndDefaultNamesListsThemAndOpensOne()
        {
            var app = Phone();
            app.Run("tap 389 111");
            app.Run("key h");
            app.Run("drag 568 300 768 300");
            PhoneSave(app, "Heart");
            PhoneSave(app, "");
            PhoneSave(app, "");
            app.Run("key end");
            app.Run("key home");
            app.Run("tap 568 300");
            Assert.Contains("body Frontal Bone~002101 shown", app.Run("screen"));
            Assert.Equal(new[] { "Heart", "Saved View", "Saved View 1" }, PhoneLibrary(app, "My Views"));
            app.Run("click Heart");
            app.Run("wait 60");
            string opened = app.Run("screen");
            Assert.Contains("body Frontal Bone~002101 hidden selected", opened);
            Assert.Contains("camera x=60 ", opened);
        }

        [Fact]
        public void PhoneSortsOnTheGridsFavouritesPageAndMyViewsKeepsTheOrderAfterARestart()
        {
            var app = Phone();
            PhoneSave(app, "Spine");
            PhoneSave(app, "Arm");
            app.Run("press iPhoneCanvas/BottomBarLandscape/barButtons/favoritesToggle");
            Assert.Equal(new[] { "Spine", "Arm" }, Listed(app.Run("screen")));
            app.Run("press Canvas/GridScreen/sortButton");
            Assert.Equal(new[] { "Arm", "Spine" }, Listed(app.Run("screen")));

            app = Start("phone");
            app.Run("wait 5");
            Assert.Equal(new[] { "Arm", "Spine" }, PhoneLibrary(app, "My Views"));
        }

        [Fact]
        public void PhoneRenamesAndDeletesInMyViewsEditModeTheListAndTheFilesFollow()
        {
            var app = Phone();
            PhoneSave(app, "Spine");
            PhoneSave(app, "Arm");
            PhoneLibrary(app, "My Views");
            app.Run("click menuButtonEdit");
            app.Run("tap 568 260");
            app.Run("type Lungs");
            Assert.Equal(new[] { "Lungs", "Arm" }, PhoneListed(app.Run("screen")));
            Assert.Contains(Directory.GetFiles(Folder, "*.view"), f => File.ReadAllText(f).Contains("<name>Lungs</name>"));
            app.Run("click menuMinus");
            Assert.Equal(new[] { "Lungs" }, PhoneListed(app.Run("screen")));
            Assert.Contains("<name>Lungs</name>", File.ReadAllText(Directory.GetFiles(Folder, "*.view").Single()));
            Assert.Single(Directory.GetFiles(Path.Combine(Folder, "thumbs")));
        }

        [Fact]
        public void PhoneNotecardMadeInCreateNotecardIsShownInMyNotecardsStepsAndIsRenamedAndDeletedInEditMode()
        {
            var app = Phone();
            More(app, "Create Notecard");
            if (!app.Run("screen").Contains("\"Save\" style=drawButton")) app.Run("key menu");   // the controls hidden: Menu shows them
            app.Run("click Save");
            app.Run("type Skull");
            app.Run("wait 30");
            Assert.Contains("\"Skull was saved to My Notecards.\"", app.Run("screen"));
            app.Run("wait 150");    // the saved message over the drawing bar
            app.Run("click Save");
            app.Run("type");
            app.Run("wait 180");
            app.Run("click Done");  // leaving the drawing asks first
            app.Run("click Ok");
            Assert.Equal(2, Directory.GetFiles(Path.Combine(Folder, "imgs")).Length);
            Assert.Equal(new[] { "Skull", "Notecard" }, PhoneLibrary(app, "My Notecards"));
            app.Run("click Skull");
            string shown = app.Run("screen");
            Assert.Contains("\"Skull\" style=NotecardTitle", shown);
            Assert.DoesNotContain("NotecardScreenBack", shown);
            app.Run("click NotecardScreenNext");
            string next = app.Run("screen");
            Assert.Contains("\"Notecard\" style=NotecardTitle", next);
            Assert.DoesNotContain("NotecardScreenNext", next);
            app.Run("click NotecardScreenBack");
            Assert.Contains("\"Skull\" style=NotecardTitle", app.Run("screen"));
            TextWriter console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try { app.Run("click NotecardCloseBtn"); }
            finally { Console.SetOut(console); }
            Assert.DoesNotContain("Exception", log.ToString());
            Assert.Contains("\"   Skull\" style=quickviewsThumb", app.Run("screen"));
            // edit mode: a tap renames, the minus deletes
            app.Run("click menuButtonEdit");
            app.Run("tap 568 260");
            app.Run("type Lungs");
            Assert.Equal(new[] { "Lungs", "Notecard" }, PhoneListed(app.Run("screen")));
            app.Run("tap 568 260");
            app.Run("type");    // an empty name keeps the old one
            Assert.Equal(new[] { "Lungs", "Notecard" }, PhoneListed(app.Run("screen")));
            app.Run("click menuMinus");
            Assert.Equal(new[] { "Lungs" }, PhoneListed(app.Run("screen")));
            Assert.Single(Directory.GetFiles(Folder, "*.notecard"));
        }
    }
}
