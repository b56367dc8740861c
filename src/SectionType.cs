// The kinds of store page, as IAPManager's lists of store data (the section's `type`): ANIMATION = the animation packs.
public static class SectionType
{
	public const int ANIMATION = 1;
}
