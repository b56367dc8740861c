using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

// The animation movies, read from animations/animations: packs of movies in the order of the store's animation
// packs (<pack title="..."><movie name="..." shortName="..." file="..." free="true|false"/>...</pack>). animationsList
// holds every movie, pack after pack; packCounts and paidMoviesCounts count each pack's movies and its paid ones.
[System.Serializable]
public class AnimationsLoader : MonoBehaviour
{
	public List<PackObject> packList = new List<PackObject>();
	public List<AnimationsObject> animationsList = new List<AnimationsObject>();
	public int[] packCounts;
	public int[] paidMoviesCounts;

	public virtual void Awake()
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml((Resources.Load("animations/animations") as TextAsset).text);
		XmlNodeList packs = doc.DocumentElement.SelectNodes("pack");
		packCounts = new int[packs.Count];
		paidMoviesCounts = new int[packs.Count];
		for (int p = 0; p < packs.Count; p++)
		{
			XmlNodeList movies = packs[p].SelectNodes("movie");
			List<string> paidNames = new List<string>();
			for (int i = 0; i < movies.Count; i++)
			{
				XmlElement movie = (XmlElement)movies[i];
				AnimationsObject animation = new AnimationsObject(movie.GetAttribute("name"), movie.GetAttribute("shortName"), movie.GetAttribute("file"), p, movie.GetAttribute("free") == "true",
					"animations/iphone/anipack" + (p + 1) + "_thumb_" + (i + 1).ToString("00"));
				animationsList.Add(animation);
				if (!animation.free) paidNames.Add(animation.name);
			}
			packCounts[p] = movies.Count;
			paidMoviesCounts[p] = paidNames.Count;
			int columnA = (paidNames.Count + 1) / 2;
			packList.Add(new PackObject(((XmlElement)packs[p]).GetAttribute("title"), movies.Count, string.Join("\n", paidNames.Take(columnA)), string.Join("\n", paidNames.Skip(columnA))));
		}
	}

	public virtual IEnumerable<AnimationsObject> GetAnimationsForPack(int pack)
	{
		return animationsList.Where(x => x.pack == pack);
	}
}
