using System;
using System.IO;
using System.Threading.Tasks;

namespace Canducci.YoutubeThumbnail
{
    /// <summary>
    /// Thumbnail Picture
    /// </summary>
    public sealed class ThumbnailPicture : IDisposable
    {
        private ThumbnailClient _client;
        private byte[] _imageThumbnail;

        /// <summary>
        /// ThumbnailUrlType
        /// </summary>
        /// <value>Url</value>
        public ThumbnailUrlType Id { get; private set; }

        /// <summary>
        /// Url on youtube
        /// </summary>
        /// <value>Url</value>
        public Uri Url { get; private set; }
        
        /// <summary>
        /// Code on youtube
        /// </summary>
        public string Code { get; private set; }

        /// <summary>
        /// Url thumbnails picture 
        /// </summary>
        public Uri UrlThumbnail { get; private set; }
        
        /// <summary>
        /// Thumbnail on byte[]
        /// </summary>
        public byte[] ImageThumbnail
        {
            get
            {
                // The shared client is taken the first time the image is read.
                if (this._client == null) this._client = ThumbnailClientSingleton.Instance;
                // The image is downloaded once, the first time it is read, and then cached.
                // Download errors come out of this getter.
                if (this._imageThumbnail == null) this._imageThumbnail = this._client.GetByte(this.UrlThumbnail);
                return this._imageThumbnail;
            }
            private set { this._imageThumbnail = value; }
        }

        /// <summary>
        /// Path for save file
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Server path
        /// </summary>
        public string ServerPath { get; set; }
        
        /// <summary>
        /// Save picture in set server and path
        /// </summary>
        public ThumbnailResult Save()
        {
            // The path is built before the try block, but string concatenation accepts null parts,
            // so this line does not throw.
            string PathReal = this._renderPathReal(Path, ServerPath);
            try {
                if (!Exists()) {
                    // Reading ImageThumbnail here may start the download, so network errors are
                    // also caught below and reported as SaveError.
                    File.WriteAllBytes(PathReal, this.ImageThumbnail);
                    return ThumbnailResultFabric.SaveWithSuccess();
                }
                return ThumbnailResultFabric.SaveAlreadyExists();
            }
            catch(Exception ex) {
                return ThumbnailResultFabric.SaveError(ex);
            }
        }

        /// <summary>
        /// Save As with Path and ServerPath
        /// </summary>
        /// <param name="Path">path for save</param>
        /// <param name="ServerPath">set server path for save</param>
        /// <returns>ThumbnailResult</returns>
        public ThumbnailResult SaveAs(string Path, string ServerPath)
        {
            this.Path = Path;
            this.ServerPath = ServerPath;
            return this.Save();
        }

        /// <summary>
        /// Save async picture in set server path
        /// <returns>Task<ThumbnailResult></returns>
        /// </summary>
        public async Task<ThumbnailResult> SaveAsync()
        {
            string PathReal = this._renderPathReal(Path, ServerPath);
            try {
                if (!this.Exists()) {
                    File.WriteAllBytes(PathReal, this.ImageThumbnail);
                    // The write is synchronous. The await only wraps a result that is already
                    // complete.
                    return await Task.FromResult(ThumbnailResultFabric.SaveWithSuccess());
                }
                return await Task.FromResult(ThumbnailResultFabric.SaveAlreadyExists());
            }
            catch(Exception ex) {
                return ThumbnailResultFabric.SaveError(ex);
            }
        }

        /// <summary>
        /// Save As async with Path and ServerPath
        /// </summary>
        /// <param name="Path">path for save</param>
        /// <param name="ServerPath">set server path for save</param>
        /// <returns></returns>
        public async Task<ThumbnailResult> SaveAsAsync(string Path, string ServerPath)
        {
            this.Path = Path;
            this.ServerPath = ServerPath;
            return await this.SaveAsync();
        }

        /// <summary>
        /// Delete picture
        /// </summary>
        public ThumbnailResult Delete()
        {
            string PathReal = this._renderPathReal(Path, ServerPath);
            try {
                if (this.Exists()) {
                    // The test and the delete are separate steps, so a file removed by someone
                    // else in between can still reach the catch block.
                    File.Delete(PathReal);
                    return ThumbnailResultFabric.DeleteWithSuccess();
                }
                return ThumbnailResultFabric.DeletedNotExists();
            }
            catch(Exception ex) {
                return ThumbnailResultFabric.DeletedError(ex);
            }
        }

