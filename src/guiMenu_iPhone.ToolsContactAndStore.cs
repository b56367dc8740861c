/*
 * Draws three full-screen immediate-mode menus: a Tools list that acts on the current selection
 * and view, a Contact Us list of links, and an Other Apps list filled from loaded store data. Each
 * method is called on every GUI pass while its flag (toolsFlag, contactUsFlag or storeFlag) is
 * set, and a button clears that flag to close the menu. All three share scrollPosition,
 * beingDragged and scrollBarFadeTime with the rest of the class. Dragging turns taps off and
 * resets the fade timer, and a thin scroll indicator fades out once the drag ends. Sizes scale by
 * getRetinaFactor().
 */
using UnityEngine;

public partial class guiMenu_iPhone : guiMenu 
{
	//------------ QuickView-Specifics ---------------
	public void displayTools(int windowID)
	{
		// Draws the Tools menu for one GUI pass; windowID is not read here. Only scrollPosition
		// and scrollBarFadeTime carry over between calls, so each pass rebuilds the header, the
		// back button and the nine rows from scratch.
		GUI.skin = menuSkin;
		
		GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
		
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "menuItemSearch");
		GUI.Box(new Rect(0, 0, Screen.width, menuItemHeight), string.Empty, "menuHeader");
		// Centres the title between the back button and the right edge: with a retina factor of 1
		// and a 320-pixel screen, x = 120 + (320 - 240) / 2 = 160 and width = 200.
		GUI.Box(new Rect(120 * getRetinaFactor() + (Screen.width - 240 * getRetinaFactor()) / 2, 0, Screen.width - 120  * getRetinaFactor(), menuItemHeight), "Tools", "viewsHeader");
		
