// The void() callback the library passes around (FavoritesManager's LoadThumbs, MyLibraryElement's onChanged).
public delegate void fu();
