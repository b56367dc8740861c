/*
 * Draws the menu's left navigation column, the systems dropdown and the other-apps panel, and
 * routes touch input for the menu. Pinch and drag gestures go to textboxMgr. Horizontal swipes
 * shift the x offset of whichever animation, quickview or quiz thumbnail row lies under the
 * finger, and store swipes page through purchase screens. The touching… hit tests read live touch
 * or mouse input, flip y into top-down GUI coordinates and test the same row bands the increment
 * methods use, so the formulas in each pair must change together. The display methods use
 * immediate-mode GUI calls, so they only work when run from OnGUI.
 */
using UnityEngine;

public partial class guiMenu : MonoBehaviour, guiInterface
{
	public void displaySelectSystems()
	{
		// Places the popup just under a 23-unit control centred in the top bar; with y=0,
		// topBarHeight=44 and factor 1 this gives (44-23)/2+23 = 33.5.
		float popupTop=selectSystemsRect.y+(topBarHeight-23*getRetinaFactor())/2+23*getRetinaFactor();//23
		selectSystemsPopUpRect=new Rect(selectSystemsRect.x,popupTop,219*getRetinaFactor(), 435*getRetinaFactor());
		// retinaDisplay picks the _hd or _sd variant of the dropdown background texture.
		string hdOrSD=string.Empty;
		if(retinaDisplay)
			hdOrSD="_hd";
		else
			hdOrSD="_sd";
		GUI.Box(selectSystemsPopUpRect, Resources.Load("textures/en/"+texFolder+"/"+skinMode.ToLower()+"/bg_dropdown_select_unit_en"+hdOrSD) as Texture2D,"noBG");
		
		// Buttons stack every navButtonHeight plus 2 units below a 16-unit top inset; with factor
		// 1 and navButtonHeight 30, button 2 sits at popupTop+16+64.
		for(int i=0;i<systemsSections.Length;i+=1)
			if(GUI.Button(new Rect(selectSystemsRect.x+5*getRetinaFactor(), popupTop+16*getRetinaFactor()+(2*getRetinaFactor()+navButtonHeight)*i,209*getRetinaFactor(),navButtonHeight), systemsSections[i], "selectSystemText"))
			{
				// Picking a section scrolls the quickview list so section i is at the top, since
				// sections are thumbSectionHeight apart, and then closes the dropdown.
				quickviewsVerticalPos.y=i*thumbSectionHeight;
				selectSystemsFlag=false;
			}
	}
	
	/// <summary>
	/// addSystemsJoystickFlag records that this method turned off the joystick and wheel, so
	/// closing turns them back on only in that case and not when the joystick was already off on
	/// opening.
	/// </summary>
	public void toggleAddSystems()
	{
		addSystemsFlag=!addSystemsFlag;
		if(addSystemsFlag)
		{
			if(joystickFlag)
			{
				addSystemsJoystickFlag=true;
				refMan.main_VB().setJoystickEnabled(false);
				refMan.main_VB().setWheelEnabled(false);
			}
		}
		else
		{
			if(addSystemsJoystickFlag)
			{
				addSystemsJoystickFlag=false;
				refMan.main_VB().setJoystickEnabled(true);
				refMan.main_VB().setWheelEnabled(true);
			}
		}
		
		// toggleButtons runs only when the panel opens; closing just clears the flag.
		if(addSystemsFlag)
			toggleButtons("addSystems");
	}
	
	/// <summary>
	/// These six gesture handlers pass input to textboxMgr only while textboxes are visible and the
	/// draw-warning popup is not shown; otherwise the gesture is dropped, and movePinchAt never
	/// uses delta.
	/// </summary>
	public void beginPinchAt(Vector2 fingerPos1, Vector2 fingerPos2)
	{		
		if(textboxesVisible&&!showingDrawPopupWarning)
		textboxMgr.BeginPinch(fingerPos1, fingerPos2);
	}
	
