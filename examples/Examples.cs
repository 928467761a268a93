using System;
using Uno.Net;

/// Usage: mono MiveLix.Examples.exe <part> <arguments>, one part an example.
static class Examples
{
    static int Main(string[] args)
    {
        switch (args.Length > 0 ? args[0] : "")
        {
            case "http" when args.Length > 1:
                Http(args[1]);
                return 0;
            default:
                Console.Error.WriteLine("usage: MiveLix.Examples.exe http <url>");
                return 1;
        }
    }

    /// Uno.Net: a GET of the URL, then a POST of a body to it, each answer's status, Content-Type
    /// header and content printed.
    static void Http(string url)
    {
        var client = new HttpClient(url);
        Print(client.Execute(new HttpRequest { Resource = "", Method = HttpMethod.Get }));
        var post = new HttpRequest { Resource = "", Method = HttpMethod.Post, Body = "Hello from MiveLix" };
        post.Headers.Add("Content-Type", "text/plain; charset=utf-8");
        Print(client.Execute(post));
    }

    static void Print(HttpResponse response)
    {
        Console.WriteLine("{0} {1}", (int)response.StatusCode, response.StatusCode);
        Console.WriteLine("Content-Type: {0}", response.ContentType);
        Console.WriteLine(response.Content);
    }
}
