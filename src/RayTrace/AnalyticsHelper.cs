/*
 * Named string keys, each equal to its field name, grouped as social login, rating choices, hints,
 * menu screens, progress, ads and exceptions.
 */
namespace RayTrace
{
    public static class AnalyticsHelper
    {
        /// <summary>
        /// These are static fields rather than const, so the values are read at runtime and any
        /// code could reassign them.
        /// </summary>
        public static string SocialLoginDisabled = "SocialLoginDisabled";
        public static string SocialShowAchievements = "SocialShowAchievements";

        public static string RateDontAsk = "RateDontAsk";
        public static string RateOk = "RateOk";
        public static string RateLater = "RateLater";

        public static string HintUsed = "HintUsed";

        public static string ShowLevels = "ShowLevels";
        public static string ShowBoxes = "ShowBoxes";

        public static string LevelPassed = "LevelPassed";
        public static string BoxUnlocked = "BoxUnlocked";

        public static string NoAdsClicked = "NoAdsClicked";

        public static string Exception = "Exception";
        public static string NoAdsSuccess = "NoAdsSuccess";
        public static string PerLevelAd = "PerLevelAd";
    }
}
