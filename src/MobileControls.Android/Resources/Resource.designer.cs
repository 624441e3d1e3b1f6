#pragma warning disable 1591

namespace MobileControls.Android {
	
	
	/// <summary>
	///  All resource IDs. 
	/// </summary>
	public partial class Resource {

		public partial class Drawable {
			
			// aapt resource value: 0x7f080090
			public static int ic_small_eye = 2131230864;
			
			// aapt resource value: 0x7f080091
			public static int ic_small_eye_slash = 2131230865;
			
			// aapt resource value: 0x7f0800c1
			public static int toastBackground = 2131230913;
			
			private Drawable() {
			}
		}

		public partial class Id {
			
			// aapt resource value: 0x7f0a01c6 (Material's snackbar_text)
			public static int snackbar_text = 2131362246;
			
			private Id() {
			}
		}

		public partial class Style {
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
