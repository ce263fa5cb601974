// Stand-in for the catalog web service, which cannot be had here. It answers the SOAP 1.1 call
// GetMorfisData with a catalog file, sent as the DataSet's own XML (schema, then diffgram), and
// only after an HTTP Basic login with the user name and password it was started with.
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using IXLENIX.Morfis.Dal;

namespace MorfisServer
{
    public class CatalogServer : IDisposable
    {
        const string ACTION = "http://tempuri.org/IMorfisService/GetMorfisData";
        const string SOAP = "http://schemas.xmlsoap.org/soap/envelope/";
        const string TEMPURI = "http://tempuri.org/";

        readonly HttpListener _listener = new HttpListener();
        readonly string _credentials;
        readonly string _catalogPath;

        public CatalogServer(string prefix, string userName, string password, string catalogPath)
        {
            _listener.Prefixes.Add(prefix);
            _credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password));
            _catalogPath = catalogPath;
        }

        public void Start()
        {
            _listener.Start();
            _listener.BeginGetContext(OnRequest, null);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
                _listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception) when (!_listener.IsListening)
            {
                return;
            }

            using (var response = context.Response)
            {
                if (context.Request.Headers["Authorization"] != "Basic " + _credentials)
                {
                    response.StatusCode = 401;
                    response.AddHeader("WWW-Authenticate", "Basic realm=\"MORFIS\"");
                    return;
                }
                var action = (context.Request.Headers["SOAPAction"] ?? "").Trim('"');
                if (action != ACTION)
                {
                    response.StatusCode = 404;
                    return;
                }

                response.ContentType = "text/xml; charset=utf-8";
                using (var catalog = MorfisDataSet.GetFromXml(_catalogPath))
                using (var writer = XmlWriter.Create(response.OutputStream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                {
                    writer.WriteStartElement("s", "Envelope", SOAP);
                    writer.WriteStartElement("Body", SOAP);
                    writer.WriteStartElement("GetMorfisDataResponse", TEMPURI);
                    writer.WriteStartElement("GetMorfisDataResult", TEMPURI);
                    catalog.WriteXmlSchema(writer);
                    catalog.WriteXml(writer, XmlWriteMode.DiffGram);
                    writer.WriteEndDocument();
                }
            }
        }
    }
}
