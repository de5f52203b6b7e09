using System.Net.Mail;

namespace Jalsano.TDS.BusinessObjects.Email
{
    /// <summary>
    /// Both text fields start as empty strings, not null, so a message with neither assigned still
    /// has valid Subject and Body.
    /// </summary>
    public abstract class RxEmail
    {
        #region Declarations
        
        private string _subject = string.Empty; 
        private string _body = string.Empty;
        
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Subject.
        /// </summary>
        /// <value>The Subject.</value>
        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        /// <summary>
        /// Gets or sets the Body.
        /// </summary>
        /// <value>The Body.</value>
        public string Body
        {
            get { return _body; }
            set { _body = value; }
        }
        #endregion


        /// <summary>
        /// Implementations return a status string rather than throwing; SMTP returns an empty
        /// string on success and "False" on any failure.
        /// </summary>
        public abstract string Send(string to, string attachment);        
    }
}
