/*
 * Defines an exception for the process library that carries a numeric code alongside a message and
 * builds on Win32Exception. The code is exposed through both the ErrorCode property and
 * DecodeException. A static lookup maps known codes to fixed license or initialization messages
 * and falls back to system text otherwise.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace CBFS_Process
{
    [Serializable]
    public class ECBFSProcessError : Win32Exception, IDisposable
    {
        public ECBFSProcessError(string Message, uint ErrorCode) : base((int)ErrorCode, Message)
        {
            mErrorCode = (int)ErrorCode;
            // A zero code is stored as -1, so ErrorCode and DecodeException return -1 while the
            // base still received 0.
            if (ErrorCode == 0)
                mErrorCode = -1;
        }
        internal static string errInvalidKey = "Not valid license key";
        internal static string errExpired = "Your license key is expired";
        internal static string errProductID = "License key is used with not proper product";
        internal static string errInvalidData = "License key missing some information";
        
        internal static string errNotInitialized = "Inititalization error. Invoke CBFSProcess::Initialize() method first";
        internal static string errStorageNotActive = "Filter is Not Active";
        internal static string errStorageIsActive = "Filter is Active";
        internal static string errUnknown = "Unknown error";

        /// <summary>
        /// Defaults to 1359, the same code the message-only constructor passes to the base.
        /// </summary>
        internal int mErrorCode = 1359;
        public ECBFSProcessError(string Message) : base(1359, Message)
        {
        }
        private void ReleaseResources()
        {
        }


        public override string ToString()
        {
            return Message;
        }
        public int DecodeException()
        {
            return mErrorCode;
        }

        /// <summary>
        /// Overrides the base value so callers see the adjusted code, such as -1 for zero.
        /// </summary>
        public override int ErrorCode
        {
            get
            {
                return mErrorCode;
            }
        }
        internal static string GetMessageFromErrorCode(uint ErrorCode)
        {
            switch (ErrorCode)
            {
                case 21:
                    return errNotInitialized;
                case 7002:
                    return errInvalidData;
                case 7049:
                    return errProductID;
                case 7055:
                    return errInvalidKey;
                case 7056:
                    return errExpired;
                default:
                    // Any unlisted code takes the message Win32Exception resolves for that code.
                    return (new Win32Exception((int)ErrorCode)).Message;
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseResources();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
