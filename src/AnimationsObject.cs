using UnityEngine;

// One animation movie, an item of the animations grid. A free movie plays at once; the others play once their
// pack is bought and downloaded; until then a tap opens the store at their pack (noted in _activatedPack*, so
// that the grid shows the pack unlocked once it is bought).
[System.Serializable]
public class AnimationsObject : MenuObject
{
	public string shortName;
	public string file;
	public int pack;
	public bool free;
	public string thumb;

	// pack: its pack, counted from 0; thumb: where its thumbnail is in Resources
	public AnimationsObject(string name, string shortName, string file, int pack, bool free, string thumb)
	{
		this.name = name;
		this.shortName = shortName;
		this.file = file;
		this.pack = pack;
		this.free = free;
		this.thumb = thumb;
	}

	public override Sprite LoadThumbSprite()
	{
		return Resources.LoadAll<Sprite>(thumb)[0];
	}

	public override void OnClick(string system, ReferenceManager refMan)
	{
		MovieImageAssetFunctions movies = GameObject.Find("Body").GetComponent<MovieImageAssetFunctions>();
		if (free)
		{
			movies.PlayMovie(file, null);
			return;
		}
		if (IAPProductManager.instance.GetPurchased(1, pack) && IAPProductManager.instance.HasMovieDownloaded(pack, file))
		{
			movies.PlayMovie(file, IAPProductManager.instance.movieDirectory + IAPProductManager.instance.GetPurchaseID(1, pack) + "/" + System.IO.Path.GetFileNameWithoutExtension(file));
			return;
		}

		PlayerPrefs.SetInt("_activatedPack", 1);
		PlayerPrefs.SetString("_activatedPackName", system);
		PlayerPrefs.SetInt("_activatedPackNumber", pack);
		if (refMan.universalMaster.getActiveVersion() == "IPAD") refMan.uiBarManager().store("Animations");
		else refMan.activeBottomBar().store("Animations");
		IAPManager.instance.ActivateToggleForAnimation(pack);
	}
}
