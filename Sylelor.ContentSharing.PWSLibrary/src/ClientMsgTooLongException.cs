namespace Sylelor.ContentSharing.PWSLibrary
{
    using System;

    /// <summary>
    /// Raised when a client message exceeds the allowed length.
    /// </summary>
    class ClientMsgTooLongException : Exception
    {
        public ClientMsgTooLongException(string str)
            : base(str)
        {

        }
    }

    class MsgInvalidFormatException : Exception
    {
        string pText = "";

        public MsgInvalidFormatException(string str)
        {
            pText = str;
        }

        /// <summary>
        /// Returns only the stored text, without type name or stack trace.
        /// </summary>
        public override string ToString()
        {
            return pText;
        }
    }
}
