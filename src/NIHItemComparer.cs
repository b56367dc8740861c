using System.Collections.Generic;

// Orders the content box's diseases by name.
public class NIHItemComparer : IComparer<NIHItem>
{
	public virtual int Compare(NIHItem x, NIHItem y) {
		return string.Compare(x.disease, y.disease);
	}
}
