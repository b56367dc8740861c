/*
 * Draws the tips overlay and the in-app store screen in immediate-mode GUI, answers native alert
 * buttons, and runs the screenshot coroutines. The draw methods rebuild their layout on every GUI
 * pass from the screen size and getRetinaFactor(). They read shared menu state such as
 * retinaDisplay, currentPurchaseScreen and the bar heights. AlertButtonClicked and openShareWindow
 * use the same button labels, so a "Store" press from the share alert sends the user to the
 * purchase screen. Both coroutines wait for the end of the frame, then save the screen and set a
 * PlayerPrefs flag when they finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class guiMenu
{
	/// <summary>
	/// Centers an orientation-specific overlay in the space between the top and bottom bars. In
	/// landscape the image is 1024x544 and in portrait it is 600x1024, both scaled by
	/// getRetinaFactor(). For example, with a 1280x800 screen, factor 1, topBarHeight 60 and
	/// bottomBarHeight 40, the image sits at x=(1280-1024)/2=128 and y=(800-40-60-544)/2+60=138.
	/// </summary>
	public void displayTips()
	{
		if (UnityEngine.Screen.width > UnityEngine.Screen.height)
		{
			// The texture path is built from the resolution folder ("standard" or "retina") plus
			// the orientation suffix, so each branch loads the image that matches its own size.
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((UnityEngine.Screen.width - 1024 * getRetinaFactor()) / 2, (UnityEngine.Screen.height - bottomBarHeight - topBarHeight - 544 * getRetinaFactor()) / 2 + topBarHeight, 1024 * getRetinaFactor(), 544 * getRetinaFactor()), (UnityEngine.Texture) UnityEngine.Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("tut_", !retinaDisplay ? "standard" : "retina"), "/Nav_Overlay_"), UnityEngine.Screen.width <= UnityEngine.Screen.height ? "Portrait" : "Landscape")));
		}
		else
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((UnityEngine.Screen.width - 600 * getRetinaFactor()) / 2, (UnityEngine.Screen.height - bottomBarHeight - topBarHeight - 1024 * getRetinaFactor()) / 2 + topBarHeight, 600 * getRetinaFactor(), 1024 * getRetinaFactor()), (UnityEngine.Texture) UnityEngine.Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("tut_", !retinaDisplay ? "standard" : "retina"), "/Nav_Overlay_"), UnityEngine.Screen.width <= UnityEngine.Screen.height ? "Portrait" : "Landscape")));
		}

		// An invisible button covers the whole screen, so a tap anywhere closes the tips. It is
		// placed after the overlay so it sits above it.
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), string.Empty, "noBG"))
		{
			tipsFlag = false;
			// Once tipsFlag is off nothing refers to the overlay any more, so unloading unused
			// assets and forcing a collection lets the large texture be freed.
			UnityEngine.Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
	}

	/// <summary>
	/// Draws the freemium purchase page. It only draws: every element is a texture or box, not a
	/// GUI button, so taps are not read here. currentPurchaseScreen must be a valid index into
	/// currencyStrings, and it also picks which page dot is green.
	/// </summary>
	public virtual void displayInAppPurchaseFreemium()
	{
		int headerHeight = default(int);
		int spacerHeight = default(int);
		// "hd" or "sd" is appended to each store texture name so that it matches the display
		// resolution.
		string resString = null;
		int purchaseScreenWidth = default(int);
		int purchaseScreenHeight = default(int);
		int footerHeight = default(int);
		int dotSprite = default(int);
		int dotIndex = default(int);
		string dotTextureURL = null;
		if (retinaDisplay == true)
		{
			resString = "hd";
		}
		else
		{
			resString = "sd";
		}

		reposition(false);
		// A full-screen white box covers the scene unless the store assets are loaded and
		// previewMode is also on. While the assets are still loading, the user sees only white.
		if (refMan.externalAssetFunctions().freemiumStoreLoaded != true || previewMode != true)
		{
			UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), string.Empty, "whiteBox");
		}

		if (refMan.externalAssetFunctions().freemiumStoreLoaded == true)
		{
			// Portrait and landscape use the same set of elements. Only the sizes differ, plus the
			// vertical position of the try-it image (540 against 313).
			if (UnityEngine.Screen.height > UnityEngine.Screen.width)
			{
				purchaseScreenHeight = 802 * getRetinaFactor();
				purchaseScreenWidth = (740 * getRetinaFactor());
				headerHeight = (46 * getRetinaFactor());
				spacerHeight = (10 * getRetinaFactor());
				// footerHeight is the height of the framed content area under the spacer, not of a
				// footer. Whatever screen height is left below that area is filled with gray.
				footerHeight = (801 * getRetinaFactor());
				dotSprite = (15 * getRetinaFactor());
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, headerHeight), UnityEngine.Resources.Load("in_app_store/universal/bg_tealswatch") as UnityEngine.Texture2D);
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, headerHeight, UnityEngine.Screen.width, spacerHeight), UnityEngine.Resources.Load("in_app_store/universal/bg70grayswatch") as UnityEngine.Texture2D);
				// The two dotSprite-wide gray strips frame the content area on the left and right
				// edges.
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, headerHeight + spacerHeight, dotSprite, footerHeight), UnityEngine.Resources.Load("in_app_store/universal/bg70grayswatch") as UnityEngine.Texture2D);
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width - dotSprite, headerHeight + spacerHeight, dotSprite, footerHeight), UnityEngine.Resources.Load("in_app_store/universal/bg70grayswatch") as UnityEngine.Texture2D);
				// Portrait example with factor 1 and a screen height of 1024: the content area
				// ends at 46+10+801=857, so this gray fill starts at y=857 and is 167 tall. The
				// description text below starts at y=862.
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, headerHeight + spacerHeight + footerHeight, UnityEngine.Screen.width, UnityEngine.Screen.height - headerHeight - spacerHeight - footerHeight), UnityEngine.Resources.Load("in_app_store/universal/bg70grayswatch") as UnityEngine.Texture2D);
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(8 * getRetinaFactor(), 7 * getRetinaFactor(), 54 * getRetinaFactor(), 31 * getRetinaFactor()), UnityEngine.Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("in_app_store/", texFolder), "/btn_restore_en_"), resString)) as UnityEngine.Texture2D);
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width - 41 * getRetinaFactor(), 2 * getRetinaFactor(), 31 * getRetinaFactor(), 36 * getRetinaFactor()), UnityEngine.Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("in_app_store/", texFolder), "/btn_xclose_en_"), resString)) as UnityEngine.Texture2D);
				// The buy image is centered horizontally, 98 units above the bottom edge.
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((UnityEngine.Screen.width - 190 * getRetinaFactor()) / 2, UnityEngine.Screen.height - 98 * getRetinaFactor(), 190 * getRetinaFactor(), 29 * getRetinaFactor()), UnityEngine.Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("in_app_store/", texFolder), "/btn_buy_en_"), resString)) as UnityEngine.Texture2D);
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(26 * getRetinaFactor(), 540 * getRetinaFactor(), 88 * getRetinaFactor(), 292 * getRetinaFactor()), UnityEngine.Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("freemium/ipad/", texFolder), "/image_tryit_en_"), resString)) as UnityEngine.Texture2D);
				UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, headerHeight), "All Body Systems", "popupStoreTextLarge");
				UnityEngine.GUI.Box(new UnityEngine.Rect((UnityEngine.Screen.width - 768 * getRetinaFactor()) / 2, headerHeight + spacerHeight + footerHeight + 5 * getRetinaFactor(), 768 * getRetinaFactor(), 30 * getRetinaFactor()), "Add all 3,600+ anatomical structures throughout the entire body.", "popupStoreText");
				dotIndex = 0;
				for (; dotIndex < availablePurchases; dotIndex++)
				{
					if (dotIndex == currentPurchaseScreen)
					{
						dotTextureURL = RuntimeServices.op_Addition("im_circlegreen_en_", resString);
					}
					else
					{
						dotTextureURL = RuntimeServices.op_Addition("im_circlewhite_en_", resString);
					}

					// The row of dots is centered as a group. Each dot is 15*factor wide with
					// inAppDotSpacing between dots. For example, with 3 purchases, factor 1 and
					// spacing 10, the step is 25 and the row is 2*25+15=65 wide. Dot i is drawn at
					// half of 65 left of center plus 25*i.
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((UnityEngine.Screen.width / 2 - ((availablePurchases - 1) * ((15 * getRetinaFactor()) + inAppDotSpacing) + 15 * getRetinaFactor()) / 2 + dotIndex * ((15 * getRetinaFactor()) + inAppDotSpacing)), UnityEngine.Screen.height - 30 * getRetinaFactor(), 15 * getRetinaFactor(), 15 * getRetinaFactor()), UnityEngine.Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("in_app_store/", texFolder), "/"), dotTextureURL)) as UnityEngine.Texture2D);
				}

				// The price text for the current page is placed in a 200-wide box centered
				// horizontally in the bottom 170 units of the screen.
				UnityEngine.GUI.Box(new UnityEngine.Rect((UnityEngine.Screen.width / 2 - (200 * getRetinaFactor()) / 2), UnityEngine.Screen.height - 170 * getRetinaFactor(), 200 * getRetinaFactor(), 170 * getRetinaFactor()), currencyStrings[currentPurchaseScreen], "popupStoreTextGray");
			}
			else
			{
				purchaseScreenHeight = (566 * getRetinaFactor());
				purchaseScreenWidth = (997 * getRetinaFactor());
				headerHeight = (46 * getRetinaFactor());
				spacerHeight = (9 * getRetinaFactor());
				footerHeight = (564 * getRetinaFactor());
				dotSprite = (15 * getRetinaFactor());
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, headerHeight), UnityEngine.Resources.Load("in_app_store/universal/bg_tealswatch") as UnityEngine.Texture2D);
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, headerHeight, UnityEngine.Screen.width, spacerHeight), UnityEngine.Resources.Load("in_app_store/universal/bg70grayswatch") as UnityEngine.Texture2D);
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, headerHeight + spacerHeight, dotSprite, footerHeight), UnityEngine.Resources.Load("in_app_store/universal/bg70grayswatch") as UnityEngine.Texture2D);
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width - dotSprite, headerHeight + spacerHeight, dotSprite, footerHeight), UnityEngine.Resources.Load("in_app_store/universal/bg70grayswatch") as UnityEngine.Texture2D);
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, headerHeight + spacerHeight + footerHeight, UnityEngine.Screen.width, UnityEngine.Screen.height - headerHeight - spacerHeight - footerHeight), UnityEngine.Resources.Load("in_app_store/universal/bg70grayswatch") as UnityEngine.Texture2D);
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(8 * getRetinaFactor(), 7 * getRetinaFactor(), 54 * getRetinaFactor(), 31 * getRetinaFactor()), UnityEngine.Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("in_app_store/", texFolder), "/btn_restore_en_"), resString)) as UnityEngine.Texture2D);
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width - 41 * getRetinaFactor(), 2 * getRetinaFactor(), 31 * getRetinaFactor(), 36 * getRetinaFactor()), UnityEngine.Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("in_app_store/", texFolder), "/btn_xclose_en_"), resString)) as UnityEngine.Texture2D);
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((UnityEngine.Screen.width - 190 * getRetinaFactor()) / 2, UnityEngine.Screen.height - 98 * getRetinaFactor(), 190 * getRetinaFactor(), 29 * getRetinaFactor()), UnityEngine.Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("in_app_store/", texFolder), "/btn_buy_en_"), resString)) as UnityEngine.Texture2D);
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(26 * getRetinaFactor(), 313 * getRetinaFactor(), 88 * getRetinaFactor(), 292 * getRetinaFactor()), UnityEngine.Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("freemium/ipad/", texFolder), "/image_tryit_en_"), resString)) as UnityEngine.Texture2D);
				UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, headerHeight), "All Body Systems", "popupStoreTextLarge");
				UnityEngine.GUI.Box(new UnityEngine.Rect((UnityEngine.Screen.width - 768 * getRetinaFactor()) / 2, headerHeight + spacerHeight + footerHeight + 5 * getRetinaFactor(), 768 * getRetinaFactor(), 30 * getRetinaFactor()), "Add all 3,600+ anatomical structures throughout the entire body.", "popupStoreText");
				dotIndex = 0;
				for (; dotIndex < availablePurchases; dotIndex++)
				{
					if (dotIndex == currentPurchaseScreen)
					{
						dotTextureURL = RuntimeServices.op_Addition("im_circlegreen_en_", resString);
					}
					else
					{
						dotTextureURL = RuntimeServices.op_Addition("im_circlewhite_en_", resString);
					}

					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((UnityEngine.Screen.width / 2 - ((availablePurchases - 1) * ((15 * getRetinaFactor()) + inAppDotSpacing) + 15 * getRetinaFactor()) / 2 + dotIndex * ((15 * getRetinaFactor()) + inAppDotSpacing)), UnityEngine.Screen.height - 30 * getRetinaFactor(), 15 * getRetinaFactor(), 15 * getRetinaFactor()), UnityEngine.Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("in_app_store/", texFolder), "/"), dotTextureURL)) as UnityEngine.Texture2D);
				}

				UnityEngine.GUI.Box(new UnityEngine.Rect((UnityEngine.Screen.width / 2 - (200 * getRetinaFactor()) / 2), UnityEngine.Screen.height - 170 * getRetinaFactor(), 200 * getRetinaFactor(), 170 * getRetinaFactor()), currencyStrings[currentPurchaseScreen], "popupStoreTextGray");
			}

			UnityEngine.GUI.Label(new UnityEngine.Rect(0, 0, 0, 0), string.Empty, "whiteBox");
		}
	}

	/// <summary>
	/// Handles each button label from the native alerts. Any label that matches none of the four
	/// branches does nothing.
	/// </summary>
	public virtual void AlertButtonClicked(string buttonLabel)
	{
		// "Ok" leaves drawing mode. It restores auto-rotation, removes the text boxes, clears the
		// saved rotation-stop flag, deactivates the telestrater and turns the joystick and wheel
		// back on.
		if (buttonLabel == "Ok")
		{
			drawFlag = false;
			toggleAutoRotate(true);
			textboxesVisible = false;
			textboxMgr.DestroyTextboxes();
			UnityEngine.PlayerPrefs.SetInt("_rotationStopped", 0);
			refMan.telestrater().setActive(drawFlag);
			refMan.main_VB().setJoystickEnabled(true);
			refMan.main_VB().setWheelEnabled(true);
			quickviewsFlag = true;
			if ((ppOrientation >= 2 || testLandscape == true) && refMan.systemLoader().currentLanguage != "en")
			{
				landscapeOffset = 0;
			}
			else
			{
				landscapeOffset = 0;
			}

			refMan.telestrater().useMarker();
		}
		else if (buttonLabel == "Close")
		{
			UnityEngine.Application.Quit();
		}
		else if (buttonLabel == "Return to Atlas")
		{
			resetFadeTimes();
			refMan.menuSwipeController().stopSwipe();
			notecardFlag = false;
			moreFlag = false;
			editScreensMode = false;
			editingNotecards = false;
			if (isQuizModeActive == true)
			{
				leaveQuizMenuMode();
				refMan.quizManager().endQuiz();
				reposition(true);
				refMan.quickviewLoader().quickviewsSelection = "skeletal";
			}
			else if (animationsFlag == true)
			{
				animationsFlag = false;
				refMan.quickviewLoader().quickviewsSelection = "skeletal";
			}

			UnityEngine.Debug.Log(RuntimeServices.op_Addition("SETTING QUICKVIEWSSELECTION! ", refMan.quickviewLoader().lastQuickviewsSelection));
			// The previous quickview selection is applied after the mode-specific branches. Then
			// the notecard thumbnails are swapped for quickview thumbnails.
			refMan.quickviewLoader().quickviewsSelection = refMan.quickviewLoader().lastQuickviewsSelection;
			refMan.notecardSaver().unloadNotecardThumbs();
			loadAllQuickviewsThumbs();
		}
		else if (buttonLabel == "Store")
		{
			currentPurchaseScreen = 0;
			toggleInAppPurchase(true);
		}
	}

	/// <summary>
	/// Shows the share-link alert once. The flag is cleared before the message is built, so later
	/// calls do nothing until something sets it again.
	/// </summary>
	public virtual void openShareWindow()
	{
		if (shareLinkVersionFlag == true)
		{
			shareLinkVersionFlag = false;
			string alertString = null;
			// Messages are checked in order. First come the freemium-sense flag and an unpurchased
			// freemium copy, which share the same text. Then comes a link from an older version.
			// Otherwise the text for a newer version is read from uiTextHash.
			if (shareLinkFreemiumSenseFlag == true)
			{
				alertString = "We noticed that you have not yet purchased All Body Systems. That means this shared view may be incomplete. Visit the Store to learn about purchase options.";
			}
			else if (freemium == true && purchased == false)
			{
				alertString = "We noticed that you have not yet purchased All Body Systems. That means this shared view may be incomplete. Visit the Store to learn about purchase options.";
			}
			else if (shareLinkOlder == true)
			{
				alertString = refMan.systemLoader().uiTextHash["incorrect_share_link_version_old"] as string;
			}
			else
			{
				// The key ends in "amazon" or "google" depending on isAmazonVersion, so each build
				// shows its own wording.
				alertString = refMan.systemLoader().uiTextHash[RuntimeServices.op_Addition("incorrect_share_link_version_new_", !isAmazonVersion ? "google" : "amazon")] as string;
			}

			// Unpurchased users get a second "Store" button. That label matches the "Store" branch
			// of AlertButtonClicked.
			if (shareLinkFreemiumSenseFlag == true || (freemium == true && purchased == false))
			{
				EtceteraAndroid.showAlert("Alert", alertString, "Continue", "Store");
			}
			else
			{
				EtceteraAndroid.showAlert("Alert", alertString, "Ok ");
			}
		}
	}

	public virtual int getCurrentPurchaseScreen()
	{
		return currentPurchaseScreen;
	}

	/// <summary>
	/// Passing true turns on auto-rotation. Passing false locks the screen to the device's current
	/// orientation. If the device reports any other orientation, such as face up, face down or
	/// unknown, the screen orientation is left as it is.
	/// </summary>
	public virtual void toggleAutoRotate(bool val)
	{
		if (val == true)
		{
			UnityEngine.Screen.orientation = UnityEngine.ScreenOrientation.AutoRotation;
		}
		else if (UnityEngine.Input.deviceOrientation == UnityEngine.DeviceOrientation.Portrait)
		{
			UnityEngine.Screen.orientation = UnityEngine.ScreenOrientation.Portrait;
		}
		else if (UnityEngine.Input.deviceOrientation == UnityEngine.DeviceOrientation.PortraitUpsideDown)
		{
			UnityEngine.Screen.orientation = UnityEngine.ScreenOrientation.PortraitUpsideDown;
		}
		else if (UnityEngine.Input.deviceOrientation == UnityEngine.DeviceOrientation.LandscapeLeft)
		{
			UnityEngine.Screen.orientation = UnityEngine.ScreenOrientation.LandscapeLeft;
		}
		else if (UnityEngine.Input.deviceOrientation == UnityEngine.DeviceOrientation.LandscapeRight)
		{
			UnityEngine.Screen.orientation = UnityEngine.ScreenOrientation.LandscapeRight;
		}
	}

	/// <summary>
	/// Coroutine that saves a screenshot after the current frame has finished rendering.
	/// </summary>
	[Serializable]
	internal sealed class SaveScreenshotRoutine : Boo.Lang.GenericGenerator<WaitForEndOfFrame>
	{
		internal guiMenu self;

		public SaveScreenshotRoutine(guiMenu self_)
		{
			self = self_;
		}

		public override IEnumerator<WaitForEndOfFrame> GetEnumerator()
		{
			return new Enumerator(self);
		}

		[Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForEndOfFrame>, System.Collections.IEnumerator
		{
			internal guiMenu self;

			public Enumerator(guiMenu self_)
			{
				self = self_;
			}

			/// <summary>
			/// The state starts at 0 and goes to the default branch. That branch sets
			/// tookScreenshot and yields WaitForEndOfFrame, moving to state 2. On the next step,
			/// state 2 saves the screenshot, sets _saveScreenshotFinished to 1 and moves to state
			/// 1. State 1 always returns false, so the coroutine has ended.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// Saving after the end-of-frame wait means the whole rendered frame is
					// captured.
					self.saveScreenshot();
					UnityEngine.PlayerPrefs.SetInt("_saveScreenshotFinished", 1);
					YieldDefault(1);
					return false;
				default:
					self.tookScreenshot = true;
					return Yield(2, new UnityEngine.WaitForEndOfFrame());
				}
			}
		}
	}

	/// <summary>
	/// Coroutine that captures the screen after rendering and opens the email composer with the
	/// capture. When sendingLink is true, a link to the same view is added.
	/// </summary>
	[Serializable]
	internal sealed class EmailScreenshotRoutine : Boo.Lang.GenericGenerator<WaitForEndOfFrame>
	{
		internal bool sendingLink;

		internal guiMenu self;

		public EmailScreenshotRoutine(bool sendingLink, guiMenu self_)
		{
			this.sendingLink = sendingLink;
			self = self_;
		}

		public override IEnumerator<WaitForEndOfFrame> GetEnumerator()
		{
			return new Enumerator(sendingLink, self);
		}

		[Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForEndOfFrame>, System.Collections.IEnumerator
		{
			internal string imageURL;

			internal string body;

			internal string timeline;

			internal string genderCode;

			internal bool sendingLink;

			internal guiMenu self;

			public Enumerator(bool sendingLink, guiMenu self_)
			{
				this.sendingLink = sendingLink;
				self = self_;
			}

			/// <summary>
			/// The state steps are the same as in SaveScreenshotRoutine: set tookScreenshot and
			/// wait for the end of the frame, then do the work in state 2 and finish through state
			/// 1.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					self.saveScreenshot();
					// saveScreenshot must run first, because lastScreenshotURL is read straight
					// afterward and is then passed to the composer as the image.
					imageURL = self.lastScreenshotURL;
					UnityEngine.Debug.Log(RuntimeServices.op_Addition("newImageURL: ", imageURL));
					// The body stays empty unless a link is requested, so a plain screenshot email
					// carries only the image.
					body = string.Empty;
					if (sendingLink == true)
					{
						timeline = null;
						genderCode = null;
						// The current quickview timeline is generated and then encoded, so it can
						// be placed in the link target.
						timeline = self.refMan.quickviewSaver().generateTimeline();
						timeline = TimelineLinkFunctions.encode(timeline);
						// The gender is stored as one letter in the link: "Y" for male and "X" for
						// any other value.
						if (self.refMan.genderManager().getGender() == "male")
						{
							genderCode = "Y";
						}
						else
						{
							genderCode = "X";
						}

						UnityEngine.Debug.Log(RuntimeServices.op_Addition("TIMELINE: ", timeline));
						// The link target is made of the current version, the encoded scene, the
						// gender letter and the encoded timeline, in that order. The same target
						// is used twice, once as the href and once as the visible link text.
						body = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Have Human Anatomy Atlas for Android?<br /><br /> Use the link below to view the attached screenshot in a 3D environment. Rotate the image. Zoom in. Dissect. Read definitions. Hear pronunciations.<br /><br / ><a href=\"http://apps.atlas-vendor.example/atlas_android/index.php?target=", TimelineLinkFunctions.getCurrentVersion()), TimelineLinkFunctions.encodeCurrentScene(self.currExtraScene)), genderCode), timeline), "\">http://apps.atlas-vendor.example/atlas_android/index.php?target="), TimelineLinkFunctions.getCurrentVersion()), TimelineLinkFunctions.encodeCurrentScene(self.currExtraScene)), genderCode), timeline), "</a>");
					}

					EtceteraAndroid.showEmailComposer(string.Empty, "Human Anatomy Atlas Screenshot", body, true, imageURL);
					// _emailFinished is set only after the composer has been called. Code that
					// polls this key sees the email step as done at that point.
					UnityEngine.PlayerPrefs.SetInt("_emailFinished", 1);
					YieldDefault(1);
					return false;
				default:
					self.tookScreenshot = true;
					return Yield(2, new UnityEngine.WaitForEndOfFrame());
				}
			}
		}
	}
}
