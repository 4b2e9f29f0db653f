/*
 * Sends SQL work to a remote ASMX database proxy as hand-built SOAP 1.1 requests over HTTP POST
 * and turns the XML replies back into .NET values. Every public call goes through
 * CallWebMethodRaw, which builds the envelope with BuildSoapEnvelope and AppendAnyType, posts it
 * to the endpoint fixed in the constructor and returns the raw response text. That text is then
 * read by one of three parsers: DeserializeDataTableFromSoap for tables, ExtractSoapResultValue
 * for plain text results and ExtractSoapResultObject for typed scalars. ExecuteQuery is a two-step
 * exchange: the first call returns a schema and a token, and GetTableByToken then fetches the rows
 * that token names.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using NLog;

namespace PlanBrowser
{
    /// <summary>
    /// Database proxy client that talks to the ASMX web service.
    /// </summary>
    public class DatabaseProxyClientAsmx : IDatabaseProxyService
    {
        /// <summary>
        /// Used both as the xmlns of the method element in each request and as the prefix of the
        /// SOAPAction header, so it has to equal the namespace the service declares.
        /// </summary>
        private const string SoapNamespace = "http://yournamespace.com/";
        /// <summary>
        /// The response parsers look up Body only in this SOAP 1.1 envelope namespace, so a reply
        /// whose Body sits in another namespace throws as missing Body.
        /// </summary>
        private const string SoapEnvelopeNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string SoapContentType = "text/xml; charset=utf-8";
        /// <summary>
        /// Extra HTTP header that carries _bypassToken; it is added only when that token is
        /// non-empty.
        /// </summary>
        private const string BypassTokenHeaderName = "X-DbProxy-Bypass-Token";

        /// <summary>
        /// Full endpoint URL, built once in the constructor; every call posts to this same address.
        /// </summary>
        private readonly string _serviceUrl;
        private readonly string _bypassToken;
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseProxyClientAsmx"/> class.
        /// </summary>
        /// <param name="serviceUrl">Base URL of the ASMX service (e.g., "http://localhost:4570")</param>
        /// <param name="bypassToken">Bypass token for authentication (if required)</param>
        public DatabaseProxyClientAsmx(string serviceUrl, string bypassToken)
        {
            // Whitespace-only URLs are rejected as well, and they also raise ArgumentNullException
            // rather than ArgumentException.
            if (string.IsNullOrWhiteSpace(serviceUrl))
            {
                throw new ArgumentNullException(nameof(serviceUrl));
            }

            // TrimEnd removes every trailing slash, so a base URL given with no slash, one or
            // several yields exactly one separator before DatabaseProxyService.asmx.
            _serviceUrl = serviceUrl.TrimEnd('/') + "/DatabaseProxyService.asmx";
            _bypassToken = bypassToken;
        }

        #region Public API Methods

        /// <summary>
        /// Executes a SELECT query on the database server.
        /// </summary>
        /// <param name="sql">SQL SELECT statement.</param>
        /// <param name="parameters">SQL parameters.</param>
        /// <returns>DataTable containing query results.</returns>
        public DataTable ExecuteQuery(string sql, params object[] parameters)
        {
            // The service's ExecuteQuery does not return the rows; this first call yields a table
            // whose first row holds the schema and token cells that drive the second request
            // below.
            DataTable result = CallWebMethodDataTable("ExecuteQuery", sql, parameters);

            // Important: ExecuteQuery returns a table with columns: schema, token
            // We must then call GetTableByToken(token) to obtain actual data.
            if (result == null || result.Rows.Count == 0)
            {
                // An empty reply table means there is no token to redeem, so the call fails here
                // instead of returning an empty result.
                throw new Exception("No schema/token returned from proxy.");
            }

            var row0 = result.Rows[0];
            // A DBNull cell passes the null test but gives an empty string through ToString, so a
            // null schema is treated the same as no schema.
            string schemaXml = row0["schema"] != null ? row0["schema"].ToString() : string.Empty;
            string token = row0["token"] != null ? row0["token"].ToString() : string.Empty;

            if (string.IsNullOrEmpty(token))
            {
                throw new Exception("No token returned from proxy.");
            }

            // Second round trip: the token is exchanged for the actual data table.
            DataTable data = GetTableByToken(token);

            // Apply schema if supplied
            if (!string.IsNullOrEmpty(schemaXml) && data != null)
            {
                using (var sr = new StringReader(schemaXml))
                {
                    // The rows are loaded into a new table built from the schema. An empty schema
                    // string leaves the table exactly as GetTableByToken returned it.
                    DataTable typed = new DataTable();
                    typed.ReadXmlSchema(sr);
                    // data is replaced only after Load returns; if reading the schema or loading
                    // throws, the exception leaves ExecuteQuery and no table is returned.
                    typed.Load(data.CreateDataReader());
                    data = typed;
                }
            }

            return data;
        }

        /// <summary>
        /// Executes an INSERT/UPDATE/DELETE statement and returns rows affected.
        /// </summary>
        /// <param name="sql">SQL modification statement.</param>
        /// <param name="parameters">SQL parameters.</param>
        /// <returns>Number of rows affected.</returns>
        public int ExecuteNonQuery(string sql, params object[] parameters)
        {
            // Through the params overload this passes the SQL and the parameter array as two
            // separate arguments, which BuildSoapEnvelope unpacks into queryText and parameters.
            string xml = CallWebMethodRaw("ExecuteNonQuery", sql, parameters);
            string value = ExtractSoapResultValue(xml, "ExecuteNonQueryResult");
            // int.Parse throws FormatException if the result element holds anything but an
            // integer, and OverflowException for values beyond the Int32 range.
            return int.Parse(value);
        }

        /// <summary>
        /// Executes a SQL statement and returns the first column of the first row.
        /// </summary>
        /// <param name="sql">SQL statement.</param>
        /// <param name="parameters">SQL parameters.</param>
        /// <returns>The value of the first column of the first row, or null if no results.</returns>
        public object ExecuteScalar(string sql, params object[] parameters)
        {
            string xml = CallWebMethodRaw("ExecuteScalar", sql, parameters);
            // Unlike ExecuteNonQuery this keeps the xsi:type hint, so the returned object can be
            // an int, bool, decimal, DateTime, null or string.
            return ExtractSoapResultObject(xml, "ExecuteScalarResult");
        }

        /// <summary>
        /// Retrieves a DataTable from the token managed by the proxy server.
        /// </summary>
        /// <param name="token">Security token pointing to the DataTable in server cache.</param>
        /// <returns>DataTable retrieved from the proxy server.</returns>
        public DataTable GetTableByToken(string token)
        {
            // Null or empty tokens are rejected locally before any HTTP request is made.
            if (string.IsNullOrEmpty(token))
            {
                throw new ArgumentNullException(nameof(token));
            }

            // A single string argument becomes args[0], which BuildSoapEnvelope writes as the
            // token element.
            string xml = CallWebMethodRaw("GetTableByToken", token);
            return DeserializeDataTableFromSoap(xml, "GetTableByTokenResult");
        }

        /// <summary>
        /// Tests whether the proxy server can connect to the database server.
        /// </summary>
        /// <returns>True if connection is successful, false otherwise.</returns>
        public bool TestConnection()
        {
            // Sent with no arguments, so the method element in the envelope is empty.
            string xml = CallWebMethodRaw("TestConnection");
            string value = ExtractSoapResultValue(xml, "TestConnectionResult");
            // bool.Parse accepts true or false in any letter case and throws FormatException for
            // other text, such as an empty result element.
            return bool.Parse(value);
        }

        #endregion

        #region Private Helper Methods

        /// <summary>
        /// Shared path for calls whose result is a serialized DataTable; the element looked up is
        /// the method name plus Result, e.g. ExecuteQueryResult.
        /// </summary>
        private DataTable CallWebMethodDataTable(string methodName, string sql, object[] parameters)
        {
            string xml = CallWebMethodRaw(methodName, sql, parameters);
            return DeserializeDataTableFromSoap(xml, methodName + "Result");
        }

        /// <summary>
        /// args is positional: for the three query methods args[0] is the SQL text and args[1] the
        /// parameter array, and for GetTableByToken args[0] is the token.
        /// </summary>
        private string CallWebMethodRaw(string methodName, params object[] args)
        {
            string requestXml = BuildSoapEnvelope(methodName, args);
            byte[] requestBytes = Encoding.UTF8.GetBytes(requestXml);

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(_serviceUrl);
            req.Method = "POST";
            req.ContentType = SoapContentType;

            // The SOAPAction value is the namespace plus the method name inside literal double
            // quotes, which is how ASMX picks the web method to run.
            req.Headers.Add("SOAPAction", "\"" + SoapNamespace + methodName + "\"");
            // Timeout is in milliseconds, so opening the request stream and waiting for the
            // response are each limited to 30 seconds before a WebException is raised.
            req.Timeout = 30000;

            if (!string.IsNullOrEmpty(_bypassToken))
            {
                req.Headers.Add(BypassTokenHeaderName, _bypassToken);
            }

            // The body is written before the try block, so failures while connecting or sending
            // surface as the original WebException rather than the wrapped one below.
            using (Stream reqStream = req.GetRequestStream())
            {
                reqStream.Write(requestBytes, 0, requestBytes.Length);
            }

            try
            {
                // An HTTP error status makes GetResponse throw WebException, which is handled
                // below; the body is decoded as UTF-8 whatever charset the response declares.
                using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
                using (Stream respStream = resp.GetResponseStream())
                using (StreamReader sr = new StreamReader(respStream, Encoding.UTF8))
                {
                    return sr.ReadToEnd();
                }
            }
            catch (WebException ex)
            {
                string faultBody = "";
                // Reading the error body is best effort; any failure there is swallowed so the
                // original WebException is still the one reported.
                try
                {
                    // Error statuses such as HTTP 500 still carry a response, and its body is read
                    // so the server's text can go into the message.
                    if (ex.Response != null)
                    {
                        using (var respStream = ex.Response.GetResponseStream())
                        using (var sr = new StreamReader(respStream, Encoding.UTF8))
                        {
                            faultBody = sr.ReadToEnd();
                        }
                    }
                }
                catch { }

                string msg = "DbProxy service call to '" + methodName + "' failed.";
                if (!string.IsNullOrEmpty(faultBody))
                {
                    // Only the first 500 characters are kept: a 1,200-character body is cut to 500
                    // before being added to the message.
                    msg += " Response: " + faultBody.Substring(0, Math.Min(faultBody.Length, 500));
                }

                Log.Error(ex, msg);
                // The WebException becomes the inner exception, so callers catch a plain Exception
                // and find the status details through InnerException.
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// Builds the request text by string concatenation; every value placed inside an element
        /// goes through SecurityElement.Escape so characters such as &lt; and &amp; cannot break
        /// the XML.
        /// </summary>
        private static string BuildSoapEnvelope(string methodName, object[] args)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            sb.AppendLine("<soap:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">");
            sb.AppendLine("<soap:Body>");
            // ASMX binds the child elements of this element to web method parameters by local
            // name, so queryText, parameters and token must match the service's parameter names.
            sb.AppendLine("<" + methodName + " xmlns=\"" + SoapNamespace + "\">");

            // Only the given methods accept parameters as object[]
            if (methodName.Equals("ExecuteQuery", StringComparison.OrdinalIgnoreCase) ||
                methodName.Equals("ExecuteNonQuery", StringComparison.OrdinalIgnoreCase) ||
                methodName.Equals("ExecuteScalar", StringComparison.OrdinalIgnoreCase))
            {
                // A null or missing SQL argument is sent as an empty queryText element rather than
                // failing locally.
                string sql = args != null && args.Length > 0 && args[0] != null ? args[0].ToString() : string.Empty;
                sb.AppendLine("<queryText>" + SecurityElement.Escape(sql) + "</queryText>");

                if (args != null && args.Length > 1)
                {
                    // A null parameter array fails the as-cast and the parameters element is then
                    // omitted entirely; an empty array yields an empty parameters element instead.
                    object[] parameters = args[1] as object[];
                    if (parameters != null)
                    {
                        sb.AppendLine("<parameters>");
                        foreach (var p in parameters)
                        {
                            AppendAnyType(sb, p);
                        }
                        sb.AppendLine("</parameters>");
                    }
                }
            }
            else if (methodName.Equals("GetTableByToken", StringComparison.OrdinalIgnoreCase))
            {
                string token = args != null && args.Length > 0 && args[0] != null ? args[0].ToString() : string.Empty;
                sb.AppendLine("<token>" + SecurityElement.Escape(token) + "</token>");
            }

            sb.AppendLine("</" + methodName + ">");
            sb.AppendLine("</soap:Body>");
            sb.AppendLine("</soap:Envelope>");
            return sb.ToString();
        }

        /// <summary>
        /// Writes one anyType element per parameter with an xsi:type hint for the server; types are
        /// compared exactly, so byte, uint, Guid or an enum fall through to the string branch.
        /// </summary>
        private static void AppendAnyType(StringBuilder sb, object value)
        {
            // ASMX maps anyType to object on server.
            // Provide a reasonably explicit type hint where possible.
            if (value == null || value == DBNull.Value)
            {
                // null and DBNull both travel as the same nil element.
                sb.AppendLine("<anyType xsi:nil=\"true\" />");
                return;
            }

            Type t = value.GetType();

            // short is also labelled xsd:int. A long is labelled xsd:long and carries all its
            // digits.
            if (t == typeof(int) || t == typeof(short) || t == typeof(long))
            {
                // Example: (short)7 is written as an anyType element typed xsd:int with text 7;
                // invariant culture keeps the sign and digits independent of the machine's locale.
                sb.AppendLine("<anyType xsi:type=\"" + (t == typeof(long) ? "xsd:long" : "xsd:int") + "\">" + SecurityElement.Escape(Convert.ToString(value, CultureInfo.InvariantCulture)) + "</anyType>");
                return;
            }

            if (t == typeof(bool))
            {
                // Written literally because bool.ToString yields True or False, while xsd:boolean
                // expects lowercase.
                sb.AppendLine("<anyType xsi:type=\"xsd:boolean\">" + (((bool)value) ? "true" : "false") + "</anyType>");
                return;
            }

            if (t == typeof(decimal) || t == typeof(double) || t == typeof(float))
            {
                // double and float are labelled xsd:decimal too; invariant culture writes 1.5 as
                // 1.5 even where the current culture would use a decimal comma.
                sb.AppendLine("<anyType xsi:type=\"xsd:decimal\">" + SecurityElement.Escape(Convert.ToString(value, CultureInfo.InvariantCulture)) + "</anyType>");
                return;
            }

            if (t == typeof(DateTime))
            {
                // The round-trip "o" format keeps fractional seconds and the Kind marker: Z for
                // UTC, an offset for local times, nothing for Unspecified.
                string iso = ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
                sb.AppendLine("<anyType xsi:type=\"xsd:dateTime\">" + SecurityElement.Escape(iso) + "</anyType>");
                return;
            }

            // Default to string
            sb.AppendLine("<anyType xsi:type=\"xsd:string\">" + SecurityElement.Escape(value.ToString()) + "</anyType>");
        }

        /// <summary>
        /// Finds the first SOAP Body, then the first descendant anywhere beneath it whose local
        /// name matches, whatever its namespace, and loads a DataTable from that element.
        /// </summary>
        private static DataTable DeserializeDataTableFromSoap(string xml, string resultElementName)
        {
            XDocument doc = XDocument.Parse(xml);
            XNamespace soapNs = SoapEnvelopeNs;

            XElement body = doc.Descendants(soapNs + "Body").FirstOrDefault();
            if (body == null) throw new Exception("SOAP response missing Body.");

            XElement resultEl = body.Descendants()
                                    .FirstOrDefault(e => e.Name.LocalName == resultElementName);

            if (resultEl == null) throw new Exception("SOAP response missing " + resultElementName + ".");

            DataTable dt = new DataTable();
            using (XmlReader r = resultEl.CreateReader())
            {
                // The reader covers only the result element's subtree, so the surrounding SOAP
                // elements never reach ReadXml.
                dt.ReadXml(r);
            }
            return dt;
        }

        /// <summary>
        /// Returns the concatenated text content of the result element; an empty element gives an
        /// empty string, which the callers' Parse calls then reject.
        /// </summary>
        private static string ExtractSoapResultValue(string xml, string resultElementName)
        {
            XDocument doc = XDocument.Parse(xml);
            XNamespace soapNs = SoapEnvelopeNs;

            XElement body = doc.Descendants(soapNs + "Body").FirstOrDefault();
            if (body == null) throw new Exception("SOAP response missing Body.");

            XElement resultEl = body.Descendants()
                                    .FirstOrDefault(e => e.Name.LocalName == resultElementName);

            if (resultEl == null) throw new Exception("SOAP response missing " + resultElementName + ".");

            return resultEl.Value;
        }

        /// <summary>
        /// Turns the result element into a typed object: nil gives null, and a recognised xsi:type
        /// suffix picks the parse; when a parse fails the raw string is returned instead of
        /// throwing.
        /// </summary>
        private static object ExtractSoapResultObject(string xml, string resultElementName)
        {
            XDocument doc = XDocument.Parse(xml);
            XNamespace soapNs = SoapEnvelopeNs;
            XNamespace xsiNs = "http://www.w3.org/2001/XMLSchema-instance";

            XElement body = doc.Descendants(soapNs + "Body").FirstOrDefault();
            if (body == null) throw new Exception("SOAP response missing Body.");

            XElement resultEl = body.Descendants()
                                    .FirstOrDefault(e => e.Name.LocalName == resultElementName);

            if (resultEl == null) throw new Exception("SOAP response missing " + resultElementName + ".");

            // Null handling: <ExecuteScalarResult xsi:nil="true" />
            XAttribute nilAttr = resultEl.Attribute(xsiNs + "nil");
            // Checked before the type hint, so a nil element that also carries a type still
            // returns null.
            if (nilAttr != null && string.Equals(nilAttr.Value, "true", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            // Determine xsi:type
            string xsiType = null;
            XAttribute typeAttr = resultEl.Attribute(xsiNs + "type");
            if (typeAttr != null) xsiType = typeAttr.Value;

            // Text content of the element; when there is no xsi:type this string is returned
            // unchanged.
            string strVal = resultEl.Value;

            // If no type hint, just return string
            if (string.IsNullOrEmpty(xsiType)) return strVal;

            // Common primitives
            if (xsiType.EndsWith(":dateTime", StringComparison.OrdinalIgnoreCase))
            {
                DateTime dt;
                // RoundtripKind honours a Z or offset suffix, so a UTC value comes back with Kind
                // Utc.
                if (DateTime.TryParse(strVal, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out dt)) return dt;
                return strVal;
            }

            // Matching on the suffix accepts any prefix bound to the schema namespace; xsd:long is
            // not listed and so returns as a string, as does an int value outside the Int32 range.
            if (xsiType.EndsWith(":int", StringComparison.OrdinalIgnoreCase))
            {
                int i;
                if (int.TryParse(strVal, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
                return strVal;
            }

            if (xsiType.EndsWith(":boolean", StringComparison.OrdinalIgnoreCase))
            {
                bool b;
                if (bool.TryParse(strVal, out b)) return b;
                return strVal;
            }

            if (xsiType.EndsWith(":decimal", StringComparison.OrdinalIgnoreCase) ||
                xsiType.EndsWith(":double", StringComparison.OrdinalIgnoreCase) ||
                xsiType.EndsWith(":float", StringComparison.OrdinalIgnoreCase))
            {
                decimal dec;
                // double and float hints are parsed into decimal as well; NumberStyles.Any allows
                // exponents and thousands separators, so "1,234.5" gives 1234.5m, while values
                // outside decimal's range stay strings.
                if (decimal.TryParse(strVal, NumberStyles.Any, CultureInfo.InvariantCulture, out dec)) return dec;
                return strVal;
            }

            // Default: string
            return strVal;
        }

        #endregion
    }
}
