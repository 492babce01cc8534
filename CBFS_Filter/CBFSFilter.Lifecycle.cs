using System;
using System.Runtime.InteropServices;

namespace CBFS_Filter
{
    public partial class CBFSFilter
    {
        /// <summary>
        /// Allocates the local rule cache that the rule methods use while the filter is inactive.
        /// </summary>
        private unsafe void Init()
        {
            mListHead = Module1.CBFSFltCreateRulesCache();
        }

        private bool GetActive()
        {
            return mFilterActive;
        }

        /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.AttachFilter"]/*' />
        public unsafe void AttachFilter(uint Timeout)
        {
            sbyte* nstrLicenseKey;
            uint filterId;
            uint errorCode;
            int result;
            CheckInactive();

            IntPtr licKey = Marshal.StringToHGlobalAnsi(mLicenseKey);

            nstrLicenseKey = (sbyte*) (void*) licKey;

            // The rule cache and the settings that have no native call of their own go with the
            // attach; the error code is read before the buffer is freed.
            result = Module1.CBFSFltAttachFilter(nstrLicenseKey, mListHead, Timeout, mMinWorkerThreadCount, mMaxWorkerThreadCount, mResolveNtDeviceName ? 1 : 0, mProcessCachedCallbacks ? 1 : 0, out filterId);
            errorCode = Module1.GetFilterLastError();
            Marshal.FreeHGlobal((IntPtr) nstrLicenseKey);
            if (result == 0)
                throw new ECBFSFilterError(errorCode);

            mFilterId = filterId;
            mFilterActive = true;
            // The settings stored while inactive are sent through their own calls.
            Module1.CBFSFltProcessFilterFlags(mFilterId, mFilterFlags);
            Module1.CBFSFltSetPreprocessedRulesCacheSize(mFilterId, mPreprocessedRulesCacheSize);
            Module1.CBFSFltProcessFailedRequests(mFilterId, mProcessFailedRequests ? 1 : 0);
            Module1.CBFSFltExtendWriteBufferLength(mFilterId, mWriteBufferExtraSize);
            if (mOnFilterAttach != null)
                mOnFilterAttach(this);
        }

        private void DetachFilterInternal(bool WaitForCompletion)
        {
            CheckActive();
            Module1.CBFSFltDetachFilter(mFilterId, WaitForCompletion ? 1 : 0);
            mFilterActive = false;
            if (mOnFilterDetach != null)
                mOnFilterDetach(this);
        }

        /// <summary>
        /// Reads the rule at Index of list 1 (filter rules) or 2 (pass-through rules): from the
        /// cache while inactive, from the driver while active. False past the end.
        /// </summary>
        private unsafe bool GetFilterRuleExInt(int Index, uint RuleType, out string Mask, out string EaName, out CBFSFltAccessFlags AccessFlags, out CBFSFltCallbackFlags CallbackFlags, out CBFSFltNotifyFlags NotifyFlags)
        {
            uint accessFlags, callbackFlags, notifyFlags;
            int result;
            if (!mFilterActive)
                result = Module1.CBFSFltGetRuleFromCache(mListHead, Index, RuleType, out Mask, out EaName, out accessFlags, out callbackFlags, out notifyFlags);
            else
                result = Module1.CBFSFltGetRule(mFilterId, Index, RuleType, out Mask, out EaName, out accessFlags, out callbackFlags, out notifyFlags);
            AccessFlags = (CBFSFltAccessFlags)accessFlags;
            CallbackFlags = (CBFSFltCallbackFlags)callbackFlags;
            NotifyFlags = (CBFSFltNotifyFlags)notifyFlags;
            return result != 0;
        }

        private unsafe void DisposeExceptionSafe()
        {
            try
            {
                if (mFilterActive)
                    DetachFilterInternal(false);
            }
            finally
            {
                FinalizeExceptionSafe();
            }
        }

        private unsafe void FinalizeExceptionSafe()
        {
            Module1.CBFSFltFreeRulesCache(mListHead);
            mListHead = null;
        }
    }
}
