/*
 * Takes a YouTube url, pulls the video code out of its "v=" query, and hands out one
 * ThumbnailPicture per ThumbnailUrlType, each built on first read and kept until the url changes.
 * A picture only holds urls, code and type here; its image is downloaded later, when
 * ThumbnailPicture.ImageThumbnail is read, as Save does. The batch save and delete methods walk
 * ThumbnailPictures, set the target path on each cached picture, and collect one ThumbnailResult
 * per picture. Every public path runs SetUrl first, through the constructors, so Code is set and
 * the caches are cleared before any picture is built.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Canducci.YoutubeThumbnail
{
    /// <summary>
    /// Thumbnail
    /// </summary>
    public sealed class Thumbnail
    {
        /// <summary>
        /// Each picture field is filled the first time its property is read and then reused.
        /// Setting a new url resets these fields, so pictures read after it follow the new url.
        /// </summary>
        private ThumbnailPicture _ThumbnailPictureDefault;
        private ThumbnailPicture _ThumbnailPicture0;
        private ThumbnailPicture _ThumbnailPicture1;
        private ThumbnailPicture _ThumbnailPicture2;
        private ThumbnailPicture _ThumbnailPicture3;
        private ThumbnailPicture _ThumbnailPictureMaxResolution;
        private ThumbnailPicture _ThumbnailPictureHightQuality;
        private ThumbnailPicture _ThumbnailPictureMediumQuality;
        private ThumbnailPicture _ThumbnailPictureStandard;
        /// <summary>
        /// The list holds the same objects as the nine fields above, so a Path set on a picture
        /// through the list is also seen through its own property.
        /// </summary>
        private IEnumerable<ThumbnailPicture> _ThumbnailPictures;
        
        /// <summary>
        /// Thumbnail constructor TYPE = url youtube string
        /// </summary>
        public Thumbnail(string Url)
        {
            // A string that is not a well formed relative or absolute uri makes Validation throw a
            // plain Exception with the message "Url invalid".
            SetUrl(Url);
        }

        /// <summary>
        /// Thumbnail constructor TYPE = URL youtube on type System.Uri
        /// </summary>
        public Thumbnail(Uri Url)
        {
            // The Uri is used as given, with no validation step.
            SetUrl(Url);
        }

        /// <summary>
        /// Set url to rendering thumbnail
        /// </summary>
        /// <param name="Url">url</param>
        /// <returns>retorn this Thumbnail</returns>
        public Thumbnail SetUrl(string Url)
        {
            // The check lets relative uris pass, so the Uri is built with RelativeOrAbsolute and
            // Methods.Code reads the query from either kind.
            Validation.IsUrl(Url, "Url invalid");
            this.Url = new Uri(Url, UriKind.RelativeOrAbsolute);
            // RenderCode must come after Url is assigned, since it reads the new Url and drops
            // pictures built from the old code.
            RenderCode();
            // Returning this lets calls chain, as in new Thumbnail(a).SetUrl(b).ThumbnailPicture0.
            return this;
        }

        /// <summary>
        /// Set url to rendering thumbnail
        /// </summary>
        /// <param name="Url">url</param>
        /// <returns>retorn this Thumbnail</returns>
        public Thumbnail SetUrl(Uri Url)
        {
            this.Url = Url;
            RenderCode();
            return this;
        }

        /// <summary>
        /// Thumbnail code Youtube
        /// </summary>
        private string Code { get; set; }

        /// <summary>
        /// Url Youtube
        /// </summary>
        private Uri Url { get; set; }

        /// <summary>
        /// Picture Default
        /// </summary>
        public ThumbnailPicture ThumbnailPictureDefault
        {
            get
            {
                if (this._ThumbnailPictureDefault == null)
                    this._ThumbnailPictureDefault = RenderPicture(
                        new Uri(ThumbnailUrl.URLPicture(
                            ThumbnailUrlType.Default, this.Code)), this.Url, ThumbnailUrlType.Default);
                return this._ThumbnailPictureDefault;
            }
        }

        /// <summary>
        /// Picture for type
        /// </summary>
        public ThumbnailPicture ThumbnailPicture(ThumbnailUrlType UrlType)
        {
            // A value that is not a named member, such as (ThumbnailUrlType)9, matches no case and
            // gets null.
            ThumbnailPicture thumbnail = null;
            switch(UrlType) {
                case ThumbnailUrlType.Default:
                    thumbnail = ThumbnailPictureDefault;
                    break;
                case ThumbnailUrlType.Picture0:
                    thumbnail = ThumbnailPicture0;
                    break;
                case ThumbnailUrlType.Picture1:
                    thumbnail = ThumbnailPicture1;
                    break;
                case ThumbnailUrlType.Picture2:
                    thumbnail = ThumbnailPicture2;
                    break;
                case ThumbnailUrlType.Picture3:
                    thumbnail = ThumbnailPicture3;
                    break;
                case ThumbnailUrlType.MaxResolution:
                    thumbnail = ThumbnailPictureMaxResolution;
                    break;
                case ThumbnailUrlType.HightQuality:
                    thumbnail = ThumbnailPictureHightQuality;
                    break;
                case ThumbnailUrlType.MediumQuality:
                    thumbnail = ThumbnailPictureMediumQuality;
                    break;
                case ThumbnailUrlType.Standard:
                    thumbnail = ThumbnailPictureStandard;
                    break;
            }
            return thumbnail;
        }
        
        /// <summary>
        /// Picture 0
        /// </summary>
        public ThumbnailPicture ThumbnailPicture0
        {
            get
            {
                // Picture0 has no name mapping in Methods.Id, so its number is the image name and
                // the url ends in "/0.jpg".
                if (this._ThumbnailPicture0 == null)
                    this._ThumbnailPicture0 = RenderPicture(
                        new Uri(ThumbnailUrl.URLPicture(
                            ThumbnailUrlType.Picture0, this.Code)), this.Url, ThumbnailUrlType.Picture0);
                return this._ThumbnailPicture0;
            }
        }
        /// <summary>
        /// Picture 1
        /// </summary>
        public ThumbnailPicture ThumbnailPicture1 {
            get
            {
                if (this._ThumbnailPicture1 == null)
                    this._ThumbnailPicture1 = RenderPicture(
                        new Uri(ThumbnailUrl.URLPicture(
                             ThumbnailUrlType.Picture1, this.Code)), this.Url, ThumbnailUrlType.Picture1);
                return this._ThumbnailPicture1;
            }
        }
        /// <summary>
        /// Picture 2
        /// </summary>
        public ThumbnailPicture ThumbnailPicture2 {
            get
            {
                if (this._ThumbnailPicture2 == null)
                    this._ThumbnailPicture2 = RenderPicture(
                        new Uri(ThumbnailUrl.URLPicture(
                             ThumbnailUrlType.Picture2, this.Code)), this.Url, ThumbnailUrlType.Picture2);
                return this._ThumbnailPicture2;
            }
        }

        /// <summary>
        /// Picture 3
        /// </summary>
        public ThumbnailPicture ThumbnailPicture3 {
            get
            {
                if (this._ThumbnailPicture3 == null)
                    this._ThumbnailPicture3 = RenderPicture(
                        new Uri(ThumbnailUrl.URLPicture(
                            ThumbnailUrlType.Picture3, this.Code)), this.Url, ThumbnailUrlType.Picture3);
                return this._ThumbnailPicture3;
            }
        }
        /// <summary>
        /// Picture with max resolution (can may be not exists)
        /// </summary>
        public ThumbnailPicture ThumbnailPictureMaxResolution {
            get
            {
                // Building the picture does not check that the image exists. A missing image shows
                // up only when ImageThumbnail downloads it, and inside Save that failure is caught
                // and returned as a SaveError result.
                if (this._ThumbnailPictureMaxResolution == null)
                    this._ThumbnailPictureMaxResolution = RenderPicture(
                        new Uri(ThumbnailUrl.URLPicture(
                            ThumbnailUrlType.MaxResolution, this.Code)), this.Url, ThumbnailUrlType.MaxResolution);
                return this._ThumbnailPictureMaxResolution;
            }
        }
        /// <summary>
        /// Picture with higth resolution (can may be not exists)
        /// </summary>
        public ThumbnailPicture ThumbnailPictureHightQuality {
            get
            {
                if (this._ThumbnailPictureHightQuality == null)
                    this._ThumbnailPictureHightQuality = RenderPicture(
                        new Uri(ThumbnailUrl.URLPicture(
                             ThumbnailUrlType.HightQuality, this.Code)), this.Url, ThumbnailUrlType.HightQuality);
                return this._ThumbnailPictureHightQuality;
            }
        }
        /// <summary>
        /// Picture with medium resolution (can may be not exists)
        /// </summary>
        public ThumbnailPicture ThumbnailPictureMediumQuality {
            get
            {
                if (this._ThumbnailPictureMediumQuality == null)
                    this._ThumbnailPictureMediumQuality = RenderPicture(
                        new Uri(ThumbnailUrl.URLPicture(
                            ThumbnailUrlType.MediumQuality, this.Code)), this.Url, ThumbnailUrlType.MediumQuality);
                return this._ThumbnailPictureMediumQuality;
            }
        }
        /// <summary>
        /// Picture with standard resolution (can may be not exists)
        /// </summary>
        public ThumbnailPicture ThumbnailPictureStandard {
            get
            {
                if (this._ThumbnailPictureStandard == null)
                    this._ThumbnailPictureStandard = RenderPicture(
                        new Uri(ThumbnailUrl.URLPicture(
                            ThumbnailUrlType.Standard, this.Code)), this.Url, ThumbnailUrlType.Standard);
                return this._ThumbnailPictureStandard;
            }
        }

        /// <summary>
        /// IEnumerable<ThumbnailPicture>
        /// </summary>
        public IEnumerable<ThumbnailPicture> ThumbnailPictures {
            get
            {
                // The first read touches all nine picture properties, so it builds every picture
                // that is not yet cached, without downloading any. The order here, with Standard
                // before MaxResolution, is the order of the results from SaveAll and DeleteAll.
                if (this._ThumbnailPictures == null)
                    this._ThumbnailPictures =
                        new List<ThumbnailPicture>(9) {
                            ThumbnailPictureDefault, ThumbnailPicture0, ThumbnailPicture1,
                            ThumbnailPicture2, ThumbnailPicture3, ThumbnailPictureStandard,
                            ThumbnailPictureMaxResolution, ThumbnailPictureMediumQuality, ThumbnailPictureHightQuality
                        };
                return this._ThumbnailPictures;
            }
        }

        /// <summary>
        /// Url share video
        /// </summary>
        public string VideoShare
        {
            get { return ThumbnailUrl.URLVideoShare(this.Code); }
        }
        /// <summary>
        /// Html video
        /// </summary>
        public string VideoEmbed(
            int Width = 560, int Height = 315,
            int Frameborder = 0, bool SuggestVideo = true,
            bool Controls = true, bool ShowInfo = true, bool Privacidade = false)
        {
            // With the defaults the iframe src has no query string. With SuggestVideo and Controls
            // false, the parameters become "rel=0", then "&" is added, then "controls=0", giving
            // "?rel=0&controls=0".
            return ThumbnailUrl.URLVideoEmbed(this.Code, Width, Height, Frameborder, SuggestVideo,
                Controls, ShowInfo, Privacidade);
        }

        /// <summary>
        /// Saves all <ThumbnailPictures> in Path.
        /// <returns>IList<ThumbnailResult></returns>
        /// </summary>
        public IList<ThumbnailResult> SaveAll(string Path, string ServePath = null)
        {
            IList<ThumbnailResult> results = new List<ThumbnailResult>();
            // The pictures are the cached ones, so Path and ServerPath stay set on them after this
            // call returns.
            foreach(var x in this.ThumbnailPictures) {
                x.Path = Path;
                // A null ServePath keeps whatever ServerPath each picture already had from an
                // earlier call.
                if (ServePath != null) x.ServerPath = ServePath;
                // A file already on disk gets SaveAlreadyExists without any download; otherwise
                // Save checks again and writes the image. The list gets one result per picture,
                // nine in all.
                if (!x.Exists()) results.Add(x.Save());
                else results.Add(ThumbnailResultFabric.SaveAlreadyExists());
            }
            return results;
        }

        /// <summary>
        /// Saves all <ThumbnailPictures> in Path - task async.
        /// <returns>Task<IList<ThumbnailResult>></returns>
        /// </summary>
        public async Task<IList<ThumbnailResult>> SaveAllAsync(string Path, string ServePath = null)
        {
            IList<ThumbnailResult> results = new List<ThumbnailResult>();
            foreach(var x in this.ThumbnailPictures) {
                x.Path = Path;
                if (ServePath != null) x.ServerPath = ServePath;
                // Each save is awaited before the next picture starts, so the pictures are handled
                // one at a time in list order.
                if (!x.Exists()) results.Add(await x.SaveAsync());
                else results.Add(ThumbnailResultFabric.SaveAlreadyExists());
            }
            return results;
        }

        /// <summary>
        /// Delete all <ThumbnailPictures> in Path.
        /// <returns>IList<ThumbnailResult></returns>
        /// </summary>
        public IList<ThumbnailResult> DeleteAll(string Path, string ServePath = null)
        {
            IList<ThumbnailResult> results = new List<ThumbnailResult>();
            foreach (var x in this.ThumbnailPictures) {
                x.Path = Path;
                if (ServePath != null) x.ServerPath = ServePath;
                // A picture whose file is absent still adds a result, DeletedNotExists, so the
                // list always has nine entries.
                results.Add(x.Delete());
            }
            return results;
        }

        /// <summary>
        /// Delete all <ThumbnailPictures> in Path - async
        /// <returns>Task<IList<ThumbnailResult>></returns>
        /// </summary>
        public async Task<IList<ThumbnailResult>> DeleteAllAsync(string Path, string ServePath = null)
        {
            IList<ThumbnailResult> results = new List<ThumbnailResult>();
            foreach (var x in this.ThumbnailPictures) {
                x.Path = Path;
                if (ServePath != null) x.ServerPath = ServePath;
                // Each delete is awaited in turn, one picture at a time.
                results.Add(await x.DeleteAsync());
            }
            return results;
        }

        /// <summary>
        /// Render picture
        /// </summary>
        private ThumbnailPicture RenderPicture(Uri UrlThumbnail, Uri Url, ThumbnailUrlType Id)
        {
            var thumbnail = new ThumbnailPicture();
            var classThumbnail = thumbnail.GetType();
            // The ThumbnailPicture setters are private, so they are reached by reflection. Each
            // name must match a property of ThumbnailPicture, because GetProperty returns null for
            // an unknown name and SetValue then throws a NullReferenceException.
            classThumbnail.GetProperty("Id").SetValue(thumbnail, Id, null);
            classThumbnail.GetProperty("UrlThumbnail").SetValue(thumbnail, UrlThumbnail, null);
            classThumbnail.GetProperty("Url").SetValue(thumbnail, Url, null);
            // The picture's Code is worked out again from Url with the same Methods.Code call that
            // RenderCode uses, so it equals this.Code.
            classThumbnail.GetProperty("Code").SetValue(thumbnail, Url.Code(), null);
            return thumbnail;
        }

        /// <summary>
        /// Render code
        /// </summary>
        private void RenderCode()
        {
            this.Code = this.Url.Code();
            // The pictures and their list are built from the code, so they start afresh with it.
            this._ThumbnailPictureDefault = this._ThumbnailPicture0 = this._ThumbnailPicture1 =
                this._ThumbnailPicture2 = this._ThumbnailPicture3 = this._ThumbnailPictureMaxResolution =
                this._ThumbnailPictureHightQuality = this._ThumbnailPictureMediumQuality =
                this._ThumbnailPictureStandard = null;
            // The list is cleared too, otherwise it would keep handing out the pictures of the old
            // url.
            this._ThumbnailPictures = null;
        }

        /// <summary>
        /// Static for try parse
        /// </summary>
        public static bool UrlTryParse(string Value, out Uri Url)
        {
            // Runs the same check that SetUrl(string) uses, so true means SetUrl(string) accepts
            // Value; on false, Url is set to null.
            if (Validation.IsUrl(Value)) {
                    Url = new Uri(Value, UriKind.RelativeOrAbsolute);
                    return true;
            }
            Url = null;
            return false;
        }
    }
}
