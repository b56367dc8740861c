using System.Collections.Generic;

// One quiz read from quiz/<system>_quizzes: the view its timeline sets up, and its questions.
[System.Serializable]
public class Quiz
{
	public string shortName = string.Empty;
	public string fullName = string.Empty;
	public string id = string.Empty;
	public string gender = string.Empty;
	public string timelineString = string.Empty;
	public List<QuizQuestion> questions = new List<QuizQuestion>();
}
