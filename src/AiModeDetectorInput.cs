/*
 * Holds the seven values that Detect reads, all set once by the constructor; the private setters
 * keep them fixed afterwards for code outside this class. The constructor stores the values as
 * given without checks, so inconsistent combinations reach Detect, which only logs them.
 */
namespace Selrolor.WelnoNex
{
    public class AiModeDetectorInput
    {
        public AiModeDetectorInput (bool isTutorialGame, bool isFirstGameEver, string stadiumId, int gamesWonOutOfThreeLatest, int totalNumberOfGames, AiMode prevGameAIMode, bool prevGameWon)
        {
            IsTutorialGame = isTutorialGame;
            IsFirstGameEver = isFirstGameEver;
            StadiumId = stadiumId;
            GamesWonOutOfThreeLatest = gamesWonOutOfThreeLatest;
            TotalNumberOfGames = totalNumberOfGames;
            PrevGameAIMode = prevGameAIMode;
            PrevGameWon = prevGameWon;
        }


        public bool IsTutorialGame { get; private set; }
        public bool IsFirstGameEver { get; private set; }
        public string StadiumId { get; private set; }
        public int GamesWonOutOfThreeLatest { get; private set; }
        public int TotalNumberOfGames { get; private set; } //including current game
        public AiMode PrevGameAIMode { get; private set; }
        public bool PrevGameWon { get; private set; }
    }
}
