namespace Facebook.Unity.Example
{
    using UnityEngine;

    /// <summary>
    /// The example menus' log: each entry goes to the game log.
    /// </summary>
    internal static class LogView
    {
        public static void AddLog(string log)
        {
            Debug.Log("Facebook: " + log);
        }
    }
}
