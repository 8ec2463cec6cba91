// Stand-in for UnitySocial's SocialOverlay: keeps the colour theme and counts entry point clicks; nothing is shown.
using System.Collections.Generic;

namespace UnitySocial {
	public static class SocialOverlay {
		public static Dictionary<string, string> ColorTheme { get; private set; }
		public static int EntryPointClicks { get; private set; }

		public static void SetColorTheme(Dictionary<string, string> colorTheme) {
			ColorTheme = new Dictionary<string, string>(colorTheme);
		}

		public static void EntryPointClicked() {
			EntryPointClicks++;
		}
	}
}
