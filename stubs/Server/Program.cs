// Stand-in for the company's web API and chat server: the console entry, written for this project.
using System;
using System.Threading;

public static class Program
{
    /// <summary>dotnet run --project stubs/Server -- --port 5080 --data DIR [--chat-port N]</summary>
    public static void Main(string[] args)
    {
        int port = 5080, chatPort = 0;
        string data = "stubs/Server/data";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--port": port = int.Parse(args[i + 1]); break;
                case "--data": data = args[i + 1]; break;
                case "--chat-port": chatPort = int.Parse(args[i + 1]); break;
            }
        }
        var server = new StandInServer();
        server.Start(port, data, chatPort);
        Console.WriteLine($"Stand-in server on http://127.0.0.1:{server.Port}/ (chat port {server.ChatPort}), data {data}");
        var stop = new ManualResetEvent(false);
        Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
        stop.WaitOne();
        server.Stop();
    }
}
