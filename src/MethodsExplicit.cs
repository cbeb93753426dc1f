using System;
using System.Collections.Generic;
using System.Linq;

namespace Canducci.YoutubeThumbnail
{
    public static class MethodsExplicit
    {
        /// <summary>
        /// Convert IList<ThumbnailResult> in List<ThumbnailResult>
        /// without success
        /// <returns>List<ThumbnailResult></returns>
        /// </summary>
        public static IList<ThumbnailResult> ThumbnailResultListErrors(
            this IList<ThumbnailResult> ThumbnailResultIEnumerable)
        {
            // Results with an exception are counted as errors. An "already exists" or "not exists"
            // result has a false Status and no exception, so it is counted as a success by the
            // methods below.
            return ThumbnailResultIEnumerable.Where(x => x.Exception != null).ToList();
        }

        /// <summary>
        /// Count ThumbnailResult without success
        /// <returns>int</returns>
        /// </summary>
        public static int ThumbnailResultCountErrors(
            this IList<ThumbnailResult> ThumbnailResultIEnumerable)
        {
            // The same test as ThumbnailResultListErrors, but only the count is returned and no
            // list is built.
            return ThumbnailResultIEnumerable.Count(x => x.Exception != null);
        }

        /// <summary>
        /// Convert IList<ThumbnailResult> in List<ThumbnailResult>
        /// only success
        /// <returns>List<ThumbnailResult></returns>
        /// </summary>
        public static IList<ThumbnailResult> ThumbnailResultListSuccess(
            this IList<ThumbnailResult> ThumbnailResultIEnumerable)
        {
            // Here success means that Exception is null, so a result whose Status is false can
            // still be in this list.
            return ThumbnailResultIEnumerable.Where(x => x.Exception == null).ToList();
        }

        /// <summary>
        /// Count ThumbnailResult only success
        /// <returns>int</returns>
        /// </summary>
        public static int ThumbnailResultCountSuccess(
            this IList<ThumbnailResult> ThumbnailResultIEnumerable)
        {
            // This counts the same results that ThumbnailResultListSuccess returns.
            return ThumbnailResultIEnumerable.Count(x => x.Exception == null);
        }
    }
}
