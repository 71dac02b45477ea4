/*
 * Sends host notifications about a visit, by SMS through the SMSGateway proxy and by email through
 * EmailController. Gateway calls use the configured SMSWebServicepath and the client licence key.
 * The reply text is checked in a fixed order for No_more_credit, then Invalid_account, then Error,
 * and each maps to one of the three exception types. The visit-based senders look up the location,
 * badge and guest, cut the sender or subject and the message out of tagged templates held in
 * SystemConfig, and replace ++placeholders++. They report any failure by returning false instead
 * of throwing.
 */
using System;
using System.Text.RegularExpressions;
using torraLia.talleRelSMSGateway;

namespace torraLia
{
    /// <summary>
    /// Thrown with an empty message when a gateway reply contains "No_more_credit".
    /// </summary>
    public class NoMoreSMSCreditException : Exception
    {
        public NoMoreSMSCreditException(string pString)
            :base(pString)
        {

        }
    }
    public class InvalidSMSAccountException : Exception
    {
        public InvalidSMSAccountException(string pString)
            : base(pString)
        {

        }
    }

    public class GeneralSMSException : Exception
    {
        public GeneralSMSException(string pString)
            : base(pString)
        {

        }
    }

    /// <summary>
    /// Ang class na to ay ang mag-hahatid ng mga notification sa host given the right data about the guest
    /// </summary>
    public class NotificationController
    {
        /// <summary>
        /// The configuration object is created once per controller. It supplies the gateway URL,
        /// the message templates and the mail server settings.
        /// </summary>
        private SystemConfig system;

        public NotificationController()
        {
            this.system = new SystemConfig();
        }

        public string validateSMSAccount()
        {
            SMSGateway rSMSGateway = new SMSGateway();
            
            // The proxy authenticates with the default credentials of the user running the
            // process.
            rSMSGateway.Credentials = System.Net.CredentialCache.DefaultCredentials;
            rSMSGateway.Url = system.SMSWebServicepath;

            string rResult = "";

            // this can throw and exception, that means the webserver is not online, or the internet connection is off
            try
            {
                rResult = rSMSGateway.validateAccount(ConfigurationController.clientConfig.LicenseKey);

            }
            catch (Exception)
            {
                // Any failure to reach the gateway is replaced by this exception, whose message
                // names the configured URL.
                throw new Exception("Unable to contact SMS service (" +system.SMSWebServicepath +")");
            }


            // The checks run in this order, so a reply that contains both "No_more_credit" and
            // "Error" is reported as a credit problem.
            if (rResult.Contains("No_more_credit") )
            {
                throw new NoMoreSMSCreditException("");
            }
            if (rResult.Contains("Invalid_account"))
            {
                throw new InvalidSMSAccountException("");
            }

            if (rResult.Contains("Error"))
            {
                throw new GeneralSMSException(rResult);
            }


            // A reply that matches none of the markers is returned unchanged.
            return rResult;


        }
        public string sendSMSNotification(string receiverPhone, string senderName, string message)
        {
            // WEBSERVICE stuff
            SMSGateway rSMSGateway = new SMSGateway();
 
            rSMSGateway.Credentials = System.Net.CredentialCache.DefaultCredentials;
            rSMSGateway.Url = system.SMSWebServicepath;

            string rResult;

            //Note: this can throw an exception, the proper way is to catch in higher level.
            rResult = rSMSGateway.send(ConfigurationController.clientConfig.LicenseKey, receiverPhone, senderName, message);

            // The same reply checks as in validateSMSAccount, applied in the same order.
            if (rResult.Contains("No_more_credit"))
            {
                throw new NoMoreSMSCreditException("");
            }
            if (rResult.Contains("Invalid_account"))
            {
                throw new InvalidSMSAccountException("");
            }

            if (rResult.Contains("Error"))
            {
                throw new GeneralSMSException(rResult);
            }

            return rResult;
        }
        public bool sendSMSNotification(CHost pHost, CVisit pVisit)
        {
            try
            {
                // A number shorter than five characters after trimming is skipped without any
                // lookup. A null MobilePhone throws, and the catch below turns that into false.
                if (pHost.MobilePhone.Trim().Length < 5)
                {
                    return false;
                }
                DomainDataController rDomain = new DomainDataController();
                CLocation rLocation = rDomain.getLocation(pVisit.LocationCheckInId);

                // The guest is found through the badge's ParticipantId, so a visit needs a valid
                // BadgeId.
                CGuest rGuest = rDomain.getGuest(rDomain.getBadge(pVisit.BadgeId).ParticipantId);
                // The pattern captures the text between [sender] and [/sender]. Because . does not
                // match a newline, both tags must be on one line. With no match, Groups[1] is
                // empty, so the sender becomes "".
                Regex rxSender = new Regex(@"\[sender](.*)\[\/sender]", RegexOptions.IgnoreCase);
                Match rm = rxSender.Match(this.system.HostNotificationSMSTemplate);
                string rSender = rm.Groups[1].ToString();

                Regex rxMessage = new Regex(@"\[message](.*)\[\/message]", RegexOptions.IgnoreCase);
                rm = rxMessage.Match(this.system.HostNotificationSMSTemplate);
                string rMessage = rm.Groups[1].ToString();


                // Placeholders the template does not contain are simply left out, and unknown
                // tokens stay in the text. The check-in time is formatted in the current culture.
                rMessage = rMessage.Replace("++checkintime++", pVisit.CheckInDate.ToShortTimeString());
                rMessage = rMessage.Replace("++hostname++", pHost.Fullname());
                rMessage = rMessage.Replace("++visitorname++", rGuest.Fullname());
                rMessage = rMessage.Replace("++location++", rLocation.Name);
                rMessage = rMessage.Replace("++company++", rGuest.Company);

                // The gateway reply is ignored here, and any exception it raises ends in the catch
                // below as false.
                this.sendSMSNotification(pHost.MobilePhone, rSender, rMessage);
                return true;
            }
            catch (Exception ex)
            {
                // The error is only written to the trace output and does not reach the caller.
                System.Diagnostics.Trace.WriteLine(ex.Message);
                return false;
            }

        }

