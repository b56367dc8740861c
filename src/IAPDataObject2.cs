using System;

// The store data of one product as IAPManager reads it, marked when it is shown on an animation page.
[Serializable]
public class IAPDataObject2 : IAPDataObject
{
	public bool isAnimation;

	public IAPDataObject2(string f, string t, string d, string[] txt) : base(f, t, d, txt)
	{
	}
}
