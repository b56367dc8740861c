/*
 * Draws the phone menu's immediate-mode interface on every OnGUI pass and routes the user's taps.
 * OnGUI first applies any pending view change, then shows either the EULA or exactly one screen
 * from an if/else chain: purchase overlay, quickviews or quiz, animations, library, definition,
 * tools, the More submenus, home, the loading spinner, or the main in-system interface. After that
 * chain it draws quiz, purchase and alert overlays, so they sit on top of whichever screen was
 * chosen. The branches are driven by instance flags and PlayerPrefs keys. openShareWindow raises
 * one Android alert for a mismatched share link, and leaveHomeScreen clears homeFlag and unloads
 * other-product assets.
 */
using System;
using UnityEngine;

public partial class guiMenu_iPhone : guiMenu
{
	public override void OnGUI()
	{
		GUI.skin = vbSkin;
		// A pending view change is applied only on a pass where no finger is touching and a
		// previous pass has already set lateUpdateViewReady. For example, with lateUpdateView = 3
		// set while a finger is down, each pass keeps setting ready, and the first touch-free pass
		// copies 3 into systemSelectionIndex and resets the view to -1.
		if(lateUpdateView != -1)
		{
			if(lateUpdateViewReady && Input.touchCount == 0)
			{
				systemSelectionIndex = lateUpdateView;
				lateUpdateViewReady = false;
				lateUpdateView = -1;
			}
			else
			{
				lateUpdateViewReady = true;
			}
		}
		
		// Seeds the EULA key with 0 so a first launch reads as unread; the EULA is shown only
		// while showingEULA is also true.
		if(! PlayerPrefs.HasKey("_eula_read"))
		{
			PlayerPrefs.SetInt("_eula_read", 0);
		}
		
		if(PlayerPrefs.GetInt("_eula_read") == 0 && showingEULA == true)
		{
			displayEula();
		}
		else
		{
			// Once search has stopped while results or the A-Z index are still showing, the search
			// flag is cleared and the header restored.
			if((showSearchResults || showSearchAZIndex) && !refMan.searchFunctions().isSearching())
			{
				searchFlag = false;
				toggleHeader(true);
			}

			if(this.noResultsShowing)
			{
				searchFlag = false;
				toggleHeader(true);
			}
			
			// transformMat scales every GUI call below; the telestrater overlay later swaps in the
			// identity matrix and then restores this one.
			if(transformMat != null)
			{
				GUI.matrix = transformMat;
			}

			
			// On the freemium first screen, the buttons do not call billing directly; they write
			// PlayerPrefs flags such as _restoringPurchase or the purchasingStrings key set to 1.
			// The non-freemium branch below calls Unibiller instead.
			if(displayInAppPurchaseFlag && freemium && currentPurchaseScreen == 0)
			{
				// close
				if(GUI.Button( new Rect(Screen.width - 41*getRetinaFactor(), 2*getRetinaFactor(), 38*getRetinaFactor(), 46*getRetinaFactor()), string.Empty, "noBG"))
				{
					toggleInAppPurchase(false);
					// Returns to the quickview menu only when no view is selected, the home screen
					// is not active, and neither the animations nor the quiz button is recorded as
					// pressed. The same test follows each button here.
					if(PlayerPrefs.GetInt("_cocoa_flag_viewSelected") == 0 && !homeFlag && (PlayerPrefs.GetInt("_gui_buttonPress_animations") < 1) && (PlayerPrefs.GetInt("_gui_buttonPress_quiz") < 1))
					{
						showQuickviewMenu();
					}
				}
				
				//restore purchase
				if(GUI.Button( new Rect(8*getRetinaFactor(), 10*getRetinaFactor(), 97*getRetinaFactor(), 38*getRetinaFactor()), string.Empty, "noBG"))
				{
					PlayerPrefs.SetInt("_restoringPurchase", 1);
					toggleInAppPurchase(false);
					if(PlayerPrefs.GetInt("_cocoa_flag_viewSelected") == 0 && !homeFlag && (PlayerPrefs.GetInt("_gui_buttonPress_animations") < 1) && (PlayerPrefs.GetInt("_gui_buttonPress_quiz") < 1))
					{
						showQuickviewMenu();
					}
				}
				if(Screen.height > Screen.width)
				{
					for(int i = 0; i < availablePurchases; i++)
					{
						// The page dots are centred as a row. With 3 purchases, a retina factor of
						// 1 and a spacing of 10, the step is 39, the row is 2*39+29 = 107 wide,
						// and the dots start at Screen.width/2 - 53.5 and then step 39 to the
						// right.
						if(GUI.Button( new Rect(Screen.width/2 - ((availablePurchases-1)*(29*getRetinaFactor()+inAppDotSpacing) + 29*getRetinaFactor())/2 + i*(29*getRetinaFactor()+inAppDotSpacing),
						                        Screen.height - (35*getRetinaFactor()), 29*getRetinaFactor(), 29*getRetinaFactor()), string.Empty, "noBG"))
						{
							currentPurchaseScreen = i;
						}
					}
					
					if(GUI.Button( new Rect( (Screen.width - 230*getRetinaFactor())/2, Screen.height - (108*getRetinaFactor()), 230*getRetinaFactor(), 60*getRetinaFactor()), string.Empty, "noBG"))
					{
						// Buying is allowed only when the item is not flagged as purchased and its
						// label is not one of the status strings PURCHASED, UNAVAILABLE or
						// DOWNLOADING.
						if(!purchasedFlags[currentPurchaseScreen] && currencyStrings[currentPurchaseScreen] != "PURCHASED" && currencyStrings[currentPurchaseScreen] != "UNAVAILABLE" && currencyStrings[currentPurchaseScreen] != "DOWNLOADING")
						{
							PlayerPrefs.SetInt(purchasingStrings[currentPurchaseScreen], 1);
							toggleInAppPurchase(false);
							if(PlayerPrefs.GetInt("_cocoa_flag_viewSelected") == 0 && !homeFlag && (PlayerPrefs.GetInt("_gui_buttonPress_animations") < 1) && (PlayerPrefs.GetInt("_gui_buttonPress_quiz") < 1))
							{
								showQuickviewMenu();
							}
						}
					}
					
					// These empty buttons have no handler. They take up taps on the top strip and
					// on the area below the box, so controls drawn later in this pass under those
					// regions do not react.
					GUI.Button( new Rect(0, 0, Screen.width, 60), string.Empty, "noBG");
					// The y position works out to boxHeight + 60, so this rectangle runs from the
					// bottom of the box to the bottom of the screen.
					GUI.Button( new Rect(0, Screen.height-(Screen.height - boxHeight - 60), Screen.width, Screen.height - boxHeight - 60), string.Empty, "noBG");
				}
				else
				{
					for(int i = 0; i < availablePurchases; i++)
					{
						if(GUI.Button( new Rect(Screen.width/2 - ((availablePurchases-1)*(29*getRetinaFactor()+inAppDotSpacing) + 29*getRetinaFactor())/2 + i*(29*getRetinaFactor()+inAppDotSpacing),
						                        Screen.height - (35*getRetinaFactor()), 29*getRetinaFactor(), 29*getRetinaFactor()), string.Empty, "noBG"))
						{
							currentPurchaseScreen = i;
						}
					}
					
					// In landscape the buy button's width is min(Screen.width - boxWidth - 40r,
					// 230r), and the button is offset by 20r within the space left of the box.
					if(GUI.Button( new Rect( 20*getRetinaFactor() + (Screen.width - Mathf.Max(625*getRetinaFactor(), Screen.width - 270*getRetinaFactor()) - 40*getRetinaFactor() - Mathf.Min(Screen.width-boxWidth - 40*getRetinaFactor(), 230*getRetinaFactor()))/2, Screen.height - (108*getRetinaFactor()), Mathf.Min(Screen.width-boxWidth - 40*getRetinaFactor(), 230*getRetinaFactor()), 60*getRetinaFactor()), string.Empty, "noBG"))
					{
						if(!purchasedFlags[currentPurchaseScreen] && currencyStrings[currentPurchaseScreen] != "PURCHASED" && currencyStrings[currentPurchaseScreen] != "UNAVAILABLE" && currencyStrings[currentPurchaseScreen] != "DOWNLOADING")
						{
							PlayerPrefs.SetInt(purchasingStrings[currentPurchaseScreen], 1);
							toggleInAppPurchase(false);
							if(PlayerPrefs.GetInt("_cocoa_flag_viewSelected") == 0 && !homeFlag && (PlayerPrefs.GetInt("_gui_buttonPress_animations") < 1) && (PlayerPrefs.GetInt("_gui_buttonPress_quiz") < 1))
							{
								showQuickviewMenu();
							}
						}
					}
					
					GUI.Button( new Rect(0, 0, Screen.width, 60), string.Empty, "noBG");
					// In landscape the box sits on the right, so the area to its left below the
					// top strip is what gets blocked.
					GUI.Button( new Rect(0, 60, Screen.width - boxWidth, Screen.height-60), string.Empty, "noBG");
				}
			}
			else if(displayInAppPurchaseFlag)
			{
				//available purchases
				for(int i = 0; i < availablePurchases; i++)
				{
					if(GUI.Button( new Rect(Screen.width/2 - ((availablePurchases-1)*(29*getRetinaFactor()+inAppDotSpacing) + 29*getRetinaFactor())/2 + i*(29*getRetinaFactor()+inAppDotSpacing),
					                        Screen.height - (35*getRetinaFactor()), 29*getRetinaFactor(), 29*getRetinaFactor()), string.Empty, "noBG"))
					{
						currentPurchaseScreen = i;
					}
				}
				
				//restore purchase
				if(GUI.Button( new Rect(8*getRetinaFactor(), 10*getRetinaFactor(), 97*getRetinaFactor(), 38*getRetinaFactor()), string.Empty, "noBG"))
				{
					// Outside the freemium first screen, restore goes straight to Unibiller rather
					// than through a PlayerPrefs flag.
					Unibiller.restoreTransactions();
					toggleInAppPurchase(false);
				}
				
				// close
				if(GUI.Button( new Rect(Screen.width - 41*getRetinaFactor(), 2*getRetinaFactor(), 38*getRetinaFactor(), 46*getRetinaFactor()), string.Empty, "noBG"))
				{
					toggleInAppPurchase(false);
					// Unlike the freemium branch, closing returns to the quickview menu only when
					// the first purchase page is showing.
					if(currentPurchaseScreen == 0 && PlayerPrefs.GetInt("_cocoa_flag_viewSelected") == 0 && !homeFlag && (PlayerPrefs.GetInt("_gui_buttonPress_animations") < 1) && (PlayerPrefs.GetInt("_gui_buttonPress_quiz") < 1))
					{
						showQuickviewMenu();
					}
				}
				
				//purchase current
				if(GUI.Button( new Rect(  (Screen.width - 230*getRetinaFactor())/2, Screen.height - (108*getRetinaFactor()), 230*getRetinaFactor(), 60*getRetinaFactor()), string.Empty, "noBG"))
				{
					if(!purchasedFlags[currentPurchaseScreen] && currencyStrings[currentPurchaseScreen] != "PURCHASED" && currencyStrings[currentPurchaseScreen] != "UNAVAILABLE" && currencyStrings[currentPurchaseScreen] != "DOWNLOADING")
					{
						// The failure handler is attached before the purchase call. The product
						// index is shifted down by animationsPackOffset, so pages before the
						// offset give negative indices.
						Unibiller.onPurchaseFailed += purchaseFailed;
						IAPProductManager.instance.Purchase(1, currentPurchaseScreen - animationsPackOffset);
						toggleInAppPurchase(false);
						// When buying from inside a system rather than from home, the animations
						// menu is opened and the home state is left.
						if(!homeFlag)
						{
							PlayerPrefs.SetInt("_launchAnimationsFromBar", 0);
							showAnimationsMenu();
							leaveHomeScreen();
						}
					}
				}
				
				// This large empty button catches taps anywhere past the small offset that other
				// purchase controls have not already taken.
				if(Screen.height > Screen.width)
				{
					GUI.Button( new Rect(14, 55, Screen.width, Screen.height), string.Empty, "noBG");
				}
				else
				{
					GUI.Button( new Rect(15, 54, Screen.width, Screen.height), string.Empty, "noBG");
				}
			}
			else if(quickviewsFlag == true)
			{
				// The order of this chain sets priority: an earlier flag hides every screen
				// further down. Quiz mode takes over the quickview slot.
				if(isQuizModeActive)
				{
					showQuizMenu();
				}
				else
				{
					showQuickviewMenu();
				}
			}
			else if(PlayerPrefs.GetInt("_gui_buttonPress_animations") == 1)
			{
				showAnimationsMenu();
			}
			else if(notecardFlag)
			{
				showMyLibraryMenu();
			}
			else if(definitionFlag == true)
			{
				displayDefinition(1);
			}
			else if(toolsFlag == true)
			{
				displayTools(1);
			}
			else if(moreFlag == true)
			{
				if(helpFlag == true)
				{
					displayHelp();
				}
				
				else if(shareFlag == true)
				{
					displayShareMenu();
				}
				
				else if(contactUsFlag == true)
				{
					displayContactUsMenu();
				}
				else if(storeFlag == true)
				{
					displayStoreMenu();
				}
				
				else
				{
					displayMore();	
				}
			}
			else if(loadContent == -1 && !contentLoaded)
			{
				if(storeFlag == true)
				{
					displayStoreMenu();
				}
				else
				{
					drawHomescreen();
				}
			}
			else if(refMan.systemLoader().startLoad == true && !refMan.systemLoader().finishedLoading)
			{
				// The spinner advances one frame every 0.15 s and wraps after frame 7, giving an
				// 8-frame loop of 1.2 s, so spinnerTextures needs at least 8 entries.
				if((Time.time - lastTime) >= .15f)
				{
					lastTime = Time.time;
					currentSpinner++;
				}
				
				if(currentSpinner > 7)
				{
					currentSpinner = 0;
				}
				
				if(Screen.height > Screen.width)
				{
					// The background is reloaded only when the orientation changes, and the
					// previous texture is then released through UnloadUnusedAssets.
					if(loadingScreenImageString != "portrait")
					{
						loadingScreenImageString = "portrait";
						loadingScreenImage = Resources.Load("home/global/bg_port_phone") as Texture2D;
						Resources.UnloadUnusedAssets();
					}
				}
				else
				{
					if(loadingScreenImageString != "landscape")
					{
						loadingScreenImageString = "landscape";
						loadingScreenImage = Resources.Load("home/global/bg_land_phone") as Texture2D;
						Resources.UnloadUnusedAssets();
					}
				}
				
				// Fits the background by height and clamps it by width. Landscape 1000x640 has an
				// aspect of 1.5625: on a 1136x640 screen it stays 1000x640, while on 960x640 the
				// width of 1000 is too wide, so it becomes 960x614.4.
				float imageWidth = 1000;
				float imageHeight = 640;
				if(Screen.width < Screen.height)
				{
					imageWidth = 640;
					imageHeight = 960;
				}
				float aspect = imageWidth / imageHeight;
				
				imageHeight = Screen.height;
				imageWidth = imageHeight * aspect;
				if(imageWidth > Screen.width)
				{
					imageWidth = Screen.width;
					imageHeight = imageWidth / aspect;
				}
				
				GUI.DrawTexture( new Rect(0, 0, imageWidth, imageHeight),loadingScreenImage );
				
				// The logo scale is height/320 in landscape and height/480 in portrait, never
				// below 1. A landscape height of 640 gives 2, so the logo is 360x52 at x =
				// Screen.width - 370.
				float imageScale = Mathf.Max(1f, ((Screen.width > Screen.height) ? (Screen.height/320f) : (Screen.height/480f)));
				Texture2D logoTexture = (Texture2D) Resources.Load("home_iPhone/logo_header_phone_en_white");
				GUI.DrawTexture( new Rect(Screen.width - (180*imageScale + 10), 10, 180*imageScale, 26 * imageScale), logoTexture );
				GUI.DrawTexture( new Rect((standardWidth - 58*getRetinaFactor())/2, standardHeight - (300*getRetinaFactor()), 58*getRetinaFactor(), 58*getRetinaFactor()), spinnerTextures[currentSpinner]);
				GUI.Box(new Rect((standardWidth - (standardWidth*.8f))/2, standardHeight - (210*getRetinaFactor()), standardWidth*.8f, 210*getRetinaFactor()), refMan.systemLoader().guiTextMessage, "blueCenteredText");
			}
			else if(refMan.timelineManager().initialized || PlayerPrefs.GetInt("_load_content") == 0)
			{
				// make sure that the content is not reloaded over top of itself
				contentLoaded = true;
				
				// The frame-rate warning works in two steps. The else branch arms a trigger when
				// FPS crosses below the threshold, and 1.7 s later this branch rechecks that FPS
				// is still low and that more than 5 s have passed since lastWarningTime. Because
				// && binds tighter than ||, a set frameRateWarningFlag enters either branch on its
				// own and keeps the warning drawn.
				if(triggeredWarningFlag && (Time.time - triggeredWarningTime > 1.7f) || frameRateWarningFlag)
				{
					triggeredWarningFlag = false;
					
					if((refMan.main_VB().getCurrentFPS() < refMan.main_VB().getFrameRateThreshold()) && !dontShowInFuture && (Time.time - lastWarningTime > 5) || frameRateWarningFlag)
					{
						if(!searchFlag && !refMan.searchFunctions().isSearching() && keyboard != null && !TouchScreenKeyboard.visible && !previewMode)
						{
							frameRateWarningFlag = true;
							displayFrameRateWarning();	
						}
					}
				}
				else if((refMan.main_VB().getCurrentFPS() < refMan.main_VB().getFrameRateThreshold()) &&
				        (refMan.main_VB().getPreviousFPS() > refMan.main_VB().getFrameRateThreshold()) &&
				        !dontShowInFuture && (Time.time - lastWarningTime > 5) || frameRateWarningFlag)
				{
					if(!searchFlag && !refMan.searchFunctions().isSearching() && keyboard != null && !TouchScreenKeyboard.visible)
					{
						triggeredWarningFlag = true;
						triggeredWarningTime = Time.time;
					}
				}
				
				// landscapeOffset is reset to 0 on every pass of the loaded-content path.
				landscapeOffset = 0;
				
				if(homeFlag)
				{
					if(storeFlag == true)
					{
						displayStoreMenu();
					}
					else
					{
						drawHomescreen();
					}
				}
				else if(addSystemsFlag)
				{
					displayAddSystemsWindow();
				}
				else
				{
					if(refMan.main_VB().getReadyForGUI())
					{
						if(refMan.systemLoader().finishedLoading == true)
						{
							
							// The loading background is dropped once loading has finished, since
							// only the loading branch draws it.
							loadingScreenImage = null;
						}
						
						// The telestrater overlay is placed in raw screen pixels: the texture size
						// is scaled by scaleRatioX and scaleRatioY and centred, which is why the
						// scaling matrix is suspended around it.
						if(refMan.telestrater().telestraterIsActive())
						{
							GUI.matrix = Matrix4x4.identity;
							
							refMan.telestrater().texturePosition = new Rect( (Screen.width - refMan.telestrater().textureWidth * scaleRatioX)/2, (Screen.height - refMan.telestrater().textureHeight * scaleRatioY)/2, refMan.telestrater().textureWidth *scaleRatioX, refMan.telestrater().textureHeight * scaleRatioY);
							GUI.Box(refMan.telestrater().texturePosition, string.Empty, "TS_Overlay");
							
							GUI.matrix = transformMat;
						}
						
						// Top and bottom bars, messages and the breadcrumb are drawn only while no
						// quickview is selected.
						if(quickviewsSelection == string.Empty)
						{
							if(drawFlag != true && !showSearchResults && !showSearchAZIndex && !this.noResultsShowing && !previewMode)
							{
								drawTopBar();
							}
							if(contactFlag == true)
							{
							}
							
							else if(!this.noResultsShowing && !hasQuizBeenChosen && !previewMode && !tookScreenshot && waitUntilNextUpdateForScreenshot == -1 && !refMan.notecardSaver().isCurrentlySaving())
							{
								drawBottomBar();
							}
							
							
							// The added-object message stays up for 3 seconds from addedTime, and
							// is then cleared.
							if(addedDisplay != string.Empty && (Time.time-addedTime) < 3)
							{
								displayAddedInfo(addedDisplay, refMan.systemLoader().uiTextHash["xxx_added"] as string);
							}
							else
							{
								addedDisplay = string.Empty;
							}
							
							// Records that the keyboard was opened, except during a quiz,
							// quickviews, drawing or notecards.
							if(TouchScreenKeyboard.visible == true && !refMan.quizManager().isQuizInProgress() && !isQuizModeActive && !quickviewsFlag && !drawFlag && !notecardFlag)
							{
								kbWasOpened = true;
							}
							
							if(!previewMode)
							{
								searchCheck();
							}
							
							if(drawFlag)
							{
								if(textboxesVisible && !showingDrawPopupWarning)
								{
									textboxMgr.Draw();
								}
								
								// Before the drawing is drawn, off-limit zones are registered by
								// name for the draw bubble and each textbox. When textboxes are
								// hidden, the notecard zone shrinks to a 1x1 rectangle.
								if(!tookScreenshot && !screenshotMessage &&
									waitUntilNextUpdateForScreenshot == -1 && !refMan.notecardSaver().isCurrentlySaving() &&
									PlayerPrefs.GetString("_saveScreenString") == string.Empty)
								{
									refMan.telestrater().updateOffLimitZone( "drawBubble", new Rect(drawRect.x * scaleRatioX, drawRect.y*scaleRatioY, drawRect.width*scaleRatioX, drawRect.height*scaleRatioY));
									
									if(textboxesVisible)
									{
										for(int offIndex = 0; offIndex < textboxMgr.GetTextboxes().Count; offIndex++)
										{
											refMan.telestrater().updateOffLimitZone("textbox" + offIndex, textboxMgr.GetTextboxes()[offIndex].location);
										}
									}
									else
									{
										refMan.telestrater().updateOffLimitZone("notecard", new Rect(0,0,1,1));
									}
										
									drawDrawing();
								}
							}
							if(refMan.main_VB().getMenuVisible() == true && addSystemsHeight > 0 && !previewMode && !hasQuizBeenChosen && !frameRateWarningFlag && !drawFlag && !showSearchResults)
							{
								displayAddSystems();
							}
							
							if(!showSearchResults && !refMan.searchFunctions().isSearching() && addedDisplay == string.Empty && stringTooSmall == false && definitionFlag != true
							   && helpFlag != true && !drawFlag && !previewMode && !screenshotMessage && !tookEmailingScreenshot && !tookScreenshot)
							{
								displayBreadcrumb(refMan.selectionFunctions().lastSelectedObject);
							}
						}
					}
					
					// Saving a view waits for the keyboard to close. It then starts the save
					// coroutine with viewNameString, or drops the request if the keyboard was
					// cancelled; with no keyboard the request stays pending.
					if(needScreenshot)
					{
						
						if(keyboard != null && !TouchScreenKeyboard.visible && !keyboard.wasCanceled)
						{
							Debug.Log("SAVING THE VIEW");
							StartCoroutine(refMan.quickviewSaver().makeNewView(viewNameString));
							addedViewDisplay = refMan.quickviewSaver().addedName;
							needScreenshot = false;
							kbWasOpened = false;
						}
						else if(keyboard != null && keyboard.wasCanceled)
						{
							Debug.Log("SAVE VIEW CANCELED");
							needScreenshot = false;
							kbWasOpened = false;
						}	
					}
					
					// Only one added message is shown at a time: an object message suppresses the
					// view and gender ones, and a view message suppresses the gender one.
					if(addedDisplay != string.Empty)
					{
						addedViewDisplay = string.Empty;
						addedGenderDisplay = string.Empty;
						refMan.quickviewSaver().addedTime = 0;
					}
					else if(addedViewDisplay != string.Empty)
					{
						addedGenderDisplay = string.Empty;
					}
					// addedViewTime is copied from quickviewSaver.addedTime until a view message
					// exists, and then opens a 3-second window. waitScreenshot skips drawing for
					// one pass, and expiry clears the message, unloads unused assets and forces a
					// collection.
					if(addedViewDisplay != string.Empty && addedViewTime != 0)
					{
						if((Time.time - addedViewTime) < 3)
						{
							if(waitScreenshot)
							{
								waitScreenshot = false;
							}
							else
							{
								displayAddedInfo(addedViewDisplay, " " + (refMan.systemLoader().uiTextHash["xxx_added_my_views"] as string));
							}
						}
						else
						{
							addedViewDisplay = string.Empty;
							refMan.quickviewSaver().addedTime = 0;
							Resources.UnloadUnusedAssets();
							GC.Collect();
						}
					}
					else
					{
						addedViewTime = refMan.quickviewSaver().addedTime;
					}
					
					if(addedGenderDisplay != string.Empty && (Time.time - addedGenderTime) < 3)
					{
						displayAddedInfo(addedGenderDisplay, string.Empty);
					}
					else
					{
						addedGenderDisplay = string.Empty;
					}
					
					
					// The white box covers the area between the bars for a single pass after a
					// gender change.
					if(genderChanged)
					{
						GUI.Box( new Rect(0, topBarHeight, standardWidth, standardHeight - bottomBarHeight - topBarHeight), string.Empty, "whiteBox");
						genderChanged = false;
					}
					
					if(screenshotMessage)
					{
						// The screenshot message is visible from 0.5 s to 3.5 s after
						// screenshotMessageTime. Its height is the AddedObject style's wrapped
						// height at 400r width plus 14r, and it is anchored bottom-right above the
						// bottom bar.
						if((Time.time - screenshotMessageTime) < 3.5f && (Time.time - screenshotMessageTime) > .5f)
						{
							int height = 0;
							height = (int) (GUI.skin.GetStyle("AddedObject").CalcHeight( new GUIContent(screenshotString), 400*getRetinaFactor()) + (14*getRetinaFactor()));
							GUI.Box( new Rect(Screen.width - (400*getRetinaFactor()), Screen.height - (bottomBarHeight+ height) , 400*getRetinaFactor(), height) , screenshotString, "AddedObject");
						}
						else if((Time.time - screenshotMessageTime) >= 3.5f)
						{
							screenshotMessage = false;
						}
					}
				}
			}
			
			// The overlays below run after the screen chain whatever branch it took, so they draw
			// on top of it.
			if(refMan.quizManager().isQuizInProgress())
			{
				displayQuiz();
			}
			else if(refMan.quizManager().isShowingFinalResults())
			{
				displayFinalResults();
			}
			
			if(displayInAppPurchaseFlag)
			{
				displayInAppPurchase();
			}
			// Controls are re-enabled so the dialogs below accept input whatever state the calls
			// above left behind.
			GUI.enabled = true;
			
			if(askingToLeaveApp)
			{
				leavingAppDisplay();
			}
			
			if(billingDisabledFlag)
			{
				billingDisabledDisplay();
			}
			
			// These dialogs are driven by PlayerPrefs flags, and each one is drawn on every pass
			// while its flag is set.
			if(PlayerPrefs.GetInt("_restoreFailedFlag") == 1)
			{
				noDataToRestoreDisplay();
			}
			
			if(PlayerPrefs.GetInt("_noConnectionFlag") == 1)
			{
				noConnectionDisplay();
			}
			
			if(PlayerPrefs.GetInt("_restoredPurchase") > 0)
			{
				purchaseRestoredDisplay();
			}
			if(PlayerPrefs.GetInt("_genericPurchaseError") > 0)
			{
				failedPurchaseDisplay();
			}
		}
	}
	
