/*
 * Keeps an access token fresh by posting the stored JWT assertion to a token endpoint and storing
 * the returned access token and lifetime in SAMLTokens. Start runs a background task that waits
 * one minute, then repeatedly fetches the token and sleeps until five minutes before expiry, or 30
 * minutes, until Shutdown cancels it. A named system mutex, visible to other processes, lets only
 * one loop fetch at a time. AcquireAccessToken fetches once on demand under a separately named
 * mutex.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using FENDALIO.Settings;
using FENDALIO.Logging;

namespace LanbeLio.Client.SAML
{
	public class SAMLAccessTokenUpdateManager
	{
		private static SAMLAccessTokenUpdateManager _instance;
		/// <summary>
		/// Created lazily on first access, without locking.
		/// </summary>
		public static SAMLAccessTokenUpdateManager Default
		{
			get
			{
				if (_instance == null)
				{
					_instance = new SAMLAccessTokenUpdateManager();
				}
				return _instance;
			}
		}

		private Task updateTask;
		private CancellationTokenSource updateCancellationSource;

		private const string SESSION_ALREADY_STARTED = "Session is already started.";

		/// <summary>
		/// A finished, faulted or canceled task counts as inactive, so Start may be called again
		/// after the loop ends on its own.
		/// </summary>
		private bool IsActive
		{
			get
			{
				return (this.updateTask != null) && (this.updateTask.Status != TaskStatus.Canceled) &&
					(this.updateTask.Status != TaskStatus.Faulted) && (this.updateTask.Status != TaskStatus.RanToCompletion);
			}
		}

		public void Start()
		{
			if (IsActive)
				throw new InvalidOperationException(SESSION_ALREADY_STARTED);

			updateCancellationSource = new CancellationTokenSource();

			updateTask = new Task(delegate
			{
				Run(this.updateCancellationSource.Token);
			}, this.updateCancellationSource.Token).LogErrors();

			updateTask.Start();
		}

		public void Shutdown()
		{
			if (!IsActive)
				return;

			updateCancellationSource.Cancel();
			// Blocks until Run notices cancellation, which waits for any token request already in
			// progress.
			updateTask.Wait();
			updateTask = null;
		}

		private void Run(CancellationToken cancellationToken)
		{
			int updateInterval = 60000 ;
			Mutex mutex = new Mutex(false, "MELMEFEN.UpdateSAMLAccessToken");

			//Wait for initial interval
			cancellationToken.WaitHandle.WaitOne(updateInterval);

			while (true)
			{
				if (cancellationToken.IsCancellationRequested)
					break;

				bool mutexIsAcquired = false;
				try
				{

					try
					{
						mutexIsAcquired = mutex.WaitOne(TimeSpan.Zero);


						// If another thread or process holds the mutex at this instant, this loop
						// ends for good instead of trying again later.
						if (!mutexIsAcquired)
						{
							break;
						}
					}
					catch (AbandonedMutexException)
					{
						// After this exception the mutex is still owned by this thread, so it is
						// treated as acquired and released below.
						mutexIsAcquired = true;
					}


					if (mutexIsAcquired)
					{
						DoRetrieveToken();
					}
				}
				catch (Exception ex)
				{
					Logger.Default.Error(ex, "Error while retrieving SAML Token from Server");
				}
				finally
				{
					if (mutexIsAcquired)
					{
						// Released each round, so the mutex is held only during a fetch.
						mutex.ReleaseMutex();
					}
				}

				//Calculate the update time
				updateInterval = 1800000;  //30 mins

				// Example: expires_in 3600 gives (3600 - 300) * 1000 = 3,300,000 ms, about 55
				// minutes; 300 or less, including 0 after ClearTokens, keeps the 30-minute
				// default.
				if (SAMLTokens.Default.SP_SAML_AT_EXPIRE > 300)  //If token expires before 5 mins then call it 5 mins before instead of default interval  
				{
					updateInterval = (SAMLTokens.Default.SP_SAML_AT_EXPIRE - 300) * 1000;
				}

				//Wait till update time
				cancellationToken.WaitHandle.WaitOne(updateInterval);
			}
			mutex.Dispose();
		}

		private void DoRetrieveToken()
		{
			StringBuilder sbPostData = new StringBuilder();
			byte[] postData = null;
			Stream reqStream = null;
			StreamReader responseStreamReader = null;
			HttpWebRequest postRequest = null;
			WebResponse objResponse = null;

			try
			{
				// The endpoint URL and Basic credential come from SAMLTokens and are read on each
				// call.
				postRequest = (HttpWebRequest)WebRequest.Create(SAMLTokens.Default.SP_SAML_Excel_AT_URL);
				postRequest.Method = "POST";
				postRequest.Headers.Add(HttpRequestHeader.Authorization, "Basic " + SAMLTokens.Default.SP_SAML_Excel_AT_AuthorizationHeader);
				postRequest.ContentType = @"application/x-www-form-urlencoded";

				//Composing the string to post 
				const string PARAM_GRANT_TYPE = "grant_type=";
				const string PARAM_SCOPE = "&scope=";
				const string PARAM_ASSERTION = "&assertion=";


				sbPostData.Append(PARAM_GRANT_TYPE);
				sbPostData.Append(@"urn:ietf:params:oauth:grant-type:jwt-bearer");
				sbPostData.Append(PARAM_SCOPE);
				sbPostData.Append(@"UserProfile.me");
				sbPostData.Append(PARAM_ASSERTION);
				// The form body is grant_type, scope and assertion, with the stored JWT appended
				// as is.
				sbPostData.Append(SAMLTokens.Default.SP_SAML_JWT_COOKIE.ToString());

				postData = Encoding.UTF8.GetBytes(sbPostData.ToString());
				postRequest.ContentLength = postData.Length;

				reqStream = postRequest.GetRequestStream();
				reqStream.Write(postData, 0, postData.Length);
				reqStream.Close();

				objResponse = postRequest.GetResponse();

				// reqStream now holds the response stream, so the finally block closes it; the
				// request stream was already closed above.
				reqStream = objResponse.GetResponseStream();
				responseStreamReader = new StreamReader(reqStream);
				string responseString = responseStreamReader.ReadToEnd();

				if (!String.IsNullOrEmpty(responseString))
				{
					//Response from server: "{token_type":"Bearer","access_token":"<access-token>","expires_in":3600}"
					string[] getTokens = responseString.Replace("{", String.Empty).Replace("}", string.Empty).Replace("\"", string.Empty).Split(new[] {','});

					// Stripping braces and quotes and splitting on commas turns the reply into
					// key:value pieces such as access_token:abc and expires_in:3600.
					if (getTokens != null && getTokens.Length > 0)
					{
						foreach (string token in getTokens)
						{
							// Keys match case-insensitively and the value is everything after the
							// first colon; a non-numeric expires_in throws and is logged, and any
							// field already set in this loop stays set.
							if (token.ToUpperInvariant().StartsWith("EXPIRES_IN"))
							{
								SAMLTokens.Default.Set_SP_SAML_AT_EXPIRE(System.Convert.ToInt32(token.Substring(token.IndexOf(@":") + 1)));
							}

							if (token.ToUpperInvariant().StartsWith("ACCESS_TOKEN"))
							{
								SAMLTokens.Default.Set_SP_SAML_AT_COOKIE(token.Substring(token.IndexOf(@":") + 1));
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Default.Error(ex, "Error while retrieving SAML Token from Server");
			}
			finally
			{
				if (responseStreamReader != null)
				{
					responseStreamReader.Close();
				}

				if (reqStream != null)
				{
					reqStream.Close();
				}

				if (objResponse != null)
				{
					objResponse.Close();
				}

				if (postRequest != null)
				{
					postRequest = null;
				}
			}
		}

		public void AcquireAccessToken()
		{
			// This mutex is named differently from the background loop's, so it keeps only
			// concurrent on-demand calls apart; if another caller holds it, this call returns
			// without fetching.
			Mutex mutex = new Mutex(false, "MELMEFEN.UpdateSAMLAccessTokenOutsideOfBackgroundThread");
			bool mutexIsAcquired = false;
			try
			{
				try
				{
					mutexIsAcquired = mutex.WaitOne(TimeSpan.Zero);
				}
				catch (AbandonedMutexException)
				{
					mutexIsAcquired = true;
				}


				if (mutexIsAcquired)
				{
					DoRetrieveToken();
				}
			}
			catch (Exception ex)
			{
				Logger.Default.Error(ex, "Error while retrieving SAML Token from Server");
			}
			finally
			{
				if (mutexIsAcquired)
				{
					mutex.ReleaseMutex();
				}
				// A new mutex handle is created and disposed on every call.
				mutex.Dispose();
			}
		}

	}
}
