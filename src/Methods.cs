using System;
using System.Text.RegularExpressions;

namespace Canducci.YoutubeThumbnail
{
    internal static class Methods
    {
        /// <summary>
        /// Convert valeu in code youtube
        /// </summary>
        internal static string Code(this string str)
        {
            // The match is taken from the first "v=" to the end of the following run of word
            // characters, dashes and plus signs, and then the "v=" is stripped off. With no match
            // the result is an empty string.
            var r = new Regex("v=+([\\w-_+])*");
            return r.Match(str).Value.Replace("v=", "");
        }

        /// <summary>
        /// Convert url query in code youtube
        /// </summary>
        internal static string Code(this Uri Url)
        {
            // A relative url has no Query to read, so its query is the text from its "?" on.
            if (Url.IsAbsoluteUri) return Url.Query.Code();
            int query = Url.OriginalString.IndexOf('?');
            return query < 0 ? "" : Url.OriginalString.Substring(query).Code();
        }
       
        /// <summary>
        /// Convert is int
        /// </summary>
        internal static int ToInt(this bool b)
        {
            // False becomes 0 and true becomes 1.
            if (!b)
                return 0;
            else
                return 1;
        }
       
        /// <summary>
        /// Conver url type
        /// </summary>
        internal static string Id(this ThumbnailUrlType t)
        {
            // Picture0 to Picture3 keep their number as the image name, so Picture2 gives "2". The
            // other types are mapped to named images, so MaxResolution gives "maxresdefault".
            string id = ((int)t).ToString();
            if (t == ThumbnailUrlType.Default) id = "default";
            else if (t == ThumbnailUrlType.MaxResolution) id = "maxresdefault";
            else if (t == ThumbnailUrlType.HightQuality) id = "hqdefault";
            else if (t == ThumbnailUrlType.MediumQuality) id = "mqdefault";
            else if (t == ThumbnailUrlType.Standard) id = "sddefault";
            return id;
        }
    }
}
