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
            // Types 0 to 3 keep their number as the image name, so Picture2 gives "2". Types 4 to
            // 8 are mapped to named images, so MaxResolution (5) gives "maxresdefault".
            string id = ((int)t).ToString();
            if (id.Equals("4")) id = "default";
            else if (id.Equals("5")) id = "maxresdefault";
            else if (id.Equals("6")) id = "hqdefault";
            else if (id.Equals("7")) id = "mqdefault";
            else if (id.Equals("8")) id = "sddefault";
            return id;
        }
    }
}
