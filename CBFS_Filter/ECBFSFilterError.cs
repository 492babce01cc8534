/*
 * Wraps Windows and license errors in an exception whose code and message come from one value. The
 * uint constructor stores the code and resolves its text: four license codes map to fixed strings,
 * and every other code gets the system message. The string constructor keeps the default code.
 * ToString returns only the message, and Dispose follows the standard dispose pattern.
 */
using System;
using System.ComponentModel;

namespace CBFS_Filter
{
    [Serializable()]
    public class ECBFSFilterError : Win32Exception, IDisposable
    {
        private static string errInvalidKey = "Not valid license key";
        private static string errExpired = "Your license key is expired";
        private static string errProductID = "License key is used with not proper product";
        private static string errInvalidData = "License key missing some information";
        /// <summary>
        /// Default used when built from a message alone; the uint constructor overwrites it.
        /// </summary>
        private int mErrorCode = 1359;
        // Constructor - Requires a message
        public ECBFSFilterError(string Message)
            : base(1359, Message)
        {
        }

        // Constructor - Takes a Windows or license error code and looks up its message
        public ECBFSFilterError(uint ErrorCode)
            : base((int)ErrorCode, GetMessageFromErrorCode((int)ErrorCode))
        {
            // ErrorCode and DecodeException both read this field, so they report the same code
            // that was passed to the base.
            mErrorCode = (int)ErrorCode;
        }

        private void ReleaseManagedResources()
        {
        }

        // ToString - Returns the message
        public override string ToString()
        {
            return Message;
        }

        /// Gets the Windows error code that relates to this Exception
        public int DecodeException()
        {
            return mErrorCode;
        }

        /// <summary>
        /// Returns mErrorCode, so it matches the code given to the uint constructor, or 1359 for
        /// the string constructor.
        /// </summary>
        public override int ErrorCode
        {
            get
            {
                return mErrorCode;
            }
        }

        private static string GetMessageFromErrorCode(int ErrorCode)
        {
            switch (ErrorCode)
            {
                case 7002:
                    return errInvalidData;
                case 7049:
                    return errProductID;
                case 7055:
                    return errInvalidKey;
                case 7056:
                    return errExpired;
            }
            // Any other code, such as 5, gets its system text from a temporary Win32Exception.
            return new Win32Exception(ErrorCode).Message;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseManagedResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
