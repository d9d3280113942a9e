/*
 * Holds the SDK version string that parsing stamps into the config.
 */
namespace DravaRio
{
    public static class TPSDKVersion
    {
        public static string version = "2.4.7";
    }
}
