/*
 * Acts as a SOAP client for one device endpoint, plus a local callback host. Every public call
 * builds its own client from the stored endpoint, using Basic credentials over
 * TransportCredentialOnly, and closes it afterwards. The update, enable and disable calls run a
 * two-step handshake. A first request with empty payload must come back with result false, message
 * "not authenticated" and a numeric counter. The second request then carries an HMAC-SHA1 of a
 * fixed prefix plus that counter, keyed by the API key. Enabling the low-level API starts a shared
 * local receiver, whose responses are forwarded through Service_OnReceive until a successful
 * disable or Dispose.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Net;
using System.Security;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Text;
using SeltaNia.DeviceService.API;
using SeltaNia.Scila.ServiceScila;

namespace SeltaNia.Scila.Service
{
    /// <summary>
    /// Keeps only the endpoint and the lazily created callback host as state. Connections are never
    /// reused between calls, so each method can be called on its own, in any order.
    /// </summary>
    public class Service : SeltaNia.DeviceService.Service, IServiceInterface
    {
        /// <summary>
        /// Set once in the constructor. Every method builds a fresh client against this address,
        /// except the static DeviceInfo, which takes its own.
        /// </summary>
        private readonly System.ServiceModel.EndpointAddress _endpoint;
        /// <summary>
        /// Null until Service_EnableLowLevelApi opens it. It is reset to null by a successful
        /// disable, by Dispose, or when opening fails, so a later enable tries again.
        /// </summary>
        private System.ServiceModel.ServiceHost _serviceHost;
        /// <summary>
        /// Set by Dispose; only the enable and disable methods check it before working.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Raised from ReceiverService_OnResponse with this instance as sender. It fires only while
        /// this instance is subscribed to the shared receiver, between a successful enable and a
        /// successful disable or Dispose.
        /// </summary>
        public override event EventHandler<ReceiverEventArgs> Service_OnReceive;

        /// <summary>
        /// Returns the absolute URI the instance was built with, as text.
        /// </summary>
        public override string ServiceEndpoint
        {
            get { return _endpoint.Uri.ToString(); }
        }

        /// <summary>
        /// No connection is made here; the address is only wrapped for later client construction.
        /// </summary>
        public Service(Uri serviceEndpointUri)
        {
            _endpoint = new System.ServiceModel.EndpointAddress(serviceEndpointUri);
        }

        /// <summary>
        /// Add or update part in Packaging Part
        /// </summary>
        private void AddPartToPackage(Stream stream, Uri partUri, byte[] buffer)
        {
            // Opens the package over the caller's stream, so repeated calls on the same stream add
            // parts to the same archive. Disposing the package at the end of the block writes the
            // archive into the stream.
            using (Package package = Package.Open(stream, FileMode.OpenOrCreate))
            {
                // Turns the relative path into a package part URI, which is what PartExists,
                // DeletePart and CreatePart expect.
                Uri uri = PackUriHelper.CreatePartUri(partUri);
                // Deleting first makes a second call with the same path replace the part instead
                // of failing because it already exists.
                if (package.PartExists(uri))
                {
                    package.DeletePart(uri);
                }

                // The part is stored with an empty content type and normal compression.
                PackagePart pp = package.CreatePart(uri, "", CompressionOption.Normal);

                using (MemoryStream ms = new MemoryStream(buffer))
                using (Stream dest = pp.GetStream())
                {
                    // Copies the whole buffer into the part; an empty buffer gives an empty part
                    // that still exists in the package.
                    ms.CopyTo(dest);
                }
            }
        }

        /// <summary>
        /// Returns true only when the device answers with result true, or when the call fails with
        /// that one specific communication message. Timeouts are rethrown; any other failure yields
        /// false.
        /// </summary>
        public bool Service_SetDateTime(string userName, string password, DateTime value)
        {
            // Basic authentication over TransportCredentialOnly sends the user name and password
            // in the HTTP header, with no message-level security.
            var basicHttpBinding = new System.ServiceModel.BasicHttpBinding(System.ServiceModel.BasicHttpSecurityMode.TransportCredentialOnly)
            {
                Security = {Transport = {ClientCredentialType = System.ServiceModel.HttpClientCredentialType.Basic}}
            };
            SelnovikSCILAClient client = new SelnovikSCILAClient(basicHttpBinding, this._endpoint);
            // Send and receive limits are set on the client's binding after construction and
            // before Open, which is when they must be in place.
            client.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(10);
            client.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromSeconds(10);
            client.ClientCredentials.UserName.UserName = userName;
            client.ClientCredentials.UserName.Password = password;
            client.Open();
            bool result = false;

            try
            {
                // Only Ticks goes over the wire, so DateTime.Kind is lost. For example, 2000-01-01
                // 00:00 is sent as 630822816000000000 whether it was local or UTC time.
                result = client.SetDateTime(new SetDateTimeRequest(value.Ticks)).result;
            }
            catch (TimeoutException)
            {
                // The finally block still closes the client before the timeout leaves the method.
                throw;
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                // This exact message text is treated as success and returns true; any other
                // CommunicationException falls through and returns false.
                if (e.Message == "Unrecognized message version.")
                    return true;
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs on every exit, including the early return true and the rethrown timeout.
                client.Close();
            }

            return result;
        }

        /// <summary>
        /// Returns either the device's configuration text or an error text in the same string.
        /// Callers cannot tell the two apart by type, only by content; timeouts are the one failure
        /// that still throws.
        /// </summary>
        public string Service_GetConfiguration(string userName, string password)
        {
            var basicHttpBinding = new System.ServiceModel.BasicHttpBinding(System.ServiceModel.BasicHttpSecurityMode.TransportCredentialOnly)
            {
                Security = {Transport = {ClientCredentialType = System.ServiceModel.HttpClientCredentialType.Basic}}
            };
            SelnovikSCILAClient client = new SelnovikSCILAClient(basicHttpBinding, this._endpoint);
            client.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(10);
            client.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromSeconds(10);
            client.ClientCredentials.UserName.UserName = userName;
            client.ClientCredentials.UserName.Password = password;
            client.Open();
            string result = "";

            try
            {
                // The request carries no parameters; the result is read from the response body.
                result = client.Configuration(new ConfigurationRequest()).Body.result;
            }
            catch (TimeoutException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Only an inner WebException with an HTTP protocol error gets the status-code
                // text. For example, an HTTP 503 reply becomes "The service is currently not
                // available. Code: 503". Every other failure returns the outer exception's
                // message.
                if (e.InnerException != null)
                    if (e.InnerException is WebException)
                    {
                        WebException we = e.InnerException as WebException;
                        if (we.Status == WebExceptionStatus.ProtocolError)
                            result = "The service is currently not available. Code: " +
                                     (int)(we.Response as HttpWebResponse).StatusCode;
                        else
                            result = e.Message;
                    }
                    else
                    {
                        result = e.Message;
                    }
                else
                    result = e.Message;
            }
            finally
            {
                // Closes the client whether the call succeeded, failed or timed out.
                client.Close();
            }

            return result;
        }

        /// <summary>
        /// Delegates to the static overload with this instance's endpoint.
        /// </summary>
        public string Service_DeviceInfo(string userName, string password)
        {
            return DeviceInfo(userName, password, _endpoint);
        }

        /// <summary>
        /// Static so device information can be read with only an endpoint and no Service instance.
        /// Error handling matches Service_GetConfiguration: error text comes back as the result,
        /// and timeouts are rethrown.
        /// </summary>
        public static string DeviceInfo(string userName, string password, System.ServiceModel.EndpointAddress endpoint)
        {
            var basicHttpBinding = new System.ServiceModel.BasicHttpBinding(System.ServiceModel.BasicHttpSecurityMode.TransportCredentialOnly)
            {
                Security = {Transport = {ClientCredentialType = System.ServiceModel.HttpClientCredentialType.Basic}}
            };
            SelnovikSCILAClient client = new SelnovikSCILAClient(basicHttpBinding, endpoint);
            client.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(10);
            client.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromSeconds(10);
            client.ClientCredentials.UserName.UserName = userName;
            client.ClientCredentials.UserName.Password = password;
            client.Open();
            string result = "";

            try
            {
                result = client.DeviceInfo(new DeviceInfoRequest()).Body.result;
            }
            catch (TimeoutException)
            {
                throw;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    if (e.InnerException is WebException)
                    {
                        WebException we = e.InnerException as WebException;
                        if (we.Status == WebExceptionStatus.ProtocolError)
                            result = "The service is currently not available. Code: " +
                                     (int)(we.Response as HttpWebResponse).StatusCode;
                        else
                            result = e.Message;
                    }
                    else
                    {
                        result = e.Message;
                    }
                else
                    result = e.Message;
            }
            finally
            {
                client.Close();
            }

            return result;
        }

        public string Service_ErrorCatalog(string userName, string password)
        {
            // All four timeouts are set on the binding itself, with a longer receive time of 30
            // seconds. The receive size limit is raised to 51200 * 3 = 153600 bytes, above the WCF
            // default of 65536, so larger catalogs can arrive.
            var basicHttpBinding = new System.ServiceModel.BasicHttpBinding(System.ServiceModel.BasicHttpSecurityMode.TransportCredentialOnly)
            {
                OpenTimeout = TimeSpan.FromSeconds(10),
                SendTimeout = TimeSpan.FromSeconds(10),
                ReceiveTimeout = TimeSpan.FromSeconds(30),
                CloseTimeout = TimeSpan.FromSeconds(10),
                MaxReceivedMessageSize = 51200 * 3,
                Security = {Transport = {ClientCredentialType = System.ServiceModel.HttpClientCredentialType.Basic}}
            };
            // Unlike the other calls, no timeouts are overwritten here, so the values from the
            // binding initializer take effect.
            SelnovikSCILAClient client = new SelnovikSCILAClient(basicHttpBinding, this._endpoint);
            client.ClientCredentials.UserName.UserName = userName;
            client.ClientCredentials.UserName.Password = password;
            client.Open();
            string result = "";

            try
            {
                // Like the configuration call, errors other than timeouts are returned as text in
                // place of the catalog.
                result = client.ErrorCatalog(new ErrorCatalogRequest()).Body.result;
            }
            catch (TimeoutException)
            {
                throw;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    if (e.InnerException is WebException)
                    {
                        WebException we = e.InnerException as WebException;
                        if (we.Status == WebExceptionStatus.ProtocolError)
                            result = "The service is currently not available. Code: " +
                                     (int)(we.Response as HttpWebResponse).StatusCode;
                        else
                            result = e.Message;
                    }
                    else
                    {
                        result = e.Message;
                    }
                else
                    result = e.Message;
            }
            finally
            {
                client.Close();
            }

            return result;
        }

        /// <summary>
        /// At least one of fw, fuses and setupIni must be non-null. Whichever are given are packed
        /// into one package, base64-encoded and sent in the second step of the handshake.
        /// </summary>
        public UpdateRV Service_FirmwareUpdate(string userName, string password, byte[] fw, byte[] fuses, byte[] setupIni, SecureString apiKey)
        {
            if (userName == null) throw new ArgumentNullException(nameof(userName));
            if (password == null) throw new ArgumentNullException(nameof(password));
            // A single null among the three is allowed; only all three missing is rejected.
            if (fw == null && fuses == null && setupIni == null)
                throw new ArgumentException("fw, fuses and setupIni is null");
            if (apiKey == null) throw new ArgumentNullException(nameof(apiKey));
            // Built before the client and handed to it; the longer limits are applied to the
            // client's binding below.
            var basicHttpBinding = new System.ServiceModel.BasicHttpBinding(System.ServiceModel.BasicHttpSecurityMode.TransportCredentialOnly)
            {
                Security = {Transport = {ClientCredentialType = System.ServiceModel.HttpClientCredentialType.Basic}}
            };
            // The using block disposes the client on every exit, including the early returns of
            // the handshake.
            using (SelnovikSCILAClient client = new SelnovikSCILAClient(basicHttpBinding, this._endpoint))
            {
                // Uploads get two minutes to send and ten minutes to wait for a reply, far beyond
                // the 10 seconds of the query calls.
                client.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(120);
                client.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromMinutes(10);
                client.ClientCredentials.UserName.UserName = userName;
                client.ClientCredentials.UserName.Password = password;
                client.Open();

                bool result = false;
                string message = "";
                string resultString = "";
                // The counter from the first response is appended to this prefix to form the text
                // that is signed.
                string srErr = "welnenix+UpdateFirmware+";
                // The first request sends no data and no secret; it only asks the device for a
                // counter.
                FirmwareRequest request = new FirmwareRequest(new FirmwareRequestBody(null, null));

                try
                {
                    // Reads result, message and protocol; protocol is expected to hold the numeric
                    // counter.
                    FirmwareResponse srResponse = client.Firmware(request);
                    result = srResponse.Body.result.result;
                    message = srResponse.Body.result.message;
                    resultString = srResponse.Body.result.protocol;
                }
                catch (TimeoutException)
                {
                    // Timeouts leave the method; the using block still disposes the client.
                    throw;
                }
                catch (Exception e)
                {
                    // The same mapping as the query calls, but written to message, and then
                    // returned as a failed UpdateRV.
                    if (e.InnerException != null)
                        if (e.InnerException is WebException)
                        {
                            WebException we = e.InnerException as WebException;
                            if (we.Status == WebExceptionStatus.ProtocolError)
                                message = "The service is currently not available. Code: " +
                                          (int)(we.Response as HttpWebResponse).StatusCode;
                            else
                                message = e.Message;
                        }
                        else
                        {
                            message = e.Message;
                        }
                    else
                        message = e.Message;
                    // A failed first step stops the update before any package is built.
                    return new UpdateRV(false, message, resultString);
                }
                
                // A true result on the empty probe does not fit the handshake, so it is reported
                // as a protocol error.
                if (result) return new UpdateRV(false, "Firmware Update: API Authorization protocol error.");
                // The probe must be rejected with exactly "not authenticated"; any other text
                // stops the update here.
                if (message != "not authenticated")
                    return new UpdateRV(false, "Firmware Update: API Authorization protocol error.");
                
                // Parsing and printing back normalizes the counter. For example, protocol "0042"
                // parses to 42 and the signed text becomes "welnenix+UpdateFirmware+42". A
                // negative or non-numeric value such as "-1" fails the parse and ends the update.
                if(ulong.TryParse(resultString, out ulong l))
                    srErr += l.ToString();
                else
                    return new UpdateRV(false, "Firmware Update: API Authorization protocol error.");

                // The package is built in memory; each present buffer becomes one part under the
                // uC folder.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    if (fw != null)
                        this.AddPartToPackage(memoryStream, new Uri(".\\uC\\fw.srec", UriKind.Relative), fw);
                    if (fuses != null)
                        this.AddPartToPackage(memoryStream, new Uri(".\\uC\\fuses.fus", UriKind.Relative), fuses);
                    if (setupIni != null)
                        this.AddPartToPackage(memoryStream, new Uri(".\\uC\\setup.ini", UriKind.Relative), setupIni);
                    // Flush does nothing for a MemoryStream; the package content was already
                    // written when each part was added.
                    memoryStream.Flush();
                    // A stream that is still empty means no part was written, so nothing is sent.
                    if (memoryStream.Length == 0)
                        return new UpdateRV(false, "Firmware Update: No content, nothing to update.");
                    // The whole package archive goes into the request as one base64 string.
                    string base64String = Convert.ToBase64String(memoryStream.ToArray());

                    // The secret is HMAC-SHA1 over the UTF-8 bytes of the prefix-plus-counter
                    // text, keyed by the UTF-8 bytes of the API key, then base64-encoded.
                    string secret;
                    // NetworkCredential is used here only to turn the SecureString into a plain
                    // string for the key bytes.
                    using (HMACSHA1 hmacsha1 = new HMACSHA1(Encoding.UTF8.GetBytes(new NetworkCredential(string.Empty, apiKey).Password)))
                        secret = Convert.ToBase64String(hmacsha1.ComputeHash(Encoding.UTF8.GetBytes(srErr)));

                    // Replaces the probe request with the signed one that carries the package.
                    request = new FirmwareRequest(new FirmwareRequestBody(base64String, secret));
                }

                // Clears the probe's values so the second call's outcome cannot mix with the
                // first.
                result = false;
                message = resultString = "";

                try
                {
                    // The second call runs on the same open client, within the same session.
                    FirmwareResponse srResponse = client.Firmware(request);
                    result = srResponse.Body.result.result;
                    message = srResponse.Body.result.message;
                    resultString = srResponse.Body.result.protocol;
                }
                catch (TimeoutException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    // Unlike the probe, a failure here does not return early. It falls through
                    // with result false and the mapped message.
                    if (e.InnerException != null)
                        if (e.InnerException is WebException)
                        {
                            WebException we = e.InnerException as WebException;
                            if (we.Status == WebExceptionStatus.ProtocolError)
                                message = "The service is currently not available. Code: " +
                                          (int)(we.Response as HttpWebResponse).StatusCode;
                            else
                                message = e.Message;
                        }
                        else
                        {
                            message = e.Message;
                        }
                    else
                        message = e.Message;
                }
                // Reports the device's own result, message and protocol text from the signed
                // request.
                return new UpdateRV(result, message, resultString);
            }
        }

        /// <summary>
        /// Same two-step handshake as the firmware update. The caller's bytes are sent
        /// base64-encoded as they are, with no package built around them.
        /// </summary>
        public UpdateRV Service_AnyUpdate(string userName, string password, byte[] data, SecureString apiKey)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));
            if (apiKey == null) throw new ArgumentNullException(nameof(apiKey));
            // An empty array returns before any connection is made, so no handshake is attempted.
            if (data.Length == 0)
                    return new UpdateRV(false, "Any Update: No content, nothing to update.");

            var basicHttpBinding = new System.ServiceModel.BasicHttpBinding(System.ServiceModel.BasicHttpSecurityMode.TransportCredentialOnly)
            {
                Security = {Transport = {ClientCredentialType = System.ServiceModel.HttpClientCredentialType.Basic}}
            };
            using (SelnovikSCILAClient client = new SelnovikSCILAClient(basicHttpBinding, this._endpoint))
            {
                client.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(120);
                client.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromMinutes(10);
                // The null checks for user name and password run inside the using block, so the
                // client is disposed if either throws.
                client.ClientCredentials.UserName.UserName = userName ?? throw new ArgumentNullException(nameof(userName));
                client.ClientCredentials.UserName.Password = password ?? throw new ArgumentNullException(nameof(password));
                client.Open();

                bool result = false;
                string message = "";
                string resultString = "";
                // The prefix for the signed text of this call; the counter is appended after the
                // probe.
                string srErr = "welnenix+UpdateAny+";
                // The probe request carries neither data nor secret.
                UpdateRequest request = new UpdateRequest(new UpdateRequestBody(null, null));

                try
                {
                    UpdateResponse srResponse = client.Update(request);
                    result = srResponse.Body.result.result;
                    message = srResponse.Body.result.message;
                    resultString = srResponse.Body.result.protocol;
                }
                catch (TimeoutException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    if (e.InnerException != null)
                        if (e.InnerException is WebException)
                        {
                            WebException we = e.InnerException as WebException;
                            if (we.Status == WebExceptionStatus.ProtocolError)
                                message = "The service is currently not available. Code: " +
                                          (int)(we.Response as HttpWebResponse).StatusCode;
                            else
                                message = e.Message;
                        }
                        else
                        {
                            message = e.Message;
                        }
                    else
                        message = e.Message;
                    // A failed probe ends the call with result false and the mapped message.
                    return new UpdateRV(false, message, resultString);
                }
                
                // The probe must fail with exactly "not authenticated"; a success or any other
                // text counts as a handshake error.
                if (result) return new UpdateRV(false, "Any Update: API Authorization protocol error.");
                if (message != "not authenticated")
                    return new UpdateRV(false, "Any Update: API Authorization protocol error.");
                
                // The counter is parsed as ulong and printed back. For example, "7" gives
                // "welnenix+UpdateAny+7", while a non-numeric protocol value ends the call.
                if(ulong.TryParse(resultString, out ulong l))
                    srErr += l.ToString();
                else
                    return new UpdateRV(false, "Any Update: API Authorization protocol error.");

                // The data was already checked at the start, so the handshake can reach this point
                // only with a non-empty array.
                if (data == null || data.Length == 0)
                    return new UpdateRV(false, "Any Update: No content, nothing to update.");

                string secret;
                // Signs the prefix-plus-counter text with HMAC-SHA1, keyed by the API key in
                // UTF-8, and base64-encodes the result.
                using (HMACSHA1 hmacsha1 = new HMACSHA1(Encoding.UTF8.GetBytes(new NetworkCredential(string.Empty, apiKey).Password)))
                    secret = Convert.ToBase64String(hmacsha1.ComputeHash(Encoding.UTF8.GetBytes(srErr)));
                // The signed request carries the caller's bytes base64-encoded together with the
                // secret.
                request = new UpdateRequest(new UpdateRequestBody(Convert.ToBase64String(data), secret));

                // Resets the probe's values before the signed call.
                result = false;
                message = resultString = "";

                try
                {
                    UpdateResponse srResponse = client.Update(request);
                    result = srResponse.Body.result.result;
                    message = srResponse.Body.result.message;
                    resultString = srResponse.Body.result.protocol;
                }
                catch (TimeoutException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    if (e.InnerException != null)
                        if (e.InnerException is WebException)
                        {
                            WebException we = e.InnerException as WebException;
                            if (we.Status == WebExceptionStatus.ProtocolError)
                                message = "The service is currently not available. Code: " +
                                          (int)(we.Response as HttpWebResponse).StatusCode;
                            else
                                message = e.Message;
                        }
                        else
                        {
                            message = e.Message;
                        }
                    else
                        message = e.Message;
                }
                // Reports whatever the device answered to the signed request, or result false with
                // the mapped error text.
                return new UpdateRV(result, message, resultString);
            }
        }

        /// <summary>
        /// Enables the low-level API without a callback address, so the device receives a null
        /// callback.
        /// </summary>
        public EnableRV Service_EnableLowLevelApi(string userName, string password, SecureString apiKey)
        {
            return Service_EnableLowLevelApi(userName, password, null, apiKey);
        }

        /// <summary>
        /// First makes sure the local callback host is running, then runs the Enable handshake. The
        /// callback URI, if any, goes in the signed second request. Failures to start the host come
        /// back as a false EnableRV, except for access denial, which is rethrown.
        /// </summary>
        public EnableRV Service_EnableLowLevelApi(string userName, string password, Uri callback, SecureString apiKey)
        {
            // Enabling after Dispose would open a host that nothing closes anymore, so it is
            // refused.
            if(disposedValue) throw new ObjectDisposedException(this.GetType().FullName);
            
            #region Setup callback response receiver / webservice host

            try
            {
                // The host is created only once per instance; later enables reuse the open host.
                if (_serviceHost == null)
                {
                    // The catalog result is ignored. A TimeoutException or connection failure from
                    // this call is caught below and returned as a failed start of the receiver.
                    this.Service_ErrorCatalog("welnenix", "password");

                    // Hosts the shared singleton receiver at a fixed local HTTP address and port,
                    // so two open hosts on the same port cannot coexist.
                    _serviceHost = new System.ServiceModel.ServiceHost(LLReceiver.ReceiverService.Instance,
                        new Uri("http://localhost:7071/LLReceiver"));
                    // metadata for proxy generation
                    var metadata = new System.ServiceModel.Description.ServiceMetadataBehavior
                    {
                        HttpGetEnabled = true
                    };
                    // Turns on HTTP GET metadata publishing so proxies can be generated from the
                    // running host.
                    _serviceHost.Description.Behaviors.Add(metadata);
                    _serviceHost.Open();
                    // Subscribes only after Open succeeds, so a host that failed to open never
                    // forwards events.
                    LLReceiver.ReceiverService.Instance.OnResponse += ReceiverService_OnResponse;
                }
            }
            catch (System.ServiceModel.AddressAccessDeniedException)
            {
                // Clears the field so the next enable tries to create the host again; the
                // exception then reaches the caller.
                _serviceHost = null;
                throw;
            }
            catch (Exception e)
            {
                // Undoes the subscription in case the failure came after it.
                LLReceiver.ReceiverService.Instance.OnResponse -= ReceiverService_OnResponse;
                try
                {
                    // A faulted host is not closed. Any exception while closing is swallowed so
                    // that the original error is what gets reported.
                    if (_serviceHost?.State != System.ServiceModel.CommunicationState.Faulted)
                    {
                        _serviceHost.Close();
                    }
                }
                catch (Exception)
                {
                }

                // Resetting lets a later enable try to create the host again.
                _serviceHost = null;
                // The inner exception's text is appended as is, so nothing is added when it is
                // null.
                return new EnableRV(false, "Could not start response receiver." + e.InnerException);
            }

            #endregion
            
            var basicHttpBinding = new System.ServiceModel.BasicHttpBinding(System.ServiceModel.BasicHttpSecurityMode.TransportCredentialOnly)
            {
                Security = {Transport = {ClientCredentialType = System.ServiceModel.HttpClientCredentialType.Basic}}
            };
            // Declared outside the using block so the final EnableRV can read them after the
            // client is disposed.
            bool result = false;
            string message = "";
            using (SelnovikSCILAClient client = new SelnovikSCILAClient(basicHttpBinding, this._endpoint))
            {
                client.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(10);
                client.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromSeconds(10);
                client.ClientCredentials.UserName.UserName = userName;
                client.ClientCredentials.UserName.Password = password;
                client.Open();
                
                // The unsigned probe, with no callback and no secret.
                EnableRequest request = new EnableRequest(null, null);
                ulong counter = 0;
                try
                {
                    EnableResponse srResponse = client.Enable(request);
                    result = srResponse.result;
                    message = srResponse.message;
                    // The session number from the probe is the counter that gets signed.
                    counter = srResponse.session;
                }
                catch (TimeoutException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    // Only a wrapped WebException is turned into a status text; anything else is
                    // rethrown. A status text is not "not authenticated", so it leads to the
                    // protocol error below.
                    if (e.InnerException != null)
                        if (e.InnerException is WebException)
                        {
                            WebException we = e.InnerException as WebException;
                            message = $"Status: {we.Status} Code: {(int?) (we.Response as HttpWebResponse)?.StatusCode} {(we.Response as HttpWebResponse)?.StatusCode}";
                        }
                        else
                            throw;
                    else
                        throw;
                }

                // The probe must return false with exactly "not authenticated" before a signed
                // request is sent.
                if (result) return new EnableRV(false, "Enable: API Authorization protocol error.");
                if (message != "not authenticated")
                    return new EnableRV(false, "Enable: API Authorization protocol error.");

                string secret;
                // Signs the enable prefix plus the session number. For example, session 7 gives
                // the text "welnenix+ServiceEnableLowLevelApi+7", signed with HMAC-SHA1 keyed by
                // the API key.
                using (HMACSHA1 hmacsha1 = new HMACSHA1(Encoding.UTF8.GetBytes(new NetworkCredential(string.Empty, apiKey).Password)))
                    secret = Convert.ToBase64String(hmacsha1.ComputeHash(Encoding.UTF8.GetBytes("welnenix+ServiceEnableLowLevelApi+" + counter)));
                // The signed request carries the callback's absolute URI, or null when none was
                // given.
                request = new EnableRequest(callback?.AbsoluteUri, secret);

                // Clears the probe's values so the final result reflects only the signed call.
                result = false;
                message = "";
                counter = 0;
                try
                {
                    EnableResponse srResponse = client.Enable(request);
                    result = srResponse.result;
                    message = srResponse.message;
                    counter = srResponse.session;
                    // A "not authorized" rejection is thrown as AuthenticationException. It has no
                    // inner exception, so the catch below rethrows it to the caller.
                    if (!result && message == "not authorized")
                        throw new AuthenticationException();
                }
                catch (TimeoutException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    // A WebException wrapped in the failure becomes a status text with result
                    // false; any other failure, including the authentication rejection, leaves the
                    // method.
                    if (e.InnerException != null)
                        if (e.InnerException is WebException)
                        {
                            WebException we = e.InnerException as WebException;
                            message = $"Status: {we.Status} Code: {(int?) (we.Response as HttpWebResponse)?.StatusCode} {(we.Response as HttpWebResponse)?.StatusCode}";
                        }
                        else
                            throw;
                    else
                        throw;
                }
            }

            // Returns the device's answer to the signed request, or false with the status text.
            return new EnableRV(result, message);
        }
        
        /// <summary>
        /// Mirrors the enable handshake with its own prefix and no callback. The local host is torn
        /// down only when the device confirms the disable.
        /// </summary>
        public DeviceService.API.EnableRV Service_DisableLowLevelApi(string userName, string password, SecureString apiKey)
        {
            // Refused after Dispose, where the host has already been closed.
            if(disposedValue) throw new ObjectDisposedException(this.GetType().FullName);
            
            var basicHttpBinding = new System.ServiceModel.BasicHttpBinding(System.ServiceModel.BasicHttpSecurityMode.TransportCredentialOnly)
            {
                Security = {Transport = {ClientCredentialType = System.ServiceModel.HttpClientCredentialType.Basic}}
            };
            bool result = false;
            string message = "";
            
            using (SelnovikSCILAClient client = new SelnovikSCILAClient(basicHttpBinding, this._endpoint))
            {
                client.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(10);
                client.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromSeconds(10);
                client.ClientCredentials.UserName.UserName = userName;
                client.ClientCredentials.UserName.Password = password;
                client.Open();
                
                // The unsigned probe for the disable handshake.
                DisableRequest request = new DisableRequest(null);
                ulong counter = 0;
                try
                {
                    DisableResponse srResponse = client.Disable(request);
                    result = srResponse.result;
                    message = srResponse.message;
                    // The session number returned here is the counter signed in the second step.
                    counter = srResponse.session;
                }
                catch (TimeoutException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    // Same rules as enable: a wrapped WebException becomes status text, and any
                    // other failure is rethrown.
                    if (e.InnerException != null)
                        if (e.InnerException is WebException)
                        {
                            WebException we = e.InnerException as WebException;
                            message = $"Status: {we.Status} Code: {(int?) (we.Response as HttpWebResponse)?.StatusCode} {(we.Response as HttpWebResponse)?.StatusCode}";
                        }
                        else
                            throw;
                    else
                        throw;
                }

                // Anything other than false with "not authenticated" on the probe ends the disable
                // as a handshake error.
                if (result) return new DeviceService.API.EnableRV(false, "Disable: API Authorization protocol error.");
                if (message != "not authenticated")
                    return new DeviceService.API.EnableRV(false, "Disable: API Authorization protocol error.");

                // The signature covers "welnenix+ServiceDisableLowLevelApi+" plus the session.
                // Session 12, for example, gives "welnenix+ServiceDisableLowLevelApi+12".
                using (HMACSHA1 hmacsha1 = new HMACSHA1(Encoding.UTF8.GetBytes(new NetworkCredential(string.Empty, apiKey).Password)))
                    request = new DisableRequest(Convert.ToBase64String(hmacsha1.ComputeHash(Encoding.UTF8.GetBytes("welnenix+ServiceDisableLowLevelApi+" + counter))));

                // Resets before the signed call so only its answer is reported.
                result = false;
                message = "";
                counter = 0;
                try
                {
                    DisableResponse srResponse = client.Disable(request);
                    result = srResponse.result;
                    message = srResponse.message;
                    counter = srResponse.session;
                    // A "not authorized" rejection becomes AuthenticationException and is rethrown
                    // to the caller, not returned.
                    if (!result && message == "not authorized")
                        throw new AuthenticationException();
                }
                catch (TimeoutException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    // A transport failure here keeps result false, so the receiver is left running
                    // below.
                    if (e.InnerException != null)
                        if (e.InnerException is WebException)
                        {
                            WebException we = e.InnerException as WebException;
                            message = $"Status: {we.Status} Code: {(int?) (we.Response as HttpWebResponse)?.StatusCode} {(we.Response as HttpWebResponse)?.StatusCode}";
                        }
                        else
                            throw;
                    else
                        throw;
                }

                #region Close callback response receiver / webservice host

                // Only a confirmed disable stops the receiver; a failed disable leaves the host
                // and subscription in place.
                if (result)
                {
                    // Unsubscribes first so no more events reach Service_OnReceive while the host
                    // is closing.
                    LLReceiver.ReceiverService.Instance.OnResponse -= ReceiverService_OnResponse;
                    // A faulted host is not closed, but its reference is still dropped below so
                    // the next enable creates a new one.
                    if (_serviceHost != null && _serviceHost.State != System.ServiceModel.CommunicationState.Faulted)
                    {
                        try
                        {
                            _serviceHost.Close();
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // Clearing the field lets a later enable open a fresh host.
                    _serviceHost = null;
                }

                #endregion
            }

            return new DeviceService.API.EnableRV(result, message);
        }

        /// <summary>
        /// Reads whether the low-level API is enabled and which callback URL the device holds.
        /// Unlike the other queries, every failure except a timeout is thrown as a ServiceException
        /// rather than returned as text.
        /// </summary>
        public DeviceService.API.StatusEnableRV Service_StatusLowLevelApi(string userName, string password)
        {
            var basicHttpBinding = new System.ServiceModel.BasicHttpBinding(System.ServiceModel.BasicHttpSecurityMode.TransportCredentialOnly)
            {
                Security = {Transport = {ClientCredentialType = System.ServiceModel.HttpClientCredentialType.Basic}}
            };

            using (SelnovikSCILAClient client = new SelnovikSCILAClient(basicHttpBinding, this._endpoint))
            {
                client.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(10);
                client.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromSeconds(10);
                client.ClientCredentials.UserName.UserName = userName;
                client.ClientCredentials.UserName.Password = password;
                client.Open();

                StatusEnableRequest request = new StatusEnableRequest();
                // Filled only on success; on failure the method throws, so a partly filled value
                // never reaches the caller.
                DeviceService.API.StatusEnableRV rv = new StatusEnableRV();
                try
                {
                    StatusEnableResponse srResponse = client.StatusEnable(request);
                    rv.Result = srResponse.Body.result.isEnabled;
                    rv.CallbackURL = srResponse.Body.result.callbackURL;
                }
                catch (TimeoutException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    if (e.InnerException != null)
                    {
                        if (e.InnerException is WebException)
                        {
                            WebException we = e.InnerException as WebException;
                            if (we.Status == WebExceptionStatus.ProtocolError)
                            {
                                // HTTP 403 is taken to mean the low-level service is switched off
                                // and gets its own message.
                                if ((we.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Forbidden)
                                {
                                    throw new DeviceService.ServiceException("The ll service is not enabled.");
                                }

                                // Any other HTTP protocol error becomes an exception carrying the
                                // status code, with the WebException as its inner exception.
                                throw new DeviceService.ServiceException("The service is currently not available. Code: " +
                                                       (int)(we.Response as HttpWebResponse).StatusCode, e.InnerException);
                            }
                        }

                        // Non-protocol web failures and other wrapped causes keep the outer
                        // message and attach the inner exception.
                        throw new DeviceService.ServiceException(e.Message, e.InnerException);
                    }

                    // With no inner exception, the whole original exception is attached.
                    throw new DeviceService.ServiceException(e.Message, e);
                }

                return rv;
            }
        }

        /// <summary>
        /// Sends one numbered command with an optional base64 payload. The reply comes back as a
        /// CmdRV that includes the payload as it was sent. Errors are thrown as ServiceException,
        /// with 403 reported as the service not being enabled.
        /// </summary>
        public override CmdRV Service_Command(ushort id, byte[] parameter)
        {
            // No client credential type or user name is set here, unlike the other calls, so the
            // command is sent without a Basic authentication header.
            var basicHttpBinding = new System.ServiceModel.BasicHttpBinding(System.ServiceModel.BasicHttpSecurityMode.TransportCredentialOnly);
            SelnovikSCILAClient client = new SelnovikSCILAClient(basicHttpBinding, this._endpoint);
            client.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(10);
            client.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromSeconds(10);
            client.Open();

            string param = null;
            if (parameter != null)
            {
                // A null parameter is sent as a null string; an empty array becomes an empty
                // base64 string.
                param = Convert.ToBase64String(parameter);
            }

            CommandRequest request = new CommandRequest(new CommandRequestBody(id, param));
            CommandReturnValue rv = new CommandReturnValue();
            try
            {
                rv =  client.Command(request).Body.result;
            }
            catch (TimeoutException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Checks the inner exception when there is one, otherwise the exception itself, so
                // a WebException is found in either position.
                if ((e.InnerException ?? e) is WebException)
                {
                    WebException we = (e.InnerException ?? e) as WebException;
                    // Only a 403 protocol error gets the "not enabled" message; everything else
                    // falls through to the general rethrow.
                    if (we.Status == WebExceptionStatus.ProtocolError &&
                        (we.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Forbidden)
                    {
                        throw new DeviceService.ServiceException("The ll service is not enabled.");
                    }
                }

                throw new DeviceService.ServiceException(e.Message, e);
            }
            finally
            {
                // Runs before any exception leaves the method, so the client is closed on every
                // path.
                client.Close();
            }

            byte[] returnData = null;

            // An empty, whitespace-only or null response payload leaves ResponseData null instead
            // of decoding an empty string.
            if (!System.String.IsNullOrWhiteSpace(rv.responseData))
            {
                // Throws FormatException if the device returns text that is not valid base64.
                returnData = Convert.FromBase64String(rv.responseData);
            }

            // ReturnCode is the device's code cast to int. InputData is the caller's own array,
            // passed back unchanged.
            return new CmdRV()
            {
                ReturnCode = (int)rv.returnCode, 
                SequenceNumber = rv.sequenceNumber, 
                McDuration = rv.mcDuration, 
                ResponseData = returnData,
                InputData = parameter
            };
        }

        /// <summary>
        /// Re-raises receiver events with this instance as sender; the event argument is passed
        /// through as it arrived.
        /// </summary>
        private void ReceiverService_OnResponse(object sender, ReceiverEventArgs e)
        {
            Service_OnReceive?.Invoke(this, e);
        }

        /// <summary>
        /// Runs the teardown only once. It unsubscribes from the shared receiver and closes and
        /// disposes the host, swallowing any errors, so Dispose does not throw because of a faulted
        /// host.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // The receiver is a shared singleton, so without unsubscribing it would keep
                    // this instance alive and keep raising its event.
                    LLReceiver.ReceiverService.Instance.OnResponse -= ReceiverService_OnResponse;
                    try
                    {
                        // Close is followed by Dispose; both are null-conditional, so an instance
                        // that was never enabled passes through without effect.
                        this._serviceHost?.Close();
                        ((IDisposable)this._serviceHost)?.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                    // Cleared even if closing threw, so nothing refers to the old host afterwards.
                    this._serviceHost = null;
                }
                // Set for both disposing and finalizer paths, which makes later enable or disable
                // calls throw ObjectDisposedException.
                this.disposedValue = true;
            }
            // The base class gets its own Dispose call on every invocation, including repeated
            // ones.
            base.Dispose(disposing);
        }
    }
}
