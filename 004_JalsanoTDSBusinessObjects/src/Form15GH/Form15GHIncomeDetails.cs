/*
 * Serializable record for one entry of a Form15GHDetail income list, tied to related rows through
 * its int ID fields and carrying AssessedName, several identifier strings, NatureOfInc,
 * SectionName and AmtOfInc. Properties are plain get/set with no checks; ints start at 0 and
 * strings at null.
 */
using System;

namespace Jalsano.TDS.BusinessObjects.Form15GH
{
    [Serializable]
    public class Form15GHIncomeDetails
    {
         
        /// <summary>
        /// Text serial number kept separately from the int SrlNo below; nothing links the two, so
        /// each must be set on its own.
        /// </summary>
        private string m_SerialNo;
        public string SerialNo
        {
            get { return m_SerialNo; }
            set { m_SerialNo = value; }
        }
        /// <summary>
        /// Explicit parameterless constructor that sets nothing, leaving every field at its
        /// default.
        /// </summary>
        public Form15GHIncomeDetails()
        { }

       
        private int m_IncomeID;
        public int IncomeID
        {
            get { return m_IncomeID; }
            set { m_IncomeID = value; }
        }
        private int m_SrlNo;
        public int SrlNo
        {
            get { return m_SrlNo; }
            set { m_SrlNo = value; }
        }
        private int m_DetailID;
        public int DetailID
        {
            get { return m_DetailID; }
            set { m_DetailID = value; }
        }
        private int m_DeducteeID;
        public int DeducteeID
        {
            get { return m_DeducteeID; }
            set { m_DeducteeID = value; }
        }
        private string m_AssessedName;
        public string AssessedName
        {
            get { return m_AssessedName; }
            set { m_AssessedName = value; }
        }
        private string m_UniqueIDNumber;
        public string UniqueIDNumber
        {
            get { return m_UniqueIDNumber; }
            set { m_UniqueIDNumber = value; }
        }
        private string m_CustomerID;
        public string CustomerID
        {
            get { return m_CustomerID; }
            set { m_CustomerID = value; }
        }
        private string m_IdentificationNo;
        public string IdentificationNo
        {
            get { return m_IdentificationNo; }
            set { m_IdentificationNo = value; }
        }
        private string m_NatureOfInc;
        public string NatureOfInc
        {
            get { return m_NatureOfInc; }
            set { m_NatureOfInc = value; }
        }
        private string m_SectionName;
        public string SectionName
        {
            get { return m_SectionName; }
            set { m_SectionName = value; }
        }
        /// <summary>
        /// An int, so amounts hold whole units only and cap at 2,147,483,647; any fractional part
        /// must be dropped before assignment.
        /// </summary>
        private int m_AmtOfInc;
        public int AmtOfInc
        {
            get { return m_AmtOfInc; }
            set { m_AmtOfInc = value; }
        }
    }
}
