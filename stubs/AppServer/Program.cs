// Part of the application-server stand-in (see Server.cs): the console program, listening where its App.config says
// until it is stopped.
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace AppServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string appServer = ConfigurationManager.AppSettings["appServerPrefix"] ?? "http://localhost:7001/json/";
            string updateServer = ConfigurationManager.AppSettings["updateServerPrefix"] ?? "http://localhost:7002/es3/";
            string data = ConfigurationManager.AppSettings["dataFolder"];
            if (string.IsNullOrEmpty(data))
            {
                data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppServerData");
            }

            var server = new Server(data, appServer, updateServer);
            server.Start();
            Console.WriteLine("Application server at {0}, update server at {1}, data in {2}", appServer, updateServer, data);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
