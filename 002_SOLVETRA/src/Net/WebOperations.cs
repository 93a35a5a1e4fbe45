/*
 * Static HTTP helpers built on HttpWebRequest: DownloadFile streams a response body to a file, and
 * the ReadWebpage methods return the body as a string, or null on failure.
 * ReadWebpageAdvancedWithCookie hands its request back through a ref parameter, so a later call
 * can reuse its CookieContainer. ReadWebpage records the WebExceptionStatus of its last failure in
 * the shared static LastError. Most failures are logged through Log.Write rather than thrown.
 */
using System;
using System.Net;
using System.Text;
using System.IO;
using SOLVETRA.Debug;

namespace SOLVETRA.Net {
	public class WebOperations {
		/// <summary>
		/// Shared by all callers; only ReadWebpage writes it, and it resets it to Success on entry.
		/// </summary>
		static WebExceptionStatus lastError;

		public static WebExceptionStatus LastError {
			get { return lastError; }
			set { lastError = value; }
		}

		public static bool DownloadFile(string request, string outputFile) {
			HttpWebRequest httpWebRequest = null;
			return DownloadFile(request, outputFile, ref httpWebRequest);
		}

		/// <summary>
		/// A non-null httpWebRequest only lends its CookieContainer, and the ref is not reassigned
		/// here. Any exception, including a failed file create, is logged and gives false.
		/// </summary>
		public static bool DownloadFile(string request, string outputFile, ref HttpWebRequest httpWebRequest) {
			try {
				HttpWebRequest httpRequest = (HttpWebRequest)HttpWebRequest.Create(request);
				if (httpWebRequest != null)
					httpRequest.CookieContainer = httpWebRequest.CookieContainer;

				WebResponse webResponse = httpRequest.GetResponse();

				// Copies in 32768-byte chunks until Read returns 0; when outputFile is null, a
				// single Read of up to that many bytes is made and the data dropped.
				byte[] buffer = new byte[32768];
				using (System.IO.Stream inputStream = webResponse.GetResponseStream()) {
					if (outputFile != null) {
						using (FileStream outputStream = new FileStream(outputFile, FileMode.Create)) {
							int read;
							while ((read = inputStream.Read(buffer, 0, buffer.Length)) > 0)
								outputStream.Write(buffer, 0, read);
							outputStream.Close();
						}
					} else
						inputStream.Read(buffer, 0, buffer.Length);
					inputStream.Close();
				}
			} catch (Exception ex) {
				Log.Write(ex);
				return false;
			}
			return true;
		}

		public static string ReadWebpageViaPost(string request, string postData) {
			HttpWebRequest httpWebRequest = null;
			return ReadWebpageAdvancedWithCookie(request, null, null, true, ref httpWebRequest, postData);
		}

		/// <summary>
		/// user and password are never sent as credentials here; both being non-null only decides
		/// whether a cookie container is attached, a new one when httpWebRequest is null, otherwise
		/// the one taken from it.
		/// </summary>
		public static string ReadWebpageAdvancedWithCookie(string request, string user, string password, bool maskAsMozilla,
											ref HttpWebRequest httpWebRequest, string postData) {
			HttpWebRequest httpRequest = null;

			try {
				httpRequest = (HttpWebRequest)HttpWebRequest.Create(request);
			} catch (Exception) {
				return null;
			}

			HttpWebResponse httpResponse = null;

			try {
				if (user != null && password != null) {
					if (httpWebRequest == null) {
						httpRequest.CookieContainer = new CookieContainer();
					} else {
						httpRequest.CookieContainer = httpWebRequest.CookieContainer;
						if (System.Diagnostics.Debugger.IsAttached)
							System.Diagnostics.Debugger.Break();
					}
				}

				// Assigning Headers replaces the whole collection, so headers set earlier on this
				// request are lost; gzip and deflate bodies are decompressed automatically.
				if (maskAsMozilla) {
					WebHeaderCollection headers = new WebHeaderCollection();
					headers.Add("Accept-Language", "de");
					headers.Add("Accept-Encoding", "gzip, deflate, x-gzip, identity, *;q=0");
					headers.Add("Accept-Charset", "windows-1252, utf-8, utf-16, iso-8859-1;q=0.6, *;q=0.1");
					httpRequest.Headers = headers;
					httpRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
					httpRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; MSIE 5.5; Windows NT 5.1) Opera 7.03  [de]";
					httpRequest.Accept = "text/html, image/png, image/jpeg, image/gif, image/x-xbitmap, */*;q=0.1";
				}

				// A non-empty postData turns the request into a form POST; ContentLength has to be
				// set to the byte count of the code page 1252 encoding before the request stream
				// is opened.
				if (postData != null && postData.Length > 0) {
					httpRequest.Method = "POST";
					httpRequest.ContentType = "application/x-www-form-urlencoded";
					byte[] formitems = System.Text.Encoding.GetEncoding(1252).GetBytes(postData);
					httpRequest.ContentLength = formitems.Length;
					System.IO.Stream outputStream = httpRequest.GetRequestStream();
					outputStream.Write(formitems, 0, formitems.Length);
					outputStream.Close();
				}

				httpResponse = (HttpWebResponse)httpRequest.GetResponse();
			} catch (Exception ex) {
				Log.Write(ex);
				if (httpResponse != null)
					httpResponse.Close();
				return null;
			}

