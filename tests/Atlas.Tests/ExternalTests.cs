using System;
using Xunit;

namespace Atlas.Tests
{
    // What the app shows from outside and tells outside: the labels and pins the hosting page asks for, and the view
    // sent when q is pressed.
    public class ExternalTests : AppTest
    {
        [Fact]
        public void PhoneOtherAppsAndTheHomeScreensAdComeFromTheContentServer()
        {
            using var server = ContentServer.Server.Start();
            Environment.SetEnvironmentVariable("ATLAS_CONTENT_SERVER", server.Url);
            try
            {
                var app = Start("phone");
                app.Run("wait 5");
                app.Run("click Accept");
                app.Run("wait 20");
                app.Run("tap 700 300");     // the ad beside the home screen's buttons
                app.Run("click Continue");
                Assert.Contains("url http://www.product-site.example/atlas_android_overview/", app.Run("screen"));
                app.Run("click Other Apps");
                app.Run("wait 20");
                app.Run("click Skeleton Premium for Android");
                Assert.Contains("url https://play.google.com/store/apps/details?id=com.productvendor.skeleton", app.Run("screen"));
            }
            finally { Environment.SetEnvironmentVariable("ATLAS_CONTENT_SERVER", null); }
        }

        [Fact]
        public void PageLabelsAndPinsStructuresAsksForThePinsAndRemovesThem()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("press LabelFunctions.createLabelByID 002101");
            app.Run("press LabelFunctions.showLabels on");
            app.Run("press LabelFunctions.createPinByID 003101");
            app.Run("press LabelFunctions.createPinByID 004201");
            string drawn = app.Run("screen");
            Assert.Contains("\"Frontal Bone~002101\" style=labelStyle", drawn);
            Assert.Contains("[874,373 120x20] \"Aorta~004201\" style=labelStyle", drawn);
            app.Run("press LabelFunctions.requestPinnedObjects all");
            Assert.Contains("external unitySetPinnedObjects(3101,003101,4201,004201)", app.Run("screen"));
            app.Run("press LabelFunctions.removeLabelByID 002101");
            app.Run("press LabelFunctions.removePinByID 003101");
            app.Run("press LabelFunctions.requestPinnedObjects all");
            string after = app.Run("screen");
            Assert.Contains("external unitySetPinnedObjects(4201,004201)", after);
            Assert.DoesNotContain("Frontal Bone~002101\" style=labelStyle", after);
            Assert.DoesNotContain("Biceps", after.Substring(0, after.IndexOf("body ")));
        }

        [Fact]
        public void QSendsTheCurrentViewAsATimeline()
        {
            var app = Start("tablet");
            app.Run("wait 5");
            app.Run("tap 297 133");
            app.Run("key h");
            app.Run("tap 400 300");
            app.Run("key q");
            Assert.Contains("external quickviewResponse({0|1|cameraMove|0|0|0|0|0|20}{0||disableRender|Frontal Bone~002101}{0||select|Rectus Femoris~003201})", app.Run("screen"));
        }
    }
}
