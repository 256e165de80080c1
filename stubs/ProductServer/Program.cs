// Stand-in for the vendor's product server: a tiny HTTP/1.x server on 127.0.0.1, reached as a proxy
// (http_proxy). It answers the update query from its arguments (an error document without a version) and
// refuses every activation: it never hands out a licence.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;

namespace ProductServer {
  public class Server {
    TcpListener listener;
    string version, url;

    /// <summary>Starts listening on 127.0.0.1 (port 0 = any free port) and returns the port.</summary>
    public int Start (int port, string version, string url) {
      this.version = version;
      this.url = url;
      listener = new TcpListener(IPAddress.Loopback, port);
      listener.Start();
      new Thread(Serve) { IsBackground = true }.Start();
      return ((IPEndPoint) listener.LocalEndpoint).Port;
    }

    public void Stop () { listener.Stop(); }

    void Serve () {
      while (true) {
        TcpClient client;
        try { client = listener.AcceptTcpClient(); } catch (Exception) { return; }
        ThreadPool.QueueUserWorkItem(_ => Handle(client));
      }
    }

    void Handle (TcpClient client) {
      try {
        using (client) {
          NetworkStream stream = client.GetStream();
          stream.ReadTimeout = 5000;
          StreamReader reader = new StreamReader(stream, Encoding.ASCII);
          string requestLine = reader.ReadLine();
          while (!string.IsNullOrEmpty(reader.ReadLine())) { }
          string[] answer = Answer(requestLine);
          byte[] body = Encoding.UTF8.GetBytes(answer[2]);
          byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + answer[0] + "\r\nContent-Type: " + answer[1] +
            "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
          stream.Write(head, 0, head.Length);
          stream.Write(body, 0, body.Length);
        }
      } catch (IOException) { }
    }

    /// <summary>Status, content type and body for a request line such as `GET http://host/path?query HTTP/1.1`.</summary>
    string[] Answer (string requestLine) {
      string[] parts = (requestLine ?? "").Split(' ');
      if (parts.Length < 3) return new[] { "400 Bad Request", "text/plain", "Bad request" };
      string target = parts[1];
      Uri uri;
      if (!target.StartsWith("/") && Uri.TryCreate(target, UriKind.Absolute, out uri)) target = uri.PathAndQuery;
      int q = target.IndexOf('?');
      string path = q < 0 ? target : target.Substring(0, q);
      string query = q < 0 ? "" : target.Substring(q + 1);
      foreach (string pair in query.Split('&')) {
        if (WebUtility.UrlDecode(pair) == "action=activate") {
          return new[] { "403 Forbidden", "text/xml; charset=utf-8",
            "<error><desc>The product key is not valid.</desc></error>" };
        }
      }
      if (path == "/productAPI/game-suite") {
        if (version == null) return new[] { "404 Not Found", "text/xml; charset=utf-8", "<error><desc>No such product.</desc></error>" };
        return new[] { "200 OK", "text/xml; charset=utf-8", "<product><currentVersion>" + SecurityElement.Escape(version) +
          "</currentVersion><updateURL>" + SecurityElement.Escape(url) + "</updateURL></product>" };
      }
      return new[] { "404 Not Found", "text/plain", "Not found" };
    }
  }

  public static class Program {
    public static int Main (string[] args) {
      int port = 0;
      string version = "1.1.0", url = "http://games-site.example/";
      for (int i = 0; i < args.Length; i += 2) {
        string value = i + 1 < args.Length ? args[i + 1] : null;
        if (value != null && args[i] == "--port") port = int.Parse(value);
        else if (value != null && args[i] == "--version") version = value;
        else if (value != null && args[i] == "--url") url = value;
        else { Console.Error.WriteLine("usage: ProductServer [--port N] [--version V] [--url U]"); return 2; }
      }
      int actual = new Server().Start(port, version, url);
      Console.Out.WriteLine("listening on 127.0.0.1:" + actual);
      Console.Out.Flush();
      Thread.Sleep(Timeout.Infinite);
      return 0;
    }
  }
}
