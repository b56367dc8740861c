// A disease of a structure as the content box lists it (read by SystemLoader.readNIH): its name and its
// explanation. Two items with the same disease and explanation are the same item (the box drops duplicates).
[System.Serializable]
public class NIHItem
{
	public string disease;
	public string explanation;

	public NIHItem(string newDisease, string newExplanation) {
		disease = newDisease;
		explanation = newExplanation;
	}

	public override bool Equals(object obj) {
		NIHItem other = obj as NIHItem;
		return other != null && other.disease == disease && other.explanation == explanation;
	}

	public override int GetHashCode() {
		return (disease + "\n" + explanation).GetHashCode();
	}
}
