/*
 * Loads quiz definitions from XML text resources into eight per-body-system lists at Start, then
 * runs one quiz at a time against what the user selects in the scene. startQuiz shuffles a copy of
 * the chosen quiz's questions into randomQuestions, resets the question index and tries, puts the
 * GUI and bars into quiz mode and starts the quiz's timeline coroutine. gradeCurrentQuestion
 * checks the first selected object's name against the current question's answers and sets feedback
 * flags for the GUI to read. advanceQuestion moves on until the index passes the question count,
 * then flags final results, and endQuiz leaves quiz mode. The file also holds small serializable
 * data holders and a comparer that orders ResultObject items by origStr.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

[Serializable]
public class QuizManager : MonoBehaviour
{
    public ReferenceManager refMan;

    public List<Quiz> skeletalQuizViews;
    public List<Quiz> digestiveQuizViews;
    public List<Quiz> circulatoryQuizViews;
    public List<Quiz> nervousQuizViews;
    public List<Quiz> muscularQuizViews;
    public List<Quiz> reproductiveQuizViews;
    public List<Quiz> respiratoryQuizViews;
    public List<Quiz> urinaryQuizViews;

    /// <summary>
    /// Quiz state flags read by the GUI; startQuiz, gradeCurrentQuestion, advanceQuestion and
    /// endQuiz are the only shown writers.
    /// </summary>
    public bool quizInProgress;
    public bool showingFeedback;
    public bool showingFinalResults;
    public bool lastQuestionCorrect;
    /// <summary>
    /// Starts at 3 for each question and drops by one on every wrong grade; a correct grade leaves
    /// it unchanged.
    /// </summary>
    public int remainingTries;
    public bool sawAnswer;
    public Quiz chosenQuiz;
    /// <summary>
    /// Index into randomQuestions, not into chosenQuiz.questions; -1 until the first quiz starts,
    /// so getCurrentQuestion throws before then.
    /// </summary>
    public int questionIdx = -1;
    public int correctQuestions;
    public List<QuizQuestion> randomQuestions;

    public bool showingQuizviews;

    private int rowCount = 6; // how many quiz options are shown per page
    private int qvStart;
    private int qvEnd;
    private int quizPage = 1;
    /// <summary>
    /// Only read by touchingQuizPanel; assigned in Start.
    /// </summary>
    private Rect quizRect;

    public Vector2 quiz1Pos;
    public Vector2 quiz2Pos;
    public Vector2 quiz3Pos;
    public Vector2 storedPos;

    public string quizFullName = string.Empty;

    public virtual void Awake()
    {
        // Looks up the ReferenceManager on the scene object named "RefMan"; every later call that
        // goes through refMan depends on this succeeding.
        refMan = (GameObject.Find("RefMan").GetComponent("ReferenceManager") as ReferenceManager);
        
        quizInProgress = false;
        showingFeedback = false;
        showingFinalResults = false;
        lastQuestionCorrect = false;
        chosenQuiz = null;
        remainingTries = 0;
        sawAnswer = false;
        randomQuestions = null;

        quizFullName = string.Empty;
    }
    
    /// <summary>
    /// Start runs after Awake, so refMan is already set when the lists are built. Each list is
    /// created empty before it is filled, so a missing resource leaves that system with no quizzes
    /// rather than a null list.
    /// </summary>
    public virtual void Start()
    {
        // hard-coded quiz panel rect
        quizRect = new Rect(0, 0, 100, 100);

        skeletalQuizViews = new List<Quiz>();
        digestiveQuizViews = new List<Quiz>();
        circulatoryQuizViews = new List<Quiz>();
        nervousQuizViews = new List<Quiz>();
        muscularQuizViews = new List<Quiz>();
        reproductiveQuizViews = new List<Quiz>();
        respiratoryQuizViews = new List<Quiz>();
        urinaryQuizViews = new List<Quiz>();
        
        prepareQuizviewsFromXML("quiz/skeletal_quizzes", this.skeletalQuizViews);
        prepareQuizviewsFromXML("quiz/digestive_quizzes", this.digestiveQuizViews);
        prepareQuizviewsFromXML("quiz/circulatory_quizzes", this.circulatoryQuizViews);
        prepareQuizviewsFromXML("quiz/nervous_quizzes", this.nervousQuizViews);
        prepareQuizviewsFromXML("quiz/muscular_quizzes", this.muscularQuizViews);
        prepareQuizviewsFromXML("quiz/reproductive_quizzes", this.reproductiveQuizViews);
        prepareQuizviewsFromXML("quiz/respiratory_quizzes", this.respiratoryQuizViews);
        prepareQuizviewsFromXML("quiz/urinary_quizzes", this.urinaryQuizViews);
    }

    public virtual void showQuizviews(bool trueOrFalse) { this.showingQuizviews = trueOrFalse; }

    public virtual string fixName(string str)
    {
        // "[br]" tokens in the XML become real line breaks for display. Attribute values come back
        // from the reader with entities already decoded, so an "&amp;" left here must have been
        // escaped twice in the source.
        str = str.Replace("[br]", "\n");
        str = str.Replace("&amp;", "&");
        return str;
    }

    /// <summary>
    /// Streaming parse that keeps one quiz and one question open at a time. A new element only
    /// opens or flushes state, and the text that follows is routed by the name of the last element
    /// seen. A question is added to its quiz only when the next question or qv element starts, or
    /// when the file ends. A quiz is added to the list only when the next qv starts, or at the end.
    /// </summary>
    public virtual void prepareQuizviewsFromXML(string filename, List<Quiz> quizviews)
    {
        TextAsset xmlFile = Resources.Load(filename) as TextAsset;
        string currentNodeName = string.Empty;
        string currentAttributeName = string.Empty;
        string currentAttributeValue = string.Empty;
        Quiz currentQuiz = null;
        QuizQuestion currentQuestion = null;
        string mostRecentNodeName = string.Empty;

        if (xmlFile != null)
        {
            XmlTextReader reader = new XmlTextReader(new StringReader(xmlFile.text));
            // Stops the reader from resolving external DTDs or entities referenced by the resource
            // text.
            reader.XmlResolver = null;

            while (reader.Read())
            {
                XmlNodeType nType = reader.NodeType;
                
                if (nType == XmlNodeType.Element)
                {
                    mostRecentNodeName = reader.Name;
                    switch(mostRecentNodeName)
                    {
                        case "qv":
                            // Flushes the last question of the previous quiz before that quiz is
                            // closed; otherwise its final question would be lost.
                            if (currentQuestion != null)
                            {
                                currentQuiz.questions.Add(currentQuestion);
                                currentQuestion = null;
                            }
                            if (currentQuiz != null)
                                quizviews.Add(currentQuiz);
                            currentQuiz = new Quiz();
                            currentQuiz.shortName = this.fixName(reader.GetAttribute("short"));
                            currentQuiz.fullName = this.fixName(reader.GetAttribute("full"));
                            currentQuiz.id = reader.GetAttribute("id");
                            currentQuiz.gender = reader.GetAttribute("gender");
                            break;
                        case "timeline":
                            break;
                        case "question":
                            // The first question of a quiz finds currentQuestion null, so nothing
                            // is added until a second question or the end of the quiz closes it.
                            if (currentQuestion != null)
                                currentQuiz.questions.Add(currentQuestion);
                            currentQuestion = new QuizQuestion();
                            break;
                        case "prompt":
                            break;
                        case "answer":
                            break;
                    }
                }
                else if (nType == XmlNodeType.Text)
                {
                    switch(mostRecentNodeName)
                    {
                        case "qv":
                            break;
                        case "timeline":
                            if (currentQuiz != null)
                                currentQuiz.timelineString = reader.Value;
                            break;
                        case "question":
                            break;
                        case "prompt":
                            if (currentQuestion != null)
                                currentQuestion.prompt = reader.Value;
                            break;
                        case "answer":
                            // Each answer element adds one more acceptable ID, so a question can
                            // have several correct answers.
                            if (currentQuestion != null)
                                currentQuestion.addPossibleAnswer(reader.Value);
                            break;
                    }
                }
            }

            // The last question and quiz have no following element to flush them, so they are
            // added here after the read loop ends.
            if (currentQuestion != null)
                currentQuiz.questions.Add(currentQuestion);

            if (currentQuiz != null)
                quizviews.Add(currentQuiz);
        }
        xmlFile = null;
    }

    // loops through the known quizzes
    public virtual bool doesQuizWithIDExist(string quizID, List<Quiz> quizviews)
    {
        bool ret = false;
        // The == on strings compares contents ordinally, and the loop returns at the first match.
        for (int i=0; i<quizviews.Count; i++)
        {
            if (quizID == quizviews[i].id)
            {
                ret = true;
                return ret;
            }
        }
        return ret;
    }

    public virtual Quiz getQuizWithID(string quizID, List<Quiz> quizviews)
    {
        Quiz ret = null;
        // Returns the first quiz whose id matches, or null if none does.
        for (int i=0; i<quizviews.Count; i++)
        {
            if (quizID == quizviews[i].id)
            {
                ret = quizviews[i];
                return ret;
            }
        }
        return ret;
    }

    // loops through the known quizzes
    public virtual void runQuizWithID(string quizID, List<Quiz> quizviews)
    {
        // The loop does not stop at a match, so startQuiz runs for every quiz in the list that has
        // this id.
        for (int i=0; i<quizviews.Count; i++)
        {
            if (quizID == quizviews[i].id)
                startQuiz(quizviews[i]);
        }
    }

    public virtual void startQuiz(int i, List<Quiz> quizviews)
    {
        // i must be a valid index into quizviews, or the list indexer throws.
        this.startQuiz(quizviews[i]);
    }

    // begins the given quiz and its timeline
    public virtual void startQuiz(Quiz quizToBegin)
    {
        quizInProgress = true;
        showingFeedback = false;
        sawAnswer = false;
        remainingTries = 3;
        
        chosenQuiz = quizToBegin;
        // Must run before questionIdx is reset, because getCurrentQuestion reads randomQuestions
        // and not chosenQuiz.
        randomizeQuestions();
        questionIdx = 0;
        correctQuestions = 0;
        
        refMan.guiMenu().enterQuizMode();
        toggleBarsForQuiz(false);
        refMan.selectionFunctions().deselectAll("placeholder");
        
        // The timeline coroutine runs on this MonoBehaviour, so it stops if this component is
        // disabled or destroyed.
        StartCoroutine(refMan.timelineManager().initTimeline(chosenQuiz.timelineString));
    }

    // bails us out of any state associated with quizzing
    public virtual void endQuiz()
    {
        // questionIdx, correctQuestions and randomQuestions are not reset here; startQuiz resets
        // them on the next run.
        refMan.guiMenu().leaveQuizMode();
        toggleBarsForQuiz(true);
        refMan.selectionFunctions().deselectAll("placeholder");
        
        quizInProgress = false;
        showingFeedback = false;
        sawAnswer = false;
        showingFinalResults = false;
    }

    // the bars' buttons are off while a quiz runs: the tablet's bars, or both of the phone's bottom bars
    void toggleBarsForQuiz(bool val)
    {
        // Any version string other than exactly "IPAD" takes the phone path and toggles both
        // bottom bars.
        if (refMan.universalMaster.getActiveVersion() == "IPAD")
            refMan.uiBarManager().ToggleButtonsForQuizMode(val);
        else
        {
            refMan.bottomBarLand().ToggleButtonsForQuizMode(val);
            refMan.bottomBarPort().ToggleButtonsForQuizMode(val);
        }
    }

    public virtual QuizQuestion getCurrentQuestion()
    {
        return randomQuestions[questionIdx];
    }

    public virtual void gradeCurrentQuestion()
    {
        // Only the first selected object is graded, even if more are selected.
        UnityScript.Lang.Array selectedObjects = refMan.selectionFunctions().selectedObjects;
        GameObject currentObject = null;
        string dataID = string.Empty;
        
        if (selectedObjects.length > 0)
        {
            currentObject  = selectedObjects[0] as GameObject;
            
            // The dataID is found after the delimiter of "~".
                // i.e. "Feet~RFF"  ->  dataID is "RFF", originalName is "Feet".
            int nameSeparatorIdx = currentObject.name.IndexOf("~");
            
            // With nothing selected, or with no "~" in the name, dataID keeps its initial value
            // and is compared with the answers as is. With "~" present, everything after the first
            // "~" is kept.
            if (nameSeparatorIdx != -1)
            {
                dataID = currentObject.name.Substring(nameSeparatorIdx + 1,
                                                      currentObject.name.Length - (nameSeparatorIdx + 1));
            }
        }
        
        bool answerIsCorrect = false;
        // A match on any one of the question's answers counts as correct, and the loop keeps
        // scanning after a match.
        for (int i = 0; i < this.getCurrentQuestion().answers.Count; i++)
        {
            if (this.getCurrentQuestion().answers[i] == dataID)
                answerIsCorrect = true;
        }

        if (answerIsCorrect)
        {
            giveFeedback(true);
            correctQuestions += 1;
        }
        else
        {
            // Tries drop before feedback is set, so a GUI that reads remainingTries when it shows
            // the wrong-answer feedback sees the count already reduced: 3 becomes 2 on the first
            // miss.
            --remainingTries;
            giveFeedback(false);
        }
    }

    public virtual void giveFeedback(bool correctness)
    {
        showingFeedback = true;
        lastQuestionCorrect = correctness;
    }

    // randomizes the order of `chosenQuiz` questions, stores results in `randomQuestions`
    public virtual void randomizeQuestions()
    {
        // randomQuestions is reused across quizzes and is only created on the first run.
        if (randomQuestions == null)
            randomQuestions = new List<QuizQuestion>();
        else
            randomQuestions.Clear();
        
        List<QuizQuestion> notYetRandomizedQuestions = new List<QuizQuestion>();
        
        foreach (QuizQuestion q in chosenQuiz.questions)
        {
            // The shuffle works on new QuizQuestion objects built from each prompt and answers, so
            // chosenQuiz.questions keeps its order.
            notYetRandomizedQuestions.Add(new QuizQuestion(q.prompt, q.answers));
        }
        
        while (notYetRandomizedQuestions.Count > 0)
        {
            // Random.value can return exactly 1, so the index is clamped to the last slot. With 4
            // questions left, 0.6 gives 2.4, which becomes 2, and 1.0 gives 4, which is clamped to
            // 3. Each pick is removed, so every question appears exactly once.
            int randIdx = (int) Mathf.Min(UnityEngine.Random.value * notYetRandomizedQuestions.Count, notYetRandomizedQuestions.Count - 1);
            randomQuestions.Add(notYetRandomizedQuestions[randIdx]);
            notYetRandomizedQuestions.RemoveAt(randIdx);
        }
    }

    // uses refMan to set the
    // corresponding correct object to "selected"
    public virtual void selectCorrectAnswer()
    {
        GameObject answerObject = null;
        
        // deselect everything
        refMan.selectionFunctions().deselectAll("placeholder");
        
        // select the current correct answer INSTEAD of the placeholder
        for (int i = 0; i < getCurrentQuestion().answers.Count; i++)
        {
            // IDs are looked up in extraGameobjectIDHash first, and gameobjectIDHash is only used
            // when that misses.
            if (refMan.xmlFunctions().extraGameobjectIDHash.ContainsKey(this.getCurrentQuestion().answers[i]))
                answerObject = refMan.xmlFunctions().extraGameobjectIDHash[this.getCurrentQuestion().answers[i]] as GameObject;
            else
                answerObject = refMan.xmlFunctions().gameobjectIDHash[this.getCurrentQuestion().answers[i]] as GameObject;
            
            if (answerObject != null)
            {
                // The object is made visible before it is selected. Every answer that resolves to
                // an object is selected, so a question with several answers ends with several
                // selections.
                refMan.visibilityFunctions().showObjectByID(this.getCurrentQuestion().answers[i]);
                
                refMan.selectionFunctions().selectObject(answerObject);
            }
        }
    }

    // advances to the next question of the current quiz
    public virtual void advanceQuestion()
    {
        // The index grows before the end check, so after the last of N questions it equals N and
        // getCurrentQuestion must not be called again.
        questionIdx += 1;
        
        refMan.selectionFunctions().deselectAll("placeholder");
        refMan.guiFunctions().resetAll("unity");
        
        showingFeedback = false;
        remainingTries = 3;
        sawAnswer = false;
        
        // take appropriate action for end-of-quiz
        if (questionIdx >= chosenQuiz.questions.Count)
        {
            showingFinalResults = true;
            quizInProgress = false;
        }
    }

    public virtual bool touchingQuizPanel(Vector2 coords)
    {
        bool ret = false;
        
        // Half-open bounds test against quizRect, applied only while a quiz runs. With the rect at
        // 0,0,100,100, the point (99.5, 50) counts as inside and (100, 50) does not.
        if ( quizInProgress &&
             !(coords.x < quizRect.x ||
               coords.x >= quizRect.x + quizRect.width ||
               coords.y < quizRect.y ||
               coords.y >= quizRect.y + quizRect.height) )
        {
            ret = true;
        }
        
        return ret;
    }
    
    public virtual bool isQuizInProgress() { return this.quizInProgress; }

    public virtual bool isShowingFinalResults() { return this.showingFinalResults; }
}

/// <summary>
/// Plain key and value pair that also keeps its original string.
/// </summary>
[Serializable]
public class TextDataUnit {
    public string key = null;
    public string val = null;
    public string origStr = null;
    public TextDataUnit (string newKey, string newVal, string newOrigStr) {
        key = newKey;
        val = newVal;
        origStr = newOrigStr;
    }
}

[Serializable]
public class ResultObject {
    public string key = null;
    public string val = null;
    public float similarity;
    public string origStr;
    public string system;

    public ResultObject (string newKey, string newVal, float newSimilarity, string newOrigStr, string newSystem) {
        key = newKey;
        val = newVal;
        similarity = newSimilarity;
        origStr = newOrigStr;
        system = newSystem;
    }
}

[Serializable]
public class resultObjectComparer : IComparer
{
    /// <summary>
    /// The arguments are cast with as, so objects that are not ResultObject become null.
    /// </summary>
    public virtual int Compare( System.Object objA, System.Object objB )
    {
        ResultObject a = objA as ResultObject;
        ResultObject b = objB as ResultObject;

        // Splits strings by comparing them with "A" under the current culture. Two strings that
        // both sort below "A" are compared with each other, and so are two that both sort at or
        // above it.
        if (a.origStr.CompareTo("A") < 0
            && b.origStr.CompareTo("A") < 0)
        {
            return a.origStr.CompareTo(b.origStr);
        }
        else if (b.origStr.CompareTo("A") < 0)
        {
            // Returning -1 puts a, the string at or above "A", first. Strings that sort below "A"
            // therefore come after all the others.
            return -1;
        }
        else if (a.origStr.CompareTo("A") < 0)
        {
            return 1;
        }
        else
        {
            return a.origStr.CompareTo(b.origStr);
        }
    }
}