			// The ref is cleared before the status check, so a non-200 response leaves the caller
			// with null; only a 200 hands back this request for cookie reuse.
			httpWebRequest = null;

			// Any status other than 200 returns null, after the response is closed.
			if (httpResponse.StatusCode == HttpStatusCode.OK) {
				// The body is decoded as code page 1252 whatever charset the response declares,
				// with byte order mark detection off.
				System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(1252);
				StreamReader sr = new StreamReader(httpResponse.GetResponseStream(), encoding, false);
				string result = sr.ReadToEnd();
				httpResponse.Close();
				httpResponse = null;
				httpWebRequest = httpRequest;
				return result;
			} else {
				httpResponse.Close();
				return null;
			}
		}

		/// <summary>
		/// Unlike the cookie variant, sends user and password as a NetworkCredential and logs
		/// nothing on failure.
		/// </summary>
		public static string ReadWebpageAdvanced(string request, string user, string password, bool maskAsMozilla) {
			HttpWebRequest httpRequest = null;

			try {
				httpRequest = (HttpWebRequest)HttpWebRequest.Create(request);
			} catch (Exception) {
				return null;
			}

			HttpWebResponse httpResponse = null;

			try {
				if (user != null && password != null) {
					httpRequest.Credentials = new NetworkCredential(user, password);
				}

				if (maskAsMozilla) {
					WebHeaderCollection headers = new WebHeaderCollection();
					headers.Add("Accept-Language", "de");
					headers.Add("Accept-Encoding", "gzip, deflate, x-gzip, identity, *;q=0");
					headers.Add("Accept-Charset", "windows-1252, utf-8, utf-16, iso-8859-1;q=0.6, *;q=0.1");
					httpRequest.Headers = headers;
					httpRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
					httpRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; MSIE 5.5; Windows NT 5.1) Opera 7.03  [de]";
					httpRequest.Accept = "text/html, image/png, image/jpeg, image/gif, image/x-xbitmap, */*;q=0.1";
				}

				httpResponse = (HttpWebResponse)httpRequest.GetResponse();
			} catch (Exception) {
				if (httpResponse != null)
					httpResponse.Close();
				return null;
			}

			if (httpResponse.StatusCode == HttpStatusCode.OK) {
				System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(1252);
				StreamReader sr = new StreamReader(httpResponse.GetResponseStream(), encoding, false);
				string result = sr.ReadToEnd();
				httpResponse.Close();
				httpResponse = null;
				httpRequest = null;
				return result;
			} else {
				httpResponse.Close();
				return null;
			}
		}

		public static string ReadWebpage(string request, bool suppressExceptionOutput) {
			// Uses a 3000 ms timeout and code page 1252.
			return ReadWebpage(request, 3000, Encoding.GetEncoding(1252), suppressExceptionOutput);
		}

		public static string ReadWebpage(string request, int timeout, bool suppressExceptionOutput) {
			return ReadWebpage(request, timeout, Encoding.GetEncoding(1252), suppressExceptionOutput);
		}

		/// <summary>
		/// A non-200 status returns null with LastError still Success; only a WebException from
		/// GetResponse is stored there.
		/// </summary>
		public static string ReadWebpage(string request, int timeout, Encoding encoding, bool suppressExceptionOutput) {
			LastError = WebExceptionStatus.Success;

			HttpWebRequest httpRequest = null;

			try {
				httpRequest = (HttpWebRequest)HttpWebRequest.Create(request);
			} catch (Exception ex) {
				if (!suppressExceptionOutput)
					Log.Write(ex);

				return null;
			}

			HttpWebResponse httpResponse = null;

			// Timeout is in milliseconds and covers GetResponse; exceptions other than
			// WebException from this block are not caught and reach the caller.
			try {
				httpRequest.Timeout = timeout;
				httpResponse = (HttpWebResponse)httpRequest.GetResponse();
			} catch (WebException ex) {
				if (!suppressExceptionOutput)
					Log.Write(ex);

				LastError = ex.Status;

				if (httpResponse != null)
					httpResponse.Close();

				return null;
			}

			if (httpResponse.StatusCode == HttpStatusCode.OK) {
				string result = null;
				StreamReader sr;

				// A failure while reading the body is logged unless suppressed and yields null,
				// without changing LastError.
				try {
					sr = new StreamReader(httpResponse.GetResponseStream(), encoding, false);
					result = sr.ReadToEnd();

				} catch (Exception ex) {
					if (!suppressExceptionOutput)
						Log.Write(ex);

					httpResponse.Close();
					httpResponse = null;
					httpRequest = null;
					return null;
				}

				httpResponse.Close();
				httpResponse = null;
				httpRequest = null;
				return result;
			} else {
				httpResponse.Close();
				return null;
			}
		}

		#region TempTest
		/// <summary>
		/// Requires the browser to hold a loaded document with a body, since Document and Body are
		/// dereferenced directly.
		/// </summary>
		public static void SetAutoOverflow(System.Windows.Forms.WebBrowser webBrowser) {
			webBrowser.Document.Body.Style = "overflow:auto";
		}
		#endregion
	}
}
