using Host;
using Xunit;

namespace Atlas.Tests
{
    // Quizzes, on both devices: "Bones of the Skull" shows the Skull (Frontal Bone above the Mandible) and asks
    // for each of them, in an order the quiz draws. The tablet picks it in its quiz grid, the phone in its menu's
    // Quizzes (home screen) > Skeletal > Skull.
    public class QuizTests : AppTest
    {
        static readonly string[] Frontal = { "512 115", "568 150" }, Mandible = { "512 330", "568 275" };

        Player ChooseSkullQuiz(string device)
        {
            var app = Start(device);
            app.Run("wait 5");
            if (device == "tablet")
            {
                app.Run("press iPadCanvas/Bars/bottomBarQuiz");
                app.Run("wait 40");
                app.Run("press Canvas/GridScreen/Pages/thumbsParent/ThumbnailButton(Clone)");
            }
            else
            {
                app.Run("click Accept");
                app.Run("click Quizzes");
                app.Run("click Skeletal");
                app.Run("tap 568 260");  // the first quiz's row, "Skull"
            }
            app.Run("wait 60");
            return app;
        }

        // taps the structure the question asks for, or the other one
        static void Answer(Player app, string device, bool right)
        {
            int d = device == "tablet" ? 0 : 1;
            bool frontal = app.Run("screen").Contains("\"Select the frontal bone.\"") == right;
            app.Run("tap " + (frontal ? Frontal[d] : Mandible[d]));
        }

        // during a quiz the quiz screen's hide and fade buttons are the content box's
        [Fact]
        public void QuizScreensHideAndFadeButtons()
        {
            var app = ChooseSkullQuiz("tablet");
            app.Run("tap " + Frontal[0]);
            app.Run("press Canvas/QuizScreen/hideButton");
            Assert.Contains("body Frontal Bone~002101 hidden selected", app.Run("screen"));
            app.Run("press Canvas/QuizScreen/hideButton");
            app.Run("press Canvas/QuizScreen/fadeOthersButton");
            Assert.Contains("body Mandible~002102 faded", app.Run("screen"));
        }

        [Theory, InlineData("tablet"), InlineData("phone")]
        public void ChoosingAQuizSetsUpItsViewAndAsksTheFirstQuestion(string device)
        {
            string screen = ChooseSkullQuiz(device).Run("screen");
            Assert.Contains("\"Question 1 of 2\"", screen);
            Assert.Matches("gui label .*\"Select the (frontal bone|mandible)\\.\"", screen);
            Assert.Contains("body Frontal Bone~002101 shown", screen);
            Assert.Contains("body Mandible~002102 shown", screen);
            Assert.Contains("body Sternum~002201 hidden", screen);
            Assert.Contains("pivot=(-3.0, 2.0, 0.0)", screen);
            if (device == "tablet")
            {
                Assert.Contains("ui Canvas/QuizScreen/titleText \"Bones of the Skull\"", screen);
                Assert.Contains("\"Bones of the Skull\" style=topBarText", screen);
                Assert.Contains("gui button [52,122 120x30] \"Refresh View\" style=navButton", screen);
            }
        }

        [Theory, InlineData("tablet"), InlineData("phone")]
        public void RightAnswerCountsWrongOnesUseTriesThenTheAnswerIsSelected(string device)
        {
            var app = ChooseSkullQuiz(device);
            Answer(app, device, true);
            app.Run("click Submit");
            Assert.Contains("\"Correct!\"", app.Run("screen"));
            app.Run("click Next");
            Assert.Contains("\"Question 2 of 2\"", app.Run("screen"));
            bool frontal = app.Run("screen").Contains("\"Select the frontal bone.\"");
            for (int tries = 2; tries >= 1; tries--)
            {
                Answer(app, device, false);
                app.Run("click Submit");
                Assert.Contains("\"Incorrect. Tries left: " + tries + "\"", app.Run("screen"));
                app.Run("click Try Again");
            }
            Answer(app, device, false);
            app.Run("click Submit");
            string screen = app.Run("screen");
            Assert.Contains("\"The answer is selected.\"", screen);
            Assert.Contains(frontal ? "body Frontal Bone~002101 shown selected" : "body Mandible~002102 shown selected", screen);
        }

        [Theory, InlineData("tablet"), InlineData("phone")]
        public void FinalResultsShowTheScoreAndDoneReturnsToTheAtlas(string device)
        {
            var app = ChooseSkullQuiz(device);
            Answer(app, device, true);
            app.Run("click Submit");
            app.Run("click Next");
            Answer(app, device, false);
            app.Run("click Submit");
            app.Run("click Show Answer");
            app.Run("click Next");
            Assert.Contains("You answered 1 of 2 questions correctly.", app.Run("screen"));
            app.Run("click Done");
            app.Run("wait 60");
            string screen = app.Run("screen");
            Assert.DoesNotContain("quizPanel", screen);
            Assert.DoesNotContain("Canvas/QuizScreen", screen);
            Assert.Contains("body Sternum~002201 shown", screen);
        }

        // a started quiz turns the bars' buttons off (the tablet's, both of the phone's), ending it turns them on
        [Theory, InlineData("tablet", "iPadCanvas/Bars/topBarAtlas"), InlineData("phone", "iPhoneCanvas/BottomBarLandscape/barButtons/atlasToggle")]
        public void TheBarsAreOffWhileAQuizRuns(string device, string atlas)
        {
            var app = ChooseSkullQuiz(device);
            Assert.Contains("ui " + atlas + " toggle off disabled", app.Run("screen"));
            app.Run("click End Quiz");
            Assert.Contains("ui " + atlas + " toggle off\n", app.Run("screen"));
        }

        // the grid only starts the quiz picked in it: opening and closing it afterwards just shows the body
        [Fact]
        public void ClosingTheGridAfterAQuizDoesNotStartItAgain()
        {
            var app = ChooseSkullQuiz("tablet");
            app.Run("click End Quiz");
            app.Run("wait 60");
            Assert.Contains("gui button [52,154 120x30] \"Refresh View\" style=navButton", app.Run("screen"));
            app.Run("press iPadCanvas/Bars/topBarAtlas");
            app.Run("press iPadCanvas/Bars/topBarAtlas");
            app.Run("wait 60");
            Assert.DoesNotContain("Question 1 of 2", app.Run("screen"));
        }
    }
}
