using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Web.Script.Serialization;

namespace LicenseCheckerCommon
{
    /// <summary>
    /// Defines the HTTP verbs used for REST operations
    /// </summary>
    public enum HttpVerb
    {
        /// <summary>
        /// GET verb defines a request to retrieve data from the source
        /// </summary>
        GET,

        /// <summary>
        /// POST verb defines a call to submit new data to the source
        /// </summary>
        POST,

        /// <summary>
        /// PUT verb defines a call that updates existing data in the source
        /// </summary>
        PUT,

        /// <summary>
        /// DELETE verb defines a call to remove data from the source
        /// </summary>
        DELETE
    }


    /// <summary>
    /// Lightweight REST client implementation that simplifies interacting
    /// with REST API endpoints
    /// </summary>
    public class RestClient
    {
        #region Properties
        /// <summary>
        /// The URL for the REST endpoint to call
        /// </summary>
        public string EndPoint { get; set; }

        /// <summary>
        /// The operation to perform on the resource defined by the endpoing URL.
        /// </summary>
        public HttpVerb Method { get; set; }

        /// <summary>
        /// The ContentType header defines the data format returned by the API/
        /// Examples include application/html, application/json, application/xml,
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// The data to POST to the resource
        /// </summary>
        public string PostData { get; set; }

        /// <summary>
        /// Buffer for the API response.
        /// </summary>
        public string Response { get; set; }

        /// <summary>
        /// Basic authentication credentials
        /// </summary>
         public string Username { get; set; }
         public string Password { get; set; }

        /// <summary>
        /// Custom headers for the request/response
        /// </summary>
        public Dictionary<string, string> CustomHeaders { get; set; }
        #endregion

        #region Constructors
        public RestClient()
        {
            Init();
        }
        public RestClient(string endpoint)
        {
            Init();
            EndPoint = endpoint;
        }

        public RestClient(string endpoint, HttpVerb method)
        {
            Init();
            EndPoint = endpoint;
            Method = method;
        }

        public RestClient(string endpoint, HttpVerb method, string postData)
        {
            Init();
            EndPoint = endpoint;
            Method = method;
            PostData = postData;
        }


        #endregion

        #region Helpers (Init, Request, etc)

        /// <summary>
        /// Resets endpoint, verb, content type, body and headers. Username, Password and Response
        /// are left untouched, so a reused client keeps its credentials.
        /// </summary>
        public void Init()
        {
            EndPoint = "";
            Method = HttpVerb.GET;
            ContentType = "application/json";
            PostData = "";
            CustomHeaders = new Dictionary<string, string>();
        }


        /// <summary>
        /// Makes the blocking REST request
        /// </summary>
        /// <returns>Body of the result from the REST call</returns>
        public string MakeRequest()
        {
            // The empty string is a URL suffix, not a body; whatever PostData already holds is
            // sent.
            return MakeRequest("");
        }

        /// <summary>
        /// Makes the blocking REST request, sending the given object
        /// serialized as JSON
        /// </summary>
        /// <param name="postData">Object to serialize and send as the request body</param>
        /// <returns>Body of the result from the REST call</returns>
        public string MakeRequest(object postData)
        {
            // Overwrites PostData. A string argument binds to MakeRequest(string) instead and is
            // appended to the URL.
            JavaScriptSerializer json = new JavaScriptSerializer();
            PostData = json.Serialize(postData);

            return MakeRequest("");
        }

        public string MakeRequest(object postData,List<string> p_ExcludedProperties,List<Type> p_Types)
        {
            JavaScriptSerializer json = new JavaScriptSerializer();

            // The converter applies only to objects whose type is in p_Types; other objects
            // serialize normally.
            json.RegisterConverters(new[] { new CustomPropertiesSerializer(p_ExcludedProperties, p_Types) });


            PostData = json.Serialize(postData);

            return MakeRequest("");
        }

        public string MakeRequestNotNull(object postData, List<Type> p_Types)
        {
            JavaScriptSerializer json = new JavaScriptSerializer();

            json.RegisterConverters(new[] { new NullPropertiesConverter( p_Types) });


            PostData = json.Serialize(postData);

            return MakeRequest("");
        }

        /// <summary>
        /// Reads the body stored by the last MakeRequest; Response is null after a request that
        /// threw.
        /// </summary>
        public T getDeserializedData<T>() {
            JavaScriptSerializer json = new JavaScriptSerializer();
            return json.Deserialize<T>(Response);
        }


        public string MakeRequest(string parameters)
        {
            // Cleared first, so a failed request leaves null rather than the previous body.
            Response = null;
            // parameters is appended verbatim, so any escaping is up to the caller.
            var request = (HttpWebRequest)WebRequest.Create(EndPoint + parameters);

            request.Method = Method.ToString();
            // Bodiless requests send an explicit zero length; this is overwritten below when a
            // body exists.
            request.ContentLength = 0;
            request.ContentType = ContentType;

            if (!string.IsNullOrEmpty(Username))
            {
                // The header is set directly, so credentials go out on the first request without
                // waiting for a 401 challenge. ASCII encoding turns non-ASCII characters into '?'.
                var credentials = String.Format("{0}:{1}", Username, Password);
                var encodedCredentials = Convert.ToBase64String(Encoding.ASCII.GetBytes(credentials));
                var authorization = String.Format("{0} {1}", "Basic", encodedCredentials);
                request.Headers[HttpRequestHeader.Authorization] = authorization;
            }

            foreach (var header in CustomHeaders)
            {
                // Add throws for duplicate names and for headers HttpWebRequest reserves, such as
                // Content-Type.
                request.Headers.Add(header.Key, header.Value);
            }

            if (!string.IsNullOrEmpty(PostData))
            {
                var bytes = Encoding.UTF8.GetBytes(PostData);
                // Uses the UTF-8 byte count, not the string length; e.g. "é" is 1 character but 2
                // bytes.
                request.ContentLength = bytes.Length;

                using (var writeStream = request.GetRequestStream())
                {
                    writeStream.Write(bytes, 0, bytes.Length);
                }
            }

            // GetResponse itself throws WebException for error statuses. The check below rejects
            // any other status outside 200–299.
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                var responseValue = string.Empty;

                if ((int)response.StatusCode < 200 || (int)response.StatusCode > 299)
                {
                    throw new ApplicationException(string.Format("Request failed. Received HTTP {0}", response.StatusCode));
                }

                // grab the response
                using (var responseStream = response.GetResponseStream())
                {
                    // A null stream leaves the body as "".
                    if (responseStream != null)
                        using (var reader = new StreamReader(responseStream))
                        {
                            responseValue = reader.ReadToEnd();
                        }
                }

                Response = responseValue;
                return responseValue;
            }
        }


        #endregion
    }
}
