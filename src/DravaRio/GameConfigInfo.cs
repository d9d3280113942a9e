using System;

namespace DravaRio
{
	/// <summary>
	/// What the developer enters at setup: the Base64 config key and the game's ids.
	/// </summary>
	[Serializable]
	public class GameConfigInfo
	{
		public string configKey;
		public string systemId;
		public string gameName;
		public string gameIdAbbr;
	}
}
