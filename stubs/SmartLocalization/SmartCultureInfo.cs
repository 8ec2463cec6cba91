// Stand-in for the SmartLocalization runtime's SmartCultureInfo: names a supported language by its code.
namespace SmartLocalization {
	public class SmartCultureInfo {
		public string languageCode;

		public SmartCultureInfo(string languageCode) {
			this.languageCode = languageCode;
		}
	}
}
