using System;
using System.IO;
using System.Linq;
using System.Net;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace Canducci.YoutubeThumbnail.Tests
{
    /// <summary>
    /// Starts stubs/ImageHost on a free port over a temp folder holding video "abc"'s 0.jpg and
    /// default.jpg, and sends every download through it as a proxy.
    /// </summary>
    public sealed class ImageHostFixture : IDisposable
    {
        public static readonly byte[] Picture0 = { 1, 2, 3 };
        public static readonly byte[] PictureDefault = { 4, 5 };

        private readonly WebApplication _host;

        public ImageHostFixture()
        {
            this.Root = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(this.Root, "abc"));
            File.WriteAllBytes(Path.Combine(this.Root, "abc", "0.jpg"), Picture0);
            File.WriteAllBytes(Path.Combine(this.Root, "abc", "default.jpg"), PictureDefault);
            this._host = ImageHost.Program.Start(this.Root, "http://127.0.0.1:0");
            WebRequest.DefaultWebProxy = new WebProxy(this._host.Urls.First());
        }

        /// <summary>
        /// Folder the stand-in serves: {Root}/{code}/{name}
        /// </summary>
        public string Root { get; }

        public void Dispose()
        {
            this._host.StopAsync().Wait();
            Directory.Delete(this.Root, true);
        }
    }

    /// <summary>
    /// The tests that download share one stand-in.
    /// </summary>
    [CollectionDefinition("ImageHost")]
    public sealed class ImageHostCollection : ICollectionFixture<ImageHostFixture>
    {
    }
}
