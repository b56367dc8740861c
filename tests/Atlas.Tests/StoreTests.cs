using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Atlas.Tests
{
    // The store (Canvas/Store) and the animation packs of the grid: nothing is bought unless a test marks it so.
    public class StoreTests : AppTest
    {
        static string Open(Host.Player app, string device)
        {
            app.Run("wait 5");
            if (device == "phone") { app.Run("click Accept"); app.Run("click Atlas"); }
            return app.Run(device == "phone" ? "press iPhoneCanvas/BottomBarLandscape/barButtons/storeToggle" : "press iPadCanvas/Bars/bottomBarStore");
        }

        // The animations page of the grid: the tablet's bar button (the phone's grid has no animations page; its
        // packs are in guiMenu_iPhone's Animations menu).
        static void Packs(Host.Player app)
        {
            app.Run("wait 5");
            app.Run("press iPadCanvas/Bars/bottomBarAnimations");
            app.Run("wait 40");
        }

        [Theory]
        [InlineData("tablet")]
        [InlineData("phone")]
        public void StoreShowsItsPagesWithPricesAndSwipesBetweenThem(string device)
        {
            using var online = ContentServer.Server.Start();
            Environment.SetEnvironmentVariable("ATLAS_CONTENT_SERVER", online.Url);
            try
            {
                var app = Start(device);
                Open(app, device);
                app.Run("wait 5");
                string first = app.Run("screen");
                Assert.Contains("ui Canvas/Store/skeletal_landmarks/titleText \"Skeletal Landmarks\"", first);
                Assert.Contains("ui Canvas/Store/skeletal_landmarks/buyText \"$2.99\"", first);
                Assert.Equal(10, first.Split('\n').Count(l => l.StartsWith("ui Canvas/Store/sectionBtnArea/")));
                for (int swipe = 0; swipe < 2; swipe++)
                {
                    app.Run("drag 800 400 200 400");
                    app.Run("wait 40");
                }
                string packs = app.Run("screen");
                Assert.DoesNotContain("Skeletal Landmarks", packs);
                Assert.Contains("camera x=0 y=0 ", packs);   // the swipes leave the body behind the store alone
                Assert.Contains("ui Canvas/Store/animations/pack0/titleText \"Bones and Skeletal Muscles\"", packs);
                Assert.Contains("ui Canvas/Store/animations/pack0/buyText \"$1.99\"", packs);
                app.Run("drag 200 400 800 400");
                app.Run("wait 40");
                Assert.Contains("muscular_features/titleText \"Muscular Features\"", app.Run("screen"));
            }
            finally { Environment.SetEnvironmentVariable("ATLAS_CONTENT_SERVER", null); }
        }

        [Theory]
        [InlineData("tablet")]
        [InlineData("phone")]
        public void BuyingFailsAndRestoreFindsNothing(string device)
        {
            var app = Start(device);
            Open(app, device);
            app.Run("wait 5");
            app.Run("press Canvas/Store/skeletal_landmarks/buyBtn");
            string bought = app.Run("screen");
            Assert.Contains("purchase skeletallandmarks failed", bought);
            Assert.Contains("ui Canvas/Store/skeletal_landmarks/buyText \"Buy\"", bought);
            Assert.False(IAPProductManager.instance.GetPurchased(IAPProductManager.SKELETON_ID));
            app.Run("press Canvas/Store/restoreBtn");
            Assert.Contains("alert Nothing to restore", app.Run("screen"));
            Assert.Equal("", app.Run("click OK"));
            Assert.Null(DialogManager.OpenButtons);
        }

        // the tablet's box store button and a locked muscle action open the store through the tablet's bars
        [Fact]
        public void TabletBoxAndLockedActionOpenTheStoreOnTheBars()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("tap 440 133");
            app.Run("press Canvas/ContentBox/mainButtonsObject/iapButton");
            Assert.Contains("ui iPadCanvas/Bars/bottomBarStore toggle on", app.Run("screen"));
            app.Run("press iPadCanvas/Bars/bottomBarStore");
            Assert.DoesNotContain("ui Canvas/Store/restoreBtn", app.Run("screen"));
            Packs(app);
            app.Run("wait 40");
            app.Run("press Muscle Actions");
            app.Run("click Elbow Flexion");
            string store = app.Run("screen");
            Assert.Contains("ui Canvas/Store/restoreBtn button", store);
            Assert.Contains("ui iPadCanvas/Bars/bottomBarStore toggle on", store);
        }

        [Fact]
        public void BoughtPackDownloadsFromTheContentServerAndItsPaidMoviePlays()
        {
            using var server = ContentServer.Server.Start();
            Environment.SetEnvironmentVariable("ATLAS_CONTENT_SERVER", server.Url);
            try
            {
                var app = Start("tablet");
                Packs(app);
                app.Run("press Bones and Skeletal Muscles");
                Assert.Contains("anipack1_thumb_02 dimmed", app.Run("screen"));
                Unibiller.MarkPurchasedForTest("bonesskeletal");
                app.Run("wait 10");
                string done = app.Run("screen");
                Assert.Contains("Bones and Skeletal Muscles", done.Split('\n').Single(l => l.StartsWith("alert")));
                app.Run("press Bones and Skeletal Muscles");
                Assert.DoesNotContain("dimmed", app.Run("screen"));
                app.Run("click Skeletal Muscle Contraction");
                Assert.Contains("/movies/bonesskeletal/muscle_contraction.mp4", app.Run("screen"));
            }
            finally { Environment.SetEnvironmentVariable("ATLAS_CONTENT_SERVER", null); }
        }

        [Fact]
        public void PacksShowTheirMoviesFreeOnesPlayPaidOnesAreDimmedAndOpenTheStore()
        {
            // a copy of the paid movie in the data folder does not make it play: it was never bought
            string copy = Path.Combine(Environment.GetEnvironmentVariable("ATLAS_DATA"), "movies", "cellstissues");
            Directory.CreateDirectory(copy);
            File.WriteAllText(Path.Combine(copy, "protein_synthesis"), "movie");
            var app = Start("tablet");
            Packs(app);
            app.Run("press Cells and Tissues");
            string pack = app.Run("screen");
            Assert.Contains("ui Canvas/GridScreen/titleText \"Cells and Tissues\"", pack);
            Assert.Contains("Name \"Protein Synthesis\"", pack);
            Assert.Contains("anipack2_thumb_02 dimmed", pack);
            Assert.DoesNotContain("anipack2_thumb_01 dimmed", pack);
            app.Run("click Cell Division: Mitosis");
            Assert.Contains("movie cell_division.mp4", app.Run("screen"));
            app.Run("click Protein Synthesis");
            app.Run("wait 40");
            string store = app.Run("screen");
            Assert.Contains("ui Canvas/Store/animations/pack0/titleText \"Cells and Tissues\"", store);
            Assert.DoesNotContain("movie protein_synthesis", store);
            app.Run("press Canvas/Store/animations/pack0/image");   // the pack's free preview
            Assert.Equal(2, app.Run("screen").Split('\n').Count(l => l == "movie cell_division.mp4"));
        }

        // the phone's own menu: Animations, a pack, a locked movie opens the menu's store at the pack
        static void PhonePack(Host.Player app)
        {
            foreach (string step in new[] { "wait 5", "click Accept", "click Animations", "click Bones and Skeletal Muscles" })
                app.Run(step);
        }

        [Fact]
        public void PhoneMenusStoreShowsThePriceBuyingFailsWithItsPopupRestoreFindsNothing()
        {
            using var online = ContentServer.Server.Start();
            Environment.SetEnvironmentVariable("ATLAS_CONTENT_SERVER", online.Url);
            try
            {
                var app = Start("phone");
                PhonePack(app);
                app.Run("click Muscle Contraction");
                app.Run("wait 5");
                Assert.Contains("\"$1.99\" style=popupStoreTextGray", app.Run("screen"));
                app.Run("click btn_buy_en_hd");
                string failed = app.Run("screen");
                Assert.Contains("purchase bonesskeletal failed", failed);
                Assert.Contains("\"The purchase could not be completed.\" style=popupBox", failed);
                app.Run("click Ok");
                Assert.DoesNotContain("could not be completed", app.Run("screen"));
                app.Run("click Muscle Contraction");
                app.Run("click btn_restore");
                Assert.Contains("alert Nothing to restore", app.Run("screen"));
            }
            finally { Environment.SetEnvironmentVariable("ATLAS_CONTENT_SERVER", null); }
        }

        [Fact]
        public void PhoneMenusBoughtPackIsUnlockedAndPlaysItsDownloadedMovie()
        {
            using var server = ContentServer.Server.Start();
            Environment.SetEnvironmentVariable("ATLAS_CONTENT_SERVER", server.Url);
            try
            {
                var app = Start("phone");
                PhonePack(app);
                Assert.Contains("im_locked_en", app.Run("screen"));
                Unibiller.MarkPurchasedForTest("bonesskeletal");
                app.Run("wait 10");
                Assert.DoesNotContain("im_locked_en", app.Run("screen"));
                app.Run("click Muscle Contraction");
                Assert.Contains("/movies/bonesskeletal/muscle_contraction.mp4", app.Run("screen"));
            }
            finally { Environment.SetEnvironmentVariable("ATLAS_CONTENT_SERVER", null); }
        }

        [Fact]
        public void DownloadThatFailsWaitsForTheBuyButtonToTryAgain()
        {
            var app = Start("tablet");
            Open(app, "tablet");
            Unibiller.MarkPurchasedForTest("cellstissues");
            app.Run("wait 5");
            Assert.Contains("alert Download error", app.Run("screen"));
            for (int swipe = 0; swipe < 3; swipe++)
            {
                app.Run("drag 800 400 200 400");
                app.Run("wait 40");
            }
            Assert.Contains("pack1/buyText \"Download\"", app.Run("screen"));
            using var server = ContentServer.Server.Start();
            Environment.SetEnvironmentVariable("ATLAS_CONTENT_SERVER", server.Url);
            try
            {
                app.Run("click OK");
                app.Run("press Canvas/Store/animations/pack1/buyBtn");
                app.Run("wait 5");
                Assert.Contains("pack1/buyText \"Purchased\"", app.Run("screen"));
            }
            finally { Environment.SetEnvironmentVariable("ATLAS_CONTENT_SERVER", null); }
        }
    }
}
