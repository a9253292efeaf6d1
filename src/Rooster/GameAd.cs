/*
 * Data shapes for the cross-promotion server's JSON: an ad entry per game, the all-ads reply with
 * its status flag and the rotation config. Enums give the banner size and the screen orientation.
 */
using UnityEngine;
using System;

namespace Rooster {
	[Serializable]
	public class GameAd {
		public string _id;
		public string gameName;
		public string url;
		public string icon;
		public string smallImageUrl;
		public string bigImageUrl;
		[NonSerialized]
		public Texture2D textureAdSmall;
		[NonSerialized]
		public Texture2D textureAdFull;
	}

	[Serializable]
	public class GameAdData {
		public bool status;
		public GameAd[] data;
	}

	[Serializable]
	public class AdConfig {
		public float timeChange;
	}

	public enum DisplayTypeAd {
		Small,
		Big
	}

	public enum ScreenType {
		Landscape,
		Portrait
	}
}
