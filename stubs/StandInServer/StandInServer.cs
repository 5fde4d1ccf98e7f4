// Stands in, on loopback (127.0.0.1), for the outside servers the IxvoNo library talks to. Each
// part registers its handlers under a path prefix (ChatCompletions.cs: the chat-completions service;
// DataFeed.cs: a NuGet V3 feed of data packages).
// Tests start it in-process; Program.cs starts it from the command line.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

namespace IxvoNo.StandIn;

/// <summary>
/// Answers a request; subPath is the request path after the route's prefix.
/// </summary>
public delegate Task RequestHandler(HttpListenerContext context, string subPath);

/// <summary>
/// An HTTP server on 127.0.0.1 whose route table maps path prefixes to handlers; the longest
/// matching prefix wins and an unmatched path gets 404.
/// </summary>
public sealed class StandInServer : IDisposable
{
    private HttpListener _listener = new();
    private readonly Dictionary<string, RequestHandler> _routes = new(StringComparer.Ordinal);
    private readonly int _port;

    /// <param name="port">The port to listen on; 0 picks a free one.</param>
    public StandInServer(int port = 0)
    {
        _port = port;
    }

    /// <summary>
    /// "http://127.0.0.1:{port}", without a trailing slash; set by Start.
    /// </summary>
    public string BaseUrl { get; private set; }

    public void Map(string pathPrefix, RequestHandler handler) => _routes[pathPrefix] = handler;

    public void Start()
    {
        // A probed free port may be taken before the listener binds it; a failed start closes the
        // listener, so a new one tries another free port.
        for (var attempt = 1; ; attempt++)
        {
            var port = _port != 0 ? _port : FreePort();
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            try
            {
                _listener.Start();
                BaseUrl = $"http://127.0.0.1:{port}";
                break;
            }
            catch (HttpListenerException) when (_port == 0 && attempt < 5)
            {
                _listener = new HttpListener();
            }
        }
        _ = Task.Run(AcceptLoop);
    }

    private static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    private async Task AcceptLoop()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await _listener.GetContextAsync();
            }
            catch (Exception) when (!_listener.IsListening)
            {
                return;
            }
            _ = Task.Run(() => Dispatch(context));
        }
    }

    private async Task Dispatch(HttpListenerContext context)
    {
        var path = context.Request.Url!.AbsolutePath;
        var prefix = _routes.Keys.Where(p => path.StartsWith(p, StringComparison.Ordinal))
            .OrderByDescending(p => p.Length).FirstOrDefault();
        try
        {
            if (prefix == null)
                await SendTextAsync(context, 404, "text/plain", "no route for " + path);
            else
                await _routes[prefix](context, path[prefix.Length..]);
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine($"{context.Request.HttpMethod} {path}: {ex}");
            try { await SendTextAsync(context, 500, "text/plain", ex.Message); } catch (Exception) { }
        }
        finally
        {
            context.Response.Close();
        }
    }

    public static async Task SendBytesAsync(HttpListenerContext context, int status, string contentType, byte[] body)
    {
        context.Response.StatusCode = status;
        context.Response.ContentType = contentType;
        context.Response.ContentLength64 = body.Length;
        await context.Response.OutputStream.WriteAsync(body);
    }

    public static Task SendTextAsync(HttpListenerContext context, int status, string contentType, string text)
        => SendBytesAsync(context, status, contentType, Encoding.UTF8.GetBytes(text));

    public static Task SendJsonAsync(HttpListenerContext context, object value, int status = 200)
        => SendTextAsync(context, status, "application/json", JsonSerializer.Serialize(value));

    public void Dispose()
    {
        if (_listener.IsListening)
            _listener.Stop();
        _listener.Close();
    }
}
