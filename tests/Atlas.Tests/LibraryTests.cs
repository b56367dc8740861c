using System;
using System.IO;
using System.Linq;
using Host;
using Xunit;

namespace Atlas.Tests
{
    // The library of saved views and notecards on the tablet: saved through the bars' favourites panel, listed on the
    // grid's favourites page; files under ATLAS_DATA/ViewsAndNotecards. Frontal Bone is at (297,133).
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
            app.Run("press UIBarManager.favorite");
            app.Run("press UIBarManager.AddToFavorites");
            app.Run("type " + name);
            app.Run("wait 10");
        }

        static string Favorites(Player app)
        {
            app.Run("press UIBarManager.GoToFavorites");
            app.Run("wait 5");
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

            // the list rebuilt leaves edit mode while the toggle stays on: off, then on again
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

        [Fact]
        public void NotecardMadeWhileDrawingIsBrowsedShownAndStepsToTheNextAndPrevious()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press UIBarManager.draw");
            Save(app, "Skull");
            Save(app, "");
            app.Run("press UIBarManager.draw");
            Assert.Equal(2, Directory.GetFiles(Path.Combine(Folder, "imgs")).Length);
            app.Run("press guiMenu.notecardsButton");
            string menu = app.Run("screen");
            Assert.Contains("\"Skull\" style=notecardThumb", menu);
            Assert.Contains("\"Notecard\" style=notecardThumb", menu);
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
        }
    }
}
