// Stand-in for the image host http://i1.ytimg.com, which these machines cannot reach.
// GET /vi/{code}/{name} answers with the bytes of the file {root}/{code}/{name}, and 404 where
// there is none. The library keeps its urls and reaches it as an HTTP proxy
// (http_proxy=http://127.0.0.1:5080): Kestrel takes the absolute-form requests a proxy gets.
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

namespace ImageHost
{
    /// <summary>
    /// Image host stand-in
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Usage: ImageHost ROOT [ADDRESS], ADDRESS http://127.0.0.1:5080 by default
        /// </summary>
        public static void Main(string[] Args)
        {
            Start(Args[0], Args.Length > 1 ? Args[1] : "http://127.0.0.1:5080").WaitForShutdown();
        }

        /// <summary>
        /// Starts the stand-in on the pictures under Root, listening on Address
        /// </summary>
        public static WebApplication Start(string Root, string Address)
        {
            var builder = WebApplication.CreateBuilder();
            builder.WebHost.UseUrls(Address);
            var app = builder.Build();
            app.MapGet("/vi/{code}/{name}", (string code, string name) =>
            {
                string file = Path.Combine(Root, code, name);
                return File.Exists(file) ? Results.Bytes(File.ReadAllBytes(file), "image/jpeg") : Results.NotFound();
            });
            app.Start();
            return app;
        }
    }
}
