using CytaNex.Helper.ByteList;

namespace BribeLix.FileInterpreter
{
    /// <summary>
    /// Turns the content read from the communication file into a response.
    /// </summary>
    public static class Response2SwissbitResponse
    {
        /// <summary>
        /// A missing file (null) gives null; anything else is parsed, so a content too short for
        /// a result code reads as ResultCode Unknown.
        /// </summary>
        public static SwissbitResponse Convert(ByteList pContent)
        {
            if (pContent == null)
            {
                return null;
            }
            return new SwissbitResponse(pContent);
        }
    }
}
