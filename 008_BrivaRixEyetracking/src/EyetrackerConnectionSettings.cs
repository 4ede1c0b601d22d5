namespace BrivaRix.Eyetracking
{
    /// <summary>
    /// Network settings of an eye tracker: the local (client) end that receives data and the tracker's server
    /// </summary>
    public class EyetrackerConnectionSettings
    {
        public string ClientIp { get; set; }
        public int ClientPort { get; set; }
        public string ServerIp { get; set; }
        public int ServerPort { get; set; }
    }
}