	public void movePinchAt(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
	{		
		if(textboxesVisible&&!showingDrawPopupWarning)
		textboxMgr.MovePinch(fingerPos1, fingerPos2);
	}
	
	public void endPinchAt(Vector2 fingerPos1, Vector2 fingerPos2)
	{		
		if(textboxesVisible&&!showingDrawPopupWarning)
		textboxMgr.EndPinch(fingerPos1, fingerPos2);
	}
	
	public void beginDrag(Vector2 fingerPos)
	{	
		if(textboxesVisible&&!showingDrawPopupWarning)
		textboxMgr.BeginDrag(fingerPos);
	}
	
	public void moveDrag(Vector2 fingerPos)
	{		
		if(textboxesVisible&&!showingDrawPopupWarning)
		textboxMgr.MoveDrag(fingerPos);
	}
	
	public void endDrag(Vector2 fingerPos)
	{				
		if(textboxesVisible&&!showingDrawPopupWarning)
		textboxMgr.EndDrag(fingerPos);
	}
	
	public bool shouldStopTelestraterDrawing()
	{
		// Because && short-circuits, textboxMgr is asked about textbox interaction only while
		// textboxes are visible.
		return (tookScreenshot || showingDrawPopupWarning || (textboxesVisible&&textboxMgr.InteractingWithTextbox()));
	}
	
	public bool getAnimationsFlag()
	{
		return animationsFlag;
	}
	
	public void swipeStore(int inValue)
	{
		// The sign of inValue sets the direction, and the page index stays within 0 to
		// availablePurchases-1; for example, with 3 purchases, a positive swipe on screen 2 leaves
		// it at 2. A zero value changes nothing.
		if(inValue<0)
		{
			if(currentPurchaseScreen>0)
				currentPurchaseScreen--;
		}
		else if(inValue>0)
		{
			if(currentPurchaseScreen<availablePurchases-1)
				currentPurchaseScreen++;
		}
		// The swipe is stopped on every call, even when the index is already at an end.
		refMan.menuSwipeController().stopSwipe();
	}
	
	public bool touchingStore()
	{
		// Ignores its caller and reads the pointer itself; the result is true whenever the store
		// is shown and the pointer's y lies within the screen height.
		if(displayInAppPurchaseFlag)
		{
			Vector3 fingerPos=new Vector3();
			// Only exactly one touch uses the touch position; zero or several touches fall back to
			// Input.mousePosition.
			if(Input.touchCount==1)
				fingerPos=Input.touches[0].position;
			else
				fingerPos=Input.mousePosition;
			//make up for android devices that can report resoultions lower and higher than the device's actual
			fingerPos.y=fingerPos.y*(Screen.height/Screen.height);//normally Screen.height
			
			if(fingerPos.y<0||fingerPos.y>Screen.height)
				return false;
			else
				return true;
		}
		return false;
	}
	
	public void incrementAnimationsScroll(float adjustment, Vector2 fingerPos)	
	{
		// storedPos is shared with the quickview and quiz scroll methods, so a zero fingerPos
		// reuses the last real position from whichever of the three stored it.
		if(animationsFlag&&!displayInAppPurchaseFlag)
		{
			// Vector2.zero means "no position given", so a real touch at the origin is also
			// replaced by storedPos.
			if(fingerPos!=Vector2.zero)
				storedPos=fingerPos;
			else
				fingerPos=storedPos;
			
			// Screen y counts up from the bottom while GUI y counts down, so flip y before
			// comparing it with row layout values.
			fingerPos.y=Screen.height-fingerPos.y;
			//make up for android devices that can report resoultions lower and higher than the device's actual
			fingerPos.y=fingerPos.y*(Screen.height/Screen.height);//normally Screen.height
			
			for(int i=0;i<animationsPos.Length;i+=1)
			{
				// Row i's band starts at
				// topBarHeight+thumbScrollStart+i*thumbSectionHeight+28*factor, less the vertical
				// scroll, and spans thumbButtonHeight+10*factor; with topBar 44, start 10, section
				// 100, button 60, factor 1, no vertical scroll, row 1 covers 182 to 252.
				if(fingerPos.y>=topBarHeight+thumbScrollStart+thumbSectionHeight*i+28*getRetinaFactor()-animationsVerticalPos.y && fingerPos.y<=topBarHeight+thumbScrollStart+thumbButtonHeight+10*getRetinaFactor()+thumbSectionHeight*i+28*getRetinaFactor()-animationsVerticalPos.y)
				{
					animationsPos[i].x+=-adjustment;
					// Clamps the row offset to 0 to animationsMaxScroll[i] and stops the swipe
					// once either end is hit.
					if(animationsPos[i].x<0)
					{
						animationsPos[i].x=0;
						refMan.menuSwipeController().stopSwipe();
					}
					else if(animationsPos[i].x>animationsMaxScroll[i])
					{
						animationsPos[i].x=animationsMaxScroll[i];
						refMan.menuSwipeController().stopSwipe();
					}
					// Stamps the time each touched row was last scrolled.
					animationsFadeTime[i]=Time.time;
				}
			}
		}
	}
	
	public bool touchingAnimationsVerticalScroll()
	{
		// True while the pointer is between the bottom of the top bar and the top of the bottom
		// bar, the area where the list scrolls vertically.
		if(animationsFlag&&!displayInAppPurchaseFlag)
		{
			Vector3 fingerPos=new Vector3();
			if(Input.touchCount==1)
				fingerPos=Input.touches[0].position;
			else
				fingerPos=Input.mousePosition;
			//make up for android devices that can report resoultions lower and higher than the device's actual
			fingerPos.y=fingerPos.y*(Screen.height/Screen.height);//normally Screen.height
			
			// Here the flip comes after the scaling line, the reverse of the increment methods.
			fingerPos.y=Screen.height-fingerPos.y;
			if(fingerPos.y<topBarHeight||fingerPos.y>Screen.height-bottomBarHeight)
				return false;
			else
				return true;
		}
		return false;
	}
	
	public bool touchingAnimationsScroll()
	{
		// Uses the same row band as incrementAnimationsScroll, so a horizontal swipe is claimed
		// only over a row that the increment would move.
		if(animationsFlag&&!displayInAppPurchaseFlag)
		{
			Vector3 fingerPos=new Vector3();
			if(Input.touchCount==1)
				fingerPos=Input.touches[0].position;
			else
				fingerPos=Input.mousePosition;
			//make up for android devices that can report resoultions lower and higher than the device's actual
			fingerPos.y=fingerPos.y*(Screen.height/Screen.height);//normally Screen.height
			fingerPos.y=Screen.height-fingerPos.y;
			for(int i=0;i<animationsPos.Length;i+=1)
			{
				if(fingerPos.y>=topBarHeight+thumbScrollStart+thumbSectionHeight*i+28*getRetinaFactor()-animationsVerticalPos.y && fingerPos.y<=topBarHeight+thumbScrollStart+thumbButtonHeight+10*getRetinaFactor()+thumbSectionHeight*i+28*getRetinaFactor()-animationsVerticalPos.y)
					return true;
			}
		}
		return false;
	}
	
	public void incrementQuickviewsScroll(float adjustment, Vector2 fingerPos)	
	{
		// Quickview rows scroll only for English, with a quickview selection made, and outside
		// animations, the store and quiz mode; the quiz variant differs only in needing
		// isQuizModeActive.
		if(refMan.systemLoader().currentLanguage=="en"&&quickviewsFlag&&!displayInAppPurchaseFlag&&refMan.quickviewLoader().quickviewsSelection!=string.Empty&&!animationsFlag&&!isQuizModeActive)
		{
			if(fingerPos!=Vector2.zero)
				storedPos=fingerPos;
			else
				fingerPos=storedPos;
			
			fingerPos.y=Screen.height-fingerPos.y;
			//make up for android devices that can report resoultions lower and higher than the device's actual
			fingerPos.y=fingerPos.y*(Screen.height/Screen.height);//normally Screen.height
			
			for(int i=0;i<quickviewsPos.Length;i+=1)
			{
				// Same band and clamping as the animation rows, measured against
				// quickviewsVerticalPos and quickviewsMaxScroll.
				if(fingerPos.y>=topBarHeight+thumbScrollStart+thumbSectionHeight*i+28*getRetinaFactor()-quickviewsVerticalPos.y && fingerPos.y<=topBarHeight+thumbScrollStart+thumbButtonHeight+10*getRetinaFactor()+thumbSectionHeight*i+28-quickviewsVerticalPos.y)
				{
					quickviewsPos[i].x+=-adjustment;
					if(quickviewsPos[i].x<0)
					{
						quickviewsPos[i].x=0;
						refMan.menuSwipeController().stopSwipe();
					}
					else if(quickviewsPos[i].x>quickviewsMaxScroll[i])
					{
						quickviewsPos[i].x=quickviewsMaxScroll[i];
						refMan.menuSwipeController().stopSwipe();
					}
					quickviewsFadeTime[i]=Time.time;
				}
			}
		}
	}
	
	public bool touchingQuickviewsVerticalScroll()
	{
		// Same gate as the quickview hit tests; touchingQuizzesVerticalScroll only flips the
		// quiz-mode condition, so at most one of the two can be true.
		if(quickviewsFlag&&!displayInAppPurchaseFlag&&refMan.quickviewLoader().quickviewsSelection!=string.Empty&&!animationsFlag&&!isQuizModeActive)
		{
			Vector3 fingerPos=new Vector3();
			if(Input.touchCount==1)
				fingerPos=Input.touches[0].position;
			else
				fingerPos=Input.mousePosition;
			//make up for android devices that can report resoultions lower and higher than the device's actual
			fingerPos.y=fingerPos.y*(Screen.height/Screen.height);//normally Screen.height
			
			fingerPos.y=Screen.height-fingerPos.y;
			if(fingerPos.y<topBarHeight||fingerPos.y>Screen.height-bottomBarHeight)
				return false;
			else
				return true;
		}
		return false;
	}
	
	public bool touchingQuizzesVerticalScroll()
	{
		// Mirror of the quickview vertical test for quiz mode.
		if(quickviewsFlag&&!displayInAppPurchaseFlag&&refMan.quickviewLoader().quickviewsSelection!=string.Empty&&!animationsFlag&&isQuizModeActive)
		{
			Vector3 fingerPos=new Vector3();
			if(Input.touchCount==1)
				fingerPos=Input.touches[0].position;
			else
				fingerPos=Input.mousePosition;
			//make up for android devices that can report resoultions lower and higher than the device's actual
			fingerPos.y=fingerPos.y*(Screen.height/Screen.height);//normally Screen.height
			
			fingerPos.y=Screen.height-fingerPos.y;
			if(fingerPos.y<topBarHeight||fingerPos.y>Screen.height-bottomBarHeight)
				return false;
			else
				return true;
		}
		return false;
	}
	
	public bool touchingQuickviewsScroll()
	{
		if(quickviewsFlag&&!displayInAppPurchaseFlag&&refMan.quickviewLoader().quickviewsSelection!=string.Empty&&!animationsFlag&&!isQuizModeActive)
		{
			Vector3 fingerPos=new Vector3();
			if(Input.touchCount==1)
				fingerPos=Input.touches[0].position;
			else
				fingerPos=Input.mousePosition;
			//make up for android devices that can report resoultions lower and higher than the device's actual
			fingerPos.y=fingerPos.y*(Screen.height/Screen.height);//normally Screen.height
			fingerPos.y=Screen.height-fingerPos.y;
			for(int i=0;i<quickviewsPos.Length;i+=1)
			{
				if(fingerPos.y>=topBarHeight+thumbScrollStart+thumbSectionHeight*i+28*getRetinaFactor()-quickviewsVerticalPos.y && fingerPos.y<=topBarHeight+thumbScrollStart+thumbButtonHeight+10*getRetinaFactor()+thumbSectionHeight*i+28-quickviewsVerticalPos.y)
					return true;
			}
		}
		return false;
	}
	
	public void incrementQuizzesScroll(float adjustment, Vector2 fingerPos)	
	{
		// Quiz rows reuse the quickview layout but keep their own offsets, limits, fade times and
		// vertical scroll.
		if(refMan.systemLoader().currentLanguage=="en"&&quickviewsFlag&&!displayInAppPurchaseFlag&&refMan.quickviewLoader().quickviewsSelection!=string.Empty&&!animationsFlag&&isQuizModeActive)
		{
			if(fingerPos!=Vector2.zero)
				storedPos=fingerPos;
			else
				fingerPos=storedPos;
			
			fingerPos.y=Screen.height-fingerPos.y;
			//make up for android devices that can report resoultions lower and higher than the device's actual
			fingerPos.y=fingerPos.y*(Screen.height/Screen.height);//normally Screen.height
			
			for(int i=0;i<quizzesPos.Length;i+=1)
			{
				if(fingerPos.y>=topBarHeight+thumbScrollStart+thumbSectionHeight*i+28*getRetinaFactor()-quizzesVerticalPos.y && fingerPos.y<=topBarHeight+thumbScrollStart+thumbButtonHeight+10*getRetinaFactor()+thumbSectionHeight*i+28-quizzesVerticalPos.y)
				{
					quizzesPos[i].x+=-adjustment;
					if(quizzesPos[i].x<0)
					{
						quizzesPos[i].x=0;
						refMan.menuSwipeController().stopSwipe();
					}
					else if(quizzesPos[i].x>quizzesMaxScroll[i])
					{
						quizzesPos[i].x=quizzesMaxScroll[i];
						refMan.menuSwipeController().stopSwipe();
					}
					quizzesFadeTime[i]=Time.time;
				}
			}
		}
	}
	
	public bool touchingQuizzesScroll()
	{
		// Hit test that matches incrementQuizzesScroll's row bands.
		if(quickviewsFlag&&!displayInAppPurchaseFlag&&refMan.quickviewLoader().quickviewsSelection!=string.Empty&&!animationsFlag&&isQuizModeActive)
		{
			Vector3 fingerPos=new Vector3();
			if(Input.touchCount==1)
				fingerPos=Input.touches[0].position;
			else
				fingerPos=Input.mousePosition;
			//make up for android devices that can report resoultions lower and higher than the device's actual
			fingerPos.y=fingerPos.y*(Screen.height/Screen.height);//normally Screen.height
			fingerPos.y=Screen.height-fingerPos.y;
			for(int i=0;i<quizzesPos.Length;i+=1)
			{
				if(fingerPos.y>=topBarHeight+thumbScrollStart+thumbSectionHeight*i+28*getRetinaFactor()-quizzesVerticalPos.y && fingerPos.y<=topBarHeight+thumbScrollStart+thumbButtonHeight+10*getRetinaFactor()+thumbSectionHeight*i+28-quizzesVerticalPos.y)
					return true;
			}
		}
		return false;
	}
	
	//android
	public void displayOtherApps(Rect drawRegion)
	{		
		// When the assets are not loaded, a load coroutine starts only while otherAppsLoading is
		// false, so repeated OnGUI frames don't pile up loads.
		if(refMan.externalAssetFunctions().otherAppsLoaded)
		{
			float sizeX=242*getRetinaFactor();
			float bottomInsetSize=20*getRetinaFactor();
			float titleHeight=30*getRetinaFactor();
			float topInsetSize=5*getRetinaFactor();
			float lrInsetSize=10*getRetinaFactor();
			float imageOffset=5*getRetinaFactor();
			float imageSpacing=5*getRetinaFactor();
			otherAppsRect=new Rect((Screen.width/9f*9)-27*getRetinaFactor()-sizeX,Screen.height-bottomBarHeight-587*getRetinaFactor(),sizeX,587*getRetinaFactor());
			// Every rect inside the group is relative to the panel's top-left corner, and the
			// group must be closed by the EndGroup at the end of this branch.
			GUI.BeginGroup(otherAppsRect);
			GUI.Box(new Rect(0,0,otherAppsRect.width,otherAppsRect.height),string.Empty,"otherAppsWindow");
			GUI.Box(new Rect(0,4*getRetinaFactor(),otherAppsRect.width,20*getRetinaFactor()),"Other Apps","popUpTitle");
			// Either the small close icon or an invisible 30×24 hit area over the same corner
			// closes the panel and unloads its assets.
			if(GUI.Button(new Rect(8*getRetinaFactor(),7*getRetinaFactor(),10*getRetinaFactor(),9*getRetinaFactor()),string.Empty,"NotecardCloseSmall")
				||
				GUI.Button(new Rect(0,0,30*getRetinaFactor(),24*getRetinaFactor()),string.Empty,"noBG"))
			{
				otherAppsFlag=false;
				refMan.externalAssetFunctions().unloadOtherAppsAssets();
			}
		
			float secondaryContentWidth=otherAppsRect.width-topInsetSize*2;
			// Each row gets an equal share of the panel height left after the insets and title;
			// with factor 1 and 3 rows, (587-20-20-30)/3 ≈ 172.3. Zero rows give an infinite float
			// rather than an exception, and the loop doesn't run.
			float secondaryContentHeight=(otherAppsRect.height-lrInsetSize*2-bottomInsetSize-titleHeight)/refMan.externalAssetFunctions().otherAppsRowCount;
			
			
			for(int i=0;i<refMan.externalAssetFunctions().otherAppsRowCount;i+=1)
			{
				// Re-checks otherAppsLoaded for every row, so no more rows read the content arrays
				// if it turns false during this frame.
				if(!refMan.externalAssetFunctions().otherAppsLoaded)
				{
					break;
				}
				float proposedWidth=secondaryContentWidth;
				float proposedHeight=20*getRetinaFactor();
				// Column 0 holds a row's name and main image, column 2 an optional image to its
				// right and column 1 an optional image below; the matching otherAppsActionArray
				// cell is the URL each opens.
				string appName=refMan.externalAssetFunctions().otherAppsContentArray[0,i].text;
				
				Texture2D appImage=(Texture2D)(refMan.externalAssetFunctions().otherAppsContentArray[0,i].image);
				
				if(GUI.Button(new Rect(topInsetSize+imageSpacing,lrInsetSize+titleHeight+secondaryContentHeight*i,proposedWidth,proposedHeight),appName,"otherAppsContentText"))
					UnityEngine.Application.OpenURL(refMan.externalAssetFunctions().otherAppsActionArray[0,i]);
				
				// originY keeps the 20-unit name height so images start below the name; originX
				// still holds the full content width.
				float originX=proposedWidth;
				float originY=proposedHeight;			
				
				// Sizes the main image by what the otherAppsContent style needs for it.
				proposedWidth=GUI.skin.GetStyle("otherAppsContent").CalcSize(new GUIContent(refMan.externalAssetFunctions().otherAppsContentArray[0,i].image)).x;
				proposedHeight=GUI.skin.GetStyle("otherAppsContent").CalcSize(new GUIContent(refMan.externalAssetFunctions().otherAppsContentArray[0,i].image)).y;
							
				// Drawing the texture and then an empty styled button over the same rect makes the
				// image clickable.
				GUI.DrawTexture(new Rect(topInsetSize, lrInsetSize+titleHeight+secondaryContentHeight*i+originY+imageSpacing,proposedWidth,proposedHeight),appImage);
				
				if(GUI.Button(new Rect(topInsetSize,lrInsetSize+titleHeight+secondaryContentHeight*i+originY+imageSpacing,proposedWidth,proposedHeight),string.Empty,"otherAppsContent"))
					UnityEngine.Application.OpenURL(refMan.externalAssetFunctions().otherAppsActionArray[0,i]);
				//second image
				if(refMan.externalAssetFunctions().otherAppsContentArray[2,i].image!=null)
				{
					// The second image starts one main-image width plus imageOffset to the right.
					originX=proposedWidth;
					proposedWidth=GUI.skin.GetStyle("otherAppsContent").CalcSize(refMan.externalAssetFunctions().otherAppsContentArray[2,i]).x;
					proposedHeight=GUI.skin.GetStyle("otherAppsContent").CalcSize(refMan.externalAssetFunctions().otherAppsContentArray[2,i]).y;
							
					GUI.DrawTexture(new Rect(topInsetSize+originX+imageOffset, lrInsetSize+titleHeight+secondaryContentHeight*i+originY+imageSpacing,proposedWidth,proposedHeight),refMan.externalAssetFunctions().otherAppsContentArray[2,i].image);
					
					if(GUI.Button(new Rect(topInsetSize+originX+imageOffset,lrInsetSize+titleHeight+secondaryContentHeight*i+originY+imageSpacing,proposedWidth,proposedHeight),string.Empty,"otherAppsContent"))
						UnityEngine.Application.OpenURL(refMan.externalAssetFunctions().otherAppsActionArray[2,i]);
				}
				//end second image
				//preformatted image
				if(refMan.externalAssetFunctions().otherAppsContentArray[1,i].image!=null)
				{
					// Moves down by the height of the image just drawn plus spacing; originX is
					// the main image's width if a second image exists, otherwise still the content
					// width from above.
					originY=proposedHeight+imageSpacing+originY;
					proposedWidth=GUI.skin.GetStyle("otherAppsContent").CalcSize(refMan.externalAssetFunctions().otherAppsContentArray[1,i]).x;
					proposedHeight=GUI.skin.GetStyle("otherAppsContent").CalcSize(refMan.externalAssetFunctions().otherAppsContentArray[1,i]).y;
								
					GUI.DrawTexture(new Rect(topInsetSize+originX, lrInsetSize+titleHeight+secondaryContentHeight*i+originY+imageSpacing,proposedWidth,proposedHeight),refMan.externalAssetFunctions().otherAppsContentArray[1,i].image);				
					
					if(GUI.Button(new Rect(topInsetSize+originX,lrInsetSize+titleHeight+secondaryContentHeight*i+originY+imageSpacing,proposedWidth,proposedHeight),string.Empty,"otherAppsContent"))
						UnityEngine.Application.OpenURL(refMan.externalAssetFunctions().otherAppsActionArray[1,i]);
				}
				//end preformatted image
			}
			
			if(GUI.Button(new Rect(0,0,otherAppsRect.width,refMan.externalAssetFunctions().otherAppsHeight),string.Empty,"noBG"))
			{
			
			}				
			GUI.EndGroup();
		}
		else if(!refMan.externalAssetFunctions().otherAppsLoading)
			StartCoroutine(refMan.externalAssetFunctions().loadOtherAppsAssets());
	}
	
	/// <summary>
	/// Buttons sit at 32-unit steps; differential (Systems hidden), refreshOffset (refresh hidden),
	/// skippedRows and multiSelectRows shift row indices so the visible buttons close up. navBottom
	/// and controlRect are left describing the column's final extent.
	/// </summary>
	public void displayNavButtons()
	{
		//column items
		int columnY=0;
		// The column starts lower while the joystick is shown.
		if(!joystickFlag)
			columnY=122*getRetinaFactor();
		else
			columnY=285*getRetinaFactor();
		
		float columnX=52*getRetinaFactor();
		
		int tooFar=0;
		// Once a quiz is chosen, only a refresh button that resets everything appears at the top
		// slot.
		if(isQuizModeActive&&hasQuizBeenChosen)
		{
			if(GUI.Button(new Rect(columnX+landscapeOffset, columnY,navButtonWidth, navButtonHeight), refMan.systemLoader().uiTextHash["refresh_view"] as string,"navButton"))
			{
				guiFunctionsReference.resetAll("unity");
				toolsFlag=false;
			}
			tooFar=32*getRetinaFactor();
		}
		else
			tooFar=0;
			
		int differential=0;
		int skippedRows=0;
		// Systems shows only outside extra scenes, quiz and screenshot modes; otherwise
		// differential moves the later rows up one slot.
		if((currExtraScene==string.Empty)&&!isQuizModeActive&&!screenshotMode)
		{
			string navStyle=string.Empty;
			if(addSystemsFlag)
				navStyle="navButtonSelected";
			else
				navStyle="navButton";
			if(GUI.Button(new Rect(columnX+landscapeOffset, columnY,navButtonWidth, navButtonHeight), "Systems",navStyle))
			{
				// Stores the button's rect before toggling, for the add-systems panel.
				addSystemsRect=new Rect(columnX+landscapeOffset, columnY,navButtonWidth, navButtonHeight);
				toggleAddSystems();
			}
		}
		else
			differential=1;
		
		int refreshOffset=0;
		// Refresh reloads the current view, first swapping extra scenes when the view needs a
		// different one; an empty neededScene means no extra scene, so a plain reload follows.
		if(!isQuizModeActive&&!hasQuizBeenChosen)
		{
			if(GUI.Button(new Rect(columnX+landscapeOffset, columnY+32*(1-differential)*getRetinaFactor(), navButtonWidth, navButtonHeight), refMan.systemLoader().uiTextHash["refresh_view"] as string, "navButton"))
			{
				QuickviewObject currView=null;
				currView=refMan.quickviewLoader().getCurrentView();
				string neededScene=currView.scene;
				print(currExtraScene+" =? "+neededScene+" scene check");
				
				if(currExtraScene!=neededScene)
				{
					destroyExtraScenes();
					currExtraScene=neededScene;
					if(currExtraScene!=string.Empty)
						loadExtraScene(currExtraScene,currView);	
					else			
						refMan.quickviewLoader().reloadCurrentView();
				}
				else
					refMan.quickviewLoader().reloadCurrentView();
				toolsFlag=false;
			}
		}
		else
			refreshOffset=-1;
		
		
		// The remaining buttons act on a selection and appear only when an object is selected.
		if(selectionFunctionsReference.lastSelectedObject!=null)
		{	
			//quick define
			if(!isQuizModeActive)
				if(GUI.Button(new Rect(columnX+landscapeOffset, columnY+32*(2-differential)*getRetinaFactor(), navButtonWidth, navButtonHeight), "Define","navButton"))			
					if(!drawFlag)
					{
						definitionFlag=!definitionFlag;
						definitionRect=new Rect(1025,0,0,0);
						toggleButtons("definition");
						refMan.contentBoxScript.DefinitionButton();
					}
					else
					{
						if(Application.platform==RuntimePlatform.OSXEditor)
							showingDrawPopupWarning=true;
						else
							EtceteraAndroid.showAlert("Leaving Create Notecard",(refMan.systemLoader().uiTextHash["draw_warning"] as string) + " " + (refMan.systemLoader().uiTextHash["draw_warning_go_ahead"] as string),"Ok","Cancel");
					}
			// These extra scenes drop show, fade and hide along with multi-select and fade/hide
			// others, recorded through skippedRows.
			if(currExtraScene!="skin" && currExtraScene!="auditory_apparatus" && currExtraScene!="tongue" && currExtraScene!="tongue_surface")
			{
				//show, hide & fade for all quickviews
				if(GUI.Button(new Rect(columnX+landscapeOffset, columnY+32*(3+refreshOffset-differential)*getRetinaFactor(), navButtonWidth, navButtonHeight), refMan.systemLoader().uiTextHash["show"] as string,"navButton"))
					guiFunctionsReference.solidSelectedObjects();
				
				// Fade first shows the selection so hidden objects come back faded rather than
				// staying hidden.
				if(GUI.Button(new Rect(columnX+landscapeOffset, columnY+32*(4+refreshOffset-differential)*getRetinaFactor(), navButtonWidth, navButtonHeight), refMan.systemLoader().uiTextHash["fade"] as string,"navButton"))
				{
					guiFunctionsReference.showSelectedObjects();
					guiFunctionsReference.transparentSelectedObjects();
				}
				if(GUI.Button(new Rect(columnX+landscapeOffset, columnY+32*(5+refreshOffset-differential)*getRetinaFactor(), navButtonWidth, navButtonHeight), refMan.systemLoader().uiTextHash["hide"] as string,"navButton"))
					guiFunctionsReference.hideSelectedObjects();
			}
			else
				skippedRows=5+refreshOffset;
			// Counts rows inserted by multi-select (1, or 2 with Deselect All) so that Fade Others
			// and Hide Others move below them.
			int multiSelectRows=0;
			
			if(!isQuizModeActive&&skippedRows==0)
			{
				//multi-select			
				multiSelectRows=1;
				if(GUI.Button(new Rect(columnX+landscapeOffset, columnY+32*(6+refreshOffset-differential)*getRetinaFactor(), navButtonWidth, navButtonHeight), refMan.systemLoader().uiTextHash["multiple_select"] as string,(refMan.main_VB().getShiftDown()==false) ? "navButton" : "navButtonSelected"))			
				{					
					if(refMan.main_VB().getShiftDown()==false)
					{				
						refMan.main_VB().setShiftDown(true);
						toolsFlag=false;
					}
					else
					{
						refMan.main_VB().setShiftDown(false);
						toolsFlag=false;
					}
				}
				// With Systems and refresh both shown and shift off, the column ends at
				// columnY+32*9*factor.
				if(refMan.main_VB().getShiftDown()==false)
					navBottom=columnY+32*(9+refreshOffset-differential)*getRetinaFactor();
				else
				{
					multiSelectRows=2;
					if(GUI.Button(new Rect(columnX+landscapeOffset, columnY+32*(7+refreshOffset-differential)*getRetinaFactor(), navButtonWidth, navButtonHeight), refMan.systemLoader().uiTextHash["deselect_all"] as string, "navButton"))			
						selectionFunctionsReference.deselectAll(string.Empty);
					navBottom=columnY+32*(10+refreshOffset-differential)*getRetinaFactor();
				}
			}
			else
				navBottom=columnY+32*(8+refreshOffset-differential-skippedRows)*getRetinaFactor();
			
			if(skippedRows==0)
			{
				//fade others
				if(GUI.Button(new Rect(columnX+landscapeOffset, columnY+32*(6+refreshOffset+multiSelectRows-differential)*getRetinaFactor(), navButtonWidth, navButtonHeight), refMan.systemLoader().uiTextHash["fade_others"] as string, "navButton"))
				{
					guiFunctionsReference.transparentOthers("unity");
					toolsFlag=false;
				}
				//hide others
				if(GUI.Button(new Rect(columnX+landscapeOffset, columnY+32*(7+refreshOffset+multiSelectRows-differential)*getRetinaFactor(), navButtonWidth, navButtonHeight), refMan.systemLoader().uiTextHash["hide_others"] as string,"navButton"))
				{
					guiFunctionsReference.hideOthers("unity");
					toolsFlag=false;
				}
			}
		}
		else if(isQuizModeActive)
			navBottom=columnY+navButtonHeight*1;
		else if((currExtraScene==string.Empty)&&!isQuizModeActive&&!screenshotMode)
			navBottom=columnY+32*2*getRetinaFactor();
		else
			navBottom=columnY;
		
		// controlRect covers the whole column from its top down to navBottom.
		controlRect=new Rect(columnX+landscapeOffset, columnY,navButtonWidth, navBottom-columnY);
	}
}
