using UnityEngine;

// The pins that mark structures on the body (LabelFunctions' pins, on "Body" beside it): turned off when the
// muscle IAP view that showed them closes.
[System.Serializable]
public class PinControls : MonoBehaviour
{
	private LabelFunctions labelFunctionsReference;

	public virtual void Awake() {
		labelFunctionsReference = (LabelFunctions)this.GetComponent("LabelFunctions");
	}

	public virtual void turnOffPins() {
		labelFunctionsReference.removeAllPins(string.Empty);
		labelFunctionsReference.hidePins(string.Empty);
	}
}
