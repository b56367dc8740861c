using System;
using System.Collections.Generic;

// The state of one help tip (HelpTipsManager.contentFlags): whether its screen shows, the name of the prefab
// under helpbox_prefabs/ it is drawn from, the tips that must show for it to show (dependencies) and the
// tips whose showing keeps it hidden (exclusions).
[Serializable]
public class TipState
{
	public bool showState;
	public string prefabName;
	public List<ContentFlags> dependencies;
	public List<ContentFlags> exclusions;

	public TipState(bool showState, string prefabName, List<ContentFlags> dependencies)
	{
		this.showState = showState;
		this.prefabName = prefabName;
		this.dependencies = dependencies;
	}

	public TipState(bool showState, string prefabName, List<ContentFlags> dependencies, List<ContentFlags> exclusions)
	{
		this.showState = showState;
		this.prefabName = prefabName;
		this.dependencies = dependencies;
		this.exclusions = exclusions;
	}
}
