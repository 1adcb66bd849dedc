namespace ZalleDor
{
    /// <summary>
    /// TCP network logging options, read from the settings file: one server holds the log, the
    /// clients send their contacts to it.
    /// </summary>
    public static class NetworkLogging
    {
        public static bool TCPNetworkLogging = false;
        public static bool TCPNetworkClient = false;
        public static string TCPServerHost = "";
        public static int TCPServerPort = 1100;

        public static void LoadSettings()
        {
            TCPNetworkLogging = MainWorker.GetSetting("TCPNetworkLogging", false);
            TCPNetworkClient = MainWorker.GetSetting("TCPNetworkClient", false);
            TCPServerHost = MainWorker.GetSetting("TCPServerHost", "");
            TCPServerPort = MainWorker.GetSetting("TCPServerPort", 1100);
        }
    }
}
