using System;

namespace Canducci.YoutubeThumbnail
{
    /// <summary>
    /// ThumbnailResultType
    /// </summary>
    public enum ThumbnailResultType
    {
        Save,
        Delete
    }
    
    /// <summary>
    /// Result for Operation with file
    /// </summary>
    public struct ThumbnailResult
    {
        /// <summary>
        /// The call to this() must come first because all fields of a struct have to be assigned
        /// before its auto-properties are set.
        /// </summary>
        public ThumbnailResult(ThumbnailResultType ResultType, string Message, Boolean Status, Exception Exception)
            : this()
        {
            // ResultType tells whether the result came from a save or a delete, since both kinds
            // can end up in one list.
            this.ResultType = ResultType;
            this.Message = Message;
            this.Exception = Exception;
            this.Status = Status;
        }
        
        /// <summary>
        /// ThumbnailResultType
        /// </summary>
        public ThumbnailResultType ResultType { get; private set; }

        /// <summary>
        /// Message with result - can be this null
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Exception with result - can be this null
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// Status with result
        /// </summary>
        public bool Status { get; private set; }
    }
}
