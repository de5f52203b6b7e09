/*
 * Sends one HTML e-mail through an SMTP server whose host, login, port and SSL choice are fixed in
 * the constructor. Send copies the inherited Subject and Body into a new message and attaches an
 * optional file by path. It then authenticates with the stored user name and password and returns
 * a string: empty on success, "False" on any failure.
 */
using System;
using System.Net;
using System.Net.Mail;

namespace Jalsano.TDS.BusinessObjects.Email
{
    public class SMTP : RxEmail
    {
        #region Declarations
        
        private string _host = string.Empty;
        private string _userName = string.Empty;
        private string _password = string.Empty;
        private int _portNo = 0;
        private bool _enableSSL = false;
        #endregion


        /// <summary>
        /// The user name is also used as the sender address, so it must parse as an e-mail address
        /// or every Send fails.
        /// </summary>
        public SMTP(string host, string userName, string password, int portNo,bool enableSSL)
        {
            _host = host;
            _userName = userName;
            _password = password;
            _portNo = portNo;
            _enableSSL = enableSSL;
        }

        public override string Send(string to, string attachment)
        {
            string boolSuccess = string.Empty;

            MailMessage msg = null;
            SmtpClient smtp = null;
            NetworkCredential cred = null;
            try
            {
                msg = new MailMessage();
                msg.Body = Body;
                msg.IsBodyHtml = true;
                msg.From = new MailAddress(_userName);
                msg.To.Add(new MailAddress(to));
                msg.Subject = Subject;
                if (!string.IsNullOrEmpty(attachment))
                    msg.Attachments.Add(new Attachment(attachment));

                smtp = new SmtpClient();
                // A port of zero or less leaves the client's default port in place.
                if (_portNo > 0)
                    smtp.Port = _portNo;
                if (_enableSSL)
                    smtp.EnableSsl = true;
                smtp.Host = _host;
                smtp.UseDefaultCredentials = false;

                // set the user credential
                cred = new NetworkCredential();
                cred.UserName = _userName;
                cred.Password = _password;
                smtp.Credentials = cred;

                // now, send the message.
                smtp.Send(msg);
             }
            catch (Exception)
            {
                // Every exception, such as a malformed address or a missing attachment file, is
                // swallowed and seen only through this value.
                boolSuccess = "False";
            }
            finally
            {
                // Disposing the message also releases any attachment file it opened.
                if (msg != null)
                    msg.Dispose();                
            }

            return boolSuccess;
        }

    }
}
