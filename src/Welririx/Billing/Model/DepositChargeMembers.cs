#region Using
using System;
using Welririx.Core;
#endregion

namespace Welririx.Billing
{
	/// <summary>
	/// The account that a deposit charge belongs to.
	/// </summary>
	[Serializable]
	public class Account
	{
		/// <summary>Key of the account; 0 when not set.</summary>
		public int AccountKey { get; set; }
	}

	/// <summary>
	/// The employee who charged a deposit.
	/// </summary>
	[Serializable]
	public class EmployeeInfo
	{
		#region Variables & Types.
		private readonly Contact m_Contact = new Contact();
		#endregion

		/// <summary>Key of the employee; 0 when not set.</summary>
		public int EmployeeID { get; set; }

		/// <summary>The employee's contact details.</summary>
		public Contact Contact
		{
			get { return m_Contact; }
		}
	}

	/// <summary>
	/// Contact details of an employee.
	/// </summary>
	[Serializable]
	public class Contact
	{
		#region Variables & Types.
		private readonly ContactIdentity m_Identity = new ContactIdentity();
		#endregion

		/// <summary>Who the contact is.</summary>
		public ContactIdentity Identity
		{
			get { return m_Identity; }
		}
	}

	/// <summary>
	/// The name of a contact.
	/// </summary>
	[Serializable]
	public class ContactIdentity
	{
		#region Variables & Types.
		private string m_strFullName = NullDefault.StringDefault;
		#endregion

		/// <summary>Full name; "" when not known.</summary>
		public string FullName
		{
			get { return m_strFullName; }
			set { m_strFullName = value ?? NullDefault.StringDefault; }
		}
	}

	/// <summary>
	/// The comments typed for a deposit charge.
	/// </summary>
	[Serializable]
	public class Comments
	{
		#region Variables & Types.
		private string m_strText = NullDefault.StringDefault;
		#endregion

		/// <summary>The comment text; "" when there is none.</summary>
		public string Text
		{
			get { return m_strText; }
			set { m_strText = value ?? NullDefault.StringDefault; }
		}
	}
}
