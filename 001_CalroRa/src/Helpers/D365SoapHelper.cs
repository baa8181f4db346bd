using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

namespace CalroRa.Helpers
{
    /// <summary>
    /// The SOAP client of the SYTATIA services of the active connection.
    /// </summary>
    public static class D365SoapHelper
    {
        /// <summary>
        /// A client for ConnectionURL + "/soap/services/SYTATIAServices" over HTTPS, with the
        /// connection's data timeout and no size limit on messages (documents carry images).
        /// </summary>
        public static SYTATIAServices.SYTATIAExternalDeviceDataServiceClient GenerateD365SOAPClient()
        {
            var timeout = TimeSpan.FromSeconds(App.ActiveConnection.ConnectionDataTimeout);
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport)
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                ReaderQuotas = XmlDictionaryReaderQuotas.Max,
                OpenTimeout = timeout,
                SendTimeout = timeout,
                ReceiveTimeout = timeout,
                CloseTimeout = timeout
            };
            var endpoint = new EndpointAddress(App.ActiveConnection.ConnectionURL + "/soap/services/SYTATIAServices");

            return new SYTATIAServices.SYTATIAExternalDeviceDataServiceClient(binding, endpoint);
        }

        /// <summary>
        /// Puts "Authorization: Bearer &lt;token&gt;" of the service's current token on the calls
        /// made inside the context's scope. Without a token no header is sent.
        /// </summary>
        public static void AddSoapAuth(OperationContext context)
        {
            var request = new HttpRequestMessageProperty();
            var token = App.AXLEService?.AuthResponse?.AuthenticationResult;

            if (token != null)
                request.Headers[HttpRequestHeader.Authorization] = token.CreateAuthorizationHeader();

            context.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = request;
        }
    }
}
