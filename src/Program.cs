using System;
using System.Windows.Forms;

namespace ZalleDor
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // The stand-in servers of stubs/ start from the same program (see README).
            if (args.Length == 2 && args[0] == "--cluster-server")
            {
                DXClusterServer.Run(int.Parse(args[1]));
                return;
            }
            if (args.Length == 2 && args[0] == "--score-server")
            {
                ScoreBoardServer.Run(int.Parse(args[1]));
                return;
            }
            if (args.Length == 2 && args[0] == "--api-peer")
            {
                ApiPeerServer.Run(int.Parse(args[1]));
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
