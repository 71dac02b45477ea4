/*
 * Sends one message per call from a sender and SMTP server that are both fixed at construction,
 * building a fresh SmtpClient for each send.
 */
using System.Net.Mail;

namespace torraLia
{
    /// <summary>
    /// Sends e-mail through the configured SMTP server; port -1 means the default port.
    /// </summary>
    public class EmailController
    {
        private readonly string aServer;
        private readonly int aPort;
        private readonly string aSender;

        public EmailController(string pServer, int pPort, string pSender)
        {
            aServer = pServer;
            aPort = pPort;
            aSender = pSender;
        }

        public void sendEmail(string pTo, string pSubject, string pBody)
        {
            // Any port of zero or below, not only -1, leaves the client on its default port.
            SmtpClient lClient = aPort > 0 ? new SmtpClient(aServer, aPort) : new SmtpClient(aServer);
            using (MailMessage lMessage = new MailMessage(aSender, pTo, pSubject, pBody))
            {
                lClient.Send(lMessage);
            }
        }
    }
}
