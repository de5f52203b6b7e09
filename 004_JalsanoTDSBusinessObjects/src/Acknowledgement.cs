/*
 * Acknowledgement holds one acknowledgement record as plain read/write properties, each backed by
 * a private field, with no validation or derived values. Callers fill it one field at a time, and
 * nothing ties the flags together, so IsValid, IsUploaded and IsRequestActive can be set in any
 * combination. It does not override Equals, so two instances with identical values compare unequal
 * unless they are the same object.
 */
using System;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
	/// <summary>
	/// Summary description for Acknowledgement.
	/// </summary>
	public class Acknowledgement
	{
		private int _ackID;
		private int _formID;
		private int _quarterID;
		private string _rrNo;
		/// <summary>
		/// Unset dates stay at DateTime.MinValue because DateTime is a value type, so test for that
		/// value rather than for null.
		/// </summary>
		private DateTime _rrDate;
		private int _branchID;
		private DateTime _eReturnGeneratedDate;
		private bool _isValid;
		private bool _isNillReturn;
		private int _uniqueNumber;
		private string _receiptNo;
		private bool _isUploaded;
		private bool _isRequestActive;


		public int AckID
		{
			get{return _ackID;}
			set{_ackID=value;}
		}

		public int FormID
		{
			get{return _formID;}
			set{_formID=value;}
		}

		public int QuarterID
		{
			get{return _quarterID;}
			set{_quarterID=value;}
		}

		public string RRNO
		{
			get{return _rrNo;}
			set{_rrNo=value;}
		}

		public DateTime RRDate
		{
			get{return _rrDate;}
			set{_rrDate=value;}
		}

		public int BranchID
		{
			get{return _branchID;}
			set{_branchID=value;}
		}

		public DateTime EReturnGeneratedDate
		{
			get{return _eReturnGeneratedDate;}
			set{_eReturnGeneratedDate=value;}
		}

		public bool IsValid
		{
			get{return _isValid;}
			set{_isValid=value;}
		}

		public bool IsNillReturn
		{
			get{return _isNillReturn;}
			set{_isNillReturn=value;}
		}

		public int UniqueNumber
		{
			get{return _uniqueNumber;}
			set{_uniqueNumber=value;}
		}

		public string ReceiptNo
		{
			get{return _receiptNo;}
			set{_receiptNo=value;}
		}

		public bool IsUploaded
		{
			get{return _isUploaded;}
			set{_isUploaded=value;}
		}

		public bool IsRequestActive
		{
			get{return _isRequestActive;}
			set{_isRequestActive=value;}
		}
	}
}
