namespace Canducci.YoutubeThumbnail
{
    /// <summary>
    /// Thumbnail Url Type
    /// </summary>
    public enum ThumbnailUrlType
    {
        /// <summary>
        /// Image picture default
        /// url http://i1.ytimg.com/vi/{code}/default.jpg
        /// </summary>
        Default = 4,
        
        /// <summary>
        /// First image picure in controler
        /// url http://i1.ytimg.com/vi/{code}/0.jpg
        /// </summary>        
        Picture0 = 0,
        /// <summary>
        /// Second image picture in controler
        /// url http://i1.ytimg.com/vi/{code}/1.jpg
        /// </summary>
        Picture1 = 1,
        /// <summary>
        /// Third image picture in controler
        /// url http://i1.ytimg.com/vi/{code}/2.jpg
        /// </summary>
        Picture2 = 2,
        /// <summary>
        /// Fourth image picture in controler
        /// url http://i1.ytimg.com/vi/{code}/3.jpg
        /// </summary>
        Picture3 = 3,
        /// <summary>
        /// Maximum resolution image on type picture
        /// url http://i1.ytimg.com/vi/{code}/maxresdefault.jpg
        /// can be this picture not exists
        /// </summary>
        MaxResolution = 5,
        /// <summary>
        /// Higth resolution image on type picture
        /// url http://i1.ytimg.com/vi/{code}/hqdefault.jpg
        /// can be this picture not exists
        /// </summary>
        HightQuality = 6,
        /// <summary>
        /// Medium resolution image on type picture
        /// url http://i1.ytimg.com/vi/{code}/mqdefault.jpg
        /// can be this picture not exists
        /// </summary>
        MediumQuality = 7,
        /// <summary>
        /// Standard resolution image on type picture
        /// url http://i1.ytimg.com/vi/{code}/sddefault.jpg
        /// can be this picture not exists
        /// </summary>
        Standard = 8
    } 
    
    internal abstract class ThumbnailUrl
    {
        /// <summary>
        /// Url Youtube Type Thumbnails
        /// </summary>
        private static string URLDefault = "http://i1.ytimg.com/vi/{0}/{1}.jpg";
        /// <summary>
        /// Url Youtube Share Video
        /// </summary>
        private static string URLShare = "https://youtu.be/{0}";
        /// <summary>
        /// Url Youtube Embed Type Html Video
        /// </summary>
        private static string URLEmbed = "https://www.youtube.com/embed/{0}";
        /// <summary>
        /// Url Youtube Embed Type Html Video Privacidade Estendida
        /// </summary>
        private static string URLEmbedPrivacidade = "https://www.youtube-nocookie.com/embed/{0}";

        /// <summary>
        /// Render youtube thumbnail url picture type
        /// </summary>
        /// <param name="T">ThumbnailUrlType</param>
        /// <param name="Code">Code</param>
        internal static string URLPicture(ThumbnailUrlType T, string Code)
        {
            return string.Format(URLDefault, Code, T.Id());
        }

        /// <summary>
        /// Render youtube Share Video Url
        /// </summary>
        /// <param name="Code">code</param>
        internal static string URLVideoShare(string Code)
        {
            return string.Format(URLShare, Code);
        }

        /// <summary>
        /// Render youtube html code video embed
        /// </summary>
        internal static string URLVideoEmbed(string Code, int width = 560, 
            int height = 315, int frameborder = 0, 
            bool suggestvideo = true, 
            bool controls = true, 
            bool showinfo = true, 
            bool privacidade = false)
        {
            // The privacy host is used only when privacidade is true.
            string Url = privacidade ? URLEmbedPrivacidade : URLEmbed;
            // Each option adds a parameter only when it is turned off, and the default values add
            // none.
            string parametros = !suggestvideo ? "rel=0" : "";
            // An "&" is added only when something has already been written and another parameter
            // follows.
            if (!string.IsNullOrEmpty(parametros) && !controls)
            {
                parametros += "&";
            }
            parametros += !controls ? "controls=0" : "";
            if (!string.IsNullOrEmpty(parametros) && !showinfo)
            {
                parametros += "&";
            }
            // For example, turning all three options off gives "?rel=0&controls=0&showinfo=0".
            parametros += !showinfo ? "showinfo=0" : "";
            
            // The "?" is added only when there is at least one parameter, so the default settings
            // give a bare embed url.
            if(!string.IsNullOrEmpty(parametros))
                parametros = "?" + parametros;

            // Code is put into the HTML without escaping. It comes from the url query match.
            return $"<iframe width=\"{width}\" height=\"{height}\" "
                + $"src=\"{string.Format(Url, Code)}{parametros}\" "
                + $"frameborder=\"{frameborder}\" allowfullscreen></iframe>";
        }
    }
}
