// Stand-in for GPGSIds, the ids that the Google Play Games setup generates from the game's own
// console. The real ids cannot be had: each id here is its own name.
public static class GPGSIds
{
    public const string leaderboard_score = "leaderboard_score";
    public const string leaderboard_combo = "leaderboard_combo";
    public const string achievement_adept_huntsman = "achievement_adept_huntsman";
    public const string achievement_banshee = "achievement_banshee";
    public const string achievement_breaker_of_silence = "achievement_breaker_of_silence";
    public const string achievement_bringer_of_bells_and_books = "achievement_bringer_of_bells_and_books";
    public const string achievement_catacomb_keeper = "achievement_catacomb_keeper";
    public const string achievement_mandragora = "achievement_mandragora";
    public const string achievement_nightmare_eater = "achievement_nightmare_eater";
    public const string achievement_scion_of_fire = "achievement_scion_of_fire";
    public const string achievement_scion_of_water = "achievement_scion_of_water";
    public const string achievement_sun_of_the_east = "achievement_sun_of_the_east";
    public const string achievement_the_bear = "achievement_the_bear";
    public const string achievement_the_gyrfalcon = "achievement_the_gyrfalcon";
    public const string achievement_thou_shalt_not_speak = "achievement_thou_shalt_not_speak";
    public const string achievement_undying = "achievement_undying";
    public const string achievement_warrior_of_sand = "achievement_warrior_of_sand";
}
