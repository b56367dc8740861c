// A pack of animation movies: its title, how many movies it holds, and the names of the movies that come with
// buying it, in two columns (movieListA, movieListB: one name a line).
[System.Serializable]
public class PackObject
{
	public string title;
	public int count;
	public string movieListA;
	public string movieListB;

	public PackObject(string title, int count, string movieListA, string movieListB)
	{
		this.title = title;
		this.count = count;
		this.movieListA = movieListA;
		this.movieListB = movieListB;
	}
}
