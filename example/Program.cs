using System;
using Canducci.YoutubeThumbnail;

namespace Example
{
    /// <summary>
    /// Usage: Example VIDEO_LINK FOLDER. Prints the video's links and pictures, then saves all
    /// nine pictures into FOLDER.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] Args)
        {
            var thumbnail = new Thumbnail(Args[0]);
            Console.WriteLine(thumbnail.VideoShare);
            Console.WriteLine(thumbnail.VideoEmbed());
            foreach (var picture in thumbnail.ThumbnailPictures)
                Console.WriteLine(picture.Id + " " + picture.UrlThumbnail);
            var results = thumbnail.SaveAll("", Args[1]);
            foreach (var result in results)
                Console.WriteLine(result.ResultType + " " + result.Status + " " + result.Message + " " + result.Exception?.Message);
            Console.WriteLine("errors: " + results.ThumbnailResultCountErrors()
                + ", successes: " + results.ThumbnailResultCountSuccess());
        }
    }
}
