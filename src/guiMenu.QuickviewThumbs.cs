/*
 * Loads thumbnail textures for one anatomy system's quickviews into the menu's shared
 * thumbSystemList store. loadQuickviewsThumbs picks the system's quickview list and a resource
 * path prefix. For each list entry it then loads a male and a non-male thumbnail from Resources,
 * numbered from 1 with two digits. The two lists replace whatever was stored under the system key
 * and under the system key plus "_male".
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class guiMenu : MonoBehaviour, guiInterface{
	
		public  void loadQuickviewsThumbs(string system){
 List<Texture2D> thumbList = new List<Texture2D>();
		List<Texture2D>	thumbMaleList = new List<Texture2D>();
		// Empties the list already stored for this system, so any other holder of that same list
		// object sees it empty before the new lists replace it below.
		if(thumbSystemList[system] != null) (thumbSystemList[system] as List<Texture2D>).Clear ();

		List<QuickviewObject> imgList = null;

		string basePath = null;
		string ext = string.Empty;		
		// The display mode picks the resource subfolder, e.g. quickviews/<language>/retina/.
		if(retinaDisplay) ext = "retina";
		else        ext = "standard";
		switch(system){
			case "regional":
				imgList = refMan.quickviewLoader().regionalViewlist;
				basePath = "quickviews/" + refMan.systemLoader().currentLanguage+ "/"+ ext + "/Male_Reg_thumb_";
				break;
			case "skeletal":
				imgList = refMan.quickviewLoader().skeletalViewlist;
				basePath = "quickviews/" + refMan.systemLoader().currentLanguage+ "/"+ ext +  "/Male_Skel_thumb_";
				break;
			case "digestive":
				imgList = refMan.quickviewLoader().digestiveViewlist;
				basePath = "quickviews/" + refMan.systemLoader().currentLanguage+ "/"+ ext +  "/Male_Dig_thumb_";
				break;
			case "circulatory":
				imgList = refMan.quickviewLoader().circulatoryViewlist;
				basePath = "quickviews/" + refMan.systemLoader().currentLanguage+ "/"+ ext +  "/Male_Circ_thumb_";
				break;
			case "nervous":
				imgList = refMan.quickviewLoader().nervousViewlist;
				basePath = "quickviews/" + refMan.systemLoader().currentLanguage+ "/"+ ext +  "/Male_Nerve_thumb_";
				break;
			case "muscular":
				imgList = refMan.quickviewLoader().muscularViewlist;
				basePath = "quickviews/" + refMan.systemLoader().currentLanguage+ "/"+ ext +  "/Male_Musc_thumb_";
				break;
			case "reproductive":
				basePath = "quickviews/" + refMan.systemLoader().currentLanguage+ "/"+ ext + "/Male_Repro_thumb_";
				imgList = refMan.quickviewLoader().maleReproductiveViewlist;
				break;
			case "respiratory":
				basePath = "quickviews/" + refMan.systemLoader().currentLanguage+ "/"+ ext + "/Male_Resp_thumb_";
				imgList = refMan.quickviewLoader().respiratoryViewlist;
				break;
			case "urinary":
				basePath = "quickviews/" + refMan.systemLoader().currentLanguage+ "/"+ ext + "/Male_Urine_thumb_";
				imgList = refMan.quickviewLoader().maleUrinaryViewlist;
				break;
			case "lymphatic":
				imgList = refMan.quickviewLoader().lymphaticViewlist;
				basePath = "quickviews/" + refMan.systemLoader().currentLanguage+ "/"+ ext + "/Male_Lymph_thumb_";
				break;
			case "endocrine":
				imgList = refMan.quickviewLoader().endocrineViewlist;
				basePath = "quickviews/" + refMan.systemLoader().currentLanguage+ "/"+ ext +  "/Male_Endo_thumb_";
				break;
			case "senses":
				imgList = refMan.quickviewLoader().sensesViewlist;
				basePath = "quickviews/"+ refMan.systemLoader().currentLanguage+ "/"+ ext + "/Male_Senses_thumb_";
				break;
			default:
				break;
		}
		// One pair of thumbnails per quickview entry keeps thumbnail indices aligned with imgList.
		// A missing resource loads as null and is still added, which preserves that alignment.
		for(int i=0; i< imgList.Count;i++){
			// Index i=0 gives suffix 01 and i=9 gives 10, so numbers below 10 get a leading zero.
			var thumb = Resources.Load(basePath+ ((i+1 >= 10)?string.Empty:"0")+(i+1)) as Texture2D;
			thumbMaleList.Add(thumb);

			// Removing every "Male_" turns .../Male_Skel_thumb_ into .../Skel_thumb_.
			string femaleBasePath = basePath.Replace("Male_",string.Empty);
			thumb = Resources.Load(femaleBasePath+ ((i+1 >= 10)?string.Empty:"0")+(i+1)) as Texture2D;
			thumbList.Add(thumb);
		}
		
		// The non-male list goes under the bare system name, and the male list under e.g.
		// skeletal_male.
		thumbSystemList[system] = thumbList;
		thumbSystemList[system+ "_male"] = thumbMaleList;
 }
}
