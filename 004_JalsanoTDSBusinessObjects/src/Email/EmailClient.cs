/*
 * Sends an HTML email through the locally installed Outlook by COM interop, using Subject and Body
 * inherited from RxEmail. It returns a status string: empty on success, "Not Exists" when Outlook
 * is not registered, "Not Found" when the MAPI namespace or current user is null, and "False" when
 * any exception occurs.
 */
using System;
using Microsoft.Office.Interop.Outlook;

namespace Jalsano.TDS.BusinessObjects.Email
{
    public class EmailClient:RxEmail
    {
     

        public override string Send(string to, string attachment)
        {
            string output = string.Empty;

            try
            {
                // GetTypeFromProgID returns null when the ProgID is not registered, so Outlook's
                // presence is checked before a COM object is created.
                Type officeType = Type.GetTypeFromProgID("Outlook.Application");
                if (officeType == null)
                {
                    return output = "Not Exists";
                }

                Microsoft.Office.Interop.Outlook.Application outlook = new Microsoft.Office.Interop.Outlook.ApplicationClass();

                NameSpace mapiNameSpace = outlook.GetNamespace("MAPI");
                if (mapiNameSpace == null) return output = "Not Found"; 

                // check MAPI logged on state
                Recipient mapiRecipient = outlook.GetNamespace("MAPI").CurrentUser;
                if (mapiRecipient == null) return output = "Not Found";
                MAPIFolder officeSentItemsFolder = mapiNameSpace.GetDefaultFolder(OlDefaultFolders.olFolderSentMail);
                mapiNameSpace.Logon(null, null, false, false);

                MailItem mailMessage = (MailItem)outlook.CreateItem(OlItemType.olMailItem);

                mailMessage.To = to;
                mailMessage.Subject = Subject;
                mailMessage.HTMLBody = Body;
                // Stores the sent copy in the default Sent Items folder fetched above.
                mailMessage.SaveSentMessageFolder = officeSentItemsFolder;
                // The attachment is a file path; a null or empty value sends the mail without one.
                if (!string.IsNullOrEmpty(attachment))
                {
                    mailMessage.Attachments.Add(attachment, Type.Missing, Type.Missing, Type.Missing);
                }
                mailMessage.Send();

               
            }
            catch (System.Exception)
            {
                output = "False";
            }
            // Still empty here means the send call returned without throwing.
            return output;
        }
    }
}
