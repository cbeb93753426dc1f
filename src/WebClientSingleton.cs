/*
 * Lazily creates one WebClient shared by the whole process, which ThumbnailClient uses for every
 * download.
 */
using System.Net;

namespace Canducci.YoutubeThumbnail
{
    internal class WebClientSingleton
    {
        private static object syncRoot = new object();
        private static volatile WebClient instance;
        private WebClientSingleton() { }
        public static WebClient Instance
        {
            get
            {
                // Checking twice, outside and inside the lock, stops two threads from each
                // creating a client.
                if (instance == null) {
                    lock (syncRoot) {
                        if (instance == null)
                            instance = new WebClient();
                    }
                }
                return instance;
            }
        }
    }
}
