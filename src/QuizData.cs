/*
 * Holds one quiz question and its type, with the answer list left unset by the constructor.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuizData
{
    public QuizType quizType;
    public string Question;
    public List<string> Answers;

    public QuizData(QuizType _quiztype, string _question)
    {
        quizType = _quiztype;
        Question = _question;
    }
}
