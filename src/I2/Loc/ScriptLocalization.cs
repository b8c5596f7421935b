/*
 * Exposes localized text as static read-only properties. Each property hands one fixed term key to
 * LocalizationManager.GetTermTranslation through the Get overloads and returns whatever that call
 * returns. Top-level properties use bare keys, and each nested static class adds its category name
 * and a slash, so Fonts.RGTitleBold looks up "Fonts/RGTitleBold". Nothing is cached: every
 * property read makes a new call, and that call reads LocalizationManager.IsRight2Left at the
 * moment of the read. The class keeps no state of its own, so properties can be read in any order
 * and as often as needed.
 */
namespace I2.Loc
{
    /// <summary>
    /// Static holder, so there is no instance to create. Callers read members directly, as in
    /// ScriptLocalization.CLOSE or ScriptLocalization.Clans.CLANS_YOU. The property name is only a
    /// C# handle and the string literal inside it is the lookup key. Renaming a property leaves
    /// every lookup unchanged, while editing a literal changes which term is fetched even though
    /// the property name stays the same.
    /// </summary>
    public static class ScriptLocalization
    {
		/// <summary>
		/// Shortest overload, and the one that every property in this class calls. It fills the
		/// three option arguments with LocalizationManager.IsRight2Left, a line length of 0 and
		/// false. The right-to-left argument therefore comes from the manager's value at call time,
		/// not from the caller. For example, Get("OK") forwards ("OK", IsRight2Left, 0, false).
		/// </summary>
		public static System.String Get (System.String Term)                                         { return LocalizationManager.GetTermTranslation(Term, LocalizationManager.IsRight2Left, 0, false);  }
		/// <summary>
		/// Lets the caller choose the right-to-left argument instead of taking
		/// LocalizationManager.IsRight2Left. The line length and the number flag keep the same
		/// defaults as the one-argument form, 0 and false. Each overload calls GetTermTranslation
		/// directly rather than delegating to a longer overload, so a change to a default has to be
		/// repeated in every overload that supplies it.
		/// </summary>
		public static System.String Get (System.String Term, System.Boolean FixForRTL)               { return LocalizationManager.GetTermTranslation(Term, FixForRTL, 0, false);  }
		/// <summary>
		/// Adds maxLineLengthForRTL, which is forwarded exactly as given. No range check happens
		/// here, so zero, negative or very large values all reach GetTermTranslation unchanged.
		/// Only ignoreNumbers is still defaulted, to false.
		/// </summary>
		public static System.String Get (System.String Term, System.Boolean FixForRTL, System.Int32 maxLineLengthForRTL) { return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL, false);  }
		/// <summary>
		/// Full form that forwards all four arguments untouched. Each shorter overload matches this
		/// one called with its defaults: Get(t, f) equals Get(t, f, 0, false), and Get(t) equals
		/// Get(t, LocalizationManager.IsRight2Left, 0, false). Term is not checked for null or
		/// empty here, so the outcome for such input is whatever GetTermTranslation does with it.
		/// </summary>
		public static System.String Get (System.String Term, System.Boolean FixForRTL, System.Int32 maxLineLengthForRTL, System.Boolean ignoreNumbers) { return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL, ignoreNumbers);  }

        /// <summary>
        /// A property name cannot always match its key, because C# identifiers may not start with a
        /// digit or contain spaces. The name gains a leading underscore and uses underscores in
        /// place of spaces, while the literal keeps the exact key. Here the key starting "10x
        /// better" becomes the name _10x_better_..., and code that builds the key as a string must
        /// use the spaced form.
        /// </summary>
        public static System.String _10x_better_prizes_Win_up_to_1_Million_balls { get { return Get("10x better prizes Win up to 1 Million balls"); } }
        /// <summary>
        /// Top-level keys carry no category prefix. The properties are not kept in alphabetical or
        /// grouped order; RACKET_PROPERTY_ACCURACY, for instance, sits far from
        /// RACKET_PROPERTY_POWER. Find an entry by searching for its key literal rather than by
        /// position.
        /// </summary>
        public static System.String RACKET_PROPERTY_ACCURACY { get { return Get("RACKET_PROPERTY_ACCURACY"); } }
        /// <summary>
        /// Each getter consists of nothing but the Get call. Reading a property therefore gives the
        /// same result as calling Get with the same literal, and the properties add no behavior
        /// beyond naming the key.
        /// </summary>
        public static System.String TUTORIAL_STADIUM_LOCKED_BEFORE_STEP_2 { get { return Get("TUTORIAL_STADIUM_LOCKED_BEFORE_STEP_2"); } }
        /// <summary>
        /// The ACHIEVEMENTS_ prefix is part of the key text itself and uses an underscore. The
        /// nested Achievements class uses an "Achievements/" category with a slash instead. So
        /// ACHIEVEMENTS_COMPLETED and anything under ScriptLocalization.Achievements look up
        /// separate terms.
        /// </summary>
        public static System.String ACHIEVEMENTS_CLAIM_MESSAGE { get { return Get("ACHIEVEMENTS_CLAIM_MESSAGE"); } }
        public static System.String ACHIEVEMENTS_COMPLETED { get { return Get("ACHIEVEMENTS_COMPLETED"); } }
        public static System.String ACHIEVEMENTS_NOTIFICATION { get { return Get("ACHIEVEMENTS_NOTIFICATION"); } }
        public static System.String ACHIEVEMENTS_PROGRESS { get { return Get("ACHIEVEMENTS_PROGRESS"); } }
        public static System.String ACHIEVEMENTS_VIEW_MORE { get { return Get("ACHIEVEMENTS_VIEW_MORE"); } }
        /// <summary>
        /// Mixed-case keys such as "Amateur" are passed exactly as written. This class never
        /// changes case, trims or otherwise rewrites a key before the lookup.
        /// </summary>
        public static System.String Amateur { get { return Get("Amateur"); } }
        public static System.String RACKET_SHOP_STANDARD { get { return Get("RACKET_SHOP_STANDARD"); } }
        /// <summary>
        /// Beginner, Amateur, Champions, Grand_Master, Master, Pro, Semi_Pro, Student, Trainee and
        /// Veteran are spread through the list rather than kept together. The class offers no
        /// collection or enumeration of its terms, so code that needs these as a set must name each
        /// property.
        /// </summary>
        public static System.String Beginner { get { return Get("Beginner"); } }
        public static System.String BOTTOM_BAR_STORE { get { return Get("BOTTOM_BAR_STORE"); } }
        /// <summary>
        /// The key "BUY MORE" contains a space, so the property uses an underscore. Passing
        /// "BUY_MORE" to Get would request a different key from the one this property reads.
        /// </summary>
        public static System.String BUY_MORE { get { return Get("BUY MORE"); } }
        public static System.String CANCEL { get { return Get("CANCEL"); } }
        public static System.String Champions { get { return Get("Champions"); } }
        /// <summary>
        /// LEAGUE_INFO_TITLE is kept apart from the other LEAGUE_ keys further down. Its position
        /// has no effect, since each property works on its own.
        /// </summary>
        public static System.String LEAGUE_INFO_TITLE { get { return Get("LEAGUE_INFO_TITLE"); } }
        public static System.String CUSTOMIZATION_WELCOME { get { return Get("CUSTOMIZATION_WELCOME"); } }
        public static System.String CLAIM { get { return Get("CLAIM"); } }
        public static System.String CUSTOMIZATION_MENU_CLOTHES { get { return Get("CUSTOMIZATION_MENU_CLOTHES"); } }
        public static System.String CLOSE { get { return Get("CLOSE"); } }
        /// <summary>
        /// CLOSE and CLOSE_GAME are separate keys. The shorter name does not act as a prefix
        /// lookup, so each property fetches only its own term.
        /// </summary>
        public static System.String CLOSE_GAME { get { return Get("CLOSE_GAME"); } }
        public static System.String COMING_SOON { get { return Get("COMING_SOON"); } }
        public static System.String FIRST_BAG { get { return Get("FIRST_BAG"); } }
        public static System.String CONFIRM { get { return Get("CONFIRM"); } }
        public static System.String CONTINUE { get { return Get("CONTINUE"); } }
        /// <summary>
        /// COURT_DOWNLOADING and COURT_UNAVAILABLE are plain text lookups. Nothing here checks any
        /// download or availability state before returning the text.
        /// </summary>
        public static System.String COURT_DOWNLOADING { get { return Get("COURT_DOWNLOADING"); } }
        public static System.String COURT_UNAVAILABLE { get { return Get("COURT_UNAVAILABLE"); } }
        public static System.String SETTINGS_CREDITS { get { return Get("SETTINGS_CREDITS"); } }
        /// <summary>
        /// CREDITS_RESTORE_PURCHASES and SETTINGS_CREDITS are top-level keys. They are separate
        /// from Credits.CREDITS_CONTENT, whose key carries the "Credits/" category.
        /// </summary>
        public static System.String CREDITS_RESTORE_PURCHASES { get { return Get("CREDITS_RESTORE_PURCHASES"); } }
        public static System.String CUSTOMIZATION_EQUIP { get { return Get("CUSTOMIZATION_EQUIP"); } }
        public static System.String CUSTOMIZATION_EQUIPPED { get { return Get("CUSTOMIZATION_EQUIPPED"); } }
        public static System.String CUSTOMIZATION_ITEM_SELL_DUPLICATE { get { return Get("CUSTOMIZATION_ITEM_SELL_DUPLICATE"); } }
        public static System.String CUSTOMIZATION_MENU_ACCESORIES { get { return Get("CUSTOMIZATION_MENU_ACCESORIES"); } }
        public static System.String CUSTOMIZATION_MENU_STYLE { get { return Get("CUSTOMIZATION_MENU_STYLE"); } }
        public static System.String CUSTOMIZATION_NOTIFICATION { get { return Get("CUSTOMIZATION_NOTIFICATION"); } }
        /// <summary>
        /// PremiumBag with PremiumBagDescription, StandardBag with StandardBagDescription, and
        /// VIPBag with VIPBagDescription form name and description pairs. In each pair the second
        /// key is the first plus "Description". Neither key is derived from the other in code, so
        /// each half is written out as its own literal.
        /// </summary>
        public static System.String PremiumBag { get { return Get("PremiumBag"); } }
        public static System.String PremiumBagDescription { get { return Get("PremiumBagDescription"); } }
        public static System.String CUSTOMIZATION_PREMIUM { get { return Get("CUSTOMIZATION_PREMIUM"); } }
        /// <summary>
        /// Keys ending in _OLD are ordinary keys here. Nothing in this class chooses between a key
        /// and its _OLD variant, so the property the caller reads decides which text is used.
        /// </summary>
        public static System.String CUSTOMIZATION_PREMIUM_OLD { get { return Get("CUSTOMIZATION_PREMIUM_OLD"); } }
        public static System.String CUSTOMIZATION_SEX { get { return Get("CUSTOMIZATION_SEX"); } }
        public static System.String CUSTOMIZATION_STYLE { get { return Get("CUSTOMIZATION_STYLE"); } }
        public static System.String GAME_NAME { get { return Get("GAME_NAME"); } }
        public static System.String GAME_OVER_WINNER { get { return Get("GAME_OVER_WINNER"); } }
        public static System.String SETTING_RELEASE_HELPER { get { return Get("SETTING_RELEASE_HELPER"); } }
        public static System.String DOUBLE_REWARD { get { return Get("DOUBLE_REWARD"); } }
        public static System.String StandardBag { get { return Get("StandardBag"); } }
        public static System.String StandardBagDescription { get { return Get("StandardBagDescription"); } }
        public static System.String StandardBagDescription_OLD { get { return Get("StandardBagDescription_OLD"); } }
        /// <summary>
        /// Another spaced key, "Drag the ball". Its property swaps each space for an underscore.
        /// </summary>
        public static System.String Drag_the_ball { get { return Get("Drag the ball"); } }
        /// <summary>
        /// TUTORIAL_STEP_2 and TUTORIAL_STEP_3 appear well before TUTORIAL_STEP_1 and the step
        /// descriptions. List order has no effect on lookups.
        /// </summary>
        public static System.String TUTORIAL_STEP_2 { get { return Get("TUTORIAL_STEP_2"); } }
        public static System.String TUTORIAL_STEP_3 { get { return Get("TUTORIAL_STEP_3"); } }
        public static System.String DROP_BALL_DESCRIPTION { get { return Get("DROP_BALL_DESCRIPTION"); } }
        /// <summary>
        /// ERROR is fetched the same way as any other text. It returns a string and raises nothing
        /// of its own, so showing it in place of a failure message is up to the caller.
        /// </summary>
        public static System.String ERROR { get { return Get("ERROR"); } }
        public static System.String FACEBOOK_INVITE_TEXT { get { return Get("FACEBOOK_INVITE_TEXT"); } }
        public static System.String FACEBOOK_LIKE_SELROLOR { get { return Get("FACEBOOK_LIKE_SELROLOR"); } }
        public static System.String FACEBOOK_LIKE_RGTC { get { return Get("FACEBOOK_LIKE_RGTC"); } }
        public static System.String FIRST_BAG_GO_TO_CUSTOMIZATION { get { return Get("FIRST_BAG_GO_TO_CUSTOMIZATION"); } }
        public static System.String FREE_CASH_CONGRATULATIONS { get { return Get("FREE_CASH_CONGRATULATIONS"); } }
        public static System.String FREE_CASH_GOT_REWARD { get { return Get("FREE_CASH_GOT_REWARD"); } }
        public static System.String FREE_CASH_NEXT_IN { get { return Get("FREE_CASH_NEXT_IN"); } }
        public static System.String FREE_CHIPS_NOTIFICATION { get { return Get("FREE_CHIPS_NOTIFICATION"); } }
        /// <summary>
        /// The GACHA_ keys are four independent lookups. Which one a screen shows is decided
        /// outside this class.
        /// </summary>
        public static System.String GACHA_BAG_BUY { get { return Get("GACHA_BAG_BUY"); } }
        public static System.String GACHA_BAG_OPEN { get { return Get("GACHA_BAG_OPEN"); } }
        public static System.String GACHA_DISCOUNT { get { return Get("GACHA_DISCOUNT"); } }
        public static System.String GACHA_ONE_MORE_BAG { get { return Get("GACHA_ONE_MORE_BAG"); } }
        public static System.String GO { get { return Get("GO"); } }
        /// <summary>
        /// The key "Grand Master" has a space, hence the underscore in the property name.
        /// </summary>
        public static System.String Grand_Master { get { return Get("Grand Master"); } }
        /// <summary>
        /// HardCurrency here and SoftCurrency further down are camel-case keys without underscores.
        /// The property names copy them as they are.
        /// </summary>
        public static System.String HardCurrency { get { return Get("HardCurrency"); } }
        public static System.String IAP_ADS_DISCLAIMER { get { return Get("IAP_ADS_DISCLAIMER"); } }
        /// <summary>
        /// The INITIAL_LOADING_ properties are independent. Any order or cycling in which they
        /// appear belongs to the caller, because nothing here sequences them.
        /// </summary>
        public static System.String INITIAL_LOADING_CHECKING_NET { get { return Get("INITIAL_LOADING_CHECKING_NET"); } }
        public static System.String INITIAL_LOADING_CONNECTING { get { return Get("INITIAL_LOADING_CONNECTING"); } }
        public static System.String INITIAL_LOADING_DOWNLOADING_PROFILE { get { return Get("INITIAL_LOADING_DOWNLOADING_PROFILE"); } }
        public static System.String INITIAL_LOADING_SWEEPING_LINES { get { return Get("INITIAL_LOADING_SWEEPING_LINES"); } }
        public static System.String INITIAL_LOADING_UNCOVERING_COURTS { get { return Get("INITIAL_LOADING_UNCOVERING_COURTS"); } }
        public static System.String INITIAL_LOADING_WELCOMING_CROWD { get { return Get("INITIAL_LOADING_WELCOMING_CROWD"); } }
        /// <summary>
        /// Each leaderboard scope (friends, global, league and national) has a base key and a
        /// _REWARD key. The two are fetched separately, and each read returns only its own key's
        /// result.
        /// </summary>
        public static System.String LEADERBOARDS_FRIENDS { get { return Get("LEADERBOARDS_FRIENDS"); } }
        public static System.String LEADERBOARDS_FRIENDS_REWARD { get { return Get("LEADERBOARDS_FRIENDS_REWARD"); } }
        public static System.String LEADERBOARDS_GLOBAL { get { return Get("LEADERBOARDS_GLOBAL"); } }
        public static System.String LEADERBOARDS_GLOBAL_REWARD { get { return Get("LEADERBOARDS_GLOBAL_REWARD"); } }
        public static System.String LEADERBOARDS_LEAGUE { get { return Get("LEADERBOARDS_LEAGUE"); } }
        public static System.String LEADERBOARDS_LEAGUE_LOCK { get { return Get("LEADERBOARDS_LEAGUE_LOCK"); } }
        public static System.String LEADERBOARDS_LEAGUE_REWARD { get { return Get("LEADERBOARDS_LEAGUE_REWARD"); } }
        public static System.String LEADERBOARDS_NATIONAL { get { return Get("LEADERBOARDS_NATIONAL"); } }
        public static System.String LEADERBOARDS_NATIONAL_REWARD { get { return Get("LEADERBOARDS_NATIONAL_REWARD"); } }
        /// <summary>
        /// LEADERBOARDS_RESET_AFTER and LEADERBOARDS_TIME_LEFT take no time value. Get accepts only
        /// the term and options, so any duration shown beside this text has to be supplied by
        /// calling code.
        /// </summary>
        public static System.String LEADERBOARDS_RESET_AFTER { get { return Get("LEADERBOARDS_RESET_AFTER"); } }
        public static System.String LEADERBOARDS_TIME_LEFT { get { return Get("LEADERBOARDS_TIME_LEFT"); } }
        public static System.String LEADERBOARDS_TOTAL_SCORE { get { return Get("LEADERBOARDS_TOTAL_SCORE"); } }
        /// <summary>
        /// This group holds most of the LEAGUE_ keys, while LEAGUE_INFO_TITLE sits near the top of
        /// the list. Search by literal to find them all.
        /// </summary>
        public static System.String LEAGUE_TITLE { get { return Get("LEAGUE_TITLE"); } }
        public static System.String LEAGUE_NOT_QUALIFIED { get { return Get("LEAGUE_NOT_QUALIFIED"); } }
        public static System.String LEAGUE_RULES { get { return Get("LEAGUE_RULES"); } }
        public static System.String LEAGUE_RULES_TITLE { get { return Get("LEAGUE_RULES_TITLE"); } }
        public static System.String LEAGUE_LEVEL { get { return Get("LEAGUE_LEVEL"); } }
        /// <summary>
        /// The three LEAVE_POPUP_ keys supply separate pieces of text. Nothing here ties them
        /// together or keeps them consistent.
        /// </summary>
        public static System.String LEAVE_POPUP_KEEP_PLAYING { get { return Get("LEAVE_POPUP_KEEP_PLAYING"); } }
        public static System.String LEAVE_POPUP_LEAVE { get { return Get("LEAVE_POPUP_LEAVE"); } }
        public static System.String LEAVE_POPUP_TEXT { get { return Get("LEAVE_POPUP_TEXT"); } }
        /// <summary>
        /// LOADING is a different key from the INITIAL_LOADING_ family, and neither falls back to
        /// the other.
        /// </summary>
        public static System.String LOADING { get { return Get("LOADING"); } }
        public static System.String LOGIN_WITH_FACEBOOK { get { return Get("LOGIN_WITH_FACEBOOK"); } }
        public static System.String LOSE { get { return Get("LOSE"); } }
        /// <summary>
        /// The MAIN_MENU_ keys mostly come in pairs of an entry and the same key plus _DESCRIPTION.
        /// MAIN_MENU_FREE_CASH is paired with _GET instead, and MAIN_MENU_WEEKLY_COMPETITION has no
        /// partner.
        /// </summary>
        public static System.String MAIN_MENU_FREE_CASH { get { return Get("MAIN_MENU_FREE_CASH"); } }
        public static System.String MAIN_MENU_FREE_CASH_GET { get { return Get("MAIN_MENU_FREE_CASH_GET"); } }
        public static System.String MAIN_MENU_MINIGAMES { get { return Get("MAIN_MENU_MINIGAMES"); } }
        public static System.String MAIN_MENU_MINIGAMES_DESCRIPTION { get { return Get("MAIN_MENU_MINIGAMES_DESCRIPTION"); } }
        public static System.String MAIN_MENU_MY_CLUB { get { return Get("MAIN_MENU_MY_CLUB"); } }
        public static System.String MAIN_MENU_MY_CLUB_DESCRIPTION { get { return Get("MAIN_MENU_MY_CLUB_DESCRIPTION"); } }
        public static System.String MAIN_MENU_PLAY { get { return Get("MAIN_MENU_PLAY"); } }
        public static System.String MAIN_MENU_PLAY_DESCRIPTION { get { return Get("MAIN_MENU_PLAY_DESCRIPTION"); } }
        public static System.String MAIN_MENU_PRACTICE { get { return Get("MAIN_MENU_PRACTICE"); } }
        public static System.String MAIN_MENU_PRACTICE_DESCRIPTION { get { return Get("MAIN_MENU_PRACTICE_DESCRIPTION"); } }
        public static System.String MAIN_MENU_TOURNAMENTS { get { return Get("MAIN_MENU_TOURNAMENTS"); } }
        public static System.String MAIN_MENU_TOURNAMENTS_DESCRIPTION { get { return Get("MAIN_MENU_TOURNAMENTS_DESCRIPTION"); } }
        /// <summary>
        /// MAIN_MENU_WEEKLY_COMPETITION is a single key without a _DESCRIPTION companion. A caller
        /// expecting a description for it has no property to read.
        /// </summary>
        public static System.String MAIN_MENU_WEEKLY_COMPETITION { get { return Get("MAIN_MENU_WEEKLY_COMPETITION"); } }
        public static System.String MINIGAME_NOTIFICATION { get { return Get("MINIGAME_NOTIFICATION"); } }
        public static System.String Master { get { return Get("Master"); } }
        public static System.String NEWS_NO_NEWS_AVAILABLE { get { return Get("NEWS_NO_NEWS_AVAILABLE"); } }
        public static System.String NEWS_TITLE { get { return Get("NEWS_TITLE"); } }
        /// <summary>
        /// NO, OK and YES are short generic keys spread across the list. They share no prefix, so
        /// they do not collide with prefixed keys such as NO_THANKS.
        /// </summary>
        public static System.String NO { get { return Get("NO"); } }
        public static System.String NO_THANKS { get { return Get("NO_THANKS"); } }
        public static System.String OK { get { return Get("OK"); } }
        public static System.String ONE_DAY_WITHOUT_PLAYING_NOTIFICATION { get { return Get("ONE_DAY_WITHOUT_PLAYING_NOTIFICATION"); } }
        public static System.String OUT { get { return Get("OUT"); } }
        /// <summary>
        /// The key "Open Next" has a space, so the property is Open_Next.
        /// </summary>
        public static System.String Open_Next { get { return Get("Open Next"); } }
        /// <summary>
        /// The PLAYER_STAT_ keys return only labels. Values such as counts or ratios shown with
        /// them come from elsewhere, since Get inserts no data.
        /// </summary>
        public static System.String PLAYER_STAT_ACES { get { return Get("PLAYER_STAT_ACES"); } }
        public static System.String PLAYER_STAT_CASH_EARNED { get { return Get("PLAYER_STAT_CASH_EARNED"); } }
        public static System.String PLAYER_STAT_GAMES_PLAYED { get { return Get("PLAYER_STAT_GAMES_PLAYED"); } }
        public static System.String PLAYER_STAT_TOURNAMENT_RANK { get { return Get("PLAYER_STAT_TOURNAMENT_RANK"); } }
        public static System.String PLAYER_STAT_WINNING_LOBES { get { return Get("PLAYER_STAT_WINNING_LOBES"); } }
        public static System.String PLAYER_STAT_WINNING_SHORT_BALLS { get { return Get("PLAYER_STAT_WINNING_SHORT_BALLS"); } }
        public static System.String PLAYER_STAT_WINS_IN_A_ROW { get { return Get("PLAYER_STAT_WINS_IN_A_ROW"); } }
        public static System.String PLAYER_STAT_WIN_RATIO { get { return Get("PLAYER_STAT_WIN_RATIO"); } }
        /// <summary>
        /// The upper-case PROMOTION_PACK_ keys and the lower-case promotion_pack_1 to
        /// promotion_pack_3 keys further down are distinct. Both the property names and the
        /// literals keep their letter case.
        /// </summary>
        public static System.String PROMOTION_PACK_AVAILABLE_NOTIFICATION { get { return Get("PROMOTION_PACK_AVAILABLE_NOTIFICATION"); } }
        public static System.String PROMOTION_PACK_LAST_CALL_NOTIFICATION { get { return Get("PROMOTION_PACK_LAST_CALL_NOTIFICATION"); } }
        public static System.String Pro { get { return Get("Pro"); } }
        public static System.String RACKET_MINIGAME_REWARD_MSG { get { return Get("RACKET_MINIGAME_REWARD_MSG"); } }
        public static System.String RACKET_PROPERTY_POWER { get { return Get("RACKET_PROPERTY_POWER"); } }
        /// <summary>
        /// RACKET_REWARD_CHECK and RACKET_REWARD_UNLOCK are fetched independently of
        /// RACKET_MINIGAME_REWARD_MSG just above.
        /// </summary>
        public static System.String RACKET_REWARD_CHECK { get { return Get("RACKET_REWARD_CHECK"); } }
        public static System.String RACKET_REWARD_UNLOCK { get { return Get("RACKET_REWARD_UNLOCK"); } }
        /// <summary>
        /// The RACKET_SHOP_ keys are grouped here except RACKET_SHOP_STANDARD, which sits near the
        /// top of the list.
        /// </summary>
        public static System.String RACKET_SHOP_BUY { get { return Get("RACKET_SHOP_BUY"); } }
        public static System.String RACKET_SHOP_OWNED { get { return Get("RACKET_SHOP_OWNED"); } }
        public static System.String RACKET_SHOP_PREMIUM { get { return Get("RACKET_SHOP_PREMIUM"); } }
        public static System.String RACKET_SHOP_UNLOCK { get { return Get("RACKET_SHOP_UNLOCK"); } }
        public static System.String RACKET_SHOP_USE { get { return Get("RACKET_SHOP_USE"); } }
        public static System.String RACKET_SHOP_USING { get { return Get("RACKET_SHOP_USING"); } }
        /// <summary>
        /// The five RACKET_STATS_ keys, VERY_LOW, LOW, MEDIUM, HIGH and VERY_HIGH, are not listed
        /// in that order. This class has no mapping from a numeric stat to one of them, so choosing
        /// the right key is left to callers.
        /// </summary>
        public static System.String RACKET_STATS_HIGH { get { return Get("RACKET_STATS_HIGH"); } }
        public static System.String RACKET_STATS_LOW { get { return Get("RACKET_STATS_LOW"); } }
        public static System.String RACKET_STATS_MEDIUM { get { return Get("RACKET_STATS_MEDIUM"); } }
        public static System.String RACKET_STATS_VERY_HIGH { get { return Get("RACKET_STATS_VERY_HIGH"); } }
        public static System.String RACKET_STATS_VERY_LOW { get { return Get("RACKET_STATS_VERY_LOW"); } }
        /// <summary>
        /// The three RATE_APP_ keys are plain lookups. Nothing here tracks whether a prompt was
        /// shown.
        /// </summary>
        public static System.String RATE_APP_FEEDBACK { get { return Get("RATE_APP_FEEDBACK"); } }
        public static System.String RATE_APP_MESSAGE { get { return Get("RATE_APP_MESSAGE"); } }
        public static System.String RATE_APP_RATE_COMMENT { get { return Get("RATE_APP_RATE_COMMENT"); } }
        public static System.String RECOUP_FEE { get { return Get("RECOUP_FEE"); } }
        public static System.String RETRY { get { return Get("RETRY"); } }
        /// <summary>
        /// The REWARD_CENTER_ keys are independent lookups. No account or connection state is
        /// checked before the text is returned.
        /// </summary>
        public static System.String REWARD_CENTER_CONNECT_TO_FACEBOOK { get { return Get("REWARD_CENTER_CONNECT_TO_FACEBOOK"); } }
        public static System.String REWARD_CENTER_FACEBOOK_BACKUP { get { return Get("REWARD_CENTER_FACEBOOK_BACKUP"); } }
        public static System.String REWARD_CENTER_FACEBOOK_CASH { get { return Get("REWARD_CENTER_FACEBOOK_CASH"); } }
        public static System.String REWARD_CENTER_FACEBOOK_DISCLAIMER { get { return Get("REWARD_CENTER_FACEBOOK_DISCLAIMER"); } }
        public static System.String REWARD_CENTER_FACEBOOK_FRIENDS { get { return Get("REWARD_CENTER_FACEBOOK_FRIENDS"); } }
        public static System.String REWARD_CENTER_FACEBOOK_INVITE_FRIENDS { get { return Get("REWARD_CENTER_FACEBOOK_INVITE_FRIENDS"); } }
        public static System.String REWARD_CENTER_FACEBOOK_INVITE_REWARD { get { return Get("REWARD_CENTER_FACEBOOK_INVITE_REWARD"); } }
        public static System.String REWARD_CENTER_FACEBOOK_WHY { get { return Get("REWARD_CENTER_FACEBOOK_WHY"); } }
        public static System.String REWARD_CENTER_INVITE_FRIENDS_TAB { get { return Get("REWARD_CENTER_INVITE_FRIENDS_TAB"); } }
        public static System.String REWARD_CENTER_REWARDED_VIDEO_TEXT { get { return Get("REWARD_CENTER_REWARDED_VIDEO_TEXT"); } }
        public static System.String REWARD_CENTER_REWARDED_VIDEO_WATCH { get { return Get("REWARD_CENTER_REWARDED_VIDEO_WATCH"); } }
        public static System.String REWARD_CENTER_REWARDS_TAB { get { return Get("REWARD_CENTER_REWARDS_TAB"); } }
        public static System.String REWARD_CENTER_WATCH_ONE_MORE { get { return Get("REWARD_CENTER_WATCH_ONE_MORE"); } }
        /// <summary>
        /// The SETTINGS_ keys give label text only. Reading them does not touch any setting.
        /// </summary>
        public static System.String SETTINGS_CONFIRM { get { return Get("SETTINGS_CONFIRM"); } }
        public static System.String SETTINGS_FACEBOOK_LOGIN { get { return Get("SETTINGS_FACEBOOK_LOGIN"); } }
        public static System.String SETTINGS_FACEBOOK_LOGOUT { get { return Get("SETTINGS_FACEBOOK_LOGOUT"); } }
        public static System.String SETTINGS_LANGUAGE { get { return Get("SETTINGS_LANGUAGE"); } }
        public static System.String SETTINGS_LANGUAGE_CHANGE { get { return Get("SETTINGS_LANGUAGE_CHANGE"); } }
        public static System.String SETTINGS_LEFT { get { return Get("SETTINGS_LEFT"); } }
        public static System.String SETTINGS_MUSIC { get { return Get("SETTINGS_MUSIC"); } }
        public static System.String SETTINGS_NOTIFICATION { get { return Get("SETTINGS_NOTIFICATION"); } }
        /// <summary>
        /// SETTINGS_OFF and SETTINGS_ON are distinct from Clans.CLANS_SEARCH_OFF and
        /// CLANS_SEARCH_ON. The nested keys carry the "Clans/" category, so the two pairs never
        /// resolve to the same term.
        /// </summary>
        public static System.String SETTINGS_OFF { get { return Get("SETTINGS_OFF"); } }
        public static System.String SETTINGS_ON { get { return Get("SETTINGS_ON"); } }
        public static System.String SETTINGS_RIGHT { get { return Get("SETTINGS_RIGHT"); } }
        public static System.String SETTINGS_SOUND { get { return Get("SETTINGS_SOUND"); } }
        public static System.String SETTINGS_SWING { get { return Get("SETTINGS_SWING"); } }
        /// <summary>
        /// The SHOP_TYPE_ keys cover bags, cash, gold and rackets. There is no enumeration of them,
        /// so adding a type means adding a property.
        /// </summary>
        public static System.String SHOP_TYPE_BAGS { get { return Get("SHOP_TYPE_BAGS"); } }
        public static System.String SHOP_TYPE_CASH { get { return Get("SHOP_TYPE_CASH"); } }
        public static System.String SHOP_TYPE_GOLD { get { return Get("SHOP_TYPE_GOLD"); } }
        public static System.String SHOP_TYPE_RACKETS { get { return Get("SHOP_TYPE_RACKETS"); } }
        /// <summary>
        /// SIMPLE_MSG_1 through SIMPLE_MSG_8 are separate properties with no indexed accessor. A
        /// caller picking one by number can build the key and call Get directly: Get("SIMPLE_MSG_"
        /// + 3) makes the same lookup as SIMPLE_MSG_3, and a number outside 1 to 8 forms a key this
        /// class does not declare.
        /// </summary>
        public static System.String SIMPLE_MSG_1 { get { return Get("SIMPLE_MSG_1"); } }
        public static System.String SIMPLE_MSG_2 { get { return Get("SIMPLE_MSG_2"); } }
        public static System.String SIMPLE_MSG_3 { get { return Get("SIMPLE_MSG_3"); } }
        public static System.String SIMPLE_MSG_4 { get { return Get("SIMPLE_MSG_4"); } }
        public static System.String SIMPLE_MSG_5 { get { return Get("SIMPLE_MSG_5"); } }
        public static System.String SIMPLE_MSG_6 { get { return Get("SIMPLE_MSG_6"); } }
        public static System.String SIMPLE_MSG_7 { get { return Get("SIMPLE_MSG_7"); } }
        public static System.String SIMPLE_MSG_8 { get { return Get("SIMPLE_MSG_8"); } }
        /// <summary>
        /// STADIUM_SELECTION_CANT_PAY_FEE and the later TOURNAMENT_SELECTION_CANT_PAY_FEE are
        /// different keys. Using one where the other is meant returns different text.
        /// </summary>
        public static System.String STADIUM_SELECTION_CANT_PAY_FEE { get { return Get("STADIUM_SELECTION_CANT_PAY_FEE"); } }
        public static System.String STADIUM_SELECTION_ENTRY_FEE { get { return Get("STADIUM_SELECTION_ENTRY_FEE"); } }
        public static System.String STADIUM_SELECTION_PLAYERS_ONLINE { get { return Get("STADIUM_SELECTION_PLAYERS_ONLINE"); } }
        public static System.String STADIUM_SELECTION_PRIZE { get { return Get("STADIUM_SELECTION_PRIZE"); } }
        public static System.String STADIUM_SELECTION_RULES { get { return Get("STADIUM_SELECTION_RULES"); } }
        /// <summary>
        /// The STARTER_PACK_ keys are plain text. No purchase or discount state is read here.
        /// </summary>
        public static System.String STARTER_PACK_AVAILABLE { get { return Get("STARTER_PACK_AVAILABLE"); } }
        public static System.String STARTER_PACK_CONGRATULATIONS { get { return Get("STARTER_PACK_CONGRATULATIONS"); } }
        public static System.String STARTER_PACK_POPUP_DISCOUNT { get { return Get("STARTER_PACK_POPUP_DISCOUNT"); } }
        /// <summary>
        /// The key "Semi-Pro" contains a hyphen, which is not allowed in an identifier, so the
        /// property becomes Semi_Pro.
        /// </summary>
        public static System.String Semi_Pro { get { return Get("Semi-Pro"); } }
        public static System.String SoftCurrency { get { return Get("SoftCurrency"); } }
        public static System.String Student { get { return Get("Student"); } }
        /// <summary>
        /// TIME_LEFT is a bare key, separate from LEADERBOARDS_TIME_LEFT.
        /// </summary>
        public static System.String TIME_LEFT { get { return Get("TIME_LEFT"); } }
        /// <summary>
        /// TOO_EARLY and TOO_LATE are a matched pair of keys. Deciding which one applies happens in
        /// calling code.
        /// </summary>
        public static System.String TOO_EARLY { get { return Get("TOO_EARLY"); } }
        public static System.String TOO_LATE { get { return Get("TOO_LATE"); } }
        /// <summary>
        /// The TOURNAMENT_ keys include round labels (QUARTERFINALS, SEMIFINALS, FINALS) and status
        /// texts. Each one is fetched on its own, with no ordering kept between them.
        /// </summary>
        public static System.String TOURNAMENT_AWAITING_PLAYERS { get { return Get("TOURNAMENT_AWAITING_PLAYERS"); } }
        public static System.String TOURNAMENT_DOUBLE_RULES { get { return Get("TOURNAMENT_DOUBLE_RULES"); } }
        public static System.String TOURNAMENT_FINALS { get { return Get("TOURNAMENT_FINALS"); } }
        public static System.String TOURNAMENT_IN_PROGRESS { get { return Get("TOURNAMENT_IN_PROGRESS"); } }
        public static System.String TOURNAMENT_PLAYER_WINS { get { return Get("TOURNAMENT_PLAYER_WINS"); } }
        public static System.String TOURNAMENT_QUARTERFINALS { get { return Get("TOURNAMENT_QUARTERFINALS"); } }
        public static System.String TOURNAMENT_SELECTION_CANT_PAY_FEE { get { return Get("TOURNAMENT_SELECTION_CANT_PAY_FEE"); } }
        public static System.String TOURNAMENT_REWARD { get { return Get("TOURNAMENT_REWARD"); } }
        public static System.String TOURNAMENT_SEMIFINALS { get { return Get("TOURNAMENT_SEMIFINALS"); } }
        public static System.String TOURNAMENT_SINGLE_RULES { get { return Get("TOURNAMENT_SINGLE_RULES"); } }
        public static System.String TOURNAMENT_STARTING { get { return Get("TOURNAMENT_STARTING"); } }
        /// <summary>
        /// TUTORIAL_AID_REMOVED and TUTORIAL_AID_NOT_REMOVED are two distinct keys. The caller
        /// chooses between them.
        /// </summary>
        public static System.String TUTORIAL_AID_REMOVED { get { return Get("TUTORIAL_AID_REMOVED"); } }
        public static System.String TUTORIAL_AID_NOT_REMOVED { get { return Get("TUTORIAL_AID_NOT_REMOVED"); } }
        /// <summary>
        /// STADIUM_CARD_IS_LOCKED sits among tutorial keys and apart from the other STADIUM_ keys.
        /// Position does not matter to the lookup.
        /// </summary>
        public static System.String STADIUM_CARD_IS_LOCKED { get { return Get("STADIUM_CARD_IS_LOCKED"); } }
        public static System.String TUTORIAL_COMPLETE { get { return Get("TUTORIAL_COMPLETE"); } }
        public static System.String TUTORIAL_COMPLETE_DESCRIPTION { get { return Get("TUTORIAL_COMPLETE_DESCRIPTION"); } }
        public static System.String TUTORIAL_STADIUM_LOCKED_BEFORE_COMPLETE { get { return Get("TUTORIAL_STADIUM_LOCKED_BEFORE_COMPLETE"); } }
        /// <summary>
        /// TUTORIAL_STEP_1 and its _DESCRIPTION key start a run of step and description pairs.
        /// Steps 2 and 3 have their title keys much earlier in the list.
        /// </summary>
        public static System.String TUTORIAL_STEP_1 { get { return Get("TUTORIAL_STEP_1"); } }
        public static System.String TUTORIAL_STEP_1_DESCRIPTION { get { return Get("TUTORIAL_STEP_1_DESCRIPTION"); } }
        public static System.String TUTORIAL_STEP_2_DESCRIPTION { get { return Get("TUTORIAL_STEP_2_DESCRIPTION"); } }
        public static System.String TUTORIAL_STEP_3_DESCRIPTION { get { return Get("TUTORIAL_STEP_3_DESCRIPTION"); } }
        public static System.String TUTORIAL_TRAINING_MATCH { get { return Get("TUTORIAL_TRAINING_MATCH"); } }
        public static System.String TUTORIAL_TRAINING_MATCH_DESCRIPTION { get { return Get("TUTORIAL_TRAINING_MATCH_DESCRIPTION"); } }
        /// <summary>
        /// TUTORIAL_STEP_REMAINING takes no count. Any number shown with it is supplied by the
        /// caller.
        /// </summary>
        public static System.String TUTORIAL_STEP_REMAINING { get { return Get("TUTORIAL_STEP_REMAINING"); } }
        public static System.String Trainee { get { return Get("Trainee"); } }
        public static System.String UNDERSTOOD { get { return Get("UNDERSTOOD"); } }
        public static System.String VIPBag { get { return Get("VIPBag"); } }
        public static System.String VIPBagDescription { get { return Get("VIPBagDescription"); } }
        public static System.String Veteran { get { return Get("Veteran"); } }
        /// <summary>
        /// WELCOME, CUSTOMIZATION_WELCOME and Tutorial.WELCOME_MESSAGE are three different keys.
        /// </summary>
        public static System.String WELCOME { get { return Get("WELCOME"); } }
        public static System.String WIN { get { return Get("WIN"); } }
        /// <summary>
        /// The property name is shorter than its key and stops at "for_a_". The literal holds the
        /// full sentence, with spaces as written, including the space inside "100 000", which the
        /// name shows as "100_000". Only the literal matters to the lookup.
        /// </summary>
        public static System.String Win_up_to_100_000_balls_Come_back_every_day_for_a_ { get { return Get("Win up to 100 000 balls Come back every day for a Free Drop"); } }
        public static System.String YES { get { return Get("YES"); } }
        /// <summary>
        /// language_flag and language_name are lower-case keys and are fetched like any other term,
        /// with no special handling here.
        /// </summary>
        public static System.String language_flag { get { return Get("language_flag"); } }
        public static System.String language_name { get { return Get("language_name"); } }
        public static System.String promotion_pack_1 { get { return Get("promotion_pack_1"); } }
        public static System.String promotion_pack_2 { get { return Get("promotion_pack_2"); } }
        public static System.String promotion_pack_3 { get { return Get("promotion_pack_3"); } }
        /// <summary>
        /// The numbered stadium0 to stadium4 keys have no separator before the digit. A key built
        /// as "stadium" + 2 matches stadium2, while "stadium_2" would not.
        /// </summary>
        public static System.String stadium0 { get { return Get("stadium0"); } }
        public static System.String stadium1 { get { return Get("stadium1"); } }
        public static System.String stadium2 { get { return Get("stadium2"); } }
        public static System.String stadium3 { get { return Get("stadium3"); } }
        public static System.String stadium4 { get { return Get("stadium4"); } }
        public static System.String stadium_london { get { return Get("stadium_london"); } }
        /// <summary>
        /// The tournament0 to tournament2 keys follow the same pattern as the stadium keys: a word
        /// directly followed by a digit, with no separator.
        /// </summary>
        public static System.String tournament0 { get { return Get("tournament0"); } }
        public static System.String tournament1 { get { return Get("tournament1"); } }
        public static System.String tournament2 { get { return Get("tournament2"); } }

        /// <summary>
        /// Each nested class scopes its terms by category, so every literal starts with the
        /// category name and a slash. Nested classes can reach the enclosing class's static
        /// members, so the bare Get calls inside them resolve to ScriptLocalization.Get and take
        /// the same one-argument path as the top-level properties.
        /// </summary>
        public static class Fonts
        {
		/// <summary>
		/// Font entries come back as plain strings like every other property. This class does not
		/// load or convert anything from the returned value.
		/// </summary>
		public static System.String RGTitleBold { get { return Get("Fonts/RGTitleBold"); } }
		public static System.String RGTextBold { get { return Get("Fonts/RGTextBold"); } }
        }

        /// <summary>
        /// Marketing keys keep spaces inside the part after the slash, as in "Store description".
        /// The slash and the spaces stay in the literal, while the property name replaces the
        /// spaces with underscores.
        /// </summary>
        public static class Marketing
        {
		public static System.String Store_description { get { return Get("Marketing/Store description"); } }
		public static System.String Store_short_description { get { return Get("Marketing/Store short description"); } }
		public static System.String Key_words_iTunes { get { return Get("Marketing/Key words iTunes"); } }
		public static System.String Game_Title { get { return Get("Marketing/Game Title"); } }
		/// <summary>
		/// In Screenshot_text_1 to Screenshot_text_5 the underscores are already part of the key,
		/// so name and key suffix match exactly.
		/// </summary>
		public static System.String Screenshot_text_1 { get { return Get("Marketing/Screenshot_text_1"); } }
		public static System.String Screenshot_text_2 { get { return Get("Marketing/Screenshot_text_2"); } }
		public static System.String Screenshot_text_3 { get { return Get("Marketing/Screenshot_text_3"); } }
		public static System.String Screenshot_text_4 { get { return Get("Marketing/Screenshot_text_4"); } }
		public static System.String Screenshot_text_5 { get { return Get("Marketing/Screenshot_text_5"); } }
        }

        /// <summary>
        /// Achievement keys mostly come in pairs: a title key and the same key plus "Description".
        /// From the first entry through WinGameDescription the list follows ordinal character
        /// order, which puts CollectCash500Description before CollectCash50Description because '0'
        /// sorts before 'D'. The court entries after that break the sequence.
        /// </summary>
        public static class Achievements
        {
		public static System.String BuyPremiumBagDiscount { get { return Get("Achievements/BuyPremiumBagDiscount"); } }
		public static System.String BuyPremiumBagDiscountDescription { get { return Get("Achievements/BuyPremiumBagDiscountDescription"); } }
		public static System.String BuyStandardBagDiscount { get { return Get("Achievements/BuyStandardBagDiscount"); } }
		public static System.String BuyStandardBagDiscountDescription { get { return Get("Achievements/BuyStandardBagDiscountDescription"); } }
		public static System.String BuyVIPBagDiscount { get { return Get("Achievements/BuyVIPBagDiscount"); } }
		public static System.String BuyVIPBagDiscountDescription { get { return Get("Achievements/BuyVIPBagDiscountDescription"); } }
		/// <summary>
		/// CollectCash5, CollectCash50 and CollectCash500 differ only by digits, so copying one key
		/// to make another needs care. Reading the wrong property silently returns the other tier's
		/// text.
		/// </summary>
		public static System.String CollectCash5 { get { return Get("Achievements/CollectCash5"); } }
		public static System.String CollectCash50 { get { return Get("Achievements/CollectCash50"); } }
		public static System.String CollectCash500 { get { return Get("Achievements/CollectCash500"); } }
		public static System.String CollectCash500Description { get { return Get("Achievements/CollectCash500Description"); } }
		public static System.String CollectCash50Description { get { return Get("Achievements/CollectCash50Description"); } }
		public static System.String CollectCash5Description { get { return Get("Achievements/CollectCash5Description"); } }
		public static System.String CollectRackets10 { get { return Get("Achievements/CollectRackets10"); } }
		public static System.String CollectRackets10Description { get { return Get("Achievements/CollectRackets10Description"); } }
		public static System.String CollectRackets2 { get { return Get("Achievements/CollectRackets2"); } }
		public static System.String CollectRackets2Description { get { return Get("Achievements/CollectRackets2Description"); } }
		/// <summary>
		/// CompleteTutorialOne, Two and Three spell their number as a word. Ordinal order therefore
		/// places Three before Two.
		/// </summary>
		public static System.String CompleteTutorialOne { get { return Get("Achievements/CompleteTutorialOne"); } }
		public static System.String CompleteTutorialOneDescription { get { return Get("Achievements/CompleteTutorialOneDescription"); } }
		public static System.String CompleteTutorialThree { get { return Get("Achievements/CompleteTutorialThree"); } }
		public static System.String CompleteTutorialThreeDescription { get { return Get("Achievements/CompleteTutorialThreeDescription"); } }
		public static System.String CompleteTutorialTwo { get { return Get("Achievements/CompleteTutorialTwo"); } }
		public static System.String CompleteTutorialTwoDescription { get { return Get("Achievements/CompleteTutorialTwoDescription"); } }
		/// <summary>
		/// In ordinal order Make100Ace comes before Make10Ace, because '0' sorts before 'A'. This
		/// is why the ace tiers appear in the order 100, 10, 50, then MakeAce.
		/// </summary>
		public static System.String Make100Ace { get { return Get("Achievements/Make100Ace"); } }
		public static System.String Make100AceDescription { get { return Get("Achievements/Make100AceDescription"); } }
		public static System.String Make10Ace { get { return Get("Achievements/Make10Ace"); } }
		public static System.String Make10AceDescription { get { return Get("Achievements/Make10AceDescription"); } }
		public static System.String Make50Ace { get { return Get("Achievements/Make50Ace"); } }
		public static System.String Make50AceDescription { get { return Get("Achievements/Make50AceDescription"); } }
		public static System.String MakeAce { get { return Get("Achievements/MakeAce"); } }
		public static System.String MakeAceDescription { get { return Get("Achievements/MakeAceDescription"); } }
		public static System.String MakeWinningLobs5 { get { return Get("Achievements/MakeWinningLobs5"); } }
		public static System.String MakeWinningLobs5Description { get { return Get("Achievements/MakeWinningLobs5Description"); } }
		public static System.String MakeWinningShorts5 { get { return Get("Achievements/MakeWinningShorts5"); } }
		public static System.String MakeWinningShorts5Description { get { return Get("Achievements/MakeWinningShorts5Description"); } }
		/// <summary>
		/// The Open tiers repeat the bag kinds Premium, Standard and VIP at counts 10, 50 and 5.
		/// Each tier and bag pair has its own title and description keys.
		/// </summary>
		public static System.String Open10PremiumBag { get { return Get("Achievements/Open10PremiumBag"); } }
		public static System.String Open10PremiumBagDescription { get { return Get("Achievements/Open10PremiumBagDescription"); } }
		public static System.String Open10StandardBag { get { return Get("Achievements/Open10StandardBag"); } }
		public static System.String Open10StandardBagDescription { get { return Get("Achievements/Open10StandardBagDescription"); } }
		public static System.String Open10VIPBag { get { return Get("Achievements/Open10VIPBag"); } }
		public static System.String Open10VIPBagDescription { get { return Get("Achievements/Open10VIPBagDescription"); } }
		public static System.String Open50PremiumBag { get { return Get("Achievements/Open50PremiumBag"); } }
		public static System.String Open50PremiumBagDescription { get { return Get("Achievements/Open50PremiumBagDescription"); } }
		public static System.String Open50StandardBag { get { return Get("Achievements/Open50StandardBag"); } }
		public static System.String Open50StandardBagDescription { get { return Get("Achievements/Open50StandardBagDescription"); } }
		public static System.String Open50VIPBag { get { return Get("Achievements/Open50VIPBag"); } }
		public static System.String Open50VIPBagDescription { get { return Get("Achievements/Open50VIPBagDescription"); } }
		public static System.String Open5PremiumBag { get { return Get("Achievements/Open5PremiumBag"); } }
		public static System.String Open5PremiumBagDescription { get { return Get("Achievements/Open5PremiumBagDescription"); } }
		public static System.String Open5StandardBag { get { return Get("Achievements/Open5StandardBag"); } }
		public static System.String Open5StandardBagDescription { get { return Get("Achievements/Open5StandardBagDescription"); } }
		public static System.String Open5VIPBag { get { return Get("Achievements/Open5VIPBag"); } }
		public static System.String Open5VIPBagDescription { get { return Get("Achievements/Open5VIPBagDescription"); } }
		/// <summary>
		/// The PlayGames tiers run 100, 15, 25, 5 in this list, which is string order rather than
		/// numeric order.
		/// </summary>
		public static System.String PlayGames100 { get { return Get("Achievements/PlayGames100"); } }
		public static System.String PlayGames100Description { get { return Get("Achievements/PlayGames100Description"); } }
		public static System.String PlayGames15 { get { return Get("Achievements/PlayGames15"); } }
		public static System.String PlayGames15Description { get { return Get("Achievements/PlayGames15Description"); } }
		public static System.String PlayGames25 { get { return Get("Achievements/PlayGames25"); } }
		public static System.String PlayGames25Description { get { return Get("Achievements/PlayGames25Description"); } }
		public static System.String PlayGames5 { get { return Get("Achievements/PlayGames5"); } }
		public static System.String PlayGames5Description { get { return Get("Achievements/PlayGames5Description"); } }
		/// <summary>
		/// ReachLevel100 and ReachLevel100Description sit between ReachLevel10 and
		/// ReachLevel10Description, again because the listing follows character order. Pairs are
		/// matched by name, not by their position in the list.
		/// </summary>
		public static System.String ReachLevel10 { get { return Get("Achievements/ReachLevel10"); } }
		public static System.String ReachLevel100 { get { return Get("Achievements/ReachLevel100"); } }
		public static System.String ReachLevel100Description { get { return Get("Achievements/ReachLevel100Description"); } }
		public static System.String ReachLevel10Description { get { return Get("Achievements/ReachLevel10Description"); } }
		public static System.String ReachLevel20 { get { return Get("Achievements/ReachLevel20"); } }
		public static System.String ReachLevel20Description { get { return Get("Achievements/ReachLevel20Description"); } }
		public static System.String ReachLevel25 { get { return Get("Achievements/ReachLevel25"); } }
		public static System.String ReachLevel25Description { get { return Get("Achievements/ReachLevel25Description"); } }
		public static System.String ReachLevel35 { get { return Get("Achievements/ReachLevel35"); } }
		public static System.String ReachLevel35Description { get { return Get("Achievements/ReachLevel35Description"); } }
		public static System.String ReachLevel45 { get { return Get("Achievements/ReachLevel45"); } }
		public static System.String ReachLevel45Description { get { return Get("Achievements/ReachLevel45Description"); } }
		public static System.String ReachLevel5 { get { return Get("Achievements/ReachLevel5"); } }
		public static System.String ReachLevel55 { get { return Get("Achievements/ReachLevel55"); } }
		public static System.String ReachLevel55Description { get { return Get("Achievements/ReachLevel55Description"); } }
		public static System.String ReachLevel5Description { get { return Get("Achievements/ReachLevel5Description"); } }
		public static System.String ReachLevel70 { get { return Get("Achievements/ReachLevel70"); } }
		public static System.String ReachLevel70Description { get { return Get("Achievements/ReachLevel70Description"); } }
		public static System.String ReachLevel85 { get { return Get("Achievements/ReachLevel85"); } }
		public static System.String ReachLevel85Description { get { return Get("Achievements/ReachLevel85Description"); } }
		/// <summary>
		/// WinGame without a number and WinGame10, WinGame50 and WinGame100 are separate tiers,
		/// each with its own description key.
		/// </summary>
		public static System.String WinGame { get { return Get("Achievements/WinGame"); } }
		public static System.String WinGame10 { get { return Get("Achievements/WinGame10"); } }
		public static System.String WinGame100 { get { return Get("Achievements/WinGame100"); } }
		public static System.String WinGame100Description { get { return Get("Achievements/WinGame100Description"); } }
		public static System.String WinGame10Description { get { return Get("Achievements/WinGame10Description"); } }
		public static System.String WinGame50 { get { return Get("Achievements/WinGame50"); } }
		public static System.String WinGame50Description { get { return Get("Achievements/WinGame50Description"); } }
		public static System.String WinGameDescription { get { return Get("Achievements/WinGameDescription"); } }
		/// <summary>
		/// The Win&lt;N&gt;GamesCourt&lt;M&gt; entries cover N of 5, 10 and 50 and M of 1 to 5,
		/// fifteen pairs in all, grouped by N. The court number is fixed in each key. A caller
		/// choosing by court must pick the property or build the key, as in
		/// "Achievements/Win10GamesCourt" + 3.
		/// </summary>
		public static System.String Win5GamesCourt1 { get { return Get("Achievements/Win5GamesCourt1"); } }
		public static System.String Win5GamesCourt1Description { get { return Get("Achievements/Win5GamesCourt1Description"); } }
		public static System.String Win5GamesCourt2 { get { return Get("Achievements/Win5GamesCourt2"); } }
		public static System.String Win5GamesCourt2Description { get { return Get("Achievements/Win5GamesCourt2Description"); } }
		public static System.String Win5GamesCourt3 { get { return Get("Achievements/Win5GamesCourt3"); } }
		public static System.String Win5GamesCourt3Description { get { return Get("Achievements/Win5GamesCourt3Description"); } }
		public static System.String Win5GamesCourt4 { get { return Get("Achievements/Win5GamesCourt4"); } }
		public static System.String Win5GamesCourt4Description { get { return Get("Achievements/Win5GamesCourt4Description"); } }
		public static System.String Win5GamesCourt5 { get { return Get("Achievements/Win5GamesCourt5"); } }
		public static System.String Win5GamesCourt5Description { get { return Get("Achievements/Win5GamesCourt5Description"); } }
		/// <summary>
		/// This is the N = 10 block of court pairs, laid out the same way as the block above.
		/// </summary>
		public static System.String Win10GamesCourt1 { get { return Get("Achievements/Win10GamesCourt1"); } }
		public static System.String Win10GamesCourt1Description { get { return Get("Achievements/Win10GamesCourt1Description"); } }
		public static System.String Win10GamesCourt2 { get { return Get("Achievements/Win10GamesCourt2"); } }
		public static System.String Win10GamesCourt2Description { get { return Get("Achievements/Win10GamesCourt2Description"); } }
		public static System.String Win10GamesCourt3 { get { return Get("Achievements/Win10GamesCourt3"); } }
		public static System.String Win10GamesCourt3Description { get { return Get("Achievements/Win10GamesCourt3Description"); } }
		public static System.String Win10GamesCourt4 { get { return Get("Achievements/Win10GamesCourt4"); } }
		public static System.String Win10GamesCourt4Description { get { return Get("Achievements/Win10GamesCourt4Description"); } }
		public static System.String Win10GamesCourt5 { get { return Get("Achievements/Win10GamesCourt5"); } }
		public static System.String Win10GamesCourt5Description { get { return Get("Achievements/Win10GamesCourt5Description"); } }
		/// <summary>
		/// This is the N = 50 block and the last of the court tiers. Adding a court means adding a
		/// title key and a description key to each of the three blocks.
		/// </summary>
		public static System.String Win50GamesCourt1 { get { return Get("Achievements/Win50GamesCourt1"); } }
		public static System.String Win50GamesCourt1Description { get { return Get("Achievements/Win50GamesCourt1Description"); } }
		public static System.String Win50GamesCourt2 { get { return Get("Achievements/Win50GamesCourt2"); } }
		public static System.String Win50GamesCourt2Description { get { return Get("Achievements/Win50GamesCourt2Description"); } }
		public static System.String Win50GamesCourt3 { get { return Get("Achievements/Win50GamesCourt3"); } }
		public static System.String Win50GamesCourt3Description { get { return Get("Achievements/Win50GamesCourt3Description"); } }
		public static System.String Win50GamesCourt4 { get { return Get("Achievements/Win50GamesCourt4"); } }
		public static System.String Win50GamesCourt4Description { get { return Get("Achievements/Win50GamesCourt4Description"); } }
		public static System.String Win50GamesCourt5 { get { return Get("Achievements/Win50GamesCourt5"); } }
		public static System.String Win50GamesCourt5Description { get { return Get("Achievements/Win50GamesCourt5Description"); } }
        }

        /// <summary>
        /// Tutorial keys often pair a base key with an _ACTION key, with the _ACTION entry listed
        /// first. Some keys instead pair _INFO with _TASK, and several stand alone.
        /// </summary>
        public static class Tutorial
        {
		public static System.String AIM_RETURN_HIT_ACTION { get { return Get("Tutorial/AIM_RETURN_HIT_ACTION"); } }
		public static System.String AIM_RETURN_HIT { get { return Get("Tutorial/AIM_RETURN_HIT"); } }
		public static System.String COMBINE_ELEMENTS_INFO_ACTION { get { return Get("Tutorial/COMBINE_ELEMENTS_INFO_ACTION"); } }
		public static System.String COMBINE_ELEMENTS_INFO { get { return Get("Tutorial/COMBINE_ELEMENTS_INFO"); } }
		public static System.String COMBINE_ELEMENTS_TASK_ACTION { get { return Get("Tutorial/COMBINE_ELEMENTS_TASK_ACTION"); } }
		public static System.String COMBINE_ELEMENTS_TASK { get { return Get("Tutorial/COMBINE_ELEMENTS_TASK"); } }
		public static System.String CONGRATULATIONS { get { return Get("Tutorial/CONGRATULATIONS"); } }
		/// <summary>
		/// FIRST_PART_FINISHED, SECOND_PART_FINISHED and the WELCOME keys of the second and third
		/// parts split into _INFO and _TASK keys. Each half is fetched separately.
		/// </summary>
		public static System.String FIRST_PART_FINISHED_INFO { get { return Get("Tutorial/FIRST_PART_FINISHED_INFO"); } }
		public static System.String FIRST_PART_FINISHED_TASK { get { return Get("Tutorial/FIRST_PART_FINISHED_TASK"); } }
		public static System.String HOLD_YOUR_PHONE_ACTION { get { return Get("Tutorial/HOLD_YOUR_PHONE_ACTION"); } }
		public static System.String HOLD_YOUR_PHONE { get { return Get("Tutorial/HOLD_YOUR_PHONE"); } }
		public static System.String MOVE_ARROW_ACTION { get { return Get("Tutorial/MOVE_ARROW_ACTION"); } }
		public static System.String MOVE_ARROW { get { return Get("Tutorial/MOVE_ARROW"); } }
		public static System.String MOVE_TOWARDS_THE_BALL_ACTION { get { return Get("Tutorial/MOVE_TOWARDS_THE_BALL_ACTION"); } }
		public static System.String MOVE_TOWARDS_THE_BALL { get { return Get("Tutorial/MOVE_TOWARDS_THE_BALL"); } }
		public static System.String PERFORM_POWERFULL_RETURN_ACTION { get { return Get("Tutorial/PERFORM_POWERFULL_RETURN_ACTION"); } }
		public static System.String PERFORM_POWERFULL_RETURN { get { return Get("Tutorial/PERFORM_POWERFULL_RETURN"); } }
		/// <summary>
		/// RELEASE_FINGER_ON_TIME has no _ACTION partner, unlike most movement keys around it.
		/// </summary>
		public static System.String RELEASE_FINGER_ON_TIME { get { return Get("Tutorial/RELEASE_FINGER_ON_TIME"); } }
		public static System.String RETURN_THE_BALL_X_TIMES_ACTION { get { return Get("Tutorial/RETURN_THE_BALL_X_TIMES_ACTION"); } }
		public static System.String RETURN_THE_BALL_X_TIMES { get { return Get("Tutorial/RETURN_THE_BALL_X_TIMES"); } }
		public static System.String SECOND_PART_FINISHED_INFO { get { return Get("Tutorial/SECOND_PART_FINISHED_INFO"); } }
		public static System.String SECOND_PART_FINISHED_TASK { get { return Get("Tutorial/SECOND_PART_FINISHED_TASK"); } }
		public static System.String SECOND_PART_WELCOME_INFO { get { return Get("Tutorial/SECOND_PART_WELCOME_INFO"); } }
		public static System.String SECOND_PART_WELCOME_TASK { get { return Get("Tutorial/SECOND_PART_WELCOME_TASK"); } }
		public static System.String STEP_CONGRATULATIONS { get { return Get("Tutorial/STEP_CONGRATULATIONS"); } }
		public static System.String TAP_TO_CONTINUE { get { return Get("Tutorial/TAP_TO_CONTINUE"); } }
		public static System.String THIRD_PART_WELCOME_INFO { get { return Get("Tutorial/THIRD_PART_WELCOME_INFO"); } }
		public static System.String THIRD_PART_WELCOME_TASK { get { return Get("Tutorial/THIRD_PART_WELCOME_TASK"); } }
		/// <summary>
		/// These keys repeat TUTORIAL_ after the "Tutorial/" category, so
		/// Tutorial.TUTORIAL_GO_TO_NEXT_STEP and top-level keys such as TUTORIAL_COMPLETE never
		/// resolve to the same term.
		/// </summary>
		public static System.String TUTORIAL_GO_TO_NEXT_STEP { get { return Get("Tutorial/TUTORIAL_GO_TO_NEXT_STEP"); } }
		/// <summary>
		/// The three TUTORIAL_JOYSTICK_ keys cover hold, press and release as separate terms.
		/// Nothing here ties them to input events.
		/// </summary>
		public static System.String TUTORIAL_JOYSTICK_HOLD { get { return Get("Tutorial/TUTORIAL_JOYSTICK_HOLD"); } }
		public static System.String TUTORIAL_JOYSTICK_PRESS { get { return Get("Tutorial/TUTORIAL_JOYSTICK_PRESS"); } }
		public static System.String TUTORIAL_JOYSTICK_RELEASE { get { return Get("Tutorial/TUTORIAL_JOYSTICK_RELEASE"); } }
		public static System.String TUTORIAL_NEW_STEP_NOTIFICATION { get { return Get("Tutorial/TUTORIAL_NEW_STEP_NOTIFICATION"); } }
		public static System.String WELCOME_MESSAGE { get { return Get("Tutorial/WELCOME_MESSAGE"); } }
        }

        /// <summary>
        /// Clan keys carry CLANS_ twice: once as the "Clans/" category and once inside the key
        /// text. Both parts must be kept for the literal to match.
        /// </summary>
        public static class Clans
        {
		public static System.String CLANS_CHAT_CLAN_CHEST_IN_PROGRESS { get { return Get("Clans/CLANS_CHAT_CLAN_CHEST_IN_PROGRESS"); } }
		/// <summary>
		/// Get takes no values to insert, so the name or time that a _POSTFIX or _PREFIX term goes
		/// with has to be joined by the caller.
		/// </summary>
		public static System.String CLANS_CHAT_MEMBER_JUST_JOIN_POSTFIX { get { return Get("Clans/CLANS_CHAT_MEMBER_JUST_JOIN_POSTFIX"); } }
		public static System.String CLANS_CHAT_MEMBER_JUST_LEAVE_POSTFIX { get { return Get("Clans/CLANS_CHAT_MEMBER_JUST_LEAVE_POSTFIX"); } }
		public static System.String CLANS_CHAT_MEMBER_JUST_WENT_OFFLINE_POSTFIX { get { return Get("Clans/CLANS_CHAT_MEMBER_JUST_WENT_OFFLINE_POSTFIX"); } }
		public static System.String CLANS_CHAT_MEMBER_JUST_WENT_ONLINE_POSTFIX { get { return Get("Clans/CLANS_CHAT_MEMBER_JUST_WENT_ONLINE_POSTFIX"); } }
		public static System.String CLANS_CHAT_WELCOME_MESSAGE { get { return Get("Clans/CLANS_CHAT_WELCOME_MESSAGE"); } }
		public static System.String CLANS_CHAT_WRITE_MESSAGE_TO_SEND { get { return Get("Clans/CLANS_CHAT_WRITE_MESSAGE_TO_SEND"); } }
		/// <summary>
		/// CLANS_CLANS_VS_CLANS_REWARD repeats the word in its key text. The literal is used
		/// exactly as written.
		/// </summary>
		public static System.String CLANS_CLANS_VS_CLANS_REWARD { get { return Get("Clans/CLANS_CLANS_VS_CLANS_REWARD"); } }
		public static System.String CLANS_CLAN_TROPHIES { get { return Get("Clans/CLANS_CLAN_TROPHIES"); } }
		public static System.String CLANS_CREATE_BADGE { get { return Get("Clans/CLANS_CREATE_BADGE"); } }
		public static System.String CLANS_CREATE_BROWSE { get { return Get("Clans/CLANS_CREATE_BROWSE"); } }
		public static System.String CLANS_CREATE_CLAN_NAME { get { return Get("Clans/CLANS_CREATE_CLAN_NAME"); } }
		public static System.String CLANS_CREATE_CREATE { get { return Get("Clans/CLANS_CREATE_CREATE"); } }
		public static System.String CLANS_CREATE_DESCRIPTION { get { return Get("Clans/CLANS_CREATE_DESCRIPTION"); } }
		public static System.String CLANS_CREATE_TITLE { get { return Get("Clans/CLANS_CREATE_TITLE"); } }
		public static System.String CLANS_CREATE_WRITE_DESCRIPTION_TO_CREATE { get { return Get("Clans/CLANS_CREATE_WRITE_DESCRIPTION_TO_CREATE"); } }
		public static System.String CLANS_CREATE_WRITE_NAME_TO_CREATE { get { return Get("Clans/CLANS_CREATE_WRITE_NAME_TO_CREATE"); } }
		/// <summary>
		/// The CLANS_CREATION_FAIL_ and CLANS_CREATION_NO_ keys are separate from the CLANS_ERROR_
		/// keys below. CLANS_ERROR_CLAN_NAME_ALREADY_EXISTS and
		/// CLANS_CREATION_FAIL_CLAN_ALREADY_EXISTS are two distinct terms.
		/// </summary>
		public static System.String CLANS_CREATION_FAIL_CLAN_ALREADY_EXISTS { get { return Get("Clans/CLANS_CREATION_FAIL_CLAN_ALREADY_EXISTS"); } }
		public static System.String CLANS_CREATION_FAIL_NOT_ENOUGH_CURRENCY { get { return Get("Clans/CLANS_CREATION_FAIL_NOT_ENOUGH_CURRENCY"); } }
		public static System.String CLANS_CREATION_NO_DESCRIPTION_WARNING { get { return Get("Clans/CLANS_CREATION_NO_DESCRIPTION_WARNING"); } }
		public static System.String CLANS_CREATION_NO_NAME_WARNING { get { return Get("Clans/CLANS_CREATION_NO_NAME_WARNING"); } }
		/// <summary>
		/// CLANS_DAYS, CLANS_HOURS and CLANS_MINUTES are spread alphabetically through this class.
		/// Building a duration text from them is left to callers.
		/// </summary>
		public static System.String CLANS_DAYS { get { return Get("Clans/CLANS_DAYS"); } }
		public static System.String CLANS_DETAIL_CHEST { get { return Get("Clans/CLANS_DETAIL_CHEST"); } }
		public static System.String CLANS_DETAIL_CLAN { get { return Get("Clans/CLANS_DETAIL_CLAN"); } }
		public static System.String CLANS_DETAIL_ID { get { return Get("Clans/CLANS_DETAIL_ID"); } }
		public static System.String CLANS_DETAIL_INFO { get { return Get("Clans/CLANS_DETAIL_INFO"); } }
		public static System.String CLANS_DETAIL_JOIN { get { return Get("Clans/CLANS_DETAIL_JOIN"); } }
		public static System.String CLANS_DETAIL_JOIN_FAIL_MAX_MEMBERS_ALLOWED { get { return Get("Clans/CLANS_DETAIL_JOIN_FAIL_MAX_MEMBERS_ALLOWED"); } }
		public static System.String CLANS_DETAIL_JOIN_FAIL_NOT_ENOUGH_TROPHIES { get { return Get("Clans/CLANS_DETAIL_JOIN_FAIL_NOT_ENOUGH_TROPHIES"); } }
		public static System.String CLANS_DETAIL_LEAVE { get { return Get("Clans/CLANS_DETAIL_LEAVE"); } }
		public static System.String CLANS_ENDS_IN { get { return Get("Clans/CLANS_ENDS_IN"); } }
		public static System.String CLANS_ERROR_CLAN_NAME_ALREADY_EXISTS { get { return Get("Clans/CLANS_ERROR_CLAN_NAME_ALREADY_EXISTS"); } }
		/// <summary>
		/// Each CLANS_ERROR_ key only supplies message text. Reading one neither raises nor records
		/// anything.
		/// </summary>
		public static System.String CLANS_ERROR_NO_LOGOS_FROM_SERVER { get { return Get("Clans/CLANS_ERROR_NO_LOGOS_FROM_SERVER"); } }
		public static System.String CLANS_ERROR_NO_LOGOS_LOADED_YET { get { return Get("Clans/CLANS_ERROR_NO_LOGOS_LOADED_YET"); } }
		public static System.String CLANS_ERROR_NO_PLAYER_PROFILE_YET { get { return Get("Clans/CLANS_ERROR_NO_PLAYER_PROFILE_YET"); } }
		/// <summary>
		/// The CLANS_ERROR_SERVER_ keys name one server operation each. A caller shows the one
		/// matching the step that failed.
		/// </summary>
		public static System.String CLANS_ERROR_SERVER_CHAT_DISCONNECTION { get { return Get("Clans/CLANS_ERROR_SERVER_CHAT_DISCONNECTION"); } }
		public static System.String CLANS_ERROR_SERVER_CREATING_CLAN { get { return Get("Clans/CLANS_ERROR_SERVER_CREATING_CLAN"); } }
		public static System.String CLANS_ERROR_SERVER_GETTING_CHAT_HISTORY { get { return Get("Clans/CLANS_ERROR_SERVER_GETTING_CHAT_HISTORY"); } }
		public static System.String CLANS_ERROR_SERVER_GETTING_CLANS { get { return Get("Clans/CLANS_ERROR_SERVER_GETTING_CLANS"); } }
		public static System.String CLANS_ERROR_SERVER_GETTING_CLANS_SCORES { get { return Get("Clans/CLANS_ERROR_SERVER_GETTING_CLANS_SCORES"); } }
		public static System.String CLANS_ERROR_SERVER_GETTING_CLAN_ID { get { return Get("Clans/CLANS_ERROR_SERVER_GETTING_CLAN_ID"); } }
		public static System.String CLANS_ERROR_SERVER_GETTING_CLAN_INFO { get { return Get("Clans/CLANS_ERROR_SERVER_GETTING_CLAN_INFO"); } }
		public static System.String CLANS_ERROR_SERVER_GETTING_CLAN_MEMBER_TROPHIES { get { return Get("Clans/CLANS_ERROR_SERVER_GETTING_CLAN_MEMBER_TROPHIES"); } }
		public static System.String CLANS_ERROR_SERVER_GETTING_CURRENCY { get { return Get("Clans/CLANS_ERROR_SERVER_GETTING_CURRENCY"); } }
		public static System.String CLANS_ERROR_SERVER_GETTING_TROPHY_COUNT { get { return Get("Clans/CLANS_ERROR_SERVER_GETTING_TROPHY_COUNT"); } }
		public static System.String CLANS_ERROR_SERVER_LEAVING_CLAN { get { return Get("Clans/CLANS_ERROR_SERVER_LEAVING_CLAN"); } }
		public static System.String CLANS_ERROR_SERVER_LOADING_LOGOS { get { return Get("Clans/CLANS_ERROR_SERVER_LOADING_LOGOS"); } }
		public static System.String CLANS_ERROR_SERVER_LOADING_PROFILE { get { return Get("Clans/CLANS_ERROR_SERVER_LOADING_PROFILE"); } }
		public static System.String CLANS_ERROR_SERVER_SETTING_CHAT_MESSAGE { get { return Get("Clans/CLANS_ERROR_SERVER_SETTING_CHAT_MESSAGE"); } }
		public static System.String CLANS_ERROR_SERVER_SETTING_CURRENCY { get { return Get("Clans/CLANS_ERROR_SERVER_SETTING_CURRENCY"); } }
		public static System.String CLANS_ERROR_SERVER_SETTING_PLAYER_CLAN { get { return Get("Clans/CLANS_ERROR_SERVER_SETTING_PLAYER_CLAN"); } }
		public static System.String CLANS_HOURS { get { return Get("Clans/CLANS_HOURS"); } }
		/// <summary>
		/// The CLANS_LIST_ and CLANS_SEARCH_ keys are separate groups, even where the wording
		/// overlaps, as with CLANS_LIST_ADVANCED_SEARCH and CLANS_SEARCH_ADVANCED_SEARCH_OPTIONS.
		/// </summary>
		public static System.String CLANS_LIST_ADVANCED_SEARCH { get { return Get("Clans/CLANS_LIST_ADVANCED_SEARCH"); } }
		public static System.String CLANS_LIST_SEARCH { get { return Get("Clans/CLANS_LIST_SEARCH"); } }
		public static System.String CLANS_LIST_SHOW { get { return Get("Clans/CLANS_LIST_SHOW"); } }
		public static System.String CLANS_LOCATION { get { return Get("Clans/CLANS_LOCATION"); } }
		public static System.String CLANS_LOCATION_SELECTION_TITLE { get { return Get("Clans/CLANS_LOCATION_SELECTION_TITLE"); } }
		public static System.String CLANS_LOGO_SELECT_BADGE { get { return Get("Clans/CLANS_LOGO_SELECT_BADGE"); } }
		public static System.String CLANS_MEMBERS { get { return Get("Clans/CLANS_MEMBERS"); } }
		public static System.String CLANS_MEMBER_PLAYER_PROFILE { get { return Get("Clans/CLANS_MEMBER_PLAYER_PROFILE"); } }
		public static System.String CLANS_MEMBER_TROPHIES { get { return Get("Clans/CLANS_MEMBER_TROPHIES"); } }
		public static System.String CLANS_MINUTES { get { return Get("Clans/CLANS_MINUTES"); } }
		public static System.String CLANS_PROGRESS_CLAN_CHEST { get { return Get("Clans/CLANS_PROGRESS_CLAN_CHEST"); } }
		public static System.String CLANS_PROGRESS_TOTAL_TROPHIES { get { return Get("Clans/CLANS_PROGRESS_TOTAL_TROPHIES"); } }
		public static System.String CLANS_REQUIRED_TROPHIES { get { return Get("Clans/CLANS_REQUIRED_TROPHIES"); } }
		public static System.String CLANS_SEARCH_ADVANCED_SEARCH_OPTIONS { get { return Get("Clans/CLANS_SEARCH_ADVANCED_SEARCH_OPTIONS"); } }
		/// <summary>
		/// CLANS_SEARCH_OFF and CLANS_SEARCH_ON mirror the top-level SETTINGS_OFF and SETTINGS_ON
		/// but use their own keys.
		/// </summary>
		public static System.String CLANS_SEARCH_OFF { get { return Get("Clans/CLANS_SEARCH_OFF"); } }
		public static System.String CLANS_SEARCH_ON { get { return Get("Clans/CLANS_SEARCH_ON"); } }
		public static System.String CLANS_SEARCH_ONLY_CLANS_I_CAN_JOIN { get { return Get("Clans/CLANS_SEARCH_ONLY_CLANS_I_CAN_JOIN"); } }
		public static System.String CLANS_SEARCH_TO { get { return Get("Clans/CLANS_SEARCH_TO"); } }
		public static System.String CLANS_SEARCH_WRITE_CLAN_NAME_TO_SEARCH { get { return Get("Clans/CLANS_SEARCH_WRITE_CLAN_NAME_TO_SEARCH"); } }
		/// <summary>
		/// The CLANS_TABS_ keys hold six tab labels. Tab order is not defined here.
		/// </summary>
		public static System.String CLANS_TABS_CHAT { get { return Get("Clans/CLANS_TABS_CHAT"); } }
		public static System.String CLANS_TABS_CLANS { get { return Get("Clans/CLANS_TABS_CLANS"); } }
		public static System.String CLANS_TABS_CREATE_CLAN { get { return Get("Clans/CLANS_TABS_CREATE_CLAN"); } }
		public static System.String CLANS_TABS_FRIENDS { get { return Get("Clans/CLANS_TABS_FRIENDS"); } }
		public static System.String CLANS_TABS_LEADERBOARD { get { return Get("Clans/CLANS_TABS_LEADERBOARD"); } }
		public static System.String CLANS_TABS_SEARCH { get { return Get("Clans/CLANS_TABS_SEARCH"); } }
		/// <summary>
		/// CLANS_TIME_AGO_POSTFIX comes before CLANS_TIME_AGO_PREFIX here, but a caller needs both
		/// around a time value, joined outside this class.
		/// </summary>
		public static System.String CLANS_TIME_AGO_POSTFIX { get { return Get("Clans/CLANS_TIME_AGO_POSTFIX"); } }
		public static System.String CLANS_TIME_AGO_PREFIX { get { return Get("Clans/CLANS_TIME_AGO_PREFIX"); } }
		public static System.String CLANS_YOU { get { return Get("Clans/CLANS_YOU"); } }
        }

        /// <summary>
        /// Credits holds a single property. Its category keeps the key apart from the top-level
        /// CREDITS_ and SETTINGS_CREDITS keys.
        /// </summary>
        public static class Credits
        {
		public static System.String CREDITS_CONTENT { get { return Get("Credits/CREDITS_CONTENT"); } }
        }

        /// <summary>
        /// Racket keys contain dots, spaces and plus signs, and each such character becomes an
        /// underscore in the property name. Two keys that differ only in those characters would
        /// produce the same name and could not both be declared here.
        /// </summary>
        public static class Rackets
        {
		/// <summary>
		/// "Catalyst S+" becomes Catalyst_S_, because the plus sign turns into a trailing
		/// underscore next to Catalyst_S.
		/// </summary>
		public static System.String Catalyst_N { get { return Get("Rackets/Catalyst N"); } }
		public static System.String Catalyst_S { get { return Get("Rackets/Catalyst S"); } }
		public static System.String Catalyst_S_ { get { return Get("Rackets/Catalyst S+"); } }
		/// <summary>
		/// "Champ. 25" becomes Champ__25, with one underscore for the dot and one for the space.
		/// </summary>
		public static System.String Champ__25 { get { return Get("Rackets/Champ. 25"); } }
		public static System.String Champ__27 { get { return Get("Rackets/Champ. 27"); } }
		public static System.String Champ__30 { get { return Get("Rackets/Champ. 30"); } }
		public static System.String Champ__Pro { get { return Get("Rackets/Champ. Pro"); } }
		/// <summary>
		/// The hyphen in "E-Spin" becomes an underscore, and the space before Lite or Pro adds
		/// another.
		/// </summary>
		public static System.String E_Spin { get { return Get("Rackets/E-Spin"); } }
		public static System.String E_Spin_Lite { get { return Get("Rackets/E-Spin Lite"); } }
		public static System.String E_Spin_Pro { get { return Get("Rackets/E-Spin Pro"); } }
		public static System.String Edge_101 { get { return Get("Rackets/Edge 101"); } }
		public static System.String Edge_265 { get { return Get("Rackets/Edge 265"); } }
		public static System.String Edge_390 { get { return Get("Rackets/Edge 390"); } }
		public static System.String Evo_101 { get { return Get("Rackets/Evo 101"); } }
		public static System.String Evo_103 { get { return Get("Rackets/Evo 103"); } }
		public static System.String Evo_105 { get { return Get("Rackets/Evo 105"); } }
		public static System.String Evo_Lite { get { return Get("Rackets/Evo Lite"); } }
		public static System.String Evo_Pro { get { return Get("Rackets/Evo Pro"); } }
		public static System.String Evo_S { get { return Get("Rackets/Evo S"); } }
		public static System.String Evo_S_ { get { return Get("Rackets/Evo S+"); } }
		/// <summary>
		/// "FX. R3.0" becomes FX__R3_0: the dot and the space give two underscores, and the decimal
		/// point gives a third.
		/// </summary>
		public static System.String FX__R3_0 { get { return Get("Rackets/FX. R3.0"); } }
		public static System.String FX__R5_0 { get { return Get("Rackets/FX. R5.0"); } }
		public static System.String FX__RZ { get { return Get("Rackets/FX. RZ"); } }
		public static System.String Fusion { get { return Get("Rackets/Fusion"); } }
		public static System.String Fusion_Lite { get { return Get("Rackets/Fusion Lite"); } }
		public static System.String Fusion_Pro { get { return Get("Rackets/Fusion Pro"); } }
		public static System.String Fusion_Ultra { get { return Get("Rackets/Fusion Ultra"); } }
		public static System.String Mach_I { get { return Get("Rackets/Mach I"); } }
		public static System.String Mach_II { get { return Get("Rackets/Mach II"); } }
		public static System.String Mach_III { get { return Get("Rackets/Mach III"); } }
		public static System.String Mach_IV { get { return Get("Rackets/Mach IV"); } }
		public static System.String Neo { get { return Get("Rackets/Neo"); } }
		public static System.String Neo_Pro { get { return Get("Rackets/Neo Pro"); } }
		public static System.String Rebel { get { return Get("Rackets/Rebel"); } }
		public static System.String Rebel_T { get { return Get("Rackets/Rebel T"); } }
		public static System.String Rebel_V { get { return Get("Rackets/Rebel V"); } }
		/// <summary>
		/// The T Series and U Series keys keep spaces between words. "T Series 1 M" becomes
		/// T_Series_1_M.
		/// </summary>
		public static System.String T_Series_1 { get { return Get("Rackets/T Series 1"); } }
		public static System.String T_Series_1_M { get { return Get("Rackets/T Series 1 M"); } }
		public static System.String T_Series_5 { get { return Get("Rackets/T Series 5"); } }
		public static System.String T_Series_Lite { get { return Get("Rackets/T Series Lite"); } }
		public static System.String T_Series_Pro { get { return Get("Rackets/T Series Pro"); } }
		public static System.String U_Series_1 { get { return Get("Rackets/U Series 1"); } }
		public static System.String U_Series_3 { get { return Get("Rackets/U Series 3"); } }
		public static System.String U_Series_5 { get { return Get("Rackets/U Series 5"); } }
		public static System.String U_Series_Lite { get { return Get("Rackets/U Series Lite"); } }
		public static System.String U_Series_Pro { get { return Get("Rackets/U Series Pro"); } }
        }

        /// <summary>
        /// Saga keys use the "Saga/" category. The three PVP_UNLOCKED_MSG_ keys supply the title,
        /// body and button as separate terms.
        /// </summary>
        public static class Saga
        {
		/// <summary>
		/// SAGA_REWARD is fetched like every other term in this class, through the one-argument Get
		/// and the current LocalizationManager.IsRight2Left value.
		/// </summary>
		public static System.String SAGA_REWARD { get { return Get("Saga/SAGA_REWARD"); } }
		/// <summary>
		/// PVP_UNLOCKED_MSG_BODY, _BUTTON and _TITLE are independent lookups. Nothing here keeps
		/// them in step, so each is read and shown on its own.
		/// </summary>
		public static System.String PVP_UNLOCKED_MSG_BODY { get { return Get("Saga/PVP_UNLOCKED_MSG_BODY"); } }
		public static System.String PVP_UNLOCKED_MSG_BUTTON { get { return Get("Saga/PVP_UNLOCKED_MSG_BUTTON"); } }
		public static System.String PVP_UNLOCKED_MSG_TITLE { get { return Get("Saga/PVP_UNLOCKED_MSG_TITLE"); } }
        }

    }
}
