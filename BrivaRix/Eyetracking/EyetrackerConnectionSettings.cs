using System;

namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// Network settings of an eye tracker: the local (client) end that receives data and the tracker's server
	/// </summary>
	public class EyetrackerConnectionSettings
	{
		private string clientIp, serverIp;
		private int clientPort, serverPort;

		public string ClientIp { get { return clientIp; } set { clientIp = value; onChanged(); } }
		public int ClientPort { get { return clientPort; } set { clientPort = value; onChanged(); } }
		public string ServerIp { get { return serverIp; } set { serverIp = value; onChanged(); } }
		public int ServerPort { get { return serverPort; } set { serverPort = value; onChanged(); } }

		/// <summary>
		/// Lets the settings panel show values set in code
		/// </summary>
		internal event Action Changed;

		private void onChanged()
		{
			if (Changed != null)
				Changed();
		}
	}
}
