/*
 * Sends real mail through the SMTP class to a local test server on SMTP_PORT, or 2525 when unset,
 * and checks delivery by reading the server's maildir named by JALSANO_MAILDIR. Each test tags its
 * subject with a fresh GUID so it can pick out its own message among those left by earlier runs. A
 * send to a closed port checks the failure result.
 */
using System;
using System.IO;
using System.Linq;
using Jalsano.TDS.BusinessObjects.Email;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// Runs against the SMTP server .ci/services starts (aiosmtpd, maildir at JALSANO_MAILDIR).
    /// </summary>
    public class SmtpTests
    {
        /// <summary>
        /// An unset or non-numeric SMTP_PORT falls back to 2525.
        /// </summary>
        static int Port => int.TryParse(Environment.GetEnvironmentVariable("SMTP_PORT"), out int p) ? p : 2525;

        [Fact]
        public void SendDeliversAnHtmlMailFromTheLoginAddress()
        {
            string maildir = Environment.GetEnvironmentVariable("JALSANO_MAILDIR");
            Assert.False(string.IsNullOrEmpty(maildir), "JALSANO_MAILDIR is not set; start .ci/services");
            // The GUID in N format, 32 hex digits with no dashes, makes the subject unique, so
            // Single below matches only this run's mail.
            string subject = "Form 16A ready " + Guid.NewGuid().ToString("N");
            var smtp = new SMTP("127.0.0.1", "tds@example.com", "secret", Port, false)
            {
                Subject = subject,
                Body = "<p>Your Q4 certificate is attached.</p>"
            };

            // Send reports success with an empty string; null means no attachment.
            Assert.Equal(string.Empty, smtp.Send("deductee@example.com", null));

            // A maildir keeps unread messages in new and seen ones in cur, so both are searched.
            string mail = Directory.GetFiles(Path.Combine(maildir, "new"))
                .Concat(Directory.GetFiles(Path.Combine(maildir, "cur")))
                .Select(File.ReadAllText).Single(m => m.Contains(subject));
            Assert.Contains("From: tds@example.com", mail);
            Assert.Contains("To: deductee@example.com", mail);
            Assert.Contains("Content-Type: text/html", mail);
            Assert.Contains("<p>Your Q4 certificate is attached.</p>", mail);
        }

        [Fact]
        public void SendAttachesTheGivenFile()
        {
            string maildir = Environment.GetEnvironmentVariable("JALSANO_MAILDIR");
            Assert.False(string.IsNullOrEmpty(maildir), "JALSANO_MAILDIR is not set; start .ci/services");
            string subject = "Return file " + Guid.NewGuid().ToString("N");
            // Spaces in the subject become underscores, so the temp file name, and the filename
            // header checked below, holds none.
            string file = Path.Combine(Path.GetTempPath(), subject.Replace(' ', '_') + ".txt");
            File.WriteAllText(file, "^FH^NS1^R");
            var smtp = new SMTP("127.0.0.1", "tds@example.com", "secret", Port, false) { Subject = subject, Body = "<p>Return attached.</p>" };

            Assert.Equal(string.Empty, smtp.Send("deductee@example.com", file));
            // The file is removed once Send returns, before the mail is checked.
            File.Delete(file);

            string mail = Directory.GetFiles(Path.Combine(maildir, "new"))
                .Concat(Directory.GetFiles(Path.Combine(maildir, "cur")))
                .Select(File.ReadAllText).Single(m => m.Contains(subject));
            Assert.Contains("filename=" + Path.GetFileName(file), mail);
        }

        [Fact]
        public void SendReturnsFalseWhenNoServerAnswers()
        {
            // Nothing listens on port 1, so the connection fails.
            var smtp = new SMTP("127.0.0.1", "tds@example.com", "secret", 1, false) { Subject = "s", Body = "b" };

            // Failure comes back as the string False, not as an exception or an empty string.
            Assert.Equal("False", smtp.Send("deductee@example.com", null));
        }
    }
}
