using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace torraLia.talleRelSMSGateway
{
	/// <summary>
	/// Client proxy of the SMS gateway web service (SOAP). The URL comes from the settings and is
	/// replaced at run time by the configured SMS_WebServce value.
	/// </summary>
	[WebServiceBinding(Name = "SMSGatewaySoap", Namespace = "http://tempuri.org/")]
	[DesignerCategory("code")]
	public class SMSGateway : SoapHttpClientProtocol
	{
		public SMSGateway()
		{
			Url = global::torraLia.Properties.Settings.Default.torraLia_talleRelSMSGateway_SMSGateway;
		}

		[SoapDocumentMethod("http://tempuri.org/validateAccount")]
		public string validateAccount(string licenseKey)
		{
			return (string)Invoke("validateAccount", new object[] { licenseKey })[0];
		}

		[SoapDocumentMethod("http://tempuri.org/send")]
		public string send(string licenseKey, string receiverPhone, string senderName, string message)
		{
			return (string)Invoke("send", new object[] { licenseKey, receiverPhone, senderName, message })[0];
		}
	}
}