        /// <summary>
        /// Delete picture on set Path and ServerPath
        /// </summary>
        /// <param name="Path">path for delete</param>
        /// <param name="ServerPath">set server path for delete</param>
        /// <returns>ThumbnailResult</returns>
        public ThumbnailResult DeleteAs(string Path, string ServerPath)
        {
            this.Path = Path;
            this.ServerPath = ServerPath;
            return this.Delete();
        }

        /// <summary>
        /// Delete picture async
        /// <returns>Task<ThumbnailResult></returns>
        /// </summary>
        public async Task<ThumbnailResult> DeleteAsync()
        {
            string PathReal = this._renderPathReal(Path, ServerPath);
             try {
                if (this.Exists()) {
                    File.Delete(PathReal);
                    return await Task.FromResult(ThumbnailResultFabric.DeleteWithSuccess());
                }
                return await Task.FromResult(ThumbnailResultFabric.DeletedNotExists());
            }
            catch(Exception ex) {
                return ThumbnailResultFabric.DeletedError(ex);
            }
        }

        /// <summary>
        /// Delete picture on set Path and ServerPath asynchronous
        /// </summary>
        /// <param name="Path">path for delete</param>
        /// <param name="ServerPath">set server path for delete</param>
        public async Task<ThumbnailResult> DeleteAsAsync(string Path, string ServerPath)
        {
            this.Path = Path;
            this.ServerPath = ServerPath;
            return await this.DeleteAsync();
        }

        /// <summary>
        /// If thumbnail exists on set Path and ServerPath
        /// </summary>
        public bool Exists()
        {
            // If Path or ServerPath is null, it adds nothing to the path string.
            return File.Exists(this._renderPathReal(this.Path, this.ServerPath));
        }

         /// <summary>
        /// If thumbnail exists on set Path and ServerPath
        /// </summary>
        /// <param name="Path">path from thumbnail</param>
        /// <param name="ServerPath">set server path from thumbnail</param>
        /// <returns>bool</returns>
        public bool Exists(string Path, string ServerPath)
        {
            // This overload changes the stored Path and ServerPath, so later calls to Save or
            // Delete use them too.
            this.Path = Path;
            this.ServerPath = ServerPath;
            return Exists();
        }
      
        /// <summary>
        /// If thumbnail exists on set Path and ServerPath - task async
        /// <returns>Task<bool></returns>
        /// </summary>
        public async Task<bool> ExistsAsync()
        {
            return await Task.FromResult(Exists());
        }

         /// <summary>
        /// If thumbnail exists on set Path and ServerPath - task async
        /// </summary>
        /// <param name="Path">path from thumbnail</param>
        /// <param name="ServerPath">set server path from thumbnail</param>
        /// <returns>Task<bool></returns>
        public async Task<bool> ExistsAsync(string Path, string ServerPath)
        {
            return await Task.FromResult(Exists(Path, ServerPath));
        }

        /// <summary>
        /// Url physical path with thumbnail
        /// </summary>
        public string PathWeb
        {
            // Path must end with a separator. For example, a Path of "img/" with code "abc" and
            // type Picture0 gives "/img/abc-Picture0.jpg". The type is written by its enum name,
            // not by its url id.
            get { return "/" + this.Path + this.Code + "-" + this.Id + ".jpg"; }
        }
        
        /// <summary>
        /// Url pyhisical path with thumbnail
        /// </summary>
        public string PathDir
        {
            get { return this._renderPathReal(this.Path, this.ServerPath); }
        }

        /// <summary>
        /// Render path physical
        /// </summary>
        private string _renderPathReal(string Path, string ServerPath = null)
        {
            // When ServerPath is null the result starts with "/". For example, ServerPath
            // "C:/site" with Path "img/" gives "C:/site/img/abc-Default.jpg".
            return ServerPath + "/" + Path + this.Code + "-" + this.Id + ".jpg";
        }

        /// <summary>
        /// This disposes the client shared by every picture, so pictures not yet downloaded can no
        /// longer download.
        /// </summary>
        public void Dispose()
        {
            if(ThumbnailClientSingleton.Instance != null)
                ThumbnailClientSingleton.Instance.Dispose();
        }
    }
}
