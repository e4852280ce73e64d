// Stand-in for the rate table detail screen, which belongs to the rate table administration module of the
// product, not to these applets. InitView opens no screen: it shows, in the calling window, a message naming the
// rate table setup key it was called with.
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;

namespace Welririx.Resources.RateTable
{
	/// <summary>
	/// Plain stand-in for the rate table detail screen.
	/// </summary>
	public class ManageRateTableDetailApplet : ChildVisualApplet
	{
		/// <summary>Names the rate table setup key in a message in the calling window.</summary>
		public override Result InitView(object p_RateTableSetupKey)
		{
			return OpenMessageBox("Rate table detail screen (rate table administration, not part of these applets) for rate table setup key "
				+ Converter.CastToString(p_RateTableSetupKey) + ".", CmdShowMessageBox.MessageBoxType.Information);
		}
	}
}
