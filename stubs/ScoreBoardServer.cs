// Stand-in for the online contest score site, which can't be had here. It receives the score
// posts of WebContestStatusUploader on a loopback port, keeps them and prints each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace ZalleDor
{
    public class ScoreBoardServer
    {
        public List<string> Posts = new List<string>();
        public HttpListener Listener = new HttpListener();

        public static void Run(int port)
        {
            Start(port);
            Thread.Sleep(Timeout.Infinite);
        }

        public static ScoreBoardServer Start(int port)
        {
            ScoreBoardServer board = new ScoreBoardServer();
            board.Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            board.Listener.Start();
            Console.WriteLine("Score board on http://127.0.0.1:" + port + "/");
            new Thread(board.Serve) { IsBackground = true }.Start();
            return board;
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = Listener.GetContext();
                    string body = Uri.UnescapeDataString(new StreamReader(context.Request.InputStream).ReadToEnd().Replace('+', ' '));
                    Console.WriteLine(body);
                    Posts.Add(body);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // closed
            }
        }
    }
}
