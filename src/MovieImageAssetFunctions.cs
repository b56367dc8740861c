using UnityEngine;
using System.IO;

// Movie and image assets on "Body"; Main_VB and orientationFunctions keep a reference to it.
[System.Serializable]
public class MovieImageAssetFunctions : MonoBehaviour
{
	// Plays a movie full screen. file: the movie's file name; downloadPath: where its download was saved (null for a
	// movie of the app). A download is kept under its bare name, so it plays from a copy beside it named as the
	// movie; that copy is the last movie played, removed when another download plays or at the next start
	// (IAPProductManager).
	public virtual void PlayMovie(string file, string downloadPath)
	{
		if (downloadPath == null)
		{
			Handheld.PlayFullScreenMovie(file);
			return;
		}
		string copy = downloadPath + Path.GetExtension(file);
		if (File.Exists(PlayerPrefs.GetString("_lastMoviePlayed", string.Empty))) File.Delete(PlayerPrefs.GetString("_lastMoviePlayed"));
		File.Copy(downloadPath, copy, true);
		PlayerPrefs.SetString("_lastMoviePlayed", copy);
		Handheld.PlayFullScreenMovie(copy);
	}
}