        public bool sendEmailNotification(CHost pHost, CVisit pVisit)
        {
            try
            {
                EmailController rEmail = new EmailController(this.system.EMailServer, this.system.EmailServerPort, this.system.EmailSender);
                
                DomainDataController rDomain = new DomainDataController();
                CLocation rLocation = rDomain.getLocation(pVisit.LocationCheckInId);
                
                CGuest rGuest = rDomain.getGuest(rDomain.getBadge(pVisit.BadgeId).ParticipantId);
                // Like the SMS sender, this cuts a single-line [subject] block out of the email
                // template, and it yields an empty subject when the tags are missing.
                Regex rxMessage = new Regex(@"\[subject](.*)\[\/subject]", RegexOptions.IgnoreCase);
                Match rm = rxMessage.Match(this.system.HostNotificationEmailTemplate);
                string rSubject = rm.Groups[1].ToString();





                Regex rxMessage2 = new Regex(@"\[message](.*)\[\/message]", RegexOptions.IgnoreCase);
                Match rm2 = rxMessage2.Match(this.system.HostNotificationEmailTemplate);
                string rMessage = rm2.Groups[1].ToString();


                rSubject = rSubject.Replace("++hostname++", pHost.Fullname());
                rSubject = rSubject.Replace("++visitorname++", rGuest.Fullname());
                rSubject = rSubject.Replace("++location++", rLocation.Name);
                rSubject = rSubject.Replace("++checkintime++", pVisit.CheckInDate.ToShortTimeString());
                rSubject = rSubject.Replace("++company++", rGuest.Company);

                rMessage = rMessage.Replace("++hostname++", pHost.Fullname());
                rMessage = rMessage.Replace("++checkintime++", pVisit.CheckInDate.ToShortTimeString());
                rMessage = rMessage.Replace("++visitorname++", rGuest.Fullname());
                rMessage = rMessage.Replace("++location++", rLocation.Name);
                rMessage = rMessage.Replace("++company++", rGuest.Company);
                // Only the body gets this step: a literal backslash-n in the template becomes a
                // real line break. The template cannot hold real newlines because the message
                // pattern stops at line ends.
                rMessage = rMessage.Replace("\\n", Environment.NewLine);

                // Sending goes to the host's Email address, and any send failure is caught below
                // and returned as false.
                rEmail.sendEmail(pHost.Email, rSubject, rMessage);


                return true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                return false;
            }

        }

    }
}
