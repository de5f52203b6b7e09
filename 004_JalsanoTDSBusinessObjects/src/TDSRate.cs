using System;
using System.Linq;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// One payment or rate row. It inherits all NonEmployee payee data and adds section, threshold,
    /// bill and deduction amounts. It carries no Serializable attribute of its own.
    /// </summary>
    public class TDSRate : NonEmployee
    {
        /// <summary>
        /// BranchWise TDS Rate ID
        /// </summary>
        int iD;
        /// <summary>
        /// This is the branch-wise rate ID, distinct from the inherited DeducteeID and
        /// NonEmployeeID.
        /// </summary>
        public int ID
        {
            get { return iD; }
            set { iD = value; }
        }
        /// <summary>
        /// Name of Branch
        /// </summary>
        string branchName;
        /// <summary>
        /// Hides NonEmployee.BranchName with a separate field. A value set through a TDSRate
        /// reference is not seen through a NonEmployee or Deductee reference, and the reverse also
        /// holds.
        /// </summary>
        public string BranchName
        {
            get { return branchName; }
            set { branchName = value; }
        }
        /// <summary>
        /// Code of Branch
        /// </summary>
        string branchCode;
        public string BranchCode
        {
            get { return branchCode; }
            set { branchCode = value; }
        }
        /// <summary>
        /// Combination of Branch and GLCode to which the Deductee belongs
        /// </summary>
        int bglCodeId;
        /// <summary>
        /// BGLCodeID and BGLCode are stored independently. Setting one does not update the other.
        /// </summary>
        public int BGLCodeID
        {
            get { return bglCodeId; }
            set { bglCodeId = value; }
        }
        /// <summary>
        /// Combination of Branch and GLCode to which the Deductee belongs
        /// </summary>
        string bglCode;
        public string BGLCode
        {
            get { return bglCode; }
            set { bglCode = value; }
        }
        /// <summary>
        /// Section Name of the Deductee
        /// </summary>
        string description;
        /// <summary>
        /// Holds a section name, despite the property name. It is not linked to SectionName or
        /// SectionID.
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        /// <summary>
        /// Section ID
        /// </summary>
        int sectionID;
        public int SectionID
        {
            get { return sectionID; }
            set { sectionID = value; }
        }
        /// <summary>
        /// Threshold limit for 1st Category OR Threshold limit for Contract Income
        /// </summary>
        double category1;
        /// <summary>
        /// Category1 and Category2 are raw limits. No ordering between them or against
        /// ThresholdLimit is enforced.
        /// </summary>
        public double Category1
        {
            get { return category1; }
            set { category1 = value; }
        }
        /// <summary>
        /// Threshold limit for 2nd Category OR Threshold limit for Contract Income
        /// </summary>
        double category2;
        public double Category2
        {
            get { return category2; }
            set { category2 = value; }
        }
        /// <summary>
        /// IT Rate for NonEmployee
        /// </summary>
        double iTRate;
        public double ITRate
        {
            get { return iTRate; }
            set { iTRate = value; }
        }
        /// <summary>
        /// ThresholdLimit applicable for NonEmployee
        /// </summary>
        double thresholdLimit;
        public double ThresholdLimit
        {
            get { return thresholdLimit; }
            set { thresholdLimit = value; }
        }
        /// <summary>
        /// Amount payed to the account of a particular NonEmployee
        /// </summary>
        double paymentAmount;
        /// <summary>
        /// All amounts are doubles, so sums and comparisons against thresholds can carry binary
        /// rounding differences. For example, 0.1 + 0.2 is not exactly 0.3.
        /// </summary>
        public double PaymentAmount
        {
            get { return paymentAmount; }
            set { paymentAmount = value; }
        }
        /// <summary>
        /// Bill Number at the time of Payment made
        /// </summary>
        string billNumber;
        public string BillNumber
        {
            get { return billNumber; }
            set { billNumber = value; }
        }
        /// <summary>
        /// Date of Bill
        /// </summary>
        DateTime billDate;
        public DateTime BillDate
        {
            get { return billDate; }
            set { billDate = value; }
        }
        /// <summary>
        /// Amount excluding service Tax
        /// </summary>
        double excludeServiceTax;
        /// <summary>
        /// Stored, not derived. It is not recalculated from PaymentAmount minus ServiceTax, so the
        /// caller must keep them consistent.
        /// </summary>
        public double ExcludeServiceTax
        {
            get { return excludeServiceTax; }
            set { excludeServiceTax = value; }
        }
        /// <summary>
        /// Service Tax for the Amount payed to the particular NonEmployee
        /// </summary>
        double serviceTax;
        public double ServiceTax
        {
            get { return serviceTax; }
            set { serviceTax = value; }
        }
        /// <summary>
        /// Section Name for payments made against a Deductee
        /// </summary>
        string sectionName;
        public string SectionName
        {
            get { return sectionName; }
            set { sectionName = value; }
        }
        /// <summary>
        /// The DeductionID against a particular payment to a Deductee(For those factors eg. Threshold Limit Exceeded)
        /// </summary>
        int deductionID;
        public int DeductionID
        {
            get { return deductionID; }
            set { deductionID = value; }
        }
        /// <summary>
        /// TDS Amont calculated on amount payed to the Deductee
        /// </summary>
        double calculatedAmount;
        /// <summary>
        /// Stored alongside TDSMADE. Nothing here keeps the calculated and actually deducted
        /// amounts equal.
        /// </summary>
        public double CalculatedAmount
        {
            get { return calculatedAmount; }
            set { calculatedAmount = value; }
        }
        /// <summary>
        /// Amount Paid to a Deductee as the current Payment
        /// </summary>
        double currentPaymentMade;
        public double CurrentPaymentMade
        {
            get { return currentPaymentMade; }
            set { currentPaymentMade = value; }
        }
        /// <summary>
        /// Amount Paid as TDS ie. Amount cutwhile Payment
        /// </summary>
        double tDSMADE;
        public double TDSMADE
        {
            get { return tDSMADE; }
            set { tDSMADE = value; }
        }
        /// <summary>
        /// Whether Threshold Limit exceeds or not
        /// </summary>
        bool isThresholdCrossed;
        /// <summary>
        /// IsThresholdCrossed and IsConTaxLimitCrossed are set by callers. They are not computed
        /// from the amounts or limits on this object.
        /// </summary>
        public bool IsThresholdCrossed
        {
            get { return isThresholdCrossed; }
            set { isThresholdCrossed = value; }
        }
        /// <summary>
        /// Extra Amount for Change of Rate
        /// </summary>
        double extraAmount;
        public double ExtraAmount
        {
            get { return extraAmount; }
            set { extraAmount = value; }
        }
        /// <summary>
        /// Whether Rate is in Use or not
        /// </summary>
        bool isUsed;
        public bool IsUsed
        {
            get { return isUsed; }
            set { isUsed = value; }
        }
        /// <summary>
        /// Rate's Bank Name
        /// </summary>
        string bankName;
        /// <summary>
        /// Hides NonEmployee.BankName. The two fields hold separate values.
        /// </summary>
        public string BankName
        {
            get { return bankName; }
            set { bankName = value; }
        }
        /// <summary>
        /// Whether TDS Deduction is applicable from First Time Payment or not
        /// </summary>
        bool makeTDSFromFirstPayment;
        /// <summary>
        /// Distinct from the inherited MakeTDSFromFirstPay. The two flags are not synchronized.
        /// </summary>
        public bool MakeTDSFromFirstPayment
        {
            get { return makeTDSFromFirstPayment; }
            set { makeTDSFromFirstPayment = value; }
        }
        /// <summary>
        /// Mode of Payment
        /// -Cheque
        /// -Cash
        /// </summary>
        int modeOfPayment;
        /// <summary>
        /// A plain int with no check, so any value is accepted beyond the cheque and cash modes
        /// listed.
        /// </summary>
        public int ModeOfPayment
        {
            get { return modeOfPayment; }
            set { modeOfPayment = value; }
        }
        /// <summary>
        /// Whether Contract Amount Limit has been exceeded or not
        /// </summary>
        bool isConTaxLimitCrossed;
        public bool IsConTaxLimitCrossed
        {
            get { return isConTaxLimitCrossed; }
            set { isConTaxLimitCrossed = value; }
        }
        /// <summary>
        /// Deduction Amount 
        /// </summary>
        double dedAmount;
        public double DedAmount
        {
            get { return dedAmount; }
            set { dedAmount = value; }
        }
        /// <summary>
        /// Deduction Amount for different rates for a particular Deductee
        /// </summary>
        double includedAmount;
        public double IncludedAmount
        {
            get { return includedAmount; }
            set { includedAmount = value; }
        }
        /// <summary>
        /// Whether to Split Deduction for same Deductee(If PAN changed in Certificate)
        /// </summary>
        int splitcount;
        /// <summary>
        /// Despite the name, this is a count, not a flag. It is independent of CanSplitDeduction.
        /// </summary>
        public int Splitcount
        {
            get { return splitcount; }
            set { splitcount = value; }
        }
        /// <summary>
        /// Whether Deduction can be Split or not
        /// </summary>
        bool canSplitDeduction;
        public bool CanSplitDeduction
        {
            get { return canSplitDeduction; }
            set { canSplitDeduction = value; }
        }
        /// <summary>
        /// Service Tax Registration Number
        /// </summary>
        string sTRegNo;
        /// <summary>
        /// Hides NonEmployee.STRegNo. Reads through a base-type reference return the other field.
        /// </summary>
        public string STRegNo
        {
            get { return sTRegNo; }
            set { sTRegNo = value; }
        }

    }
}
