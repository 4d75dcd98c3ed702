/*
 * Holds app-wide settings as static members: compile-time constants for the database file name and
 * a day count, plus static strings and nullable flags that any code can read or reassign at run
 * time.
 */
namespace TestKnit
{
    public static class Constants
    {
        /// <summary>
        /// Nullable, so null stays distinct from false until some code assigns a value.
        /// </summary>
        public static bool? DarkModeIsEnableOnPhone;

        public const int DayOfUsageBeforeASkingForRating = 4;
        /// <summary>
        /// Also nullable, so an unset state differs from false.
        /// </summary>
        public static bool? _isUserPremium { get; set; }


        public const string DbName = "knit_db.sqlite";
        public static string InstaUrl = "https://www.instagram.com/example_rowcounter/";
        public static string EtsyShopImagesPath = "https://shop-images.example/shops/w-600-h-600-";
        public static string CountryCode = "us";
        public static string FirebaseDdb = "https://YOUR_FIREBASE_PROJECT-default-rtdb.firebaseio.com/";
        public static string AndroidDeveloperPage = "https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID";
        public static string AppIdAndroid = "YOUR_ANDROID_APP_ID";
        public static string AppIdiOS = "https://apps.apple.com/us/app/YOUR_APP_NAME/idYOUR_APP_ID";
        public static string AppleDeveloperPage = "https://apps.apple.com/us/developer/YOUR_DEVELOPER_NAME/idYOUR_DEVELOPER_ID";
    }
}
