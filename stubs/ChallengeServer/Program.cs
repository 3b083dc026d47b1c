// Stand-in for the game's challenge server: serves files from a folder on 127.0.0.1 and prints each request.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

public class ChallengeServer
{
    public Action<string> Log = Console.WriteLine;

    HttpListener listener;
    string root;

    public void Start(string root, int port)
    {
        this.root = Path.GetFullPath(root);
        listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Log("listening on http://127.0.0.1:" + port + "/");
        Task.Run(Serve);
    }

    public void Stop() { listener.Close(); }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception) when (!listener.IsListening)
            {
                return; // stopped
            }
            try
            {
                Answer(context);
            }
            catch (Exception e)
            {
                Log("error answering " + context.Request.Url.AbsolutePath + ": " + e.Message);
            }
        }
    }

    void Answer(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        HttpListenerResponse response = context.Response;
        string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
        // Form fields: '&' becomes ', ' before decoding, so an encoded '&' stays in its value.
        string fields = "";
        if (request.HasEntityBody)
            fields = " {" + WebUtility.UrlDecode(new StreamReader(request.InputStream).ReadToEnd().Replace("&", ", ")) + "}";

        string file = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
        if (file.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(file))
        {
            byte[] bytes = File.ReadAllBytes(file);
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
        else
        {
            response.StatusCode = 404;
        }
        Log(request.HttpMethod + " " + path + fields + " → " + response.StatusCode);
        response.Close();
    }
}

public static class Program
{
    // dotnet run --project stubs/ChallengeServer -- --root DIR [--port 8123]
    public static int Main(string[] args)
    {
        string root = null;
        int port = 8123;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--root") root = args[++i];
            else if (args[i] == "--port") port = int.Parse(args[++i]);
        }
        if (root == null)
        {
            Console.Error.WriteLine("usage: ChallengeServer --root DIR [--port 8123]");
            return 2;
        }

        new ChallengeServer().Start(root, port);
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }
}
