/*
 * Holds one challan record as plain fields, with string views of the tax amounts and the payment
 * mode for text export and import. Each of the six amount components pairs a double property with
 * an …Export string property that reads and writes the same field, so setting either one changes
 * both. Several values come in current and Last… pairs that are stored independently, and nothing
 * here copies one into the other. FormattedDetails joins a fixed subset of the fields into one
 * star-separated string.
 */
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects.Customization
{
	/// <summary>
	/// A plain data holder with no validation: every setter stores its value as given, and DateTime
	/// fields that are never set read as DateTime.MinValue.
	/// </summary>
	public class LORVIBEXChallan
	{
		#region Private Members

		private int challanID;
		private int branchID;
		private FormType formType;
		private Quarter quarter;
		private int eReturnID;
		private int linkDeductionCount;
		/// <summary>
		/// The flags kept as string, short or int (IsNillChallan, IsUpdateChallan, IsLinked,
		/// HasPartPayment, IsLocked) are stored as given, and this class gives no meaning to their
		/// values.
		/// </summary>
		private string isNillChallan;
		private short isUpdateChallan;
		private int challanSerialNo;
		private int sectionID;
		private string sectionName;
		private double incomeTax;
		private double surcharge;
		private double educationCess;
		private double interest;
		private double penalty;
		private double others;
		/// <summary>
		/// Stored as set and not computed from the six components, so keeping it equal to their sum
		/// is left to whoever fills the object.
		/// </summary>
		private double totalChallanAmount;
		/// <summary>
		/// Each Last… field sits beside its current counterpart and changes only through its own
		/// property.
		/// </summary>
		private double lastTotalChallanAmount;
		private string bankChallanNumber;
		private string lastBankChallanNumber;
		private string transferVoucherNumber;
		private string lastTransferVoucherNumber;
		private System.DateTime challanPaidDate;
		private System.DateTime lastChallanPaidDate;
		private int bankID;
		private string bankBSRCode;
		private int lastBankID;
		private string lastBankBSRCode;
		private ModeOfPayment modeOfPayment;
		private string chequeNumber;
		private System.DateTime chequeDate;
		private string chequeDrawnOn;
		private string transactionReferenceNumber;
		private string isLinked;
		private bool isCompany;
		private double totalDedAmount;
		private System.DateTime dateOfDebit;
		private string tvReceiptNo;
		private bool isInvolvedInPartPayment;
		private int hasPartPayment;
		private int isLocked;

		#endregion

		#region Public Properties

		public int ChallanID
		{
			get { return challanID; }
			set { challanID = value; }
		}

		public int BranchID
		{
			get { return branchID; }
			set { branchID = value; }
		}

		public FormType FormType
		{
			get { return formType; }
			set { formType = value; }
		}

		public Quarter Quarter
		{
			get { return quarter; }
			set { quarter = value; }
		}

		public int EReturnID
		{
			get { return eReturnID; }
			set { eReturnID = value; }
		}

		public int LinkDeductionCount
		{
			get { return linkDeductionCount; }
			set { linkDeductionCount = value; }
		}

		public string IsNillChallan
		{
			get { return isNillChallan; }
			set { isNillChallan = value; }
		}

		public short IsUpdateChallan
		{
			get { return isUpdateChallan; }
			set { isUpdateChallan = value; }
		}

		public int ChallanSerialNo
		{
			get { return challanSerialNo; }
			set { challanSerialNo = value; }
		}

		public int SectionID
		{
			get { return sectionID; }
			set { sectionID = value; }
		}

		public string SectionName
		{
			get { return sectionName; }
			set { sectionName = value; }
		}

		public double IncomeTax
		{
			get { return incomeTax; }
			set { incomeTax = value; }
		}

		public string IncomeTaxExport
		{
			get
			{
				if (IncomeTax == 0)
				{
					return "";
				}
				else
				{
					return IncomeTax.ToString("0");
				}
			}
			set
			{
				if (value == "")
				{
					IncomeTax = 0;
				}
				else
				{
					IncomeTax = System.Convert.ToDouble(value);
				}
			}
		}

		public double Surcharge
		{
			get { return surcharge; }
			set { surcharge = value; }
		}

		/// <summary>
		/// Same empty-for-zero and whole-number rules as IncomeTaxExport, applied to Surcharge.
		/// </summary>
		public string SurchargeExport
		{
			get
			{
				if (Surcharge == 0)
				{
					return "";
				}
				else
				{
					return Surcharge.ToString("0");
				}
			}
			set
			{
				if (value == "")
				{
					Surcharge = 0;
				}
				else
				{
					Surcharge = System.Convert.ToDouble(value);
				}
			}
		}

		public double EducationCess
		{
			get { return educationCess; }
			set { educationCess = value; }
		}

		/// <summary>
		/// Same rules as IncomeTaxExport, applied to EducationCess.
		/// </summary>
		public string EducationCessExport
		{
			get
			{
				if (EducationCess == 0)
				{
					return "";
				}
				else
				{
					return EducationCess.ToString("0");
				}
			}
			set
			{
				if (value == "")
				{
					EducationCess = 0;
				}
				else
				{
					EducationCess = System.Convert.ToDouble(value);
				}
			}
		}

		public double Interest
		{
			get { return interest; }
			set { interest = value; }
		}

		/// <summary>
		/// Same empty-for-zero and rounding rules as the other …Export properties, applied to
		/// Interest.
		/// </summary>
		public string InterestExport
		{
			get
			{
				if (Interest == 0)
				{
					return "";
				}
				else
				{
					return Interest.ToString("0");
				}
			}

			set
			{
				if (value == "")
				{
					Interest = 0;
				}
				else
				{
					Interest = System.Convert.ToDouble(value);
				}
			}
		}

		public double Penalty
		{
			get { return penalty; }
			set { penalty = value; }
		}

		/// <summary>
		/// Same rules as IncomeTaxExport, applied to Penalty.
		/// </summary>
		public string PenaltyExport
		{
			get
			{
				if (Penalty == 0)
				{
					return "";
				}
				else
				{
					return Penalty.ToString("0");
				}
			}
			set
			{
				if (value == "")
				{
					Penalty = 0;
				}
				else
				{
					Penalty = System.Convert.ToDouble(value);
				}
			}
		}

		public double Others
		{
			get { return others; }
			set { others = value; }
		}

		/// <summary>
		/// Same rules as IncomeTaxExport, applied to Others.
		/// </summary>
		public string OthersExport
		{
			get
			{
				if (Others == 0)
				{
					return "";
				}
				else
				{
					return Others.ToString("0");
				}
			}
			set
			{
				if (value == "")
				{
					Others = 0;
				}
				else
				{
					Others = System.Convert.ToDouble(value);
				}
			}
		}

		public double TotalChallanAmount
		{
			get { return totalChallanAmount; }
			set { totalChallanAmount = value; }
		}

		public double LastTotalChallanAmount
		{
			get { return lastTotalChallanAmount; }
			set { lastTotalChallanAmount = value; }
		}

		public string BankChallanNumber
		{
			get { return bankChallanNumber; }
			set { bankChallanNumber = value; }
		}

		public string LastBankChallanNumber
		{
			get { return lastBankChallanNumber; }
			set { lastBankChallanNumber = value; }
		}

		public string TransferVoucherNumber
		{
			get { return transferVoucherNumber; }
			set { transferVoucherNumber = value; }
		}

		public string LastTransferVoucherNumber
		{
			get { return lastTransferVoucherNumber; }
			set { lastTransferVoucherNumber = value; }
		}

		public System.DateTime ChallanPaidDate
		{
			get { return challanPaidDate; }
			set { challanPaidDate = value; }
		}

		public System.DateTime LastChallanPaidDate
		{
			get { return lastChallanPaidDate; }
			set { lastChallanPaidDate = value; }
		}

		public int BankID
		{
			get { return bankID; }
			set { bankID = value; }
		}

		public string BankBSRCode
		{
			get { return bankBSRCode; }
			set { bankBSRCode = value; }
		}

		public int LastBankID
		{
			get { return lastBankID; }
			set { lastBankID = value; }
		}

		public string LastBankBSRCode
		{
			get { return lastBankBSRCode; }
			set { lastBankBSRCode = value; }
		}

		public ModeOfPayment ModeOfPayment
		{
			get { return modeOfPayment; }
			set { modeOfPayment = value; }
		}

		/// <summary>
		/// The getter tests the enum's numeric value: 1 gives "Cheque", 2 gives "Cash", and every
		/// other value, including an unset 0, gives "Transfer Voucher". The setter matches by enum
		/// member instead, so text read and then written back lands on the same member only when
		/// Cheque and Cash have the values 1 and 2.
		/// </summary>
		public string ModeOfPaymentExport
		{
			get
			{
				if (System.Convert.ToInt16(ModeOfPayment) == 1)
				{
					return "Cheque";
				}
				else if (System.Convert.ToInt16(ModeOfPayment) == 2)
				{
					return "Cash";
				}
				else
				{
					return "Transfer Voucher";
				}
			}
			set
			{
				// Matching is exact and case-sensitive, so "cash" or " Cash" is not recognised.
				// Any unrecognised text, empty or null, is stored as TransferVoucher rather than
				// rejected.
				if (value == "Cheque")
				{
					ModeOfPayment = ModeOfPayment.Cheque;
				}
				else if (value == "Cash")
				{
					ModeOfPayment = ModeOfPayment.Cash;
				}
				else
				{
					ModeOfPayment = ModeOfPayment.TransferVoucher;
				}
			}
		}

		public string ChequeNumber
		{
			get { return chequeNumber; }
			set { chequeNumber = value; }
		}

		public System.DateTime ChequeDate
		{
			get { return chequeDate; }
			set { chequeDate = value; }
		}

		public string ChequeDrawnOn
		{
			get { return chequeDrawnOn; }
			set { chequeDrawnOn = value; }
		}

		public string TransactionReferenceNumber
		{
			get { return transactionReferenceNumber; }
			set { transactionReferenceNumber = value; }
		}

		public string IsLinked
		{
			get { return isLinked; }
			set { isLinked = value; }
		}

		public bool IsCompany
		{
			get { return isCompany; }
			set { isCompany = value; }
		}

		public double TotalDedAmount
		{
			get { return totalDedAmount; }
			set { totalDedAmount = value; }
		}

		public System.DateTime DateOfDebit
		{
			get { return dateOfDebit; }
			set { dateOfDebit = value; }
		}

		public string TVReceiptNo
		{
			get { return tvReceiptNo; }
			set { tvReceiptNo = value; }
		}

		/// <summary>
		/// Joins seven fields with "*" in a fixed order: ID, serial number, paid date, income tax,
		/// surcharge, education cess and total. Amounts use default double formatting and are not
		/// rounded, unlike the …Export properties. The "/" in the date format becomes the current
		/// culture's date separator. Interest, Penalty and Others are left out. For income tax
		/// 1000, surcharge 0, cess 30 and total 1030, the text after the date reads
		/// "*1000*0*30*1030".
		/// </summary>
		public string FormattedDetails
		{
			get { return ChallanID + @"*" + ChallanSerialNo + @"*" + ChallanPaidDate.ToString("dd/MM/yyyy") + @"*" + IncomeTax + @"*" + Surcharge + @"*" + EducationCess + @"*" + TotalChallanAmount; }
		}

		public bool IsInvolvedInPartPayment
		{
			get { return isInvolvedInPartPayment; }
			set { isInvolvedInPartPayment = value; }
		}

		public int HasPartPayment
		{
			get { return hasPartPayment; }
			set { hasPartPayment = value; }
		}

		public int IsLocked
		{
			get { return isLocked; }
			set { isLocked = value; }
		}

		#endregion
	}
}
