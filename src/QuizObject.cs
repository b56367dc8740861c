using UnityEngine;

// A quiz as an item of the grid screen's quiz pages: its thumbnail and short name, and the tap that picks it.
[System.Serializable]
public class QuizObject : MenuObject
{
	public Quiz quiz;
	public string systemName;
	public int index;

	public QuizObject(Quiz quiz, string systemName, int index) {
		this.quiz = quiz;
		this.systemName = systemName;
		this.index = index;
		name = quiz.shortName;
	}

	// thumbnails are numbered from 01 in each system, as the phone's quiz menu loads them
	public override Sprite LoadThumbSprite() {
		return Resources.LoadAll<Sprite>("quiz/iphone/Quiz_" + systemName + "_thumb_" + (index + 1).ToString("00"))[0];
	}

	// Picks the quiz: the body of the quiz's gender (as the phone's quiz menu does), then the quiz grid closes
	// and its exit mode starts the quiz on the quiz screen.
	public override void OnClick(string system, ReferenceManager refMan) {
		if (quiz.gender == "male") {
			if (refMan.genderManager().getGender() != "male")
				refMan.genderManager().switchToMaleViews();
		} else if (refMan.genderManager().getGender() != "female") {
			refMan.genderManager().switchToFemaleViews();
		}

		refMan.quizManager().quizFullName = quiz.fullName;
		refMan.quizUIScreen().chosenQuiz = quiz;
		refMan.gridScreen().SetExitMode("quiz");
		refMan.uiBarManager().quiz();
	}
}
