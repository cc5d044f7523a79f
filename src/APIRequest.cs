/*
 * Sends a string body as a JSON POST over HTTP and passes back the status code and response body
 * through a ref string. A bool result tells the caller whether a reply was read. On failure the
 * ref string holds the exception message instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Text;
using System.ServiceModel.Web;
using System.Net.Security;
using System.Web.Script.Serialization;
using System.ServiceModel;
using System.Security.Cryptography.X509Certificates;

namespace DorriRix
{
    public class APIRequest
    {
        /// <summary>
        /// Returns true only when a response is read. HttpWebRequest throws on error statuses such
        /// as 4xx and 5xx, so those land in the catch, which sets responseXML to the exception
        /// message and returns false.
        /// </summary>
        public bool callApi(string url, string requestXML, ref string responseXML)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ProtocolVersion = HttpVersion.Version11;
                request.ContentType = "application/json";
                // The length is counted in UTF-8 bytes, matching the bytes written below, so
                // multibyte characters are not cut off.
                request.ContentLength = Encoding.UTF8.GetByteCount(requestXML);
                // 180000 milliseconds is three minutes.
                request.Timeout = 180000;
                using (var stream = request.GetRequestStream())
                {
                    if (stream == null)
                        return false;
                    var data = Encoding.UTF8.GetBytes(requestXML);
                    stream.Write(data, 0, data.Length);
                    stream.Close();
                }
                var response = (HttpWebResponse)request.GetResponse();
                int statusCode = (int)response.StatusCode;
                var responseReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                string fullResponse = responseReader.ReadToEnd();
                // For example, a 200 reply with body {"a":1} becomes 200_{"a":1}, so callers split
                // on the first underscore.
                responseXML = statusCode.ToString() + "_" + fullResponse;
                return true;
            }
            catch (Exception ex)
            {
                responseXML = ex.Message;
                return false;
            }
        }
    }
}
