/*
 * Guards that throw a plain Exception with the caller's message when a string is empty, a string
 * is not a well formed uri, or a value is null.
 */
using System;

namespace Canducci.YoutubeThumbnail
{
    internal abstract class Validation
    {
        /// <summary>
        /// IsNullOrEmpty
        /// </summary>
        public static void IsNullOrEmpty(string Value, string Message)
        {
            if (string.IsNullOrEmpty(Value))
                throw new Exception(Message);
        }

        /// <summary>
        /// IsUrl
        /// </summary>
        public static void IsUrl(string Value, string Message)
        {
            if (!IsUrl(Value))
                throw new Exception(Message);
        }

        /// <summary>
        /// IsUrl
        /// </summary>
        public static bool IsUrl(string Value)
        {
            // RelativeOrAbsolute lets both full urls and relative references pass if they are well
            // formed; null returns false.
            return Uri.IsWellFormedUriString(Value, UriKind.RelativeOrAbsolute);
        }
       
        public static void IsNotNull<T>(T Value, string Message)
        {
            // For a non-nullable value type T the comparison is never true, so this never throws.
            if (Value == null)
                throw new Exception(Message);
        }
    }
}
