/*
 * Carries one state entry: its own id and name alongside a bank-side id, code and name, held as
 * plain values in one object with nothing linking the two sets.
 */
namespace Jalsano.TDS.BusinessObjects
{
	/// <summary>
	/// Summary description for StateCode.
	/// </summary>
	public class StateCode
	{
		#region Member_Variables
		private int _StateID;
		private string _StateName;
		private int _BankStateID;
		private string _BankStateCode;
		private string _BankStateName;
		#endregion

		#region Constructors_And_Destructor
		/// <summary>
		/// Leaves the ids at 0 and the strings null until a caller sets them.
		/// </summary>
		public StateCode()
		{
		}
		#endregion

		#region Public_Properties
		public int StateID
		{
			get { return _StateID; }
			set { _StateID = value; }
		}
		public string StateName
		{
			get { return _StateName; }
			set { _StateName = value; }
		}
		public int BankStateID
		{
			get { return _BankStateID; }
			set { _BankStateID = value; }
		}
		public string BankStateCode
		{
			get { return _BankStateCode; }
			set { _BankStateCode = value; }
		}
		public string BankStateName
		{
			get { return _BankStateName; }
			set { _BankStateName = value; }
		}
		#endregion
	}
}
