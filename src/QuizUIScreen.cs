using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// The tablet's quiz screen (uGUI). It holds each system's quizzes as items of the grid screen's quiz pages
// (quizViews, read from quiz/<system>_quizzes with the QuizManager's reader); the item picked becomes
// chosenQuiz, and StartQuiz runs it: the quiz's name and its first question show on the screen, whose
// hide/fade buttons the content box uses while the screen is up.
[System.Serializable]
public class QuizUIScreen : UIScreen
{
	private static readonly string[] systems = { "skeletal", "digestive", "circulatory", "nervous", "muscular", "reproductive", "respiratory", "urinary" };

	public GameObject hideButton, fadeButton, hideOthersButton, fadeOthersButton;
	public GameObject backgroundImage;
	public Text titleText;
	public Text questionText;

	public Dictionary<string, List<MenuObject>> quizViews;
	public Quiz chosenQuiz;

	public override void Awake() {
		base.Awake();
		quizViews = new Dictionary<string, List<MenuObject>>();
		foreach (string system in systems) {
			List<Quiz> quizzes = new List<Quiz>();
			refMan.quizManager().prepareQuizviewsFromXML("quiz/" + system + "_quizzes", quizzes);
			List<MenuObject> items = new List<MenuObject>();
			for (int i = 0; i < quizzes.Count; i++)
				items.Add(new QuizObject(quizzes[i], system, i));
			quizViews[system] = items;
		}
	}

	public virtual void StartQuiz() {
		gameObject.SetActive(true);
		refMan.gridScreen().SetExitMode("view"); // closing the grid again only shows the body
		refMan.quizManager().startQuiz(chosenQuiz);
		titleText.text = refMan.quizManager().quizFullName;
		questionText.text = refMan.quizManager().getCurrentQuestion().prompt;
	}

	// the question shown follows the quiz as it advances
	public virtual void Update() {
		if (refMan.quizManager().isQuizInProgress())
			questionText.text = refMan.quizManager().getCurrentQuestion().prompt;
	}

	public virtual void UpdateFromRotation() {
		// Kill animation.
		if (GetComponent<Animation>().isPlaying)
			GetComponent<Animation>().Stop();
	}

	public virtual void UpdateColors(bool isBlack) {
		backgroundImage.GetComponent<Toggle>().setState(isBlack);
	}
}
