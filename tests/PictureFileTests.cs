/*
 * Tests the download and file side of a Thumbnail's pictures against the image host from
 * ImageHostFixture, which holds only 0.jpg and default.jpg for video "abc", so the other seven
 * sizes of "abc" answer 404. One host serves the whole "ImageHost" collection, while xUnit builds
 * a new instance of this class for each test, so every test starts with an empty temp folder of
 * its own, deleted again in Dispose. Results are checked as tuples of ResultType, Status, Message
 * and Exception.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace Canducci.YoutubeThumbnail.Tests
{
    /// <summary>
    /// Jobs 5 to 11: downloads from the image host stand-in, and the picture files on disk.
    /// </summary>
    [Collection("ImageHost")]
    public sealed class PictureFileTests : IDisposable
    {
        private readonly ImageHostFixture _host;
        /// <summary>
        /// A new folder per test instance means any "already exists" result must come from a file
        /// written earlier in the same test.
        /// </summary>
        private readonly string _folder = Directory.CreateTempSubdirectory().FullName;
        /// <summary>
        /// Of this video's sizes, only Picture0 and Default can be downloaded; every other size
        /// fails with a 404.
        /// </summary>
        private readonly Thumbnail _thumbnail = new Thumbnail("https://www.youtube.com/watch?v=abc");

        public PictureFileTests(ImageHostFixture Host)
        {
            this._host = Host;
        }

        public void Dispose()
        {
            Directory.Delete(this._folder, true);
        }

        [Fact]
        public async Task ImageThumbnailDownloadsOnce()
        {
            // Uses its own code "once" in the served root, so deleting its file cannot affect the
            // "abc" files the other tests rely on.
            string served = Path.Combine(this._host.Root, "once");
            Directory.CreateDirectory(served);
            File.WriteAllBytes(Path.Combine(served, "1.jpg"), new byte[] { 7 });
            var picture = new Thumbnail("https://www.youtube.com/watch?v=once").ThumbnailPicture1;
            Assert.Equal(new byte[] { 7 }, picture.ImageThumbnail);
            // The served file is gone, yet the second read still returns { 7 }, which shows
            // ImageThumbnail keeps the bytes of its first download.
            File.Delete(Path.Combine(served, "1.jpg"));
            Assert.Equal(new byte[] { 7 }, picture.ImageThumbnail);

            // Unlike Save, reading ImageThumbnail does not catch a failed download: the 404 for
            // Picture1 surfaces as a WebException.
            var error = Assert.Throws<WebException>(() => this._thumbnail.ThumbnailPicture1.ImageThumbnail);
            Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)error.Response).StatusCode);

            // Select is lazy, so the three tasks start only when Task.WhenAll enumerates them;
            // each separate picture must still get the full Picture0 bytes.
            var downloads = Enumerable.Range(0, 3).Select(x => new Thumbnail("https://www.youtube.com/watch?v=abc").ThumbnailPicture0)
                .Select(x => Task.Run(() => x.ImageThumbnail));
            Assert.All(await Task.WhenAll(downloads), x => Assert.Equal(ImageHostFixture.Picture0, x));
        }

        [Fact]
        public void SaveWritesThePictureOnce()
        {
            var picture = this._thumbnail.ThumbnailPicture0;
            // With Path and ServerPath set, Save() needs no arguments; the file name is
            // {code}-{size}.jpg, here abc-Picture0.jpg in the folder.
            picture.Path = "";
            picture.ServerPath = this._folder;
            var result = picture.Save();
            Assert.Equal((ThumbnailResultType.Save, true, "Thumbnail saved with success", null),
                (result.ResultType, result.Status, result.Message, result.Exception));
            Assert.Equal(ImageHostFixture.Picture0, File.ReadAllBytes(Path.Combine(this._folder, "abc-Picture0.jpg")));

            // A second save to the same file does not overwrite it: Status is false and no
            // exception is attached.
            result = picture.SaveAs("", this._folder);
            Assert.Equal((false, "Thumbnail already exists", null), (result.Status, result.Message, result.Exception));

            // A 404 yields message "Error" with the WebException, and no empty file is left
            // behind.
            result = this._thumbnail.ThumbnailPicture2.SaveAs("", this._folder);
            Assert.Equal((false, "Error"), (result.Status, result.Message));
            Assert.IsType<WebException>(result.Exception);
            Assert.False(File.Exists(Path.Combine(this._folder, "abc-Picture2.jpg")));

            // Default does download, so this failure comes from the write: a folder that does not
            // exist is not created.
            result = this._thumbnail.ThumbnailPictureDefault.SaveAs("", Path.Combine(this._folder, "missing"));
            Assert.Equal((false, "Error"), (result.Status, result.Message));
            Assert.IsType<DirectoryNotFoundException>(result.Exception);
        }

        [Fact]
        public async Task SaveAsyncWritesThePictureOnce()
        {
            var result = await this._thumbnail.ThumbnailPictureDefault.SaveAsAsync("", this._folder);
            Assert.Equal((ThumbnailResultType.Save, true, "Thumbnail saved with success"),
                (result.ResultType, result.Status, result.Message));
            Assert.Equal(ImageHostFixture.PictureDefault, File.ReadAllBytes(Path.Combine(this._folder, "abc-Default.jpg")));
            // SaveAsync() with no arguments finds the file SaveAsAsync wrote, so the earlier call
            // stored its path and folder on the picture.
            result = await this._thumbnail.ThumbnailPictureDefault.SaveAsync();
            Assert.Equal((false, "Thumbnail already exists", null), (result.Status, result.Message, result.Exception));
            result = await this._thumbnail.ThumbnailPicture3.SaveAsAsync("", this._folder);
            Assert.Equal((false, "Error"), (result.Status, result.Message));
            Assert.IsType<WebException>(result.Exception);
        }

        [Fact]
        public async Task PathsAndExistsPointAtTheFile()
        {
            var picture = this._thumbnail.ThumbnailPictureMaxResolution;
            // Exists with arguments also sets the location read back below; for "img/" the web
            // path is "/img/abc-MaxResolution.jpg" and the disk path is the folder plus that.
            Assert.False(picture.Exists("img/", this._folder));
            Assert.Equal("/img/abc-MaxResolution.jpg", picture.PathWeb);
            Assert.Equal(this._folder + "/img/abc-MaxResolution.jpg", picture.PathDir);
            Directory.CreateDirectory(Path.Combine(this._folder, "img"));
            File.WriteAllBytes(picture.PathDir, new byte[] { 1 });
            // Without arguments, Exists and ExistsAsync use the stored location, where the file
            // has just been written.
            Assert.True(picture.Exists());
            Assert.True(await picture.ExistsAsync());
            // The folder root holds no such file, so this is false.
            Assert.False(await picture.ExistsAsync("", this._folder));
        }

        [Fact]
        public async Task DeleteRemovesTheFile()
        {
            var picture = this._thumbnail.ThumbnailPictureStandard;
            File.WriteAllBytes(Path.Combine(this._folder, "abc-Standard.jpg"), new byte[] { 1 });
            // After DeleteAs, a repeated Delete reports "Thumbnail not exists" with no exception
            // rather than failing.
            var result = picture.DeleteAs("", this._folder);
            Assert.Equal((ThumbnailResultType.Delete, true, "Thumbnail deleted with success"),
                (result.ResultType, result.Status, result.Message));
            Assert.False(picture.Exists());
            result = picture.Delete();
            Assert.Equal((false, "Thumbnail not exists", null), (result.Status, result.Message, result.Exception));

            // PathDir still points at the deleted file, so the async pair can be tried on the same
            // spot.
            File.WriteAllBytes(picture.PathDir, new byte[] { 1 });
            result = await picture.DeleteAsAsync("", this._folder);
            Assert.Equal((true, "Thumbnail deleted with success"), (result.Status, result.Message));
            result = await picture.DeleteAsync();
            Assert.Equal((false, "Thumbnail not exists"), (result.Status, result.Message));
        }

        [Fact]
        public void SaveAllSavesEachSizeInOrder()
        {
            // The nine results follow the size order Default, Picture0, Picture1 and so on, so
            // only the first two succeed and only two files appear.
            var results = this._thumbnail.SaveAll("", this._folder);
            Assert.Equal(new[] { true, true, false, false, false, false, false, false, false }, results.Select(x => x.Status));
            Assert.Equal(new[] { "abc-Default.jpg", "abc-Picture0.jpg" },
                Directory.GetFiles(this._folder).Select(Path.GetFileName).OrderBy(x => x));
            Assert.All(this._thumbnail.SaveAll("", this._folder).Take(2), x => Assert.Equal("Thumbnail already exists", x.Message));
        }

        [Fact]
        public async Task SaveAllAsyncSavesEachSizeInOrder()
        {
            var results = await this._thumbnail.SaveAllAsync("", this._folder);
            Assert.Equal(new[] { true, true, false, false, false, false, false, false, false }, results.Select(x => x.Status));
            Assert.Equal(ImageHostFixture.Picture0, File.ReadAllBytes(Path.Combine(this._folder, "abc-Picture0.jpg")));
            results = await this._thumbnail.SaveAllAsync("", this._folder);
            Assert.All(results.Take(2), x => Assert.Equal("Thumbnail already exists", x.Message));
        }

        [Fact]
        public async Task DeleteAllDeletesEachSize()
        {
            // Two files are saved, so DeleteAll succeeds for exactly the first two results and
            // leaves the folder empty; the async run then finds none of the nine.
            this._thumbnail.SaveAll("", this._folder);
            var results = this._thumbnail.DeleteAll("", this._folder);
            Assert.Equal(new[] { true, true, false, false, false, false, false, false, false }, results.Select(x => x.Status));
            Assert.Empty(Directory.GetFiles(this._folder));
            results = await this._thumbnail.DeleteAllAsync("", this._folder);
            Assert.Equal(9, results.Count);
            Assert.All(results, x => Assert.Equal("Thumbnail not exists", x.Message));
        }

        [Fact]
        public void ResultsSortIntoErrorsAndSuccess()
        {
            // Picture0 is saved first, so SaveAll reports Default as saved and Picture0 as already
            // existing.
            this._thumbnail.ThumbnailPicture0.SaveAs("", this._folder);
            var results = this._thumbnail.SaveAll("", this._folder);
            // The seven errors are exactly the 404 results; the success list still includes
            // "already exists", whose Status is false, so success here is not the same as Status
            // being true.
            Assert.Equal(7, results.ThumbnailResultCountErrors());
            Assert.All(results.ThumbnailResultListErrors(), x => Assert.IsType<WebException>(x.Exception));
            Assert.Equal(2, results.ThumbnailResultCountSuccess());
            Assert.Equal(new[] { "Thumbnail saved with success", "Thumbnail already exists" },
                results.ThumbnailResultListSuccess().Select(x => x.Message));
        }
    }
}
