/*
 * Manages a queue of notification URLs for email and SMS. Callers add URLs for a branch, form,
 * quarter and deductee PAN, read the queue back, record a status per record id, and read a numeric
 * status for a branch, form and quarter. Every method forwards its arguments unchanged to the DAO
 * from DataAccess.
 */
using System.Collections.Generic;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class EmailQueueFacade
    {
        EmailQueueDAO _emailQueueDAO = DataAccess.EmailQueueDAO;

        public List<EmailQueue> GetEmailQueue()
        {
            return _emailQueueDAO.GetEmailQueue();
        }

        public void SaveEmailStatus(string status, int recordID)
        {
            _emailQueueDAO.SaveEmailStatus(status, recordID);
        }

        public void SaveURLsToQueue(int branchID, int formID, int quarter, string dedcuteePAN, string emailURL, string SMSURL)
        {
            _emailQueueDAO.SaveURLsToQueue(branchID, formID, quarter, dedcuteePAN, emailURL, SMSURL);
        }

        public int GetEmailQueueStatus(int branchID, int formID, int quarter)
        {
            return _emailQueueDAO.GetEmailQueueStatus(branchID, formID, quarter);
        }
    }
}
