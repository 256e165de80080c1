// Stand-in for the Unity engine (UnityEngine.Networking): UnityWebRequest as a real HTTP GET (honours http_proxy).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking {
  public class DownloadHandler {
    public string text { get; internal set; }
  }

  public class UnityWebRequest {
    /// <summary>A client for each request, so the http_proxy setting in force at Send is used.</summary>
    static HttpClient Client() {
      string proxy = Environment.GetEnvironmentVariable("http_proxy");
      var handler = new SocketsHttpHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
      if (handler.UseProxy) handler.Proxy = new WebProxy(proxy);
      return new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
    }

    readonly string url;
    readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    volatile bool done;

    UnityWebRequest(string url) { this.url = url; }

    public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

    public DownloadHandler downloadHandler { get; } = new DownloadHandler();
    public bool isDone => done;
    /// <summary>True on a network failure (name resolution, refused connection, 10 s timeout).</summary>
    public bool isError { get; private set; }
    public long responseCode { get; private set; }

    /// <summary>Starts the request on a background task; poll isDone.</summary>
    public object Send() {
      Task.Run(async () => {
        try {
          using var client = Client();
          using var response = await client.GetAsync(url);
          responseCode = (long)response.StatusCode;
          foreach (var h in response.Headers) headers[h.Key] = string.Join(", ", h.Value);
          foreach (var h in response.Content.Headers) headers[h.Key] = string.Join(", ", h.Value);
          downloadHandler.text = await response.Content.ReadAsStringAsync();
        } catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is InvalidOperationException) {
          isError = true;
        } finally {
          done = true;
        }
      });
      return null;
    }

    public string GetResponseHeader(string name) => done && headers.TryGetValue(name, out var v) ? v : null;
  }
}
