// Stand-in for VoxelBusters Native Plugins' RateMyApp: the review popup's texts; asking records that it was asked.
using System;
using UnityEngine;

namespace VoxelBusters.NativePlugins {
	[Serializable]
	public class RateMyAppSettings {
		public string Title = "Rate This App";
		public string Message = "If you enjoy this game, would you mind taking a moment to rate it?";
		public string RateItButtonText = "Rate It!";
		public string RemindMeLaterButtonText = "Remind Me Later";
		public string DontAskButtonText = "No, Thanks";
	}

	public class RateMyApp : MonoBehaviour {
		public RateMyAppSettings rateSettings = new RateMyAppSettings();
		public string titleText;
		public string questionText;
		public string[] buttonList;

		public RateMyAppSettings RateSettings { get { return rateSettings; } }
		public int TimesAsked { get; private set; }

		public void PopulateButtonList(params string[] buttons) {
			buttonList = buttons;
		}

		/// <summary>
		/// Only counts the call; the plugin's own request opens a review dialog.
		/// </summary>
		public void AskForReview() {
			TimesAsked++;
		}
	}
}
