using System.Linq;
using Xunit;

namespace Atlas.Tests
{
    // Search by name: the tablet's search button (UIBarManager.search) or the device's search key (F2) opens the
    // field and the keyboard; the results column lies on the right.
    public class SearchTests : AppTest
    {
        static string[] Results(string screen)
        {
            return screen.Split('\n').Where(l => l.StartsWith("gui button") && l.Contains("style=menuItemSearch")).Select(l => l.Split('"')[1]).ToArray();
        }

        [Fact]
        public void ResultsBestFirstAndATapSelectsAndGoesToIt()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press iPadCanvas/Bars/bottomBarSearch");
            app.Run("type cer");
            Assert.Equal(new[] { "Cerebrum", "Cerebellum", "Cervical Spinal Cord" }, Results(app.Run("screen")));
            app.Run("click Cerebellum");
            app.Run("wait 60");
            string flown = app.Run("screen");
            Assert.Contains("body Cerebellum~005102 shown selected", flown);
            Assert.Contains("body Cerebrum~005101 hidden", flown);
            Assert.Contains("distance=8 pivot=(3.0, 2.3, 0.0)", flown);
        }

        [Fact]
        public void TooShortTermAndNoMatchSayWhy()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press iPadCanvas/Bars/bottomBarSearch");
            app.Run("type ab");
            Assert.Contains("\"Please type at least 3 letters.\"", app.Run("screen"));
            app.Run("click ab");
            app.Run("type xyz");
            string none = app.Run("screen");
            Assert.Contains("\"No results found for \"xyz\".\"", none);
            Assert.DoesNotContain("3 letters", none);
        }

        [Fact]
        public void AToZIndexListsTheStructuresUnderALetterOfThisGender()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press iPadCanvas/Bars/bottomBarSearch");
            app.Run("click A-Z");
            Assert.Equal("Aorta", Results(app.Run("screen"))[0]);
            app.Run("click S");
            Assert.Equal(new[] { "Sartorius", "Sternum", "Superior Vena Cava" }, Results(app.Run("screen")));
            app.Run("click T");
            Assert.Equal(new[] { "Triceps Brachii" }, Results(app.Run("screen")));
        }

        [Fact]
        public void PhoneAToZIndexListsTheStructuresUnderALetter()
        {
            var app = Start("phone");
            app.Run("wait 5");
            app.Run("click Accept");
            app.Run("click Atlas");
            app.Run("key f2");
            app.Run("click A-Z");
            Assert.Equal("Aorta", Results(app.Run("screen"))[0]);
            app.Run("click S");
            Assert.Equal(new[] { "Sartorius", "Sternum", "Superior Vena Cava" }, Results(app.Run("screen")));
        }

        [Fact]
        public void PhoneSearchKeySearchesAWordInsideNames()
        {
            var app = Start("phone");
            app.Run("wait 5");
            app.Run("click Accept");
            app.Run("click Atlas");
            app.Run("key f2");
            app.Run("type brachii");
            Assert.Equal(new[] { "Biceps Brachii", "Triceps Brachii" }, Results(app.Run("screen")));
            app.Run("click Triceps Brachii");
            Assert.Contains("body Triceps Brachii~003102 shown selected", app.Run("screen"));
            // words all too short to search for find nothing
            foreach (string step in new[] { "key f2", "click Search", "type ab cd", "wait 5" })
                app.Run(step);
            string none = app.Run("screen");
            Assert.Empty(Results(none));
            Assert.Contains("\"No results for \"ab cd\".\"", none);
        }
    }
}
