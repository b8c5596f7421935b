namespace Selrolor.WelnoNex.Character
{
    /// <summary>
    /// The rules manager asks for a reaction by the result (PointWin...), the reaction component
    /// plays it by its celebration name; both name the same four reactions.
    /// </summary>
    public enum GameCharacterReactionType
    {
        None,
        PointWin,
        PointLose,
        GameWin,
        GameLose,
        CelebratingPointWin = PointWin,
        CelebratingPointLose = PointLose,
        CelebratingGameWin = GameWin,
        CelebratingGameLose = GameLose
    }
}
