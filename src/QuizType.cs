/// <summary>
/// Layout of a PC quiz page: four answers, three answers, O/X, or several answers on one page.
/// </summary>
public enum QuizType
{
    Quadruple,
    Triple,
    OX,
    Mulitiple
}
