using UnityEngine;
using System.Collections.Generic;

// Objects that are shown and hidden together (filled in the scene).
[System.Serializable]
public class ExceptionList
{
	public List<GameObject> exceptions = new List<GameObject>();
}
