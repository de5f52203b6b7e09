namespace Jalsano.TDS.DataLayer.DataObjects
{
    /// <summary>
    /// Reasons for non-deduction of the Form 26Q deductions read from the Access desktop database.
    /// The values are the NONDEDREASON ids of the database, where 1 to 5 stand for the return
    /// codes A, B, C, T and Y (the e-return writes them back in that order) and 0 for no reason.
    /// </summary>
    public static class NonDeductionReason
    {
        public const int None = 0;
        public const int AmountLessThanOrEqualTo5000 = 1;
        public const int AmountInKind = 2;
        public const int ExemptedInvestments = 3;
        public const int CashlessFacilities = 4;
        public const int Transporter = 4;
        public const int PerquisteInKindValue = 5;
    }

    /// <summary>
    /// Reasons for non-deduction of the Form 24Q deductions read from the Access desktop database:
    /// codes A, B and C are the NONDEDREASON ids 1, 2 and 3, and 0 is no reason.
    /// </summary>
    public static class DeductionNonDedReason
    {
        public const int None = 0;
        public const int TaxOnInterest = 1;
        public const int UnderCourtOrdersType1 = 2;
        public const int UnderCourtOrdersType2 = 3;
    }

    /// <summary>
    /// Reasons for non-deduction of the Form 27Q deductions read from the Access desktop database:
    /// codes A and B are the NONDEDREASON ids 1 and 2, and 0 is no reason.
    /// </summary>
    public static class NonDeductionReasons
    {
        public const int NotApplicable = 0;
        public const int InePanNotProvided = 1;
        public const int LDC = 2;
    }
}
