// Stand-in for the ads-config server that AdsServerConfig asks (a game's server; not rebuilt). It listens on loopback
// only and is reached as an HTTP proxy (http_proxy=http://127.0.0.1:<port>), so the URL in the code stays. It answers
// GET /api/app/getConfig?app=<identifier> with that app's entry in a JSON data file, read on each request:
//   { "<identifier>": { "status": 1, "version": "1.0.0", "ads_enabled": 0 } }
// An app that the file does not list, or another request, gets 404.
// Usage: AdsConfigServer <port> <data file>
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Web;

public static class AdsConfigServer
{
    public static void Main(string[] args)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("Ads-config server stand-in on 127.0.0.1:" + args[0] + ", data in " + Path.GetFullPath(args[1]));
        Serve(listener, args[1]);
    }

    /// <summary>Answers one request a connection, until the listener is stopped.</summary>
    public static void Serve(TcpListener listener, string dataFile)
    {
        while (true)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            {
                Answer(stream, dataFile);
            }
        }
    }

    private static void Answer(NetworkStream stream, string dataFile)
    {
        StreamReader reader = new StreamReader(stream, Encoding.ASCII);
        // "GET http://ads-config.example/api/app/getConfig?app=... HTTP/1.1", as a proxy is asked; then the headers.
        string[] requestLine = reader.ReadLine().Split(' ');
        while (!string.IsNullOrEmpty(reader.ReadLine()))
        {
        }

        Uri target = new Uri(new Uri("http://localhost"), requestLine[1]);
        string app = HttpUtility.ParseQueryString(target.Query)["app"];
        string status = "404 Not Found";
        string body = "";
        using (JsonDocument data = JsonDocument.Parse(File.ReadAllText(dataFile)))
        {
            JsonElement config;
            if (requestLine[0] == "GET" && target.AbsolutePath == "/api/app/getConfig" && app != null &&
                data.RootElement.TryGetProperty(app, out config))
            {
                status = "200 OK";
                body = config.GetRawText();
            }
        }
        Console.WriteLine(requestLine[0] + " " + requestLine[1] + " -> " + status + " " + body);

        byte[] bodyBytes = Encoding.UTF8.GetBytes(body);
        stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: application/json\r\nContent-Length: " +
                                             bodyBytes.Length + "\r\nConnection: close\r\n\r\n"));
        stream.Write(bodyBytes);
    }
}
