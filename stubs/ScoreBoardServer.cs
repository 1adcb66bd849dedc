// Stand-in for the online contest score site, which can't be had here. It receives the score
// posts of WebContestStatusUploader on a loopback port, keeps them and prints each as it arrives.
// Start it on its own with: mono src/bin/Debug/net48/ZalleDor.exe --score-server 7301
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace ZalleDor
{
    public class ScoreBoardServer
    {
        // Form bodies of the posts, decoded, e.g. "call=K1ABC&qsos=12&...".
        public List<string> Posts = new List<string>();
        private HttpListener listener = new HttpListener();
        private bool print;

        public static void Run(int port)
        {
            Start(port).print = true;
            Console.WriteLine("Score board listening on http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public static ScoreBoardServer Start(int port)
        {
            ScoreBoardServer board = new ScoreBoardServer();
            board.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            board.listener.Start();
            new Thread(board.Serve) { IsBackground = true }.Start();
            return board;
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    string body = Uri.UnescapeDataString(new StreamReader(context.Request.InputStream).ReadToEnd().Replace('+', ' '));
                    lock (Posts)
                    {
                        Posts.Add(body);
                    }
                    if (print)
                    {
                        Console.WriteLine(DateTime.UtcNow.ToString("HH:mm:ss") + " " + context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + body);
                    }
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // stopped
            }
        }
    }
}
