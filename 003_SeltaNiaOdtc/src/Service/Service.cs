/*
 * Talks to a device's SOAP web service over HTTP with Basic credentials. Each remote operation
 * builds its own client, opens it, makes one or two calls and closes it. Simple queries return the
 * result or, on most failures, an error text, while timeouts are rethrown. Firmware, raw-data
 * update, and enabling or disabling the low-level API use a two-step handshake: an unsigned
 * request yields a session number, which is signed with HMAC-SHA1 keyed by the API key and sent
 * back with the payload. Enabling also starts a local WCF host whose ReceiverService responses are
 * forwarded through Service_OnReceive until disable or Dispose tears it down.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text;
using SeltaNia.LLReceiver;
using SeltaNia.DeviceService;
using SeltaNia.DeviceService.API;

namespace SeltaNia.Odtc.Service
{
    /// <summary>
    /// Every remote call reads the shared endpoint. Only the low-level API methods and Dispose
    /// touch the receiver host and the event subscription, so those two pieces of state always
    /// change together.
    /// </summary>
    public class Service : DeviceService.Service, IServiceInterface
    {
		/// <summary>
		/// Fixed in the constructor and reused for every client this instance creates.
		/// </summary>
		private readonly EndpointAddress _endpoint;
		/// <summary>
		/// Null until the first successful Service_EnableLowLevelApi opens it. It is reset to null
		/// on a failed start, a confirmed disable and Dispose, so the next enable builds a new
		/// host.
		/// </summary>
		private ServiceHost _serviceHost;
		/// <summary>
		/// Set by Dispose. Only the low-level enable and disable methods check it and throw
		/// ObjectDisposedException; the other calls do not.
		/// </summary>
		private bool disposedValue;

		#region Events

		/// <inheritdoc/>
		public override event EventHandler<ReceiverEventArgs> Service_OnReceive;

		#endregion

		#region Properties

		/// <summary>
		/// Return target service address. << Enter full address of the service. >> 
		/// </summary>
		public override string ServiceEndpoint
		{
			get
			{
				// Uri.ToString gives the unescaped form, so the text can differ from AbsoluteUri
				// when the address contains escaped characters.
				return _endpoint.Uri.ToString();
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// << Enter full address of the service >>
		/// </summary>
		/// <param name="serviceEndpointUri"></param>
		public Service(Uri serviceEndpointUri)
		{
			// No connection is made here; each call later creates a client against this address.
			_endpoint = new EndpointAddress(serviceEndpointUri);
		}
		#endregion

		#region Service_Functions

		/// <summary>
		/// Opens a zip package over the caller's stream, so repeated calls on the same MemoryStream
		/// add parts to one archive. A part already at the same path is deleted first, so the last
		/// buffer for a path wins. The archive is written to the stream when the package is
		/// disposed at the end of the using block.
		/// </summary>
		private void AddPartToPackage(Stream stream, Uri partUri, byte[] buffer)
		{
			using (Package package = Package.Open(stream, FileMode.OpenOrCreate))
			{
				Uri partUri_ = PackUriHelper.CreatePartUri(partUri);

				if (package.PartExists(partUri_))
					package.DeletePart(partUri_);

				// Parts are stored with an empty content type and normal compression.
				PackagePart part = package.CreatePart(partUri_, string.Empty, CompressionOption.Normal);
				using (MemoryStream memStream = new MemoryStream(buffer))
				using (Stream pStream = part.GetStream())
				{
					memStream.CopyTo(pStream);
				}
			}
		}
		/// <summary>
		/// Sends the date as its tick count in 100-nanosecond units, so only that number reaches
		/// the device and the value's Kind does not. For example, DateTime.MinValue plus one second
		/// is sent as 10000000.
		/// </summary>
		public bool Service_SetDateTime(string userName, string password, DateTime value)
		{
			ServiceOdtc.SelnovikODTCClient client =
				new ServiceOdtc.SelnovikODTCClient(
				new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly)
				{
					Security = { Transport = { ClientCredentialType = HttpClientCredentialType.Basic } }
				},
					_endpoint
				);
			client.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(10); // https may need more time to respond
			client.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromSeconds(10);

			client.ClientCredentials.UserName.UserName = userName;
			client.ClientCredentials.UserName.Password = password;

			client.Open();
			// Stays false when the call fails with anything other than a timeout, so false covers
			// both a refused and an unreachable device.
			bool returnValue = false;

			try
			{
				returnValue = client.SetDateTime(new ServiceOdtc.SetDateTimeRequest(value.Ticks)).result;
			}
			catch (TimeoutException)
			{
				// Timeouts escape to the caller; every other exception is swallowed and reported
				// as false.
				throw;
			}
			catch (Exception)
			{
			}
			finally
			{
				// Runs on success and failure alike. Open sits outside the try, so an exception
				// from Open propagates before this point is reached.
				client?.Close();
			}

			return returnValue;
		}
		/// <summary>
		/// Returns the device's configuration text, or on failure a message in its place, so
		/// callers can tell the two apart only by content.
		/// </summary>
		public string Service_GetConfiguration(string userName, string password)
		{
			ServiceOdtc.SelnovikODTCClient client =
				new ServiceOdtc.SelnovikODTCClient(
					new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly)
					{
						Security = { Transport = { ClientCredentialType = HttpClientCredentialType.Basic } }
					},
					_endpoint
					);
			client.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(10); // https may need more time to respond
			client.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromSeconds(10);

			client.ClientCredentials.UserName.UserName = userName;
			client.ClientCredentials.UserName.Password = password;

			client.Open();
			string returnValue = "";


			try
			{
				returnValue = client.Configuration(new ServiceOdtc.ConfigurationRequest()).Body.result;
			}
			catch (TimeoutException)
			{
				throw;
			}
			catch (Exception ex)
			{
				// HTTP failures arrive wrapped, with the WebException as the inner exception. For
				// an HTTP error status such as 401, the text ends in "Code: 401"; every other case
				// uses the outer exception's message.
				if (ex.InnerException != null)
				{
					if (ex.InnerException is WebException wex)
					{
						if (wex.Status == WebExceptionStatus.ProtocolError)
						{
							returnValue = "The service is currently not available. Code: " +
								((int)(wex.Response as HttpWebResponse)?.StatusCode);
						}
						else
						{
							returnValue = ex.Message;
						}
					}
					else
					{
						returnValue = ex.Message;
					}
				}
				else
				{
					returnValue = ex.Message;
				}
			}
			finally
			{
				client?.Close();
			}

			return returnValue;
		}
		/// <summary>
		/// Instance form of DeviceInfo, bound to this object's endpoint.
		/// </summary>
		public string Service_DeviceInfo(string userName, string password)
		{
			return DeviceInfo(userName, password, _endpoint);
		}

		/// <summary>
		/// Static, so a device can be queried by address without constructing a Service. Error
		/// handling matches Service_GetConfiguration.
		/// </summary>
		public static string DeviceInfo(string userName, string password, EndpointAddress endpoint)
		{
			ServiceOdtc.SelnovikODTCClient client =
				new ServiceOdtc.SelnovikODTCClient(
					new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly)
					{
						Security = { Transport = { ClientCredentialType = HttpClientCredentialType.Basic } }
					},
					endpoint
					);

			client.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(10); // https may need more time to respond
			client.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromSeconds(10);

			client.ClientCredentials.UserName.UserName = userName;
			client.ClientCredentials.UserName.Password = password;

			client.Open();
			string returnValue = "";

			try
			{
				returnValue = client.DeviceInfo(new ServiceOdtc.DeviceInfoRequest()).Body.result;
			}
			catch (TimeoutException)
			{
				throw;
			}
			catch (Exception ex)
			{
				if (ex.InnerException != null)
				{
					if (ex.InnerException is WebException wex)
					{
						if (wex.Status == WebExceptionStatus.ProtocolError)
						{
							returnValue = "The service is currently not available. Code: " +
								((int)(wex.Response as HttpWebResponse)?.StatusCode);
						}
						else
						{
							returnValue = ex.Message;
						}
					}
					else
					{
						returnValue = ex.Message;
					}
				}
				else
				{
					returnValue = ex.Message;
				}
			}
			finally
			{
				client?.Close();
			}

			return returnValue;
		}

		/// <summary>
		/// Validates the inputs, runs the handshake, packs the supplied files into one zip package,
		/// and sends it Base64-encoded together with a signature. At least one of fw, fuses and
		/// setupIni must be non-null.
		/// </summary>
		public UpdateRV Service_FirmwareUpdate(string userName, string password, byte[] fw, byte[] fuses, byte[] setupIni, SecureString apiKey)
		{
			if (userName == null)
				throw new ArgumentNullException(nameof(userName));
			if (password == null)
				throw new ArgumentNullException(nameof(password));
			if (fw == null && fuses == null && setupIni == null)
				throw new ArgumentException("fw, fuses and setupIni is null");
			if (apiKey == null)
				throw new ArgumentNullException(nameof(apiKey));

			BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);
			binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;

			bool returnValue = false;
			string errorText = "";
			string protocol = "";

			using (ServiceOdtc.SelnovikODTCClient client =
					new ServiceOdtc.SelnovikODTCClient(
					binding,
					_endpoint
					)
				)
			{
				// Longer limits than the 10-second query calls, because the second request carries
				// the whole package.
				client.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(120);
				client.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromMinutes(10); // https may need more time to respond


				client.ClientCredentials.UserName.UserName = userName;
				client.ClientCredentials.UserName.Password = password;

				client.Open();

				// Prefix of the string that gets signed; the session number from the first reply
				// is appended to it.
				string protocolString = "welnenix+UpdateFirmware+";
				// First step: a request with no package and no signature. The device is expected
				// to answer "not authenticated" with a session number in protocol.
				ServiceOdtc.FirmwareRequest request = new ServiceOdtc.FirmwareRequest(new ServiceOdtc.FirmwareRequestBody(null, null));

				ServiceOdtc.FirmwareResponse response = null;

				try
				{
					response = client.Firmware(request);
					returnValue = response.Body.result.result;
					errorText = response.Body.result.message;
					protocol = response.Body.result.protocol;
				}
				catch (TimeoutException)
				{
					throw;
				}
				catch (Exception ex)
				{
					if (ex.InnerException != null)
					{
						if (ex.InnerException is WebException wex)
						{
							if (wex.Status == WebExceptionStatus.ProtocolError)
							{
								errorText = "The service is currently not available. Code: " +
									(int)(wex.Response as HttpWebResponse)?.StatusCode;
							}
							else
							{
								errorText = ex.Message;
							}
						}
						else
						{
							errorText = ex.Message;
						}
					}
					else
					{
						errorText = ex.Message;
					}

					// Any non-timeout failure in the first step ends the update with its error
					// text.
					return new UpdateRV(false, errorText, protocol);
				}

				// A success reply to the unsigned request does not fit the handshake, so it is
				// reported as a protocol error.
				if (returnValue)
				{
					return new UpdateRV(false, "Firmware Update: API Authorization protocol error.");
				}
				else
				{
					if (errorText == "not authenticated")
					{
						// The session must parse as an unsigned 64-bit number and is then
						// reformatted. For example, "0042" becomes 42 and the signed string ends
						// in "+42", while "-1" or an empty value returns a protocol error.
						if (ulong.TryParse(protocol, out ulong session))
						{
							protocolString += session.ToString();
						}
						else
						{
							return new UpdateRV(false, "Firmware Update: API Authorization protocol error.");
						}
					}
					else
					{
						return new UpdateRV(false, "Firmware Update: API Authorization protocol error.");
					}
				}

				// The three files share one in-memory archive under fixed part paths, and only
				// non-null inputs are added.
				using (MemoryStream package = new MemoryStream())
				{
					if (fw != null)
						AddPartToPackage(package, new Uri(".\\uC\\fw.srec", UriKind.Relative), fw);
					if (fuses != null)
						AddPartToPackage(package, new Uri(".\\uC\\fuses.fus", UriKind.Relative), fuses);
					if (setupIni != null)
						AddPartToPackage(package, new Uri(".\\uC\\setup.ini", UriKind.Relative), setupIni);
					package.Flush();

					if (package.Length == 0)
					{
						return new UpdateRV(false, "Firmware Update: No content, nothing to update.");
					}

					string encodedPackage = Convert.ToBase64String(package.ToArray());
					string signature;

					// The API key is read back as a plain string through NetworkCredential and
					// used as UTF-8 HMAC key bytes. The 20-byte SHA-1 digest becomes a
					// 28-character Base64 signature.
					using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(new NetworkCredential(string.Empty, apiKey).Password)))
					{
						signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(protocolString)));
						request = new ServiceOdtc.FirmwareRequest(new ServiceOdtc.FirmwareRequestBody(encodedPackage, signature));
					}

					// Cleared so the returned values reflect only the second reply.
					returnValue = false;
					errorText = protocol = "";


					try
					{
						response = client.Firmware(request);
						returnValue = response.Body.result.result;
						errorText = response.Body.result.message;

						// A rejected signature is raised as AuthenticationException, and the catch
						// below lets it through to the caller instead of turning it into error
						// text.
						if (!returnValue && errorText == "not authorized")
						{
							throw new System.Security.Authentication.AuthenticationException();
						}

						protocol = response.Body.result.protocol;
					}
					catch (System.Security.Authentication.AuthenticationException)
					{
						throw;
					}
					catch (TimeoutException)
					{
						throw;
					}
					catch (Exception ex)
					{
						if (ex.InnerException != null)
						{
							if (ex.InnerException is WebException wex)
							{
								if (wex.Status == WebExceptionStatus.ProtocolError)
								{
									errorText = "The service is currently not available. Code: " +
										(int)(wex.Response as HttpWebResponse)?.StatusCode;
								}
								else
								{
									errorText = ex.Message;
								}
							}
							else
							{
								errorText = ex.Message;
							}
						}
						else
						{
							errorText = ex.Message;
						}
					}
				}
			}

			// Reached after the second request, whether it succeeded or its failure was turned
			// into errorText.
			return new UpdateRV(returnValue, errorText, protocol);

		}

		/// <summary>
		/// Same handshake as Service_FirmwareUpdate, but the raw data is sent Base64-encoded
		/// without packaging. Empty data fails before any network call. A null user name or
		/// password throws only after the client has been created.
		/// </summary>
		public UpdateRV Service_AnyUpdate(string userName, string password, byte[] data, SecureString apiKey)
		{
			if (data == null)
				throw new ArgumentNullException(nameof(data));
			if (apiKey == null)
				throw new ArgumentNullException(nameof(apiKey));
			if (data.Length == 0)
			{
				return new UpdateRV(false, "Any Update: No content, nothing to update.");
			}

			BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);
			binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;

			bool returnValue = false;
			string errorText = "";
			string protocol = "";

			using (ServiceOdtc.SelnovikODTCClient client =
					new ServiceOdtc.SelnovikODTCClient(
					binding,
					_endpoint
					)
				)
			{
				// Allows 300 seconds to send, more than the firmware upload does.
				client.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(300);
				client.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromMinutes(10); // https may need more time to respond

				client.ClientCredentials.UserName.UserName = userName ?? throw new ArgumentNullException(nameof(userName));
				client.ClientCredentials.UserName.Password = password ?? throw new ArgumentNullException(nameof(password));

				client.Open();

				// The session number from the first reply is appended to this prefix before
				// signing.
				string protocolString = "welnenix+UpdateAny+";
				ServiceOdtc.UpdateRequest request = new ServiceOdtc.UpdateRequest(new ServiceOdtc.UpdateRequestBody(null, null));

				ServiceOdtc.UpdateResponse response = null;

				try
				{
					response = client.Update(request);
					returnValue = response.Body.result.result;
					errorText = response.Body.result.message;
					protocol = response.Body.result.protocol;
				}
				catch (TimeoutException)
				{
					throw;
				}
				catch (Exception ex)
				{
					if (ex.InnerException != null)
					{
						if (ex.InnerException is WebException wex)
						{
							if (wex.Status == WebExceptionStatus.ProtocolError)
							{
								errorText = "The service is currently not available. Code: " +
									(int)(wex.Response as HttpWebResponse)?.StatusCode;
							}
							else
							{
								errorText = ex.Message;
							}
						}
						else
						{
							errorText = ex.Message;
						}
					}
					else
					{
						errorText = ex.Message;
					}

					return new UpdateRV(false, errorText, protocol);
				}

				// As in the firmware path, the upload continues only after an unsuccessful "not
				// authenticated" reply with a numeric session.
				if (returnValue)
				{
					return new UpdateRV(false, "Any Update: API Authorization protocol error.");
				}
				else
				{
					if (errorText == "not authenticated")
					{
						if (ulong.TryParse(protocol, out ulong session))
						{
							protocolString += session.ToString();
						}
						else
						{
							return new UpdateRV(false, "Any Update: API Authorization protocol error.");
						}
					}
					else
					{
						return new UpdateRV(false, "Any Update: API Authorization protocol error.");
					}
				}

				if (data == null || data.Length == 0)
				{
					return new UpdateRV(false, "Any Update: No content, nothing to update.");
				}

				string encodedPackage = Convert.ToBase64String(data);
				string signature;

				using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(new NetworkCredential(string.Empty, apiKey).Password)))
				{
					signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(protocolString)));
					request = new ServiceOdtc.UpdateRequest(new ServiceOdtc.UpdateRequestBody(encodedPackage, signature));
				}

				returnValue = false;
				errorText = protocol = "";


				// Unlike the firmware path, protocol is read before the authorization check. There
				// is also no separate TimeoutException catch here, so a timeout in this step
				// becomes error text.
				try
				{
					response = client.Update(request);
					returnValue = response.Body.result.result;
					errorText = response.Body.result.message;
					protocol = response.Body.result.protocol;
					if (!returnValue && errorText == "not authorized")
					{
						throw new System.Security.Authentication.AuthenticationException();
					}
				}
				catch (System.Security.Authentication.AuthenticationException)
				{
					throw;
				}
				catch (Exception ex)
				{
					if (ex.InnerException != null)
					{
						if (ex.InnerException is WebException wex)
						{
							if (wex.Status == WebExceptionStatus.ProtocolError)
							{
								errorText = "The service is currently not available. Code: " +
									(int)(wex.Response as HttpWebResponse)?.StatusCode;
							}
							else
							{
								errorText = ex.Message;
							}
						}
						else
						{
							errorText = ex.Message;
						}
					}
					else
					{
						errorText = ex.Message;
					}
				}
			}

			return new UpdateRV(returnValue, errorText, protocol);
		}

		/// <summary>
		/// Enables without a callback address.
		/// </summary>
		public EnableRV Service_EnableLowLevelApi(string userName, string password, SecureString apiKey)
		{
			return Service_EnableLowLevelApi(userName, password, null, apiKey);
		}

		/// <summary>
		/// Starts the local receiver host if needed, then runs the enable handshake. The callback's
		/// absolute URI, if one is given, goes into the signed second request. Later calls on the
		/// same instance reuse the open host.
		/// </summary>
		public EnableRV Service_EnableLowLevelApi(string userName, string password, Uri callback, SecureString apiKey)
		{
			if (disposedValue) { throw new System.ObjectDisposedException(GetType().FullName); }

			try
			{
				// Subscribes before the host opens; both failure branches below detach the handler
				// again, so a failed start leaves no subscription behind.
				if (_serviceHost == null)
				{
					ReceiverService.Instance.OnResponse += ReceiverService_OnResponse;

					// Listens on a fixed local HTTP address on port 7071. Opening it can fail with
					// AddressAccessDeniedException when the process lacks permission for that URL.
					_serviceHost = new ServiceHost(ReceiverService.Instance, new Uri("http://localhost:7071/LLReceiver"));

					// Publishes service metadata over HTTP GET at the host address.
					ServiceMetadataBehavior metadataBehavior = new ServiceMetadataBehavior
					{
						HttpGetEnabled = true
					};
					_serviceHost.Description.Behaviors.Add(metadataBehavior);
					_serviceHost.Open();
				}
			}
			catch (AddressAccessDeniedException)
			{
				// Access denied is rethrown to the caller, and the host reference is dropped
				// without calling Close.
				ReceiverService.Instance.OnResponse -= ReceiverService_OnResponse;
				_serviceHost = null;
				throw;
			}
			catch (Exception ex)
			{
				ReceiverService.Instance.OnResponse -= ReceiverService_OnResponse;

				// Close on a faulted host throws, so only a host not in the Faulted state is
				// closed, and any error from Close is ignored.
				if (_serviceHost != null && _serviceHost.State != CommunicationState.Faulted)
				{
					try
					{
						_serviceHost.Close();
					}
					catch (Exception)
					{
					}
				}

				_serviceHost = null;
				// The inner exception text is appended when there is one; otherwise only the fixed
				// sentence is returned.
				return new EnableRV(false, "Could not start response receiver." + ex.InnerException?.ToString());
			}


			BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);
			binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;

			bool returnValue = false;
			string errorText = "";

			using (ServiceOdtc.SelnovikODTCClient client =
					new ServiceOdtc.SelnovikODTCClient(
					binding,
					_endpoint
					)
				)
			{
				client.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(10);
				client.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromSeconds(10); // https may need more time to respond

				client.ClientCredentials.UserName.UserName = userName;
				client.ClientCredentials.UserName.Password = password;

				client.Open();

				ServiceOdtc.EnableRequest request = new ServiceOdtc.EnableRequest(null, null);

				// Stays 0 if the first call fails. Such a failure leaves an error text other than
				// "not authenticated", so the method stops before signing.
				ulong session = 0;
				try
				{
					ServiceOdtc.EnableResponse response = client.Enable(request);
					returnValue = response.result;
					errorText = response.message;
					session = response.session;
				}
				catch (TimeoutException)
				{
					throw;
				}
				catch (Exception ex)
				{
					// Unlike the query calls, only WebException failures become text, as "Status:
					// X Code: N" with N the HTTP status when a response exists. Any other
					// exception is rethrown.
					if (ex.InnerException != null)
					{
						if (ex.InnerException is WebException wex)
						{
							if (!(wex.Response is HttpWebResponse response))
							{
								errorText = string.Format("Status: {0}", wex.Status);
							}
							else
							{
								errorText = string.Format("Status: {0} Code: {1}", wex.Status, (int)response.StatusCode);
							}
						}
						else
						{
							throw;
						}
					}
					else
					{
						throw;
					}
				}

				if (returnValue)
				{
					return new EnableRV(false, "Enable: API Authorization protocol error.");
				}
				else
				{
					// Continues only when the device refused the unsigned request with "not
					// authenticated".
					if (errorText != "not authenticated")
					{
						return new EnableRV(false, "Enable: API Authorization protocol error.");
					}
				}

				string signature;

				using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(new NetworkCredential(string.Empty, apiKey).Password)))
				{
					// The signed string is the fixed prefix plus the decimal session; for example,
					// session 7 gives a string ending in "+7".
					signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes("welnenix+ServiceEnableLowLevelApi+" + session.ToString())));
				}

				// A null callback is sent as null.
				request = new ServiceOdtc.EnableRequest(callback?.AbsoluteUri, signature);

				returnValue = false;
				errorText = "";
				session = 0;


				try
				{
					ServiceOdtc.EnableResponse response = client.Enable(request);
					returnValue = response.result;
					errorText = response.message;
					session = response.session;

					// The generic catch below rethrows this AuthenticationException, because it
					// has no inner exception.
					if (!returnValue && errorText == "not authorized")
					{
						throw new System.Security.Authentication.AuthenticationException();
					}
				}
				catch (TimeoutException)
				{
					throw;
				}
				catch (Exception ex)
				{
					if (ex.InnerException != null)
					{
						if (ex.InnerException is WebException wex)
						{
							// When there is no HTTP response, both code fields are empty, leaving
							// only the status name filled in.
							errorText = string.Format("Status: {0} Code: {1} {2}",
								wex.Status, (int?)(wex.Response as HttpWebResponse)?.StatusCode, (wex.Response as HttpWebResponse)?.StatusCode);
						}
						else
						{
							throw;
						}
					}
					else
					{
						throw;
					}
				}
			}

			return new EnableRV(returnValue, errorText);
		}

		/// <summary>
		/// Runs the disable handshake. Only when the device confirms does it stop the local
		/// receiver host and detach the event handler.
		/// </summary>
		public EnableRV Service_DisableLowLevelApi(string userName, string password, SecureString apiKey)
		{
			if (disposedValue) { throw new System.ObjectDisposedException(GetType().FullName); }

			try
			{
				// Reading Length turns a disposed SecureString into an ArgumentException before
				// any network call is made.
				System.Diagnostics.Trace.WriteLine(apiKey.Length); // fail if object disposed
			}
			catch (ObjectDisposedException ex)
			{
				throw new ArgumentException("Object dispoded.", nameof(apiKey), ex);
			}

			BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);
			binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;

			bool returnValue = false;
			string errorText = "";

			using (ServiceOdtc.SelnovikODTCClient client =
					new ServiceOdtc.SelnovikODTCClient(
					binding,
					_endpoint
					)
				)
			{
				client.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(10);
				client.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromSeconds(10); // https may need more time to respond

				client.ClientCredentials.UserName.UserName = userName;
				client.ClientCredentials.UserName.Password = password;

				client.Open();

				ServiceOdtc.DisableRequest request = new ServiceOdtc.DisableRequest(null);

				// Unlike enable, the first reply's message is not compared. Any unsuccessful first
				// step, including a WebException turned into text, leads to signing with the
				// session then held, which is 0 after a failure.
				ulong session = 0;
				try
				{
					ServiceOdtc.DisableResponse response = client.Disable(request);
					returnValue = response.result;
					errorText = response.message;
					session = response.session;
				}
				catch (TimeoutException)
				{
					throw;
				}
				catch (Exception ex)
				{
					if (ex.InnerException != null)
					{
						if (ex.InnerException is WebException wex)
						{
							if (!(wex.Response is HttpWebResponse response))
							{
								errorText = string.Format("Status: {0}", wex.Status);
							}
							else
							{
								errorText = string.Format("Status: {0} Code: {1}", wex.Status, (int)response.StatusCode);
							}
						}
						else
						{
							throw;
						}
					}
					else
					{
						throw;
					}
				}

				if (returnValue)
				{
					return new EnableRV(false, "Disable: API Authorization protocol error.");
				}


				using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(new NetworkCredential(string.Empty, apiKey).Password)))
				{
					// The signature covers the disable prefix plus the session number, and the
					// request carries only that signature.
					request = new ServiceOdtc.DisableRequest(Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes("welnenix+ServiceDisableLowLevelApi+" + session.ToString()))));
				}

				returnValue = false;
				errorText = "";
				session = 0;


				try
				{
					ServiceOdtc.DisableResponse response = client.Disable(request);
					returnValue = response.result;
					errorText = response.message;
					session = response.session;

					if (!returnValue && errorText == "not authorized")
					{
						throw new System.Security.Authentication.AuthenticationException();
					}
				}
				catch (TimeoutException)
				{
					throw;
				}
				catch (Exception ex)
				{
					if (ex.InnerException != null)
					{
						if (ex.InnerException is WebException wex)
						{
							errorText = string.Format("Status: {0} Code: {1} {2}",
								wex.Status, (int?)(wex.Response as HttpWebResponse)?.StatusCode, (wex.Response as HttpWebResponse)?.StatusCode);
						}
						else
						{
							throw;
						}
					}
					else
					{
						throw;
					}
				}

				// Teardown mirrors the failure path of enable: detach the handler, close the host
				// unless it is faulted, ignore close errors, then forget the host.
				if (returnValue)
				{
					ReceiverService.Instance.OnResponse -= ReceiverService_OnResponse;

					if (_serviceHost != null && _serviceHost.State != CommunicationState.Faulted)
					{
						try
						{
							_serviceHost.Close();
						}
						catch (Exception)
						{
						}
					}

					_serviceHost = null;
				}
			}

			return new EnableRV(returnValue, errorText);
		}

		/// <summary>
		/// Reads whether the low-level API is on and its callback URL. Every failure except a
		/// timeout becomes a ServiceException, with HTTP 403 meaning the API is not enabled.
		/// </summary>
		public StatusEnableRV Service_StatusLowLevelApi(string userName, string password)
		{
			BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);
			binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;

			using (ServiceOdtc.SelnovikODTCClient client =
					new ServiceOdtc.SelnovikODTCClient(
					binding,
					_endpoint
					)
				)
			{
				client.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(10);
				client.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromSeconds(10); // https may need more time to respond

				client.ClientCredentials.UserName.UserName = userName;
				client.ClientCredentials.UserName.Password = password;

				client.Open();

				ServiceOdtc.StatusEnableRequest request = new ServiceOdtc.StatusEnableRequest();

				StatusEnableRV returnValue = new StatusEnableRV();

				try
				{
					ServiceOdtc.StatusEnableResponse response = client.StatusEnable(request);
					returnValue.Result = response.Body.result.isEnabled;
					returnValue.CallbackURL = response.Body.result.callbackURL;
				}
				catch (TimeoutException)
				{
					throw;
				}
				catch (Exception ex)
				{
					if (ex.InnerException != null)
					{
						if (ex.InnerException is WebException wex)
						{
							if (wex.Status == WebExceptionStatus.ProtocolError)
							{
								if ((wex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Forbidden)
								{
									throw new ServiceException("The ll service is not enabled.");
								}

								throw new ServiceException("The service is currently not available. Code: " +
									(int)(wex.Response as HttpWebResponse)?.StatusCode, ex.InnerException);
							}

							throw new ServiceException(ex.Message, ex.InnerException);
						}

						throw new ServiceException(ex.Message, ex.InnerException);
					}

					throw new ServiceException(ex.Message, ex);
				}

				return returnValue;
			}
		}



		/// <summary>
		/// Send a command to service.
		/// </summary>
		/// <param name="id">command id.</param>
		/// <param name="parameter">command parameter.</param>
		/// <returns>Command return value.</returns>
		public override CmdRV Service_Command(ushort id, byte[] parameter)
		{
			// This binding sets no client credential type, and no user name is supplied.
			ServiceOdtc.SelnovikODTCClient client =
				new ServiceOdtc.SelnovikODTCClient(
					new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly),
					_endpoint
					);
			client.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(10); // https may need more time to respond
			client.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromSeconds(10);
			client.Open();



			// A null parameter is sent as null data rather than as an empty string.
			string data = null;
			// Convert input data to base64
			if (parameter != null)
				data = Convert.ToBase64String(parameter);

			// Send message
			ServiceOdtc.CommandRequest message = new ServiceOdtc.CommandRequest(new ServiceOdtc.CommandRequestBody(id, data));

			// Get return value
			ServiceOdtc.CommandReturnValue response = new ServiceOdtc.CommandReturnValue();

			try
			{
				response = client.Command(message).Body.result;
			}
			catch (TimeoutException)
			{
				throw;
			}
			catch (Exception ex)
			{
				// Handles a WebException thrown directly or wrapped one level deep. Only HTTP 403
				// gets its own message; everything else is wrapped in a ServiceException with the
				// original exception as inner.
				if (ex.InnerException != null || ex is WebException)
				{
					if ((ex.InnerException ?? ex) is WebException wex)
					{
						if (wex.Status == WebExceptionStatus.ProtocolError)
						{
							if ((wex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Forbidden)
							{
								throw new ServiceException("The ll service is not enabled.");
							}
						}
					}
				}

				throw new ServiceException(ex.Message, ex);
			}
			finally
			{
				client?.Close();
			}

			// Null or whitespace response data gives null ResponseData. Any other text must be
			// valid Base64, or FromBase64String throws.
			byte[] responseData = null;
			if (!string.IsNullOrWhiteSpace(response.responseData))
			{
				responseData = Convert.FromBase64String(response.responseData);
			}

			// InputData hands the caller's own parameter array back alongside the reply fields.
			return new CmdRV()
			{
				ReturnCode = (int)response.returnCode,
				SequenceNumber = response.sequenceNumber,
				McDuration = response.mcDuration,
				ResponseData = responseData,
				InputData = parameter
			};
		}

		/// <summary>
		/// Re-raises receiver responses with this Service as the sender; nothing happens when no
		/// one has subscribed.
		/// </summary>
		private void ReceiverService_OnResponse(object sender, ReceiverEventArgs e)
		{
			Service_OnReceive?.Invoke(this, e);
		}

		/// <summary>
		/// Detaches the handler even if no host was ever opened, closes and disposes the host while
		/// ignoring errors, then marks the object disposed. Repeat calls skip all of this.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					ReceiverService.Instance.OnResponse -= ReceiverService_OnResponse;
					try
					{
						_serviceHost?.Close();
						((IDisposable)_serviceHost)?.Dispose();
					}
					catch (Exception)
					{
					}

					_serviceHost = null;
				}

				disposedValue = true;
			}

			// Reached on every call, including repeats after the first disposal.
			base.Dispose(disposing);
		}
		#endregion
	}
}
