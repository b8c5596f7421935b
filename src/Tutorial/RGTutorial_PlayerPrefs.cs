/*
 * Keeps tutorial progress: part-completion flags read from and written to the user profile, and
 * win and loss counts stored in PlayerPrefs with a static in-memory copy. Getters with the _Cached
 * suffix read only that copy, so RefreshCachedValues must run first for them to reflect stored
 * values; the count setters update both the copy and PlayerPrefs. The public thresholds and popup
 * key names are declared here for use by other code.
 */
namespace Selrolor.WelnoNex.Tutorial
{
  using UnityEngine;

  public class RGTutorial_PlayerPrefs
  {
    public static readonly int MATCHES_BETWEEN_STEPS = 8;
    public static readonly int WINS_BETWEEN_STEPS = 4;
    public static readonly int MATCHES_WITH_AID = 3;

    public static readonly string SHOWED_SECOND_STEP_POPUP = "SHOWED_SECOND_STEP_POPUP";
    public static readonly string SHOWED_FOURTH_STEP_POPUP = "SHOWED_FOURTH_STEP_POPUP";
    public static readonly string SHOWED_AID_REMOVED_POPUP = "SHOWED_AID_REMOVED_POPUP";

    /// <summary>
    /// Start at 0 and keep that until RefreshCachedValues or a setter runs.
    /// </summary>
    private static int numberOfMatchesWonAfterLastTutorial_Cached = 0;
    private static int numberOfMatchesLostAfterLastTutorial_Cached = 0;

    private const string MATCHES_WON_PPKEY = "RGTUTORIAL_MATCHES_WON";
    private const string MATCHES_LOST_PPKEY = "RGTUTORIAL_MATCHES_LOST";

    public static void RefreshCachedValues ()
    {
      // Missing keys read as 0.
      numberOfMatchesWonAfterLastTutorial_Cached = PlayerPrefs.GetInt (MATCHES_WON_PPKEY, 0);
      numberOfMatchesLostAfterLastTutorial_Cached = PlayerPrefs.GetInt (MATCHES_LOST_PPKEY, 0);
    }

    public static bool GetIsFirstPartIsCompleted ()
    {
      // Reads the flag straight from the current user profile through UserDataManager; the
      // completion flags are not cached here.
      return Selrolor.WelnoNex.UserDataManager.Instance.ProfileManager.UserProfile.FinishedTutorialPartOne;
    }

    public static bool GetIsSecondPartIsCompleted ()
    {
      return Selrolor.WelnoNex.UserDataManager.Instance.ProfileManager.UserProfile.FinishedTutorialPartTwo;
    }

    public static bool GetIsFourthPartIsCompleted ()
    {
      return Selrolor.WelnoNex.UserDataManager.Instance.ProfileManager.UserProfile.FinishedTutorialPartFour;
    }

    public static int GetNumberOfMatchesWonAfterLastTutorial_Cached ()
    {
      return numberOfMatchesWonAfterLastTutorial_Cached;
    }

    public static int GetNumberOfMatchesLostAfterLastTutorial_Cached ()
    {
      return numberOfMatchesLostAfterLastTutorial_Cached;
    }

    public static int GetNumberOfMatchesPlayerAfterLastTutorial_Cached ()
    {
      // Sum of the two cached counts, e.g. 3 wins and 2 losses give 5.
      return GetNumberOfMatchesWonAfterLastTutorial_Cached () + GetNumberOfMatchesLostAfterLastTutorial_Cached ();
    }

    public static void SetIsFirstPartIsCompleted (bool isCompleted)
    {
      Selrolor.WelnoNex.UserDataManager.Instance.ProfileManager.UserProfile.FinishedTutorialPartOne = isCompleted;
    }

    public static void SetIsSecondPartIsCompleted (bool isCompleted)
    {
      Selrolor.WelnoNex.UserDataManager.Instance.ProfileManager.UserProfile.FinishedTutorialPartTwo = isCompleted;

    }

    public static void SetIsFourthPartIsCompleted (bool isCompleted)
    {
      Selrolor.WelnoNex.UserDataManager.Instance.ProfileManager.UserProfile.FinishedTutorialPartFour = isCompleted;
    }

    public static void SetNumberOfMatchesLostAfterLastTutorial (int number)
    {
      numberOfMatchesLostAfterLastTutorial_Cached = number;
      // PlayerPrefs.SetInt does not by itself write to disk; the value is persisted when Unity
      // saves PlayerPrefs.
      PlayerPrefs.SetInt (MATCHES_LOST_PPKEY, number);
    }

    public static void SetNumberOfMatchesWonAfterLastTutorial (int number)
    {
      numberOfMatchesWonAfterLastTutorial_Cached = number;
      PlayerPrefs.SetInt (MATCHES_WON_PPKEY, number);
    }
  }
}
