/*
 * Defines asset resolution presets as a plain value struct. Each preset holds a name, a scale
 * factor, an integer Android version code element and an optional list of Android screen-size
 * qualifiers. Three fixed presets are exposed as static read-only fields.
 */
namespace alsanor.spiritbubbles
{
	public struct AssetResolution
	{
		public string name;
		public float scaleFactor;
		public int androidVersionCodeElement;
		public string[] androidScreenSizes;

		public AssetResolution(string name, float scaleFactor, int androidVersionCodeElement, string[] androidScreenSizes)
		{
			this.name = name;
			this.scaleFactor = scaleFactor;
			this.androidVersionCodeElement = androidVersionCodeElement;
			this.androidScreenSizes = androidScreenSizes;
		}

		private static readonly string[] ANDROID_SD_SCREEN_SIZES = {
			"normal.ldpi",
			"normal.mdpi",
			"normal.213",
			"normal.hdpi",
			"normal.400",
			"normal.xhdpi",
			"large.ldpi",
			"large.mdpi",
			"large.213",
			"large.hdpi",
			"xlarge.ldpi",
			"xlarge.mdpi"
		};

		/// <summary>
		/// NONE has a null name and null screen sizes. SD uses half of HD's scale factor and is the
		/// only preset that carries the screen-size list.
		/// </summary>
		public static readonly AssetResolution NONE = new AssetResolution(null, 0f, 0, null);
		public static readonly AssetResolution HD = new AssetResolution("hd", 1f, 1, null);
		public static readonly AssetResolution SD_WITH_SCALED_HD_ASSETS = new AssetResolution("sd", 0.5f, 2, ANDROID_SD_SCREEN_SIZES);
	}
}