		// The back button clears toolsFlag and restores the header. It then asks Unity to unload
		// unreferenced assets and forces a garbage collection.
		if(GUI.Button(new Rect(10 * getRetinaFactor(), 18 * getRetinaFactor(), 110 * getRetinaFactor(), 50 * getRetinaFactor()), string.Empty, "menuButtonBack")) 
		{
			toolsFlag = false;
			toggleHeader(true);
			
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
		
		int viewHeight = (int)menuItemHeight;
		
		// This count must match the rows drawn below. The scroll content height is viewCount times
		// viewHeight, so adding a row without raising it leaves the last row outside the
		// scrollable area.
		int viewCount = 9;
		
		scrollPosition = GUI.BeginScrollView(new Rect(0, menuItemHeight, Screen.width, Screen.height - menuItemHeight), scrollPosition, new Rect(0, 0, Screen.width, viewHeight * viewCount));
		
		int totalHeight = viewHeight * viewCount;
		int count = 0;
		
		bool oldEnabled = GUI.enabled;
		Color oldColor = GUI.color;
		
		// While the list is being dragged, buttons are disabled so a drag that starts on a row
		// does not fire it. The previous enabled state and colour are saved first and restored
		// after the last row.
		if(beingDragged)
		{
			GUI.enabled = false;
			GUI.color = new Color(1, 1, 1 ,2);
		}
		
		// 0 - Define
		if(GUI.Button(new Rect(0, count, Screen.width, menuItemHeight), "Define", "menuItemLarge")) 
		{
			toggleButtons("definition");
			toolsFlag = false;
		}
		
		// count is the y offset of the next row inside the scroll view; it advances by one row
		// height after each button.
		count += (int)menuItemHeight;
		// 1 - Show
		if(GUI.Button(new Rect(0, count, Screen.width, menuItemHeight), "Show", "menuItemLarge")) 
		{
			// The selection is made solid first and then shown; the Fade row below uses the
			// opposite order, show then transparent.
			refMan.guiFunctions().solidSelectedObjects();
			refMan.guiFunctions().showSelectedObjects();
			
			toolsFlag = false;
		}
		
		count += (int)menuItemHeight;
		// 2 - Fade
		if(GUI.Button(new Rect(0, count, Screen.width, menuItemHeight), "Fade", "menuItemLarge")) 
		{
			refMan.guiFunctions().showSelectedObjects();
			refMan.guiFunctions().transparentSelectedObjects();
			
			toolsFlag = false;
		}
		
		count += (int)menuItemHeight;
		// 3 - Hide
		if(GUI.Button(new Rect(0, count, Screen.width, menuItemHeight), "Hide", "menuItemLarge")) 
		{
			refMan.guiFunctions().hideSelectedObjects();
			
			toolsFlag = false;
		}
		
		count += (int)menuItemHeight;
		// 4 - Fade others
		if(GUI.Button(new Rect(0, count, Screen.width, menuItemHeight), "Fade Others", "menuItemLarge")) 
		{
			refMan.guiFunctions().transparentOthers("unity");
			
			toolsFlag = false;
		}
		
		count += (int)menuItemHeight;
		// 5 - Hide others
		if(GUI.Button(new Rect(0, count, Screen.width, menuItemHeight), "Hide Others", "menuItemLarge")) 
		{
			refMan.guiFunctions().hideOthers("unity");
			
			toolsFlag = false;
		}
		
		count += (int)menuItemHeight;
		// 6 - Refresh view
		if(GUI.Button(new Rect(0, count, Screen.width, menuItemHeight), "Refresh View", "menuItemLarge")) 
		{
			QuickviewObject currentQuickView = null;

			// The scene named by the current view is compared with the extra scene loaded now. If
			// currExtraScene is "A" and the view names "B", the extra scenes are destroyed,
			// currExtraScene becomes "B" and that scene is loaded with the view. If the view names
			// no scene, only the view is reloaded. When the names match, the view is reloaded and
			// the scenes are left as they are.
			currentQuickView = refMan.quickviewLoader().getCurrentView();
			
			string tempSceneName = currentQuickView.scene;
			
			Debug.Log(currExtraScene + " =? " + tempSceneName + " scene check");
			
			if(currExtraScene != tempSceneName)
			{
				// The old extra scenes go first. currExtraScene is updated before loading, so the
				// next Refresh compares against the new name.
				destroyExtraScenes();
				
				currExtraScene = tempSceneName;
				
				if(currExtraScene != "")
				{
					loadExtraScene(currExtraScene, currentQuickView);
				}
				else
				{
					refMan.quickviewLoader().reloadCurrentView();
				}
			}
			else
			{
				refMan.quickviewLoader().reloadCurrentView();
			}
			
			toolsFlag = false;
		}
		
		count += (int)menuItemHeight;
		// 7 - Deselect all
		if(GUI.Button(new Rect(0, count, Screen.width, menuItemHeight), "Deselect All", "menuItemLarge")) 
		{
			refMan.selectionFunctions().deselectAll(string.Empty);
			
			toolsFlag = false;
		}
		
		count += (int)menuItemHeight;
		// 8 - Multiple/Single Select
		if(GUI.Button(new Rect(0, count, Screen.width, menuItemHeight), refMan.main_VB().getShiftDown() ? "Single Select" : "Multiple Select", "menuItemLarge")) 
		{
			refMan.main_VB().setShiftDown(!refMan.main_VB().getShiftDown());
			toolsFlag = false;
		}

		if(beingDragged)
		{
			GUI.enabled = oldEnabled;
			GUI.color = oldColor;
		}
		
		GUI.EndScrollView();
		
		// The fade timer is reset after the scroll view ends, so the indicator stays fully visible
		// for as long as the drag lasts.
		if(beingDragged)
			scrollBarFadeTime = 0;
		
		// The indicator shows only when the rows are taller than the visible area and under 1.5
		// seconds have passed since the last drag. Between 1 and 1.5 seconds its alpha falls
		// linearly: at 1.25 it is 1 - 0.25 * 2 = 0.5, and at 1.5 it reaches 0.
		if(Screen.height - menuItemHeight < totalHeight && scrollBarFadeTime < 1.5f)
		{
			oldColor = GUI.color;
			if(scrollBarFadeTime > 1)
			{
				var tempColor = GUI.color;
				tempColor.a = 1 - (scrollBarFadeTime - 1) * 2;
				GUI.color = tempColor;
			}
			// The thumb's top and length are the visible fraction scaled to the visible height.
			// With 800 visible pixels, 1600 of content and a scrollPosition.y of 400, it starts
			// 200 below the header and is 400 long.
			GUI.Label(new Rect(Screen.width - 6 * getRetinaFactor(), menuItemHeight + ((scrollPosition.y * (Screen.height - menuItemHeight)) / totalHeight), 5 * getRetinaFactor(), (Screen.height - menuItemHeight) * (Screen.height - menuItemHeight) / totalHeight), string.Empty, "scrollBox");
			
			// Time.deltaTime is added once per pass, so the timer counts seconds. GUI.color is
			// restored afterwards so later drawing is not faded.
			scrollBarFadeTime += Time.deltaTime;
			
			GUI.color = oldColor;
		}

		GUI.EndGroup();
	}
	
