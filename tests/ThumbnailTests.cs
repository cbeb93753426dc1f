/*
 * Checks, with no download, how Thumbnail turns a watch link into a video code, share link, embed
 * html and one picture url per size, and how it treats malformed links.
 */
using System;
using System.Linq;
using Xunit;

namespace Canducci.YoutubeThumbnail.Tests
{
    /// <summary>
    /// Jobs 1 to 4: links, embed html and picture urls, with no download.
    /// </summary>
    public class ThumbnailTests
    {
        [Fact]
        public void ShareLinkFollowsTheLinkSet()
        {
            // The string and Uri constructors must give the same share link.
            Assert.Equal("https://youtu.be/abc", new Thumbnail("https://www.youtube.com/watch?v=abc").VideoShare);
            Assert.Equal("https://youtu.be/abc", new Thumbnail(new Uri("https://www.youtube.com/watch?v=abc")).VideoShare);

            var thumbnail = new Thumbnail("https://www.youtube.com/watch?v=aaa");
            Assert.Equal("aaa", thumbnail.ThumbnailPicture0.Code);
            Assert.NotEmpty(thumbnail.ThumbnailPictures);
            // ThumbnailPictures was read before this call, and all pictures then carry "bbb", so
            // SetUrl updates the existing pictures rather than leaving them on the old code.
            thumbnail.SetUrl("https://www.youtube.com/watch?v=bbb");
            Assert.Equal("https://youtu.be/bbb", thumbnail.VideoShare);
            Assert.Equal(new Uri("http://i1.ytimg.com/vi/bbb/0.jpg"), thumbnail.ThumbnailPicture0.UrlThumbnail);
            Assert.All(thumbnail.ThumbnailPictures, x => Assert.Equal("bbb", x.Code));
            // Other query values such as t=1 are ignored; only v gives the code.
            thumbnail.SetUrl(new Uri("https://www.youtube.com/watch?v=ccc&t=1"));
            Assert.Equal("https://youtu.be/ccc", thumbnail.VideoShare);
            Assert.Equal("ccc", thumbnail.ThumbnailPicture0.Code);
        }

        [Fact]
        public void LinkWithoutSchemeReadsItsCodeFromTheQuery()
        {
            // A link with no scheme still parses, and its code is read from the v value.
            Assert.True(Thumbnail.UrlTryParse("www.youtube.com/watch?v=abc", out Uri url));
            foreach (var thumbnail in new[] { new Thumbnail("www.youtube.com/watch?v=abc"), new Thumbnail(url) })
            {
                Assert.Equal("https://youtu.be/abc", thumbnail.VideoShare);
                Assert.Equal("abc", thumbnail.ThumbnailPictureDefault.Code);
                Assert.Equal(new Uri("http://i1.ytimg.com/vi/abc/default.jpg"), thumbnail.ThumbnailPictureDefault.UrlThumbnail);
            }
            // With no v value the code is empty and the share link ends at the slash.
            Assert.Equal("https://youtu.be/", new Thumbnail("www.youtube.com/watch").VideoShare);
        }

        [Fact]
        public void MalformedUrlThrows()
        {
            // The space makes the link malformed; the constructor throws a plain Exception with
            // message "Url invalid".
            var error = Assert.Throws<Exception>(() => new Thumbnail("http://www.youtube.com/watch?v=a b"));
            Assert.Equal("Url invalid", error.Message);
            var thumbnail = new Thumbnail("https://www.youtube.com/watch?v=abc");
            // A failed SetUrl keeps the previous link, as the share link checked next shows.
            Assert.Throws<Exception>(() => thumbnail.SetUrl("http://"));
            Assert.Equal("https://youtu.be/abc", thumbnail.VideoShare);
        }

        [Fact]
        public void UrlTryParseTellsGoodFromBad()
        {
            Assert.True(Thumbnail.UrlTryParse("https://www.youtube.com/watch?v=abc", out Uri url));
            Assert.Equal(new Uri("https://www.youtube.com/watch?v=abc"), url);
            Assert.False(Thumbnail.UrlTryParse("http://www.youtube.com/watch?v=a b", out url));
            // On failure the out value is null, not a partly parsed Uri.
            Assert.Null(url);
        }

        [Fact]
        public void VideoEmbedAddsEachOptionTurnedOff()
        {
            var thumbnail = new Thumbnail("https://www.youtube.com/watch?v=abc");
            // Defaults are 560 by 315, frameborder 0 and no query string.
            Assert.Equal("<iframe width=\"560\" height=\"315\" src=\"https://www.youtube.com/embed/abc\" "
                + "frameborder=\"0\" allowfullscreen></iframe>", thumbnail.VideoEmbed());
            // Each option set to false appends its parameter in the order rel, controls, showinfo,
            // the first after "?" and the rest after "&".
            Assert.Equal("<iframe width=\"640\" height=\"360\" "
                + "src=\"https://www.youtube.com/embed/abc?rel=0&controls=0&showinfo=0\" "
                + "frameborder=\"1\" allowfullscreen></iframe>", thumbnail.VideoEmbed(640, 360, 1, false, false, false));
            Assert.Contains("embed/abc?showinfo=0\"", thumbnail.VideoEmbed(ShowInfo: false));
            // With SuggestVideo and ShowInfo false but Controls left on, controls=0 is skipped:
            // "?rel=0&showinfo=0".
            Assert.Contains("embed/abc?rel=0&showinfo=0\"", thumbnail.VideoEmbed(SuggestVideo: false, ShowInfo: false));
            // Privacidade switches only the host, to the no-cookie embed domain; the rest of the
            // html is unchanged.
            Assert.Equal("<iframe width=\"560\" height=\"315\" src=\"https://www.youtube-nocookie.com/embed/abc\" "
                + "frameborder=\"0\" allowfullscreen></iframe>", thumbnail.VideoEmbed(Privacidade: true));
        }

        [Fact]
        public void EachSizeHasItsPictureUrl()
        {
            var link = new Uri("https://www.youtube.com/watch?v=abc");
            var thumbnail = new Thumbnail(link);
            // Listed in the order ThumbnailPictures yields them, each with the file name the image
            // host uses for that size.
            var sizes = new[]
            {
                (ThumbnailUrlType.Default, "default"), (ThumbnailUrlType.Picture0, "0"),
                (ThumbnailUrlType.Picture1, "1"), (ThumbnailUrlType.Picture2, "2"),
                (ThumbnailUrlType.Picture3, "3"), (ThumbnailUrlType.Standard, "sddefault"),
                (ThumbnailUrlType.MaxResolution, "maxresdefault"), (ThumbnailUrlType.MediumQuality, "mqdefault"),
                (ThumbnailUrlType.HightQuality, "hqdefault")
            };
            Assert.Equal(sizes.Length, thumbnail.ThumbnailPictures.Count());
            // Zip pairs by position, so the order is checked too, and ThumbnailPicture(type) must
            // return the same instance, not a copy.
            foreach (var (picture, (type, name)) in thumbnail.ThumbnailPictures.Zip(sizes))
            {
                Assert.Same(picture, thumbnail.ThumbnailPicture(type));
                Assert.Equal(type, picture.Id);
                Assert.Equal("abc", picture.Code);
                Assert.Equal(link, picture.Url);
                Assert.Equal(new Uri("http://i1.ytimg.com/vi/abc/" + name + ".jpg"), picture.UrlThumbnail);
            }
        }
    }
}
