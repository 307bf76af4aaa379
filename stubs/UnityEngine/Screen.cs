// Stand-in for UnityEngine.Screen and QualitySettings (Unity 4): a 640 x 960 portrait phone screen.
namespace UnityEngine {
	public sealed class Screen {
		public static int width {
			get { return 640; }
		}

		public static int height {
			get { return 960; }
		}

		/// <summary>A retina phone's density.</summary>
		public static float dpi {
			get { return 326f; }
		}
	}

	public sealed class QualitySettings {
		public static int vSyncCount = 1;
	}
}
