/*
 * Form16A keeps one record's branch, deduction, deductee and section identifiers, along with its
 * certificate numbers, date and flag, as read/write properties with no checks. The numeric
 * SectionID and the SectionName string are stored separately, and nothing keeps them in step. Like
 * Acknowledgement, it does not override Equals, so comparison is by reference.
 */
using System;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
	/// <summary>
	/// Summary description for Form16A.
	/// </summary>
	public class Form16A
	{
		private int _branchID;
		private int _deductionID;
		private int _deducteeID;
		private int _sectionID;
		private string _sectionName;
		/// <summary>
		/// TDSCertificateNo is an int, while the user and report certificate numbers below are
		/// free-form strings that may be null.
		/// </summary>
		private int _tdsCertificateNo;
		private string _tdsUserCertNo;
		private string _reportCertNo;
		private DateTime _certificateDate;
		private bool _isCertGiven;
		/// <summary>
		/// The three serial numbers are independent of the IDs above and stay at zero until they
		/// are set.
		/// </summary>
		private int _challanSlNo;
		private int _deductionSlNo;
		private int _deducteeSlNo;

		public int BranchID
		{
			get{return _branchID;}
			set{_branchID=value;}
		}

		public int DeductionID
		{
			get{return _deductionID;}
			set{_deductionID=value;}
		}

		public int DeducteeID
		{
			get{return _deducteeID;}
			set{_deducteeID=value;}
		}

		public int SectionID
		{
			get{return _sectionID;}
			set{_sectionID=value;}
		}

		public string SectionName
		{
			get{return _sectionName;}
			set{_sectionName=value;}
		}

		public int TDSCertificateNo
		{
			get{return _tdsCertificateNo;}
			set{_tdsCertificateNo=value;}
		}

		public string TDSUserCertNo
		{
			get{return _tdsUserCertNo;}
			set{_tdsUserCertNo=value;}
		}

		public string ReportCertNo
		{
			get{return _reportCertNo;}
			set{_reportCertNo=value;}
		}

		public DateTime CertificateDate
		{
			get{return _certificateDate;}
			set{_certificateDate=value;}
		}

		public bool IsCertGiven
		{
			get{return _isCertGiven;}
			set{_isCertGiven=value;}
		}

		public int ChallanSlNo
		{
			get{return _challanSlNo;}
			set{_challanSlNo=value;}
		}

		public int DeductionSlNo
		{
			get{return _deductionSlNo;}
			set{_deductionSlNo=value;}
		}

		public int DeducteeSlNo
		{
			get{return _deducteeSlNo;}
			set{_deducteeSlNo=value;}
		}

	}
}
