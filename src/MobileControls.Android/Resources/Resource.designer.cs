#pragma warning disable 1591

namespace MobileControls.Android {
	
	
	/// <summary>
	///  All resource IDs. 
	/// </summary>
	public partial class Resource {

		public partial class Style {
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
