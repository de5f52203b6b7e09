using System;
using System.Configuration;
using Jalsano.TDS.BusinessLayer.Facade;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.Example
{
    /// <summary>
    /// Saves two remitting banks, lists and pages them, deletes one, and lists the states.
    /// </summary>
    internal static class Program
    {
        private static int Main()
        {
            // Outside a web request the data layer takes its connection string from this AppDomain data.
            AppDomain.CurrentDomain.SetData("conStr",
                ConfigurationManager.ConnectionStrings["System.Data.SqlClient"].ConnectionString);

            BankFacade banks = new BankFacade();
            int sbi = banks.SaveBankDetail(new Bank { BankName = "State Bank of India", BranchName = "Fort, Mumbai", BankCode = "0510001" });
            int hdfc = banks.SaveBankDetail(new Bank { BankName = "HDFC Bank", BranchName = "Connaught Place, Delhi", BankCode = "0240002" });
            Console.WriteLine("Saved banks " + sbi + " and " + hdfc);

            foreach (Bank bank in banks.GetBanksDetail())
                Console.WriteLine("  " + bank.BankId + ": " + bank.BankName + ", " + bank.BranchName + " (BSR " + bank.BankCode + ")");

            // Count and page get the same empty arguments, so the total matches the rows being
            // paged.
            Console.WriteLine("First page of " + banks.GetRemittingBankCount("", "") + ", one bank per page:");
            foreach (Bank bank in banks.GetBankDetailsPaged(0, 1, "", ""))
                Console.WriteLine("  " + bank.BankName);

            // RecordID is the id passed to DeleteBankDetail, so the audit refers to the deleted
            // bank.
            Audit audit = new Audit { UserID = 1, RecordID = hdfc, Branch = "HO", AuditDate = DateTime.Now, AuditType = AuditType.Deleted, AuditRemarks = "example" };
            Console.WriteLine("Deleted HDFC Bank: " + (banks.DeleteBankDetail(hdfc, audit) > 0) + "; banks left: " + banks.GetBanksDetail().Count);

            var states = new StateFacade().GetStates();
            // Expects at least one state, since the first and last are read without checking
            // Count.
            Console.WriteLine(states.Count + " states, e.g. " + states[0].StateID + " " + states[0].StateName + ", "
                + states[states.Count - 1].StateID + " " + states[states.Count - 1].StateName);
            // Exit code 0 only when both saves returned positive ids; delete and listing results
            // never change it.
            return sbi > 0 && hdfc > 0 ? 0 : 1;
        }
    }
}