	// Contact Us
	public void displayContactUsMenu()
	{
		// Draws the Contact Us menu: eight fixed rows, each an icon with a caption laid over the
		// same rectangle, and each opens a web page when tapped.
		GUI.skin = menuSkin;
		
		GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
		
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "menuItemSearch");
		GUI.Box(new Rect(0, 0, Screen.width, menuItemHeight), "Contact Us", "menuHeader");
		
		if(GUI.Button(new Rect(10 * getRetinaFactor(), 18 * getRetinaFactor(), 110 * getRetinaFactor(), 50 * getRetinaFactor()), string.Empty, "menuButtonBack")) 
		{
			contactUsFlag = false;
			
			toggleHeader(true);
			
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
		
		// Rows here are a fixed 100 units scaled by the retina factor rather than menuItemHeight,
		// and viewCount must equal the eight rows drawn.
		int viewHeight = 100 * getRetinaFactor();
		
		int viewCount = 8;
		
		scrollPosition = GUI.BeginScrollView(new Rect(0, menuItemHeight, Screen.width, Screen.height - menuItemHeight), scrollPosition, new Rect(0, 0, Screen.width, viewHeight * viewCount));
		
		int totalHeight = viewHeight * viewCount;
		int count = 0;
		
		Texture2D tex = null;

		// Icons are loaded from a standard or retina resource folder chosen by retinaDisplay. The
		// rating row instead appends the resolution as a suffix to its texture name.
		string resolution = (retinaDisplay == false)? "standard" : "retina";
		
		// During a drag every row is drawn as a Label instead of a Button, so no link opens. Both
		// branches must keep the same rows, order and heights, or the layout jumps when dragging
		// starts or stops.
		if(beingDragged)
		{
			tex = (Texture2D)Resources.Load("contact/global/" + resolution +"/customer_service");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), tex, "contactUsItem");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), "Support", "contactUsText");
			
			count += viewHeight;
			
			// isAmazonVersion picks which store icon is drawn and, in the tap branch, which store
			// listing the Rate Us row opens.
			if(isAmazonVersion)
				tex = (Texture2D)Resources.Load("textures/amazon_appstore_" + resolution);
			else
				tex = (Texture2D)Resources.Load("textures/google_play_" + resolution);
			
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), tex, "contactUsItem");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), "Rate Us", "contactUsText");
			
			count += viewHeight;
			
			tex = (Texture2D)Resources.Load("contact/global/" + resolution + "/sign_up");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), tex, "contactUsItem");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), "Sign Up", "contactUsText");
			
			count += viewHeight;
			
			tex = (Texture2D)Resources.Load("contact/global/" + resolution + "/facebook");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), tex, "contactUsItem");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), "Like Us", "contactUsText");
			
			count += viewHeight;
			
			tex = (Texture2D)Resources.Load("contact/global/" + resolution +"/twitter");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), tex, "contactUsItem");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), "Follow Us", "contactUsText");
			
			count += viewHeight;
			
			tex = (Texture2D)Resources.Load("contact/global/" + resolution + "/tumblr");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), tex, "contactUsItem");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), "Follow Us", "contactUsText");
			
			count += viewHeight;
			
			tex = (Texture2D)Resources.Load("contact/global/" + resolution + "/quabevo");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), tex, "contactUsItem");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), "Web Site", "contactUsText");
			
			count += viewHeight;
			
			tex = (Texture2D)Resources.Load("contact/global/" + resolution + "/youtube");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), tex, "contactUsItem");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), "Subscribe", "contactUsText");
			
			count += viewHeight;
		}
		else
		{
			tex = (Texture2D)Resources.Load("contact/global/" + resolution + "/customer_service");
			if(GUI.Button(new Rect(0, count, Screen.width, viewHeight), tex, "contactUsItem")) 
				Application.OpenURL("http://support.anatomy-app.example/anonymous_requests/new");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), "Support", "contactUsText");
			
			count += viewHeight;
			
			if(isAmazonVersion)
			{
				tex = (Texture2D)Resources.Load("textures/amazon_appstore_" + resolution);
				if(GUI.Button(new Rect(0, count, Screen.width, viewHeight), tex, "contactUsItem")) 
				{
					// freemium picks which of the two app listings opens.
					if(freemium)
						Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=com.example.atlassp");
					else
						Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=com.example.atlasandroid");
				}
			}
			else
			{	
				tex = (Texture2D)Resources.Load("textures/google_play_" + resolution);
				if(GUI.Button(new Rect(0, count, Screen.width, viewHeight), tex, "contactUsItem")) 
				{
					if(freemium)
						Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.atlassp&hl=en");
					else
						Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.atlasandroid&hl=en");
				}
			}
			// The caption is drawn after the button in the same rectangle, so the text sits on top
			// of the icon.
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), "Rate Us", "contactUsText");
			
			count += viewHeight;
			
			tex = (Texture2D)Resources.Load("contact/global/" + resolution + "/sign_up");
			if(GUI.Button(new Rect(0, count, Screen.width, viewHeight), tex, "contactUsItem")) 
				Application.OpenURL("http://www.anatomy-app.example/newslettersignup");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), "Sign Up", "contactUsText");
			
			count += viewHeight;
			
			tex = (Texture2D)Resources.Load("contact/global/" + resolution+ "/facebook");
			if(GUI.Button(new Rect(0, count, Screen.width, viewHeight), tex, "contactUsItem")) 
				Application.OpenURL("http://www.facebook.com/exampleanatomy");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), "Like Us", "contactUsText");
			
			count += viewHeight;
			
			tex = (Texture2D)Resources.Load("contact/global/" + resolution + "/twitter");
			if(GUI.Button(new Rect(0, count, Screen.width, viewHeight), tex, "contactUsItem")) 
				Application.OpenURL("https://twitter.com/intent/follow?original_referer=http%3A%2F%2Fwww.anatomy-app.example%2F&region=follow_link&screen_name=exampleanatomy&source=followbutton&variant=2.0");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), "Follow Us", "contactUsText");
			
			count += viewHeight;
			
			tex = (Texture2D)Resources.Load("contact/global/" + resolution + "/tumblr");
			if(GUI.Button(new Rect(0, count, Screen.width, viewHeight), tex, "contactUsItem")) 
				Application.OpenURL("http://exampleanatomy.tumblr.com/");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), "Follow Us", "contactUsText");
			
			count += viewHeight;
			
			tex = (Texture2D)Resources.Load("contact/global/" + resolution + "/quabevo");
			if(GUI.Button(new Rect(0, count, Screen.width, viewHeight), tex, "contactUsItem")) 
				Application.OpenURL("http://www.anatomy-app.example/");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), "Web Site", "contactUsText");
			
			count += viewHeight;
			
			tex = (Texture2D)Resources.Load("contact/global/" + resolution + "/youtube");
			if(GUI.Button(new Rect(0, count, Screen.width, viewHeight), tex, "contactUsItem")) 
				Application.OpenURL("http://www.youtube.com/exampleanatomy");
			GUI.Label(new Rect(0, count, Screen.width, viewHeight), "Subscribe", "contactUsText");
			
			count += viewHeight;
		}
		
		GUI.EndScrollView();
		
		if(beingDragged)
			scrollBarFadeTime = 0;
		
		// This is the same fading indicator as in the Tools menu, with its x offset and width
		// given in plain pixels.
		if(Screen.height - menuItemHeight < totalHeight && scrollBarFadeTime < 1.5f)
		{
			var oldColor = GUI.color;
			if(scrollBarFadeTime > 1)
			{
				var tempColor = GUI.color;
				tempColor.a = 1 - (scrollBarFadeTime - 1) * 2;
				GUI.color = tempColor;
			}
			GUI.Label(new Rect(Screen.width - 6, menuItemHeight + ((scrollPosition.y * (Screen.height - menuItemHeight)) / totalHeight), 5, (Screen.height - menuItemHeight) * (Screen.height - menuItemHeight) / totalHeight), string.Empty, "scrollBox");
			
			scrollBarFadeTime += Time.deltaTime;
			
			GUI.color = oldColor;
		}

		GUI.EndGroup();
	}
	
	// Other Apps
	public void displayStoreMenu()
	{
		// Draws the Other Apps menu from store data held by externalAssetFunctions: a grid of
		// display content with a matching grid of URLs, shown as one full-width row per non-empty
		// cell.
		GUI.skin = menuSkin;
		
		GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
		
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "menuItemSearch");
		GUI.Box(new Rect(0, 0, Screen.width, menuItemHeight), "Other Apps", "menuHeader");
		
		if(GUI.Button(new Rect(10 * getRetinaFactor(), 18 * getRetinaFactor(), 110 * getRetinaFactor(), 50 * getRetinaFactor()), string.Empty, "menuButtonBack")) 
		{
			storeFlag = false;
			
			// Store assets are released before UnloadUnusedAssets and the garbage collection run,
			// so the sweep comes after that release.
			refMan.externalAssetFunctions().unloadStoreAssets();
			
			toggleHeader(true);
			
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
		
		int viewHeight = 100 * getRetinaFactor();
		
		// Nine rows are reserved until the store has loaded. After that, the scroll content is
		// sized for every grid cell, columns times rows; a 3 by 4 grid gives 12 rows.
		int viewCount = 9;
		
		if(refMan.externalAssetFunctions().storeLoaded == true)
			viewCount = refMan.externalAssetFunctions().storeColCount * refMan.externalAssetFunctions().storeRowCount;
		
		scrollPosition = GUI.BeginScrollView(new Rect(0, menuItemHeight, Screen.width, Screen.height - menuItemHeight), scrollPosition, new Rect(0, 0, Screen.width, viewHeight * viewCount));
		
		int totalHeight = viewHeight * viewCount;
		int count = 0;
		
		Texture2D tex = null;
		
		if(refMan.externalAssetFunctions().storeLoaded == true)
		{
			// Cells are read row by row, each row left to right, and each drawn entry is stacked
			// below the previous one.
			for(int row = 0; row < refMan.externalAssetFunctions().storeRowCount; row++)
			{
				// When isAmazonVersion is set, the first two grid rows are skipped entirely.
				if(isAmazonVersion && row < 2)
				{
					continue;		
				}	
				
				for(int col = 0; col < refMan.externalAssetFunctions().storeColCount; col++)
				{
					// Cells whose content text is empty are skipped without advancing count, so no
					// gaps appear. A tapped entry opens the URL from the same [col, row] cell of
					// storeActionArray.
					if(refMan.externalAssetFunctions().storeContentArray[col, row].text != "")
					{
						// As in the other menus, a drag draws the entry as a Label so no URL
						// opens.
						if(beingDragged)
							GUI.Label(new Rect(0, count, Screen.width, viewHeight), refMan.externalAssetFunctions().storeContentArray[col, row], "contactUsItem");
						else if(GUI.Button(new Rect(0, count, Screen.width, viewHeight), refMan.externalAssetFunctions().storeContentArray[col, row], "contactUsItem")) 
							Application.OpenURL(refMan.externalAssetFunctions().storeActionArray[col, row]);
						count += viewHeight;
					}
				}
			}
		}
		
		GUI.EndScrollView();
		
		if(beingDragged)
			scrollBarFadeTime = 0;
		
		// This is the same fading indicator. totalHeight here counts every grid cell, including
		// any skipped above.
		if(Screen.height - menuItemHeight < totalHeight && scrollBarFadeTime < 1.5f)
		{
			var oldColor = GUI.color;
			if(scrollBarFadeTime > 1)
			{
				var tempColor = GUI.color;
				tempColor.a = 1 - (scrollBarFadeTime - 1) * 2;
				GUI.color = tempColor;
			}
			GUI.Label(new Rect(Screen.width - 6 * getRetinaFactor(), menuItemHeight + ((scrollPosition.y * (Screen.height - menuItemHeight)) / totalHeight), 5 * getRetinaFactor(), (Screen.height - menuItemHeight) * (Screen.height - menuItemHeight) / totalHeight), string.Empty, "scrollBox");
			
			scrollBarFadeTime += Time.deltaTime;
			
			GUI.color = oldColor;
		}

		GUI.EndGroup();
	}
}
