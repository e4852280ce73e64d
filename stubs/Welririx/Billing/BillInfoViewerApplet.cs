// Stand-in for the bill info viewer, which belongs to the bills module of the product, not to these applets.
// InitView opens no screen: it shows, in the calling window, a message naming the bill key it was called with.
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	/// <summary>
	/// Plain stand-in for the bill info viewer.
	/// </summary>
	public class BillInfoViewerApplet : ChildVisualApplet
	{
		/// <summary>Names the bill key in a message in the calling window.</summary>
		public override Result InitView(object p_BillKey)
		{
			return OpenMessageBox("Bill info viewer (bills module, not part of these applets) for bill key "
				+ Converter.CastToString(p_BillKey) + ".", CmdShowMessageBox.MessageBoxType.Information);
		}
	}
}
