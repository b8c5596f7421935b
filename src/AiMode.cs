namespace Selrolor.WelnoNex
{
    /// <summary>
    /// Stored in the profile as an int (LastGameAiMode), so None must stay 0.
    /// </summary>
    public enum AiMode
    {
        None,
        TutorialEasy,
        Easy,
        Medium,
        Hard
    }
}
