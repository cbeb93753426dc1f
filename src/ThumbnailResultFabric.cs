/*
 * Builds the fixed ThumbnailResult values for save and delete outcomes. Status is true only for
 * the two success results, and Exception is set only for the two error results.
 */
using System;

namespace Canducci.YoutubeThumbnail
{
    internal class ThumbnailResultFabric
    {
        public static ThumbnailResult SaveWithSuccess() {
            return new ThumbnailResult(ThumbnailResultType.Save, 
                "Thumbnail saved with success", true, null); 
        }

        /// <summary>
        /// An existing file reports Status false but carries no exception, so MethodsExplicit
        /// counts it among the successes, not the errors.
        /// </summary>
        public static ThumbnailResult SaveAlreadyExists() {
            return new ThumbnailResult(ThumbnailResultType.Save,
                "Thumbnail already exists", false, null);
        }

        public static ThumbnailResult SaveError(Exception ex) {
            return new ThumbnailResult(ThumbnailResultType.Save,
                "Error", false, ex);
        }

        public static ThumbnailResult DeleteWithSuccess() {
            return new ThumbnailResult(ThumbnailResultType.Delete, 
                "Thumbnail deleted with success", true, null);
        }

        /// <summary>
        /// A missing file on delete likewise has Status false and no exception, so it also counts
        /// as a success in MethodsExplicit.
        /// </summary>
        public static ThumbnailResult DeletedNotExists() {
            return new ThumbnailResult(ThumbnailResultType.Delete, 
                "Thumbnail not exists", false, null);
        }

        public static ThumbnailResult DeletedError(Exception ex) {
            return new ThumbnailResult(ThumbnailResultType.Delete, 
                "Error", false, ex);
        }
    }
}
