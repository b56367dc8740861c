using System.Collections.Generic;

// A quiz question: its prompt and the ids of the structures that answer it.
[System.Serializable]
public class QuizQuestion
{
	public string prompt = string.Empty;
	public List<string> answers = new List<string>();

	public QuizQuestion() {
	}

	public QuizQuestion(string newPrompt, List<string> newAnswers) {
		prompt = newPrompt;
		answers = new List<string>(newAnswers);
	}

	public virtual void addPossibleAnswer(string answer) {
		answers.Add(answer);
	}
}
