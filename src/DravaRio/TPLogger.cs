using UnityEngine;

namespace DravaRio
{
	/// <summary>
	/// Log calls of the DravaRio SDK, tagged so they stand out in the device log.
	/// </summary>
	public static class TPLogger
	{
		/// <summary>
		/// Errors are always logged; forceLog is kept for callers that ask for it explicitly.
		/// </summary>
		public static void LogError(string message, bool forceLog = false)
		{
			Debug.LogError("[DravaRio] " + message);
		}
	}
}
