/*
 * Requests a URL again and again until the returned text equals an expected response, waiting one
 * second between tries.
 */
namespace SOLVETRA.Net {
	public class RequestURLThreadObject {

		private string url;
		private bool suppressExceptionOutput;
		/// <summary>
		/// The "OK" default is always replaced, because the only constructor assigns
		/// awaitedResponse.
		/// </summary>
		private string awaitedResponse = "OK";

		public RequestURLThreadObject(string url, string awaitedResponse, bool suppressExceptionOutput) {

			this.url = url;
			this.awaitedResponse = awaitedResponse;
			this.suppressExceptionOutput = suppressExceptionOutput;

		}

		public string Url {
			get { return url; }
			set { url = value; }
		}

		public string AwaitedResponse {
			get { return awaitedResponse; }
			set { awaitedResponse = value; }
		}

		public bool SuppressExceptionOutput {
			get { return suppressExceptionOutput; }
			set { suppressExceptionOutput = value; }
		}

		/// <summary>
		/// Blocks the calling thread with no timeout or retry limit, and returns only once a
		/// response matches. The fields are read again on each pass.
		/// </summary>
		public void DoThread() {

			while ( true ) {

				string response = WebOperations.ReadWebpage(url, suppressExceptionOutput);

				//pokud je odpoved OK
				if ( response == awaitedResponse ) break;
				//jinak brat dalsi pres delay
				else System.Threading.Thread.Sleep(1000);
			}
		}

	}

}
