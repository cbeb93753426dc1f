/*
 * Lazily creates one shared ThumbnailClient for the process, the client that ThumbnailPicture uses
 * to download images.
 */
namespace Canducci.YoutubeThumbnail
{
    internal class ThumbnailClientSingleton
    {
        private static object syncRoot = new object();
        private static volatile ThumbnailClient instance;
        private ThumbnailClientSingleton() { }
        public static ThumbnailClient Instance
        {
            get
            {
                // The outer check skips the lock once the client exists; the inner check stops two
                // threads that both saw null from creating two clients.
                if (instance == null) {
                    lock (syncRoot) {
                        if (instance == null)
                            instance = new ThumbnailClient();
                    }
                }
                return instance;
            }
        }
    }
}
