/*
 * Carries one country entry: its own id and name plus a bank-side id, code and name, held together
 * in one object with no rule linking the two sets of values.
 */
namespace Jalsano.TDS.BusinessObjects
{
	/// <summary>
	/// Summary description for CountryCode
	/// </summary>
	public class CountryCode
	{
		#region Member_Variables
		private int _CountryID;
		private string _CountryName;
		private int _BankCountryID;
		private string _BankCountryCode;
		private string _BankCountryName;
		#endregion

		#region Constructors_And_Destructor
		/// <summary>
		/// Leaves both ids at 0 and the three strings null until a caller sets them.
		/// </summary>
		public CountryCode()
		{
		}
		#endregion

		#region Public_Properties
		public int CountryID
		{
			get { return _CountryID; }
			set { _CountryID = value; }
		}
		public string CountryName
		{
			get { return _CountryName; }
			set { _CountryName = value; }
		}
		public int BankCountryID
		{
			get { return _BankCountryID; }
			set { _BankCountryID = value; }
		}
		public string BankCountryCode
		{
			get { return _BankCountryCode; }
			set { _BankCountryCode = value; }
		}
		public string BankCountryName
		{
			get { return _BankCountryName; }
			set { _BankCountryName = value; }
		}
		#endregion
	}
}
