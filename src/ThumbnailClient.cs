using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Canducci.YoutubeThumbnail
{
    internal class ThumbnailClient : IDisposable
    {
        private WebClient _client;
        // The shared WebClient takes one request at a time, so every download waits its turn here.
        private static readonly SemaphoreSlim _turn = new SemaphoreSlim(1, 1);
        
        public ThumbnailClient()
        {
            // Every ThumbnailClient shares the one process-wide WebClient.
            this._client = WebClientSingleton.Instance;
        }

        /// <summary>
        /// This disposes the shared WebClient that other clients are using. The singleton still
        /// holds that disposed instance afterwards.
        /// </summary>
        public void Dispose()
        {
            if (_client != null)
                this._client.Dispose();
            if (WebClientSingleton.Instance != null)
                WebClientSingleton.Instance.Dispose();
        }

        /// <summary>
        /// Synchronous download string URL
        /// <returns>byte[]</returns>
        /// </summary>
        public byte[] GetByte(string Url)
        {
            return GetByte(new Uri(Url));
        }

        /// <summary>
        /// Synchronous download string URL
        /// <returns>byte[]</returns>
        /// </summary>
        
        public byte[] GetByte(Uri Url)
        {
            // Network and HTTP errors, such as a missing image size, are thrown as WebException.
            _turn.Wait();
            try {
                return this._client.DownloadData(Url);
            }
            finally {
                _turn.Release();
            }
        }
        
        /// <summary>
        /// Asynchronous download string URL
        /// <returns>byte[]</returns>
        /// </summary>
        public async Task<byte[]> GetByteAsync(string Url)
        {
            return await this.GetByteAsync(new Uri(Url));
        }

        /// <summary>
        /// Asynchronous download string URL
        /// <returns>byte[]</returns>
        /// </summary>
        public async Task<byte[]> GetByteAsync(Uri Url)
        {
            // A WebClient does not allow two requests at once, so overlapping calls wait their turn.
            await _turn.WaitAsync();
            try {
                return await this._client.DownloadDataTaskAsync(Url);
            }
            finally {
                _turn.Release();
            }
        }
    }
}
