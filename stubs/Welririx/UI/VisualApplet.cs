// Stand-in for the application framework: Welririx.UI, the applet base that both ChildVisualApplet and
// InfoViewerApplet extend: state values, components, windows, child applets, views and control values.
using System;
using System.Collections;
using System.Reflection;
using System.Web.Compilation;
using System.Web.UI;
using Page = Welririx.UI.Web.Controls.Page;
using Welririx.Common.ServerConfig;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Components;
using Welririx.Security.Authentication;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.UI
{
	/// <summary>
	/// What the current request posted: the control values and the control that raised the event.
	/// </summary>
	public class ViewContext
	{
		private readonly Hashtable m_ControlValues = new Hashtable();

		/// <summary>Creates the context of an event raised by the source control.</summary>
		public ViewContext(string p_strSourceID)
		{
			SourceID = p_strSourceID;
		}

		/// <summary>Posted values by control id.</summary>
		public IDictionary ControlValues
		{
			get { return m_ControlValues; }
		}

		/// <summary>Id of the control that raised the event.</summary>
		public string SourceID { get; private set; }
	}

	/// <summary>
	/// An applet that shows its work in a window.
	/// </summary>
	public abstract class VisualApplet
	{
		#region Variables & Types.
		/// <summary>Result code of a failure inside the framework.</summary>
		public const long FAILEDFramework = 9000L;

		private readonly Hashtable m_State = new Hashtable();
		private readonly CompList m_CompList = new CompList();
		private AppletWindow m_Window;
		private AppletWindow m_CallingWindow;
		private EventDelegate m_ReturnDelegate;
		#endregion

		#region Properties
		/// <summary>Virtual path of the applet's page.</summary>
		protected virtual string PageUrl
		{
			get { return NullDefault.StringDefault; }
		}

		/// <summary>Folder of the applet pages.</summary>
		protected string PagePath
		{
			get { return SysConfig.PagePath; }
		}

		/// <summary>The signed-in user.</summary>
		public User CurrentUser { get; private set; }

		/// <summary>The applet's business components.</summary>
		protected CompList CompList
		{
			get { return m_CompList; }
		}

		internal CompList Components
		{
			get { return m_CompList; }
		}

		/// <summary>What the current request posted.</summary>
		public ViewContext VContext { get; internal set; }

		/// <summary>The window the applet opened; null before it opens one.</summary>
		public AppletWindow Window
		{
			get { return m_Window; }
		}

		/// <summary>The page of the applet's window, else of the window that called it.</summary>
		public Page Page
		{
			get
			{
				AppletWindow l_Window = m_Window ?? m_CallingWindow;
				return l_Window == null ? null : l_Window.Page;
			}
		}
		#endregion

		#region Life cycle
		/// <summary>Sets up components before InitView.</summary>
		protected virtual Result SetDefaultValues()
		{
			return Result.Success;
		}

		/// <summary>Fills the window once its page is built.</summary>
		protected virtual Result InitialLoad()
		{
			return Result.Success;
		}

		/// <summary>Clears the applet's state values when its window closes.</summary>
		protected virtual void CleanUpStateSettings()
		{
			m_State.Clear();
		}

		internal Result Start(User p_User, AppletWindow p_CallingWindow, EventDelegate p_ReturnDelegate, object[] p_Args)
		{
			Result l_result = Result.Success;
			CurrentUser = p_User;
			VContext = new ViewContext(NullDefault.StringDefault);
			m_CallingWindow = p_CallingWindow;
			m_ReturnDelegate = p_ReturnDelegate;
			l_result += SetDefaultValues();
			if (l_result.IsSuccess)
			{
				MethodInfo l_InitView = null;
				foreach (MethodInfo l_Method in GetType().GetMethods())
				{
					if (l_Method.Name == "InitView" && l_Method.GetParameters().Length == p_Args.Length)
					{
						l_InitView = l_Method;
					}
				}
				if (l_InitView != null)
				{
					l_result += (Result)Invoke(l_InitView, p_Args);
				}
				else
				{
					l_result += new Result(this, FAILEDFramework, ResultSeverity.Error,
						GetType().FullName + " has no InitView that takes " + p_Args.Length + " arguments.");
				}
			}
			return l_result;
		}

		internal Result Load(Page p_Page)
		{
			m_Window.Page = p_Page;
			return InitialLoad();
		}

		internal object Invoke(MethodInfo p_Method, object[] p_Args)
		{
			try
			{
				return p_Method.Invoke(this, p_Args);
			}
			catch (TargetInvocationException l_exc)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(l_exc.InnerException).Throw();
				throw;
			}
		}
		#endregion

		#region State and components
		/// <summary>Keeps a value for the applet's later requests.</summary>
		protected void SaveStateValue(string p_strKey, object p_Value)
		{
			m_State[p_strKey] = p_Value;
		}

		/// <summary>A kept value; null when none is kept.</summary>
		protected object GetStateValue(string p_strKey)
		{
			return m_State[p_strKey];
		}

		/// <summary>Forgets a kept value.</summary>
		protected void ClearStateValue(string p_strKey)
		{
			m_State.Remove(p_strKey);
		}

		/// <summary>Creates a component for the signed-in user.</summary>
		protected object NewComponent(string p_strMoniker)
		{
			return ServerApplication.NewComponent(p_strMoniker, CurrentUser);
		}

		/// <summary>Creates a component for the user.</summary>
		protected object NewComponent(string p_strMoniker, User p_User)
		{
			return ServerApplication.NewComponent(p_strMoniker, p_User);
		}
		#endregion

		#region Windows
		/// <summary>Opens the applet's window.</summary>
		protected Result OpenWindow(string p_strUrl, int p_iWidth, int p_iHeight)
		{
			m_Window = new AppletWindow(this, p_strUrl, m_CallingWindow, m_ReturnDelegate);
			if (m_CallingWindow != null && m_CallingWindow.Page != null)
			{
				m_CallingWindow.Page.AddCommand(CmdWindow.Open(m_Window.PageAddress, p_iWidth, p_iHeight));
			}
			return Result.Success;
		}

		/// <summary>Opens the applet's window as a modal window with a title.</summary>
		protected Result OpenModalWindow(string p_strUrl, int p_iWidth, int p_iHeight, string p_strTitle)
		{
			Result l_result = OpenWindow(p_strUrl, p_iWidth, p_iHeight);
			m_Window.Title = p_strTitle;
			return l_result;
		}

		/// <summary>
		/// Closes the applet's window, cleans up its state and hands the returns to the calling
		/// window's delegate; a failure there is shown in the calling window.
		/// </summary>
		protected Result CloseModalView(params object[] p_Returns)
		{
			Result l_result = Result.Success;
			if (m_Window != null)
			{
				m_Window.Close();
				m_Window.Page.AddCommand(CmdWindow.Close(m_Window.Parent == null ? null : m_Window.Parent.EngineAddress));
				CleanUpStateSettings();
				if (m_Window.ReturnDelegate != null)
				{
					Result l_Returned = m_Window.ReturnDelegate(p_Returns);
					if (!l_Returned.IsSuccess && m_Window.Parent != null && m_Window.Parent.Page != null)
					{
						m_Window.Parent.Page.AddCommand(new CmdShowMessageBox(l_Returned.Description, CmdShowMessageBox.MessageBoxType.Error));
					}
				}
			}
			return l_result;
		}

		/// <summary>
		/// Shows a message box in the window; with no window the text travels back as a warning.
		/// </summary>
		protected Result OpenMessageBox(string p_strText, CmdShowMessageBox.MessageBoxType p_Type)
		{
			if (Page == null)
			{
				return new Result(this, 0, ResultSeverity.Warning, p_strText);
			}
			return Page.AddCommand(new CmdShowMessageBox(p_strText, p_Type));
		}

		/// <summary>
		/// Starts another applet from this one's window; the delegate receives what its window
		/// hands back when it closes.
		/// </summary>
		protected Result CallChildApplet(string p_strMoniker, EventDelegate p_ReturnDelegate, params object[] p_Args)
		{
			Type l_Type = ComponentFactory.FindType(p_strMoniker);
			VisualApplet l_Child = l_Type == null ? null : ComponentFactory.Create(l_Type, null) as VisualApplet;
			if (l_Child == null)
			{
				return new Result(this, FAILEDFramework, ResultSeverity.Error, "No applet named " + p_strMoniker + ".");
			}
			return l_Child.Start(CurrentUser, m_Window ?? m_CallingWindow, p_ReturnDelegate, p_Args ?? new object[] { null });
		}
		#endregion

		#region Views and controls
		internal Control LoadView(string p_strPath)
		{
			UserControl l_View = BuildManager.CreateInstanceFromVirtualPath(p_strPath, typeof(UserControl)) as UserControl;
			l_View.InitializeAsUserControl(Page);
			return l_View;
		}

		/// <summary>Shows the user control of the path in the container, in place of what it showed.</summary>
		protected Result SwapView(string p_strContainerID, string p_strPath)
		{
			UserControlContainer l_Container = FindControl(p_strContainerID) as UserControlContainer;
			if (l_Container == null)
			{
				return new Result(this, FAILEDFramework, ResultSeverity.Error, "No container " + p_strContainerID + " in the window.");
			}
			Control l_View = LoadView(p_strPath);
			l_Container.Controls.Clear();
			l_Container.Controls.Add(l_View);
			return Result.Success;
		}

		/// <summary>The control with the id anywhere in the window, user controls included.</summary>
		protected Control FindControl(string p_strID)
		{
			return Page == null ? null : Page.FindControl(p_strID);
		}

		/// <summary>Sets a control's value, and through an edit box's Bind path its component's.</summary>
		protected Result SetControlValueContaining(string p_strID, string p_strValue)
		{
			VContext.ControlValues[p_strID] = p_strValue;
			EditBox l_EditBox = FindControl(p_strID) as EditBox;
			if (l_EditBox != null)
			{
				l_EditBox.Text = p_strValue;
				l_EditBox.WriteToComponent(m_CompList);
			}
			return Result.Success;
		}

		/// <summary>A control's value: a grid's GridState, an edit box's text, else the posted value.</summary>
		protected object GetControlValueContaining(string p_strID)
		{
			Control l_Control = FindControl(p_strID);
			if (l_Control is Grid)
			{
				return ((Grid)l_Control).State;
			}
			if (l_Control is EditBox)
			{
				return ((EditBox)l_Control).Text;
			}
			return VContext.ControlValues[p_strID];
		}

		/// <summary>
		/// Checks every enabled edit box of the window and shows each failure beside its box.
		/// </summary>
		protected bool ValidatePageControls()
		{
			bool l_bValid = true;
			foreach (EditBox l_EditBox in Page.FindAll<EditBox>())
			{
				string l_strMessage = l_EditBox.Validate();
				if (l_strMessage != null)
				{
					l_bValid = false;
					Page.AddCommand(new CmdSetValidationMsg(l_EditBox.ID, l_strMessage));
				}
			}
			return l_bValid;
		}
		#endregion
	}
}
