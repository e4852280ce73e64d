// Stand-in for the application framework: Welririx.UI.Web, the base of applets that a start request or another
// applet opens with one key.
using Welririx.Core;

namespace Welririx.UI.Web
{
	/// <summary>
	/// An applet started with one key.
	/// </summary>
	public abstract class ChildVisualApplet : VisualApplet
	{
		/// <summary>Opens the applet's view for the key.</summary>
		public virtual Result InitView(object p_Key)
		{
			return Result.Success;
		}
	}
}
