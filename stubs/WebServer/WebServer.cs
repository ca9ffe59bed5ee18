// Stands in for the two web sites that the add-in downloads from, the NOAA NCDC WCT distribution
// (www1.ncdc.noaa.gov) and the Iowa Environmental Mesonet archive (mesonet.agron.iastate.edu).
// It listens on 127.0.0.1 as an HTTP proxy, reached through the http_proxy setting, and answers
// each request for http://HOST/PATH with the file ROOT/HOST/PATH, or 404 where there is none.
// Usage: WebServer.exe ROOT PORT (0 for a free port, which it prints)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

static class WebServer
{
    static void Main(string[] args)
    {
        string root = Path.GetFullPath(args[0]);
        TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[1]));
        listener.Start();
        Console.WriteLine("Listening on " + listener.LocalEndpoint);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client, root)).Start();
        }
    }

    static void Serve(TcpClient client, string root)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? "").Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }

            Uri url;
            string file = null;
            if (request.Length == 3 && Uri.TryCreate(request[1], UriKind.Absolute, out url))
                file = Path.Combine(root, url.Host + Uri.UnescapeDataString(url.AbsolutePath));
            byte[] body = file != null && File.Exists(file) ? File.ReadAllBytes(file) : null;
            string status = body != null ? "200 OK" : "404 Not Found";
            body = body ?? Encoding.ASCII.GetBytes("Not found\n");
            Console.WriteLine("{0} {1}", status, request.Length > 1 ? request[1] : "");

            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
