/*
 * Serializable container pairing a list of Form15GHBasicDetails with a list of
 * Form15GHIncomeDetails; both lists are null until assigned, and each setter keeps the reference
 * it is given.
 */
using System;
using System.Collections.Generic;

namespace Jalsano.TDS.BusinessObjects.Form15GH
{
    [Serializable]
    public class Form15GHDetail
    {
        private List<Form15GHBasicDetails> m_BasicDetails;
        public List<Form15GHBasicDetails> BasicDetails
        {
            get { return m_BasicDetails; }
            set { m_BasicDetails = value; }
        }
        private List<Form15GHIncomeDetails> m_IncomeDetails;
        public List<Form15GHIncomeDetails> IncomeDetails
        {
            get { return m_IncomeDetails; }
            set { m_IncomeDetails = value; }
        }
    }
}