	public override void openShareWindow()
	{
		// The flag is cleared at once, so each setting of it raises one alert.
		if(shareLinkVersionFlag)
		{
			shareLinkVersionFlag = false;
			string message = null;
			if(shareLinkFreemiumSenseFlag)
			{
				message = "We noticed that you have not yet purchased All Body Systems. That means this shared view may be incomplete. Visit the Store to learn about purchase options.";
			}
			else if(freemium && !this.purchased)
			{
				message = "We noticed that you have not yet purchased All Body Systems. That means this shared view may be incomplete. Visit the Store to learn about purchase options.";
			}
			else if(shareLinkOlder)
			{
				message = refMan.systemLoader().uiTextHash["incorrect_share_link_version_old"] as string;
			}
			else
			{
				// The key suffix picks the amazon or google wording, based on isAmazonVersion.
				message = refMan.systemLoader().uiTextHash["incorrect_share_link_version_new_" + (isAmazonVersion ? "amazon" : "google")] as string;
			}
			// Users without the full purchase get a second Store button; everyone else gets only
			// Ok.
			if(shareLinkFreemiumSenseFlag || (freemium && !this.purchased))
			{
				EtceteraAndroid.showAlert("Alert", message, "Continue", "Store");
			}
			else
			{
				EtceteraAndroid.showAlert("Alert", message, "Ok ");
			}
		}
	}
	
	public override void leaveHomeScreen()
	{
		homeFlag = false;
		// Other products' assets are unloaded only if they were loaded, once the home screen is
		// left.
		if(refMan.externalAssetFunctions().otherProductsLoaded)
		{
			refMan.externalAssetFunctions().unloadOtherProductsAssets();
		}
	}
}
