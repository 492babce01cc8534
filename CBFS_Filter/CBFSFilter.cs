/*
 * Wraps a native file-system filter library, reached through Module1, as a designer-visible
 * Component. Each public method copies its string arguments into unmanaged memory, calls one
 * Module1 function, frees those buffers and turns the native integer result into a bool, a
 * SafeFileHandle or an ECBFSFilterError. Behaviour splits on mFilterActive. While it is false,
 * rules go into a native cache list rooted at mListHead, and settings and event handlers are only
 * kept in fields. While it is true, rules and settings go straight to the native filter identified
 * by mFilterId and mVCB. The static members mInitialized, mLicenseKey and mBypassDriverStack are
 * shared by every instance. Initialize must succeed before Altitude can be set and before
 * BypassDriverStack reaches the native side.
 */
namespace CBFS_Filter
{
 using System;
 using System.Runtime.InteropServices;
 using System.Runtime.ConstrainedExecution;
 using System.Runtime.ExceptionServices;
 using System.Runtime.Versioning;
 using System.Security;
 using System.Drawing;
 using System.ComponentModel;
 using Microsoft.Win32.SafeHandles;

 [ToolboxBitmapAttribute(typeof(CBFS_Filter.CBFSFilter))]
 [ToolboxItem(true)]
 public partial class CBFSFilter : System.ComponentModel.Component 
 {
   /// <summary>
   /// Guard for operations that need a running filter, such as ResetTimeout, CreateVirtualFile and
   /// the flush and own-process properties. It reads only mFilterActive, so it agrees with
   /// FilterPresent, and it throws instead of returning a status so callers never reach a native
   /// call with an unset mFilterId or mVCB.
   /// </summary>
   protected void CheckActive()
   {
     if(!mFilterActive)
       throw new ECBFSFilterError("Filter is not active");
   }

   /// <summary>
   /// Counterpart guard used by every event-handler setter and by the thread-count, serialization
   /// and name-resolution setters. These values are only read when the filter starts, so changing
   /// them while mFilterActive is true throws rather than being silently ignored.
   /// </summary>
   protected void CheckInactive()
   {
     if(mFilterActive)
       throw new ECBFSFilterError("Filter is active");
   }
   /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.CBFSFilter"]/*' />
   public  CBFSFilter() : base()
   {
    // Tracks whether Init completed. The finally block below can then tell a failed construction
    // from a normal one without catching the exception.
    bool success = false;
    try
    {
    // Init is not shown here. If it throws, the exception still propagates to the caller after the
    // finally block runs.
    Init();
    success = true;
    }
    finally
    {
    // Only on failure is the Component base disposed, so a half-built instance releases its
    // Component resources before the exception leaves the constructor. On success nothing is
    // disposed and the object is returned to the caller.
    if (!success)
      base.Dispose(true);
    }
  }

  #region Static Methods

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.SetRegistrationKey"]/*' />
  public static void SetRegistrationKey(string key)
  {
    // Static, so one key serves every instance. It is read again, marshalled to ANSI, at each call
    // that needs it (reparse rules, CreateNonCbFile, OpenFile, CreateVirtualFile), and so only
    // affects calls made after it is set. A null key marshals to a null pointer.
    CBFSFilter.mLicenseKey = key;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.Initialize"]/*' />
  public unsafe static void Initialize( string ProductName) 
  {
    // Static one-time setup of the native library for the given product name. The name is passed
    // as an ANSI string, and the library's own last-error value is turned into an exception on
    // failure.
    sbyte* nstrProductName;
    uint errorCode;
    int result;

    // StringToHGlobalAnsi allocates unmanaged memory that must be released with FreeHGlobal, which
    // happens after the call. A null ProductName yields a null pointer.
    nstrProductName = (sbyte*) Marshal.StringToHGlobalAnsi(ProductName);
    result = Module1.CBFSFltInitialize(nstrProductName);
    // The error code is captured right after the native call and before the buffer is freed, so no
    // other call runs between the failure and the read.
    errorCode = Module1.GetFilterLastError();
    Marshal.FreeHGlobal((IntPtr) nstrProductName);
    // A native result of 0 means failure. Any other value counts as success, and mInitialized
    // becomes true only on that path.
    if (result == 0)
      throw new ECBFSFilterError(errorCode);
    // This flag gates Altitude, which throws while it is false, and switches BypassDriverStack
    // from storing its value to sending it to the native side.
    mInitialized = true;
  }

  #endregion

  #region Public Methods
  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.DetachFilter"]/*' />
  public void DetachFilter()
  {
    // Same as DetachFilterEx(false). Both funnel into DetachFilterInternal, which takes only the
    // wait flag.
    DetachFilterInternal(false);
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.DetachFilterEx"]/*' />
  public void DetachFilterEx(bool WaitForCompletion)
  {
    DetachFilterInternal(WaitForCompletion);
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.AddReparseFileNameRule"]/*' />
  public unsafe bool AddReparseFileNameRule(string Mask, string ReparseMask, string ProductName)
  {
    // Registers a reparse rule by calling the native function with profile 0, which is the same
    // value AddReparseFileNameRuleEx uses for rtChangePath. The rule goes directly to the native
    // side whether or not this filter is active, and mFilterActive is never consulted.
    char* nstrMask;
    char* nstrReparseMask;
    sbyte* nstrProductName;
    sbyte* nstrLicenseKey;
    // Masks are passed as UTF-16 while the product name and license key are passed as ANSI,
    // matching the char* and sbyte* parameter types of the native function.
    nstrMask = (char*) Marshal.StringToHGlobalUni(Mask);

    nstrReparseMask = (char*) Marshal.StringToHGlobalUni(ReparseMask);

    nstrProductName = (sbyte*) Marshal.StringToHGlobalAnsi(ProductName);

    // The static license key is marshalled fresh on every call. Its buffer is freed with the
    // others after the call.
    IntPtr licKey = Marshal.StringToHGlobalAnsi(mLicenseKey);

    nstrLicenseKey = (sbyte*) (void*)licKey;

    bool result;

    // Any nonzero native result counts as success. The native code does not keep these buffers,
    // since all four are freed right after the call returns.
    result = Module1.CBFSFltAddReparsePointRule(nstrMask, nstrReparseMask, nstrProductName, nstrLicenseKey, 0) != 0;

    // Each StringToHGlobal allocation is paired with a FreeHGlobal. Freeing a null pointer from a
    // null argument does nothing.
    Marshal.FreeHGlobal((IntPtr) nstrMask);
    Marshal.FreeHGlobal((IntPtr) nstrReparseMask);
    Marshal.FreeHGlobal((IntPtr) nstrProductName);
    Marshal.FreeHGlobal((IntPtr) nstrLicenseKey);

    return result;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.AddReparseFileNameRuleEx"]/*' />
  public unsafe bool AddReparseFileNameRuleEx(string Mask, string ReparseMask, string ProductName, CBFSFltReparseFlags Flags)
  {
    char* nstrMask;
    char* nstrReparseMask;
    sbyte* nstrProductName;
    sbyte* nstrLicenseKey;
    uint profile;
    // The switch maps the enum to the native profile number before any memory is allocated. An
    // unrecognised Flags value therefore returns false without allocating or calling native code.
    switch (Flags)
    {
      // rtChangePath maps to profile 0, the same value the plain AddReparseFileNameRule passes.
      case CBFSFltReparseFlags.rtChangePath:
        profile = 0;
        break;
      // rtUseReparsePoint maps to profile 1. For example, AddReparseFileNameRuleEx(mask, target,
      // product, rtUseReparsePoint) reaches the native call with profile 1.
      case CBFSFltReparseFlags.rtUseReparsePoint:
        profile = 1;
        break;
      // Flags is compared by exact value, so a combination of the two members also lands here and
      // returns false.
      default:
        return false;
    }
    nstrMask = (char*) Marshal.StringToHGlobalUni(Mask);

    nstrReparseMask = (char*) Marshal.StringToHGlobalUni(ReparseMask);

    nstrProductName = (sbyte*) Marshal.StringToHGlobalAnsi(ProductName);

    IntPtr licKey = Marshal.StringToHGlobalAnsi(mLicenseKey);

    nstrLicenseKey = (sbyte*) (void*)licKey;

    bool result;

    // Identical to AddReparseFileNameRule apart from the chosen profile. Both share one native
    // entry point.
    result = Module1.CBFSFltAddReparsePointRule(nstrMask, nstrReparseMask, nstrProductName, nstrLicenseKey, profile) != 0;

    Marshal.FreeHGlobal((IntPtr) nstrMask);
    Marshal.FreeHGlobal((IntPtr) nstrReparseMask);
    Marshal.FreeHGlobal((IntPtr) nstrProductName);
    Marshal.FreeHGlobal((IntPtr) nstrLicenseKey);

    return result;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.DeleteReparseFileNameRule"]/*' />
  public unsafe bool DeleteReparseFileNameRule(string Mask, string ProductName)
  {
    char* nstrMask;
    sbyte* nstrProductName;
    sbyte* nstrLicenseKey;
    nstrMask = (char*) Marshal.StringToHGlobalUni(Mask);

    nstrProductName = (sbyte*) Marshal.StringToHGlobalAnsi(ProductName);

    IntPtr licKey = Marshal.StringToHGlobalAnsi(mLicenseKey);

    nstrLicenseKey = (sbyte*) (void*)licKey;

    bool result;

    // Removes the rule registered for this mask and product. There is no profile argument, so
    // removal does not depend on which profile the rule was added with.
    result = Module1.CBFSFltDeleteReparsePoint(nstrMask, nstrProductName, nstrLicenseKey) != 0;

    Marshal.FreeHGlobal((IntPtr) nstrMask);
    Marshal.FreeHGlobal((IntPtr) nstrProductName);
    Marshal.FreeHGlobal((IntPtr) nstrLicenseKey);

    return result;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.DeleteAllReparseFileNameRules"]/*' />
  public unsafe void DeleteAllReparseFileNameRules(string ProductName)
  {
    sbyte* nstrProductName;
    sbyte* nstrLicenseKey;
    nstrProductName = (sbyte*) Marshal.StringToHGlobalAnsi(ProductName);

    IntPtr licKey = Marshal.StringToHGlobalAnsi(mLicenseKey);

    nstrLicenseKey = (sbyte*) (void*)licKey;

    // The native return value is discarded, so this method cannot report failure.
    Module1.CBFSFltDeleteAllReparsePoints(nstrProductName, nstrLicenseKey);

    Marshal.FreeHGlobal((IntPtr) nstrProductName);
    Marshal.FreeHGlobal((IntPtr) nstrLicenseKey);
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.AddFilterDefaultRule"]/*' />
  public unsafe bool AddFilterDefaultRule(string Mask, CBFSFltAccessFlags AccessFlag, string ProductName)
  {
    // Default rules are keyed by product name rather than by mFilterId, so they can be added with
    // no running filter. This method never branches on mFilterActive.
    char* nstrMask;
    sbyte* nstrProductName;

    nstrMask = (char*) Marshal.StringToHGlobalUni(Mask);

    nstrProductName = (sbyte*) Marshal.StringToHGlobalAnsi(ProductName);

    bool result;

    // Success requires a native result of exactly 1. Unlike the reparse calls, which accept any
    // nonzero value, a result of 2 would be reported here as false.
    result = Module1.CBFSFltAddDefaultRule(nstrMask, (uint)AccessFlag, nstrProductName) == 1;

    Marshal.FreeHGlobal((IntPtr) nstrMask);
    Marshal.FreeHGlobal((IntPtr) nstrProductName);

    return result;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.DeleteFilterDefaultRule"]/*' />
  public unsafe bool DeleteFilterDefaultRule(string Mask, CBFSFltAccessFlags AccessFlag, string ProductName)
  {
    // Removal must be given the same mask, access flags and product name as the matching
    // AddFilterDefaultRule call. All three are passed through unchanged.
    char* nstrMask;
    sbyte* nstrProductName;
    nstrMask = (char*) Marshal.StringToHGlobalUni(Mask);

    nstrProductName = (sbyte*) Marshal.StringToHGlobalAnsi(ProductName);

    bool result;

    // As with adding, only a result of exactly 1 is treated as success.
    result = Module1.CBFSFltDeleteDefaultRule(nstrMask, (uint)AccessFlag, nstrProductName) == 1;

    Marshal.FreeHGlobal((IntPtr) nstrMask);
    Marshal.FreeHGlobal((IntPtr) nstrProductName);

    return result;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.GetFilterDefaultCount"]/*' />
  public unsafe int GetFilterDefaultCount(string ProductName)
  {
    sbyte* nstrProductName;

    nstrProductName = (sbyte*) Marshal.StringToHGlobalAnsi(ProductName);

    int result;

    // The native unsigned count is cast to int. Values above int.MaxValue would wrap negative.
    result = (int) Module1.CBFSFltGetDefaultRulesCount(nstrProductName);
    Marshal.FreeHGlobal((IntPtr) nstrProductName);

    return result;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.DisableDefaultRules"]/*' />
  public unsafe bool DisableDefaultRules(string ProductName)
  {
    sbyte* nstrProductName;
    nstrProductName = (sbyte*) Marshal.StringToHGlobalAnsi(ProductName);

    bool result;

    // Only an exact 1 counts as success.
    result =  Module1.CBFSFltDisableDefaultRules(nstrProductName) == 1;
    Marshal.FreeHGlobal((IntPtr) nstrProductName);

    return result;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.AddFilterAccessRule"]/*' />
  public unsafe bool AddFilterAccessRule(string Mask, CBFSFltAccessFlags AccessFlag)
  {
    // Adds an access rule of rule type 1, the value every filter-rule method passes. The
    // pass-through methods pass 2 instead, so the two rule sets are kept apart.
    char* nstrMask;
    nstrMask = (char*) Marshal.StringToHGlobalUni(Mask);

    bool result;

    // While inactive, the rule is queued in the native cache list at mListHead, with a null EA
    // name and zero callback and notify flags. While active, it is sent straight to the native
    // filter through mVCB and mFilterId.
    if (!mFilterActive)
      result = (Module1.CBFSFltAcceptRuleToCache(mListHead, nstrMask, (sbyte*) 0, (uint)AccessFlag, 0, 0, 1) != 0);
    else
      result = (Module1.CBFSFltAcceptRule(mVCB.ToPointer(), mFilterId, nstrMask, (uint)AccessFlag, 0, 0) != 0);

    Marshal.FreeHGlobal((IntPtr) nstrMask);

    return result;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.AddFilterAccessRuleEx"]/*' />
  public unsafe bool AddFilterAccessRuleEx(string Mask, string EaName, CBFSFltAccessFlags AccessFlag)
  {
    char* nstrMask;
    sbyte* nstrEaName;

    nstrMask = (char*) Marshal.StringToHGlobalUni(Mask);

    // For a null EaName this gives a null pointer, which then selects the rule call without an EA
    // name; FreeHGlobal on it does nothing. The name is marshalled as UTF-16 even though the
    // pointer is typed sbyte*. The native side receives wide characters.
    nstrEaName = (sbyte*) Marshal.StringToHGlobalUni(EaName);

    // int rather than bool, because the native calls return int and the branches below share a
    // single conversion at the end.
    int result;
    if (!mFilterActive)
    {
      // The cache path accepts a null EA name pointer, so one call serves both named and unnamed
      // rules.
      result = Module1.CBFSFltAcceptRuleToCache(mListHead, nstrMask, nstrEaName, (uint)AccessFlag, 0, 0, 1);
    }
    else
    {
      // Only the active path splits on the EA name. With no name, it uses the same call as
      // AddFilterAccessRule; with a name, it uses the extended call with rule type 1.
      if (nstrEaName == null)
        result = Module1.CBFSFltAcceptRule(mVCB.ToPointer(), mFilterId, nstrMask, (uint)AccessFlag, 0, 0);
      else
        result = Module1.CBFSFltAcceptRuleEx(mVCB.ToPointer(), mFilterId, 1, nstrMask, nstrEaName, (uint)AccessFlag, 0, 0);
    }
    Marshal.FreeHGlobal((IntPtr) nstrMask);
    Marshal.FreeHGlobal((IntPtr) nstrEaName);

    return (result != 0);
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.AddFilterRule"]/*' />
  public unsafe bool AddFilterRule(string Mask, CBFSFltCallbackFlags CallbackFlag, CBFSFltNotifyFlags NotifyFlag)
  {
    // Mirrors AddFilterAccessRule but fills the callback and notify slots and passes zero access
    // flags. Access rules and callback rules travel through the same native calls, told apart only
    // by which flag arguments are nonzero.
    char* nstrMask;
    nstrMask = (char*) Marshal.StringToHGlobalUni(Mask);

    bool result;

    if (!mFilterActive)
      result = (Module1.CBFSFltAcceptRuleToCache(mListHead, nstrMask, (sbyte*) 0, 0, (uint)CallbackFlag, (uint)NotifyFlag, 1) != 0);
    else
      result = (Module1.CBFSFltAcceptRule(mVCB.ToPointer(), mFilterId, nstrMask, 0, (uint)CallbackFlag, (uint)NotifyFlag) != 0);

    Marshal.FreeHGlobal((IntPtr) nstrMask);

    return result;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.AddFilterRuleEx"]/*' />
  public unsafe bool AddFilterRuleEx(string Mask, string EaName, CBFSFltCallbackFlags CallbackFlag, CBFSFltNotifyFlags NotifyFlag)
  {
    char* nstrMask;
    sbyte* nstrEaName;

    nstrMask = (char*) Marshal.StringToHGlobalUni(Mask);

    // As in AddFilterAccessRuleEx, the name is marshalled as UTF-16 into an sbyte* pointer, and a
    // null name gives a null pointer.
    nstrEaName = (sbyte*) Marshal.StringToHGlobalUni(EaName);

    int result;
    // The same active and inactive split as AddFilterAccessRuleEx, with the flag slots swapped:
    // access is 0, callback and notify carry the arguments.
    if (!mFilterActive)
    {
      result = Module1.CBFSFltAcceptRuleToCache(mListHead, nstrMask, nstrEaName, 0, (uint)CallbackFlag, (uint)NotifyFlag, 1);
    }
    else
    {
      if (nstrEaName == null)
        result = Module1.CBFSFltAcceptRule(mVCB.ToPointer(), mFilterId, nstrMask, 0, (uint)CallbackFlag, (uint)NotifyFlag);
      else
        result = Module1.CBFSFltAcceptRuleEx(mVCB.ToPointer(), mFilterId, 1, nstrMask, nstrEaName, 0, (uint)CallbackFlag, (uint)NotifyFlag);
    } 
    Marshal.FreeHGlobal((IntPtr) nstrMask);
    Marshal.FreeHGlobal((IntPtr) nstrEaName);

    return (result != 0);
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.DeleteFilterRule"]/*' />
  public unsafe bool DeleteFilterRule(string Mask, CBFSFltAccessFlags AccessFlag, CBFSFltCallbackFlags CallbackFlag, CBFSFltNotifyFlags NotifyFlag)
  {
    // Removes a rule of type 1 by mask together with all three flag sets. The arguments must equal
    // those the rule was added with.
    char* nstrMask;
    // Starts as true so that, when the filter is inactive, the method reports success even though
    // only the cache is touched.
    bool result = true;
    nstrMask = (char*) Marshal.StringToHGlobalUni(Mask);

    // When active, the running filter's copy is removed, and that native result alone decides the
    // return value.
    if (mFilterActive)
      result = (Module1.CBFSFltRemoveRuleByMask(mFilterId, 1, nstrMask, (uint)AccessFlag, (uint)CallbackFlag, (uint)NotifyFlag) != 0);

    // The cache copy is always removed, active or not, and its result is ignored. A later
    // activation cannot bring back a rule deleted while running.
    Module1.CBFSFltRemoveRuleByMaskFromCache(mListHead, nstrMask, (uint)AccessFlag, (uint)CallbackFlag, (uint)NotifyFlag, 1);

    Marshal.FreeHGlobal((IntPtr) nstrMask);

    return result;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.GetFilterRuleEx"]/*' />
  public bool GetFilterRuleEx(int Index, out string Mask, out string EaName, out CBFSFltAccessFlags AccessFlags, out CBFSFltCallbackFlags CallbackFlags, out CBFSFltNotifyFlags NotifyFlag)
  {
    // Rule type 1 selects filter rules. GetPassThroughRule and GetPassThroughRuleEx call the same
    // helper with 2.
    return GetFilterRuleExInt(Index, 1, out Mask, out EaName, out AccessFlags, out CallbackFlags, out NotifyFlag);
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.DeleteAllFilterRules"]/*' />
  public unsafe bool DeleteAllFilterRules()
  {
    // Same pattern as DeleteFilterRule: true when inactive, the native result when active, and the
    // cache cleared in every case.
    bool result = true;
    if (mFilterActive)
    {
      result =  (Module1.CBFSFltDeclineAllRules(mFilterId, 1) != 0);
    }
    // Clearing the cache unconditionally keeps the running set and the pending set consistent
    // after a delete-all.
    Module1.CBFSFltDeclineAllRulesFromCache(mListHead, 1);
    return result;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.AddPassThroughAccessRule"]/*' />
  public unsafe bool AddPassThroughAccessRule(string Mask, CBFSFltAccessFlags AccessFlag)
  {
    // Pass-through counterpart of AddFilterAccessRule, using rule type 2.
    char* nstrMask;
    nstrMask = (char*) Marshal.StringToHGlobalUni(Mask);

    bool result;

    // Unlike AddFilterAccessRule, the active path always uses the extended call so it can carry
    // rule type 2, passing a null EA name.
    if (!mFilterActive)
      result = (Module1.CBFSFltAcceptRuleToCache(mListHead, nstrMask, (sbyte*) 0, (uint)AccessFlag, 0, 0, 2) != 0);
    else
      result = Module1.CBFSFltAcceptRuleEx(mVCB.ToPointer(), mFilterId, 2, nstrMask, (sbyte*) 0, (uint)AccessFlag, 0, 0) != 0;

    Marshal.FreeHGlobal((IntPtr) nstrMask);

    return result;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.AddPassThroughAccessRuleEx"]/*' />
  public unsafe bool AddPassThroughAccessRuleEx(string Mask, string EaName, CBFSFltAccessFlags AccessFlag)
  {
    char* nstrMask;
    sbyte* nstrEaName;
    nstrMask = (char*) Marshal.StringToHGlobalUni(Mask);

    nstrEaName = (sbyte*) Marshal.StringToHGlobalUni(EaName);

    int result;
    // No null-name split is needed here, because the active path already uses the extended call,
    // which takes the EA pointer directly, including a null one.
    if (!mFilterActive)
    {
      result = Module1.CBFSFltAcceptRuleToCache(mListHead, nstrMask, nstrEaName, (uint)AccessFlag, 0, 0, 2);
    }
    else
      result = Module1.CBFSFltAcceptRuleEx(mVCB.ToPointer(), mFilterId, 2, nstrMask, nstrEaName, (uint)AccessFlag, 0, 0);
    Marshal.FreeHGlobal((IntPtr) nstrMask);
    Marshal.FreeHGlobal((IntPtr) nstrEaName);

    return (result != 0);
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.AddPassThroughRule"]/*' />
  public unsafe bool AddPassThroughRule(string Mask, CBFSFltCallbackFlags CallbackFlag, CBFSFltNotifyFlags NotifyFlag)
  {
    char* nstrMask;
    nstrMask = (char*) Marshal.StringToHGlobalUni(Mask);

    bool result;

    // Callback and notify flags are filled and access is 0, with rule type 2 on both paths.
    if (!mFilterActive)
      result = (Module1.CBFSFltAcceptRuleToCache(mListHead, nstrMask, (sbyte*) 0, 0, (uint)CallbackFlag, (uint)NotifyFlag, 2) != 0);
    else
      result = Module1.CBFSFltAcceptRuleEx(mVCB.ToPointer(), mFilterId, 2, nstrMask, (sbyte*) 0, 0, (uint)CallbackFlag, (uint)NotifyFlag) != 0;

    Marshal.FreeHGlobal((IntPtr) nstrMask);

    return result;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.AddPassThroughRuleEx"]/*' />
  public unsafe bool AddPassThroughRuleEx(string Mask, string EaName, CBFSFltCallbackFlags CallbackFlag, CBFSFltNotifyFlags NotifyFlag)
  {
    char* nstrMask;
    sbyte* nstrEaName;

    nstrMask = (char*) Marshal.StringToHGlobalUni(Mask);

    nstrEaName = (sbyte*) Marshal.StringToHGlobalUni(EaName);

    int result;
    // The same type-2 routing as AddPassThroughAccessRuleEx, carrying callback and notify flags
    // instead of access flags.
    if (!mFilterActive)
    {
      result = Module1.CBFSFltAcceptRuleToCache(mListHead, nstrMask, nstrEaName, 0, (uint)CallbackFlag, (uint)NotifyFlag, 2);
    }
    else
      result = Module1.CBFSFltAcceptRuleEx(mVCB.ToPointer(), mFilterId, 2, nstrMask, nstrEaName, 0, (uint)CallbackFlag, (uint)NotifyFlag);
    Marshal.FreeHGlobal((IntPtr) nstrMask);
    Marshal.FreeHGlobal((IntPtr) nstrEaName);

    return (result != 0);
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.DeletePassThroughRule"]/*' />
  public unsafe bool DeletePassThroughRule(string Mask, CBFSFltAccessFlags AccessFlag, CBFSFltCallbackFlags CallbackFlag, CBFSFltNotifyFlags NotifyFlag)
  {
    char* nstrMask;
    // Same result rules as DeleteFilterRule: true while inactive, the native result while active,
    // and cache removal always performed.
    bool result = true;
    nstrMask = (char*) Marshal.StringToHGlobalUni(Mask);

    if (mFilterActive)
      result = (Module1.CBFSFltRemoveRuleByMask(mFilterId, 2, nstrMask, (uint)AccessFlag, (uint)CallbackFlag, (uint)NotifyFlag) != 0);

    // Rule type 2 here matches only rules added through the pass-through methods.
    Module1.CBFSFltRemoveRuleByMaskFromCache(mListHead, nstrMask, (uint)AccessFlag, (uint)CallbackFlag, (uint)NotifyFlag, 2);

    Marshal.FreeHGlobal((IntPtr) nstrMask);

    return result;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.GetPassThroughRule"]/*' />
  public bool GetPassThroughRule(int Index, out string Mask, out CBFSFltAccessFlags AccessFlag, out CBFSFltCallbackFlags CallbackFlag, out CBFSFltNotifyFlags NotifyFlag)
  {
    string EaName;
    // The helper always fills an EA name. This overload takes it into a local and discards it, for
    // callers that do not use EA names.
    return GetFilterRuleExInt(Index, 2, out Mask, out EaName, out AccessFlag, out CallbackFlag, out NotifyFlag);
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.GetPassThroughRuleEx"]/*' />
  public bool GetPassThroughRuleEx(int Index, out string Mask, out string EaName, out CBFSFltAccessFlags AccessFlag, out CBFSFltCallbackFlags CallbackFlag, out CBFSFltNotifyFlags NotifyFlag)
  {
    // Same helper and rule type as GetPassThroughRule, but the EA name is returned to the caller.
    return GetFilterRuleExInt(Index, 2, out Mask, out EaName, out AccessFlag, out CallbackFlag, out NotifyFlag);
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.DeleteAllPassThroughRules"]/*' />
  public unsafe bool DeleteAllPassThroughRules()
  {
    // Pass-through version of DeleteAllFilterRules, with rule type 2 on both the native and cache
    // calls.
    bool result = true;
    if (mFilterActive)
    {
      result = (Module1.CBFSFltDeclineAllRules(mFilterId, 2) != 0);
    }
    Module1.CBFSFltDeclineAllRulesFromCache(mListHead, 2);
    return result;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.GetCreatorToken"]/*' />
  public unsafe IntPtr GetCreatorToken()
  {
    // FilterPresent reads mFilterActive, so with no running filter this returns IntPtr.Zero
    // without touching mVCB.
    if(!FilterPresent)
      return IntPtr.Zero;
    // The VCB pointer set through the VCB property is handed to the native side, and the returned
    // pointer is passed back as an IntPtr. This class does not close or release it.
    return (IntPtr) Module1.CBFSFltGetCreatorToken((CBFSFILTER_VCB*) mVCB.ToPointer());
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.GetOriginatorToken"]/*' />
  public unsafe IntPtr GetOriginatorToken()
  {
    // Same guard and zero result as GetCreatorToken when the filter is not running.
    if(!FilterPresent)
      return IntPtr.Zero;
    return (IntPtr)Module1.CBFSFltGetOriginatorToken((CBFSFILTER_VCB*)mVCB.ToPointer());
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.ResetTimeout"]/*' />
  public unsafe bool ResetTimeout(uint Timeout)
  {
    // Throws through CheckActive rather than returning false when no filter runs. A false return
    // therefore comes only from the native call.
    CheckActive();
    return Module1.CBFSFltResetTimeout((CBFSFILTER_VCB*) mVCB.ToPointer(), Timeout) != 0;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.CreateNonCbFile"]/*' />
  public unsafe SafeFileHandle CreateNonCbFile(string FileName, uint DesiredAccess, uint CreationDisposition, uint FlagsAndAttributes)
  {
    // Opens a file through the native library with the license key attached, returning the raw
    // handle wrapped for managed use. Nothing here depends on whether this instance is active.
    SafeFileHandle result;
    char* nstrFileName;
    sbyte* nstrLicenseKey;
    nstrFileName = (char*) Marshal.StringToHGlobalUni(FileName);

    IntPtr licKey= Marshal.StringToHGlobalAnsi(mLicenseKey);

    nstrLicenseKey = (sbyte*) (void*) licKey;

    // ownsHandle is true, so disposing or finalizing the SafeFileHandle closes the native handle.
    // Whatever value the native call returns is wrapped without a check, and callers can test
    // IsInvalid.
    result = new SafeFileHandle((IntPtr) Module1.CBFSFltCreateNonCbFile(nstrFileName, 0, DesiredAccess, CreationDisposition, FlagsAndAttributes, nstrLicenseKey), true);
    Marshal.FreeHGlobal((IntPtr) nstrFileName);
    Marshal.FreeHGlobal((IntPtr) nstrLicenseKey);

    return result;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OpenFile"]/*' />
  public unsafe SafeFileHandle OpenFile(string FileName)
  {
    SafeFileHandle result;
    char* nstrFileName;
    sbyte* nstrLicenseKey;
    nstrFileName = (char*) Marshal.StringToHGlobalUni(FileName);

    IntPtr licKey= Marshal.StringToHGlobalAnsi(mLicenseKey);

    nstrLicenseKey = (sbyte*) (void*) licKey;

    // Same ownership rule as CreateNonCbFile: the returned SafeFileHandle owns the handle and
    // closes it when disposed.
    result = new SafeFileHandle((IntPtr) Module1.CBFSFltOpenFileHandle(nstrFileName,  nstrLicenseKey), true);
    Marshal.FreeHGlobal((IntPtr) nstrFileName);
    Marshal.FreeHGlobal((IntPtr) nstrLicenseKey);

    return result;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.CreateVirtualFile"]/*' />
  public unsafe SafeFileHandle CreateVirtualFile(string FileName, uint DesiredAccess, uint ShareMode, IntPtr SecurityAttributes, uint CreationDisposition, uint FlagsAndAttributes, IntPtr TemplateFile)
  {
    // Parameters follow the Win32 CreateFile shape, with SecurityAttributes and TemplateFile as
    // raw pointers. IntPtr.Zero for either reaches the native side as null.
    void* h;
    // The check comes before any allocation, so the exception for an inactive filter leaves no
    // unmanaged buffers behind.
    CheckActive();
    char* nstrFileName;
    sbyte* nstrLicenseKey;
    nstrFileName = (char*) Marshal.StringToHGlobalUni(FileName);

    IntPtr licKey= Marshal.StringToHGlobalAnsi(mLicenseKey);

    nstrLicenseKey = (sbyte*) (void*) licKey;

    // The file is created under this instance's mFilterId, which is why an active filter is
    // required.
    h = Module1.CBFSFltCreateVirtualFile(mFilterId, nstrFileName, DesiredAccess, ShareMode, (_SECURITY_ATTRIBUTES*) (void*) SecurityAttributes, CreationDisposition, FlagsAndAttributes, TemplateFile.ToPointer(), nstrLicenseKey);

    Marshal.FreeHGlobal((IntPtr) nstrFileName);
    Marshal.FreeHGlobal((IntPtr) nstrLicenseKey);

    // The caller receives ownership of the handle. Disposing the SafeFileHandle closes it.
    return (new SafeFileHandle((IntPtr)h, true));
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.SuspendFileCallbacks"]/*' />
  public unsafe void SuspendFileCallbacks()
  {
    // Acts on the current file through mFilterId and mVCB, both of which are only meaningful while
    // the filter runs.
    CheckActive();
    Module1.CBFSFltSuspendCurrentFileCallbacks(mFilterId, (CBFSFILTER_VCB*) mVCB.ToPointer());
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.AddBytesToWriteBuffer"]/*' />
  public bool AddBytesToWriteBuffer(ushort WriteBufferExtraBytes)
  {
    // Before activation, the requested size is only stored in mWriteBufferExtraSize and true is
    // returned. The native call is made only once Active is true.
    if (!Active)
    {
      mWriteBufferExtraSize = WriteBufferExtraBytes;
      return true;
    }
    // While running, the buffer is extended immediately, and only a native result of exactly 1
    // counts as success.
    return Module1.CBFSFltExtendWriteBufferLength(mFilterId, WriteBufferExtraBytes) == 1;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.FlushNotificationQueue"]/*' />
  public bool FlushNotificationQueue()
  {
    CheckActive();
    // Returns once the native side reports the notification queue for this filter as finished. Any
    // nonzero result counts as true.
    return Module1.CBFSFltWaitForNotificationQueueComplete(mFilterId) != 0;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.EnableProcessProtection"]/*' />
  public static bool EnableProcessProtection()
  {
    // Static and process-wide, independent of any instance or of Initialize. 1 enables the state
    // and 0 disables it in DisableProcessProtection.
    return Module1.CBFSFltSetProcessProtectionState(1) != 0;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.DisableProcessProtection"]/*' />
  public static bool DisableProcessProtection()
  {
    return Module1.CBFSFltSetProcessProtectionState(0) != 0;
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.Altitude"]/*' />
  public static uint Altitude 
  {
    set 
    {
      // Write-only. Setting it before a successful Initialize throws at once with a fixed error
      // code instead of calling native code.
      if(!mInitialized) throw(new ECBFSFilterError(21u));
      // A native result of 0 is turned into an exception carrying the platform last-error code. A
      // successful value is not stored in any managed field.
      if(Module1.CBFSFltSetAltitudeParameter(value) == 0) throw(new ECBFSFilterError(Module1.GetLastError()));
    }
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.PreprocessedRulesCacheSize"]/*' />
  public uint PreprocessedRulesCacheSize 
  {
    get { return mPreprocessedRulesCacheSize;}
    set 
      {
        // The value is always stored, so a size set while inactive is kept in
        // mPreprocessedRulesCacheSize even though nothing is sent yet.
        mPreprocessedRulesCacheSize = value;
        // While running, the new size is pushed at once and the native result is ignored.
        if(Active) Module1.CBFSFltSetPreprocessedRulesCacheSize(mFilterId, mPreprocessedRulesCacheSize);
      }
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.BypassDriverStack"]/*' />
  public static bool BypassDriverStack
  {
    // Marshalled as a one-byte bool. The setter is static, so it affects every instance.
    [param: MarshalAs(UnmanagedType.U1)]
    set 
    {
      // Before Initialize, the value is only kept in the static field, whose initial value is
      // true. After Initialize, it goes straight to native code and the static field is left
      // unchanged.
      if(!mInitialized)
        CBFSFilter.mBypassDriverStack = value;
      else 
        if(Module1.CBFSFltSetBypassDriverStackParameter(value?1:0) == 0) throw(new ECBFSFilterError(Module1.GetLastError()));
    }
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.NtStatusToWin32Error"]/*' />
  public static uint NtStatusToWin32Error(int Status)
  {
    // A static pass-through with no instance state. The native result is cast to uint.
    return (uint)Module1.CBFSFltGetWin32ErrorFromNtStatus(Status);
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.FlushFilesOnClose"]/*' />
  public bool FlushFilesOnClose
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get
    {
      // Both accessors require a running filter, because the setting lives on the native side
      // under mFilterId and no managed copy is kept.
      CheckActive();
      return (Module1.CBFSFltIsFlushFilesOnClose(mFilterId) != 0);
    }
    [param: MarshalAs(UnmanagedType.U1)]
    set
    {
      CheckActive();
      // The native return value is discarded, so a failed change is not reported.
      Module1.CBFSFltFlushFilesOnClose(mFilterId, value?1:0);
    }
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.FlushFilesOnOpen"]/*' />
  public bool FlushFilesOnOpen
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get
    {
      CheckActive();
      // This getter checks for exactly 1, while FlushFilesOnClose accepts any nonzero value.
      return (Module1.CBFSFltIsForceSectionCloseOnFileOpen(mFilterId) == 1);
    }
    [param: MarshalAs(UnmanagedType.U1)]
    set
    {
      CheckActive();
      Module1.CBFSFltForceSectionCloseOnFileOpen(mFilterId, value?1:0);
    }
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.DisableRemoteCaching"]/*' />
  public bool DisableRemoteCaching
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get
    {
      // Bit 2 (value 4) of mFilterFlags holds this setting. For example, mFilterFlags = 5 gives (5
      // >> 2) & 1 = 1, so true. The getter reads the managed copy and works whether or not the
      // filter is active.
      return  (((mFilterFlags >> 2) & 1) != 0);
    }
    [param: MarshalAs(UnmanagedType.U1)]
    set
    {
      uint newFlags;
      // The new mask is built first without touching the field. For example, mFilterFlags = 1
      // gives 1 | 4 = 5 when enabling, and 5 gives 5 & ~4 = 1 when disabling.
      if(value)
        newFlags = mFilterFlags | 4;
      else
        newFlags = mFilterFlags & ~4u;
      // While running, the whole flag word is sent, including the mount-event bits. A native
      // result of 0 throws before the field changes.
      if(Active)
      {
        if(Module1.CBFSFltProcessFilterFlags(mFilterId, newFlags) == 0)
          throw (new ECBFSFilterError(Module1.GetLastError()));
      }
      // The field is updated only after the native side accepts the new word, or at once when
      // inactive. A throw therefore leaves the managed copy matching the running filter.
      mFilterFlags = newFlags;
    }
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OwnProcessFiltered"]/*' />
  public bool OwnProcessFiltered
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get
    {
      // Requires a running filter. The value is read from the native side and only an exact 1
      // counts as true.
      CheckActive();
      return (Module1.CBFSFltIsOwnProcessFiltered(mFilterId) == 1);
    }
    [param: MarshalAs(UnmanagedType.U1)]
    set
    {
      CheckActive();
      Module1.CBFSFltSetOwnProcessFiltered(mFilterId, value?1:0);
    }
  }

  /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.ReadWriteFileInPreCreatePath"]/*' />
  public bool ReadWriteFileInPreCreatePath
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get
    {
      // Like FlushFilesOnClose, no managed copy exists, so both accessors need a running filter,
      // and any nonzero native result reads as true.
      CheckActive();
      return (Module1.CBFSFltIsReadWriteFileInPreCreateCallback(mFilterId) != 0);
    }
    [param: MarshalAs(UnmanagedType.U1)]
    set
    {
      CheckActive();
      Module1.CBFSFltReadWriteFileInPreCreateCallback(mFilterId, value ? 1 : 0);
    }
  }
  #endregion

  #region Attributes
    /// <summary>
    /// Extra write-buffer bytes recorded by AddBytesToWriteBuffer while the filter is not active.
    /// </summary>
    private ushort mWriteBufferExtraSize;
    /// <summary>
    /// Identifier of the running native filter, passed to every active-path native call. It is only
    /// meaningful while mFilterActive is true.
    /// </summary>
    private uint mFilterId;
    /// <summary>
    /// Backing value for PreprocessedRulesCacheSize. It is kept whether or not the filter is
    /// active.
    /// </summary>
    private uint mPreprocessedRulesCacheSize;
    /// <summary>
    /// The running state tested by CheckActive, CheckInactive, FilterPresent and every rule
    /// method's branch between the cache list and the live filter.
    /// </summary>
    private bool mFilterActive;

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.Active"]/*' />
    public bool Active
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        // Delegates to GetActive. Several setters branch on Active while the rule methods read
        // mFilterActive directly.
        return GetActive();
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.FilterPresent"]/*' />
    public bool FilterPresent
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return GetFilterPresent();
      }
    }

    /// <summary>
    /// Reports mFilterActive unchanged. The token getters use it to decide whether mVCB can be
    /// dereferenced.
    /// </summary>
    private bool GetFilterPresent()
    {
      return mFilterActive;
    }
    private bool mUseSystemCache;
    /// <summary>
    /// Backing flag for SerializeCallbacks. The thread counts it sets are stored separately.
    /// </summary>
    private bool mSerializeCallbacks;

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.SerializeCallbacks"]/*' />
    public bool SerializeCallbacks
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return mSerializeCallbacks;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        // Serialization is expressed through the worker thread counts, so it can only change while
        // the filter is stopped, like the counts themselves.
        CheckInactive();
        // true pins both minimum and maximum worker threads to 1. This overwrites any values set
        // earlier through MinWorkerThreadCount or MaxWorkerThreadCount, so the order of setting
        // these properties matters.
        if(value)
        {
          mMaxWorkerThreadCount = mMinWorkerThreadCount = 1;
        }
        else
        {
          // false resets both counts to 0 rather than restoring earlier values.
          mMaxWorkerThreadCount = mMinWorkerThreadCount = 0;
        }
        mSerializeCallbacks = value;
      }
    }

    /// <summary>
    /// Native VCB pointer used by the active rule calls, the token getters, ResetTimeout and
    /// SuspendFileCallbacks. It defaults to IntPtr.Zero until the VCB setter is called.
    /// </summary>
    private IntPtr mVCB;

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.VCB"]/*' />
    public IntPtr VCB
    {
      set
      {
        // Stored without any check or active-state guard. The pointer is only dereferenced by
        // native code when one of those calls runs.
        mVCB = value;
      }
    }

    /// <summary>
    /// A caller-owned object with no role in filtering. This class never reads it.
    /// </summary>
    private object mTag;

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.Tag"]/*' />
    public object Tag
    {
      get 
      {
        return mTag;
      }
      set
      {
        mTag = value;
      }
    }

    private bool mProcessCachedCallbacks;
    private bool mProcessFailedRequests;
    /// <summary>
    /// Worker thread bounds, written by the two setters below and by SerializeCallbacks.
    /// </summary>
    private uint mMinWorkerThreadCount;
    private uint mMaxWorkerThreadCount;
    private bool mResolveNtDeviceName;

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.MinWorkerThreadCount"]/*' />
    public uint MinWorkerThreadCount
    {
      set 
      {
        // Thread counts are fixed while running, so this throws if the filter is active. Setting
        // SerializeCallbacks afterwards replaces this value.
        CheckInactive();
        mMinWorkerThreadCount = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.MaxWorkerThreadCount"]/*' />
    public uint MaxWorkerThreadCount
    {
      set 
      {
        // Same rule as MinWorkerThreadCount: only while inactive, and SerializeCallbacks
        // overwrites it.
        CheckInactive();
        mMaxWorkerThreadCount = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.ResolveNtDeviceNameToDriveLetter"]/*' />
    public bool ResolveNtDeviceNameToDriveLetter
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return mResolveNtDeviceName;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        // Stored only while inactive, like the other start-time options.
        CheckInactive();
        mResolveNtDeviceName = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.ProcessCachedReadWriteCallbacks"]/*' />
    public bool ProcessCachedReadWriteCallbacks
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return mProcessCachedCallbacks;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        // Changeable only while the filter is stopped.
        CheckInactive();
        mProcessCachedCallbacks = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.ProcessFailedRequests"]/*' />
    public bool ProcessFailedRequests
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return mProcessFailedRequests;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        // Unlike the neighbouring start-time options, this one has no CheckInactive. While
        // running, it is pushed to native code at once, with the result ignored, and it is always
        // kept in the field.
        if(Active)
          Module1.CBFSFltProcessFailedRequests(mFilterId, value ? 1 : 0);
        mProcessFailedRequests = value;
      }
     }

    /// <summary>
    /// Packed filter options. Bits 0 and 1 hold ProcessMountVolumeEvent and bit 2 holds
    /// DisableRemoteCaching. Both setters send the whole word to the native side while active.
    /// </summary>
    private uint mFilterFlags;

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.ProcessMountVolumeEvent"]/*' />
    public CBFSFltMountEvent ProcessMountVolumeEvent
    {
      get
      {
        // Only the low two bits are returned. For example, mFilterFlags = 6 gives 6 & 3 = 2.
        return (CBFSFltMountEvent) (mFilterFlags & 0x3);
      }
      set
      {
        uint newFlags;
        // The low two bits are cleared and the new value is OR-ed in, leaving bit 2 alone. For
        // example, flags 5 with value 2 give (5 & ~3) | 2 = 4 | 2 = 6.
        newFlags = (mFilterFlags & ~0x3u) | (uint) value;
        // As in DisableRemoteCaching, the running filter must accept the new word before the field
        // changes. A native result of 0 throws and keeps the old flags.
        if(Active)
        {
          if(Module1.CBFSFltProcessFilterFlags(mFilterId, newFlags) == 0)
            throw (new ECBFSFilterError(Module1.GetLastError()));
        }
        mFilterFlags = newFlags;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnFilterAttach"]/*' />
    public CBFSFltFilterAttachEvent OnFilterAttach 
    {

      // Handler properties return the stored delegate at any time, but every setter here and below
      // calls CheckInactive. Handlers are fixed for as long as the filter runs.
      get 
      {
        return mOnFilterAttach;
      }
      set
      {
        // Assigning, including to null, throws while the filter is active, so handlers must be in
        // place before it starts.
        CheckInactive();
        mOnFilterAttach = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnFilterDetach"]/*' />
    public CBFSFltFilterDetachEvent OnFilterDetach 
    {

      get 
      {
        return mOnFilterDetach;
      }
      set
      {
        CheckInactive();
        mOnFilterDetach = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnFilterAttachToFsVolumeC"]/*' />
    public CBFSFltFilterAttachToFsVolumeEventC OnFilterAttachToFsVolumeC 
    {

      get 
      {
        return mOnFilterAttachToFsVolumeC;
      }
      set
      {
        CheckInactive();
        mOnFilterAttachToFsVolumeC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnFilterAttachToFsVolumeN"]/*' />
    public CBFSFltFilterAttachToFsVolumeEventN OnFilterAttachToFsVolumeN 
    {

      get 
      {
        return mOnFilterAttachToFsVolumeN;
      }
      set
      {
        CheckInactive();
        mOnFilterAttachToFsVolumeN = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnFilterDetachFromFsVolumeC"]/*' />
    public CBFSFltFilterDetachFromFsVolumeEventC OnFilterDetachFromFsVolumeC 
    {

      get 
      {
        return mOnFilterDetachFromFsVolumeC;
      }
      set
      {
        CheckInactive();
        mOnFilterDetachFromFsVolumeC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnFilterDetachFromFsVolumeN"]/*' />
    public CBFSFltFilterDetachFromFsVolumeEventN OnFilterDetachFromFsVolumeN 
    {

      get 
      {
        return mOnFilterDetachFromFsVolumeN;
      }
      set
      {
        CheckInactive();
        mOnFilterDetachFromFsVolumeN = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnCreateFileC"]/*' />
    public CBFSFltCreateFileEventC OnCreateFileC 
    {

      // Handlers come in C and N pairs for the same operation, each with its own delegate type and
      // field. Setting one does not affect the other.
      get 
      {
        return mOnCreateFileC;
      }
      set
      {
        CheckInactive();
        mOnCreateFileC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnPostCreateFileC"]/*' />
    public CBFSFltPostCreateFileEventC OnPostCreateFileC 
    {

      get 
      {
        return mOnPostCreateFileC;
      }
      set
      {
        CheckInactive();
        mOnPostCreateFileC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnCreateFileN"]/*' />
    public CBFSFltCreateFileEventN OnCreateFileN 
    {

      get 
      {
        return mOnCreateFileN;
      }
      set
      {
        CheckInactive();
        mOnCreateFileN = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnSetAllocationSizeC"]/*' />
    public CBFSFltSetAllocationSizeEventC OnSetAllocationSizeC 
    {

      get 
      {
        return mOnSetAllocationSizeC;
      }
      set
      {
        CheckInactive();
        mOnSetAllocationSizeC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnSetAllocationSizeN"]/*' />
    public CBFSFltSetAllocationSizeEventN OnSetAllocationSizeN 
    {

      get 
      {
        return mOnSetAllocationSizeN;
      }
      set
      {
        CheckInactive();
        mOnSetAllocationSizeN = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnSetEndOfFileC"]/*' />
    public CBFSFltSetEndOfFileEventC OnSetEndOfFileC 
    {

      get 
      {
        return mOnSetEndOfFileC;
      }
      set
      {
        CheckInactive();
        mOnSetEndOfFileC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnSetEndOfFileN"]/*' />
    public CBFSFltSetEndOfFileEventN OnSetEndOfFileN 
    {

      get 
      {
        return mOnSetEndOfFileN;
      }
      set
      {
        CheckInactive();
        mOnSetEndOfFileN = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnSetFileAttributesC"]/*' />
    public CBFSFltSetFileAttributesEventC OnSetFileAttributesC 
    {

      get 
      {
        return mOnSetFileAttributesC;
      }
      set
      {
        CheckInactive();
        mOnSetFileAttributesC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnSetFileAttributesN"]/*' />
    public CBFSFltSetFileAttributesEventN OnSetFileAttributesN 
    {

      get 
      {
        return mOnSetFileAttributesN;
      }
      set
      {
        CheckInactive();
        mOnSetFileAttributesN = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnPostGetFileSizesC"]/*' />
    public CBFSFltPostGetFileSizesEventC OnPostGetFileSizesC 
    {

      get 
      {
        return mOnPostGetFileSizesC;
      }
      set
      {
        CheckInactive();
        mOnPostGetFileSizesC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnGetFileSizesN"]/*' />
    public CBFSFltGetFileSizesEventN OnGetFileSizesN 
    {

      get 
      {
        return mOnGetFileSizesN;
      }
      set
      {
        CheckInactive();
        mOnGetFileSizesN = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnCanFileBeDeletedC"]/*' />
    public CBFSFltCanFileBeDeletedEventC OnCanFileBeDeletedC 
    {

      get 
      {
        return mOnCanFileBeDeletedC;
      }
      set
      {
        CheckInactive();
        mOnCanFileBeDeletedC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnPostCanFileBeDeletedC"]/*' />
    public CBFSFltPostCanFileBeDeletedEventC OnPostCanFileBeDeletedC 
    {

      get 
      {
        return mOnPostCanFileBeDeletedC;
      }
      set
      {
        CheckInactive();
        mOnPostCanFileBeDeletedC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnCanFileBeDeletedN"]/*' />
    public CBFSFltCanFileBeDeletedEventN OnCanFileBeDeletedN 
    {

      get 
      {
        return mOnCanFileBeDeletedN;
      }
      set
      {
        CheckInactive();
        mOnCanFileBeDeletedN = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnRenameOrMoveFileC"]/*' />
    public CBFSFltRenameOrMoveFileEventC OnRenameOrMoveFileC 
    {

      get 
      {
        return mOnRenameOrMoveFileC;
      }
      set
      {
        CheckInactive();
        mOnRenameOrMoveFileC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnPostRenameOrMoveFileC"]/*' />
    public CBFSFltPostRenameOrMoveFileEventC OnPostRenameOrMoveFileC 
    {

      get 
      {
        return mOnPostRenameOrMoveFileC;
      }
      set
      {
        CheckInactive();
        mOnPostRenameOrMoveFileC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnRenameOrMoveFileN"]/*' />
    public CBFSFltRenameOrMoveFileEventN OnRenameOrMoveFileN 
    {

      get 
      {
        return mOnRenameOrMoveFileN;
      }
      set
      {
        CheckInactive();
        mOnRenameOrMoveFileN = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnCreateHardLinkC"]/*' />
    public CBFSFltCreateHardLinkEventC OnCreateHardLinkC 
    {

      get 
      {
        return mOnCreateHardLinkC;
      }
      set
      {
        CheckInactive();
        mOnCreateHardLinkC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnPostCreateHardLinkC"]/*' />
    public CBFSFltPostCreateHardLinkEventC OnPostCreateHardLinkC 
    {

      get 
      {
        return mOnPostCreateHardLinkC;
      }
      set
      {
        CheckInactive();
        mOnPostCreateHardLinkC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnCreateHardLinkN"]/*' />
    public CBFSFltCreateHardLinkEventN OnCreateHardLinkN 
    {

      get 
      {
        return mOnCreateHardLinkN;
      }
      set
      {
        CheckInactive();
        mOnCreateHardLinkN = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnReadFileC"]/*' />
    public CBFSFltReadFileEventC OnReadFileC 
    {

      get 
      {
        return mOnReadFileC;
      }
      set
      {
        CheckInactive();
        mOnReadFileC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnPostReadFileC"]/*' />
    public CBFSFltPostReadFileEventC OnPostReadFileC 
    {

      get 
      {
        return mOnPostReadFileC;
      }
      set
      {
        CheckInactive();
        mOnPostReadFileC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnReadFileNativeC"]/*' />
    public CBFSFltReadFileNativeEventC OnReadFileNativeC 
    {

      get 
      {
        return mOnReadFileNativeC;
      }
      set
      {
        CheckInactive();
        mOnReadFileNativeC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnPostReadFileNativeC"]/*' />
    public CBFSFltPostReadFileNativeEventC OnPostReadFileNativeC 
    {

      get 
      {
        return mOnPostReadFileNativeC;
      }
      set
      {
        CheckInactive();
        mOnPostReadFileNativeC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnReadFileN"]/*' />
    public CBFSFltReadFileEventN OnReadFileN 
    {

      get 
      {
        return mOnReadFileN;
      }
      set
      {
        CheckInactive();
        mOnReadFileN = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnWriteFileC"]/*' />
    public CBFSFltWriteFileEventC OnWriteFileC 
    {

      get 
      {
        return mOnWriteFileC;
      }
      set
      {
        CheckInactive();
        mOnWriteFileC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnPostWriteFileC"]/*' />
    public CBFSFltPostWriteFileEventC OnPostWriteFileC 
    {

      get 
      {
        return mOnPostWriteFileC;
      }
      set
      {
        CheckInactive();
        mOnPostWriteFileC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnWriteFileNativeC"]/*' />
    public CBFSFltWriteFileNativeEventC OnWriteFileNativeC 
    {

      get 
      {
        return mOnWriteFileNativeC;
      }
      set
      {
        CheckInactive();
        mOnWriteFileNativeC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnPostWriteFileNativeC"]/*' />
    public CBFSFltPostWriteFileNativeEventC OnPostWriteFileNativeC 
    {

      get 
      {
        return mOnPostWriteFileNativeC;
      }
      set
      {
        CheckInactive();
        mOnPostWriteFileNativeC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnWriteFileN"]/*' />
    public CBFSFltWriteFileEventN OnWriteFileN 
    {

      get 
      {
        return mOnWriteFileN;
      }
      set
      {
        CheckInactive();
        mOnWriteFileN = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnEnumerateDirectoryC"]/*' />
    public CBFSFltEnumerateDirectoryEventC OnEnumerateDirectoryC 
    {

      get 
      {
        return mOnEnumerateDirectoryC;
      }
      set
      {
        CheckInactive();
        mOnEnumerateDirectoryC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnEnumerateDirectoryN"]/*' />
    public CBFSFltEnumerateDirectoryEventN OnEnumerateDirectoryN 
    {

      get 
      {
        return mOnEnumerateDirectoryN;
      }
      set
      {
        CheckInactive();
        mOnEnumerateDirectoryN = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnOpenFileC"]/*' />
    public CBFSFltOpenFileEventC OnOpenFileC 
    {

      get 
      {
        return mOnOpenFileC;
      }
      set
      {
        CheckInactive();
        mOnOpenFileC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnOpenFileN"]/*' />
    public CBFSFltOpenFileEventN OnOpenFileN 
    {

      get 
      {
        return mOnOpenFileN;
      }
      set
      {
        CheckInactive();
        mOnOpenFileN = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnPostOpenFileC"]/*' />
    public CBFSFltPostOpenFileEventC OnPostOpenFileC 
    {

      get 
      {
        return mOnPostOpenFileC;
      }
      set
      {
        CheckInactive();
        mOnPostOpenFileC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnCloseFileC"]/*' />
    public CBFSFltCloseFileEventC OnCloseFileC 
    {

      get 
      {
        return mOnCloseFileC;
      }
      set
      {
        CheckInactive();
        mOnCloseFileC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnCloseFileN"]/*' />
    public CBFSFltCloseFileEventN OnCloseFileN 
    {

      get 
      {
        return mOnCloseFileN;
      }
      set
      {
        CheckInactive();
        mOnCloseFileN = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnCleanupFileC"]/*' />
    public CBFSFltCleanupFileEventC OnCleanupFileC 
    {

      get 
      {
        return mOnCleanupFileC;
      }
      set
      {
        CheckInactive();
        mOnCleanupFileC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnCleanupFileN"]/*' />
    public CBFSFltCleanupFileEventN OnCleanupFileN 
    {

      get 
      {
        return mOnCleanupFileN;
      }
      set
      {
        CheckInactive();
        mOnCleanupFileN = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnSetFileSecurityC"]/*' />
    public CBFSFltSetFileSecurityEventC OnSetFileSecurityC 
    {

      get 
      {
        return mOnSetFileSecurityC;
      }
      set
      {
        CheckInactive();
        mOnSetFileSecurityC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnSetFileSecurityN"]/*' />
    public CBFSFltSetFileSecurityEventN OnSetFileSecurityN 
    {

      get 
      {
        return mOnSetFileSecurityN;
      }
      set
      {
        CheckInactive();
        mOnSetFileSecurityN = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnCloseEnumeration"]/*' />
    public CBFSFltCloseEnumerationEvent OnCloseEnumeration 
    {

      get 
      {
        return mOnCloseEnumeration;
      }
      set
      {
        CheckInactive();
        mOnCloseEnumeration = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnReparseFileName"]/*' />
    public CBFSFltReparseFileNameEvent OnReparseFileName 
    {

      // Like the other handlers, this one is fixed while the filter runs, so it must be set before
      // activation.
      get 
      {
        return mOnReparseFileName;
      }
      set
      {
        CheckInactive();
        mOnReparseFileName = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnReparseWithTag"]/*' />
    public CBFSFltReparseWithTagEvent OnReparseWithTag 
    {

      get 
      {
        return mOnReparseWithTag;
      }
      set
      {
        CheckInactive();
        mOnReparseWithTag = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnUserFsRequestC"]/*' />
    public CBFSFltUserFsRequestEventC OnUserFsRequestC 
    {

      get 
      {
        return mOnUserFsRequestC;
      }
      set
      {
        CheckInactive();
        mOnUserFsRequestC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnUserFsRequestN"]/*' />
    public CBFSFltUserFsRequestEventN OnUserFsRequestN 
    {

      get 
      {
        return mOnUserFsRequestN;
      }
      set
      {
        CheckInactive();
        mOnUserFsRequestN = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnPostUserFsRequestC"]/*' />
    public CBFSFltPostUserFsRequestEventC OnPostUserFsRequestC 
    {

      get 
      {
        return mOnPostUserFsRequestC;
      }
      set
      {
        CheckInactive();
        mOnPostUserFsRequestC = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnDeleteVirtualFile"]/*' />
    public CBFSFltDeleteVirtualFileEvent OnDeleteVirtualFile 
    {

      get 
      {
        return mOnDeleteVirtualFile;
      }
      set
      {
        CheckInactive();
        mOnDeleteVirtualFile = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnWorkerThreadCreation"]/*' />
    public CBFSFltWorkerThreadCreationEvent OnWorkerThreadCreation 
    {

      // Setter guarded by CheckInactive, so the handler must be set before the filter starts.
      get 
      {
        return mOnWorkerThreadCreation;
      }
      set
      {
        CheckInactive();
        mOnWorkerThreadCreation = value;
      }
    }

    /// <include file='doc.xml' path='docs/doc[@for="CBFSFilter.OnWorkerThreadTermination"]/*' />
    public CBFSFltWorkerThreadTerminationEvent OnWorkerThreadTermination 
    {

      get 
      {
        return mOnWorkerThreadTermination;
      }
      set
      {
        CheckInactive();
        mOnWorkerThreadTermination = value;
      }
    }

    /// <summary>
    /// Backing fields for the C-suffixed handlers. They are written only by the setters above,
    /// which run only while the filter is inactive.
    /// </summary>
    private CBFSFltCreateFileEventC mOnCreateFileC;
    private CBFSFltPostCreateFileEventC mOnPostCreateFileC;
    private CBFSFltSetAllocationSizeEventC mOnSetAllocationSizeC;
    private CBFSFltSetEndOfFileEventC mOnSetEndOfFileC;
    private CBFSFltSetFileAttributesEventC mOnSetFileAttributesC;
    private CBFSFltCanFileBeDeletedEventC mOnCanFileBeDeletedC;
    private CBFSFltPostCanFileBeDeletedEventC mOnPostCanFileBeDeletedC;
    private CBFSFltRenameOrMoveFileEventC mOnRenameOrMoveFileC;
    private CBFSFltPostRenameOrMoveFileEventC mOnPostRenameOrMoveFileC;
    private CBFSFltCreateHardLinkEventC mOnCreateHardLinkC;
    private CBFSFltPostCreateHardLinkEventC mOnPostCreateHardLinkC;
    private CBFSFltReadFileEventC mOnReadFileC;
    private CBFSFltPostReadFileEventC mOnPostReadFileC;
    private CBFSFltReadFileNativeEventC mOnReadFileNativeC;
    private CBFSFltPostReadFileNativeEventC mOnPostReadFileNativeC;
    private CBFSFltWriteFileEventC mOnWriteFileC;
    private CBFSFltPostWriteFileEventC mOnPostWriteFileC;
    private CBFSFltWriteFileNativeEventC mOnWriteFileNativeC;
    private CBFSFltPostWriteFileNativeEventC mOnPostWriteFileNativeC;
    private CBFSFltEnumerateDirectoryEventC mOnEnumerateDirectoryC;
    private CBFSFltOpenFileEventC mOnOpenFileC;
    private CBFSFltPostOpenFileEventC mOnPostOpenFileC;
    private CBFSFltCleanupFileEventC mOnCleanupFileC;
    private CBFSFltCloseFileEventC mOnCloseFileC;
    private CBFSFltSetFileSecurityEventC mOnSetFileSecurityC;
    private CBFSFltPostGetFileSizesEventC mOnPostGetFileSizesC;
    private CBFSFltFilterDetachFromFsVolumeEventC mOnFilterDetachFromFsVolumeC;
    private CBFSFltFilterAttachToFsVolumeEventC mOnFilterAttachToFsVolumeC;
    private CBFSFltUserFsRequestEventC mOnUserFsRequestC;
    private CBFSFltPostUserFsRequestEventC mOnPostUserFsRequestC;

    /// <summary>
    /// Backing fields for the N-suffixed handlers, under the same inactive-only rule.
    /// </summary>
    private CBFSFltCreateFileEventN mOnCreateFileN;
    private CBFSFltSetAllocationSizeEventN mOnSetAllocationSizeN;
    private CBFSFltSetEndOfFileEventN mOnSetEndOfFileN;
    private CBFSFltSetFileAttributesEventN mOnSetFileAttributesN;
    private CBFSFltCanFileBeDeletedEventN mOnCanFileBeDeletedN;
    private CBFSFltRenameOrMoveFileEventN mOnRenameOrMoveFileN;
    private CBFSFltCreateHardLinkEventN mOnCreateHardLinkN;
    private CBFSFltReadFileEventN mOnReadFileN;
    private CBFSFltWriteFileEventN mOnWriteFileN;
    private CBFSFltEnumerateDirectoryEventN mOnEnumerateDirectoryN;
    private CBFSFltOpenFileEventN mOnOpenFileN;
    private CBFSFltCleanupFileEventN mOnCleanupFileN;
    private CBFSFltCloseFileEventN mOnCloseFileN;
    private CBFSFltSetFileSecurityEventN mOnSetFileSecurityN;
    private CBFSFltGetFileSizesEventN mOnGetFileSizesN;
    private CBFSFltFilterDetachFromFsVolumeEventN mOnFilterDetachFromFsVolumeN;
    private CBFSFltFilterAttachToFsVolumeEventN mOnFilterAttachToFsVolumeN;
    private CBFSFltUserFsRequestEventN mOnUserFsRequestN;

    /// <summary>
    /// Handlers with no C or N variant, also written only while the filter is inactive.
    /// </summary>
    private CBFSFltCloseEnumerationEvent mOnCloseEnumeration;
    private CBFSFltFilterAttachEvent mOnFilterAttach;
    private CBFSFltFilterDetachEvent mOnFilterDetach;
    private CBFSFltReparseFileNameEvent mOnReparseFileName;
    private CBFSFltReparseWithTagEvent mOnReparseWithTag;
    private CBFSFltDeleteVirtualFileEvent mOnDeleteVirtualFile;
    private CBFSFltWorkerThreadCreationEvent mOnWorkerThreadCreation;
    private CBFSFltWorkerThreadTerminationEvent mOnWorkerThreadTermination;
    /// <summary>
    /// Head of the native list that holds rules added while the filter is not active. Rule
    /// additions write to it only when inactive, but every delete method clears matching entries
    /// from it whether or not the filter is active.
    /// </summary>
    private unsafe _LIST_ENTRY* mListHead;

  #endregion
  #region Dispose method

  /// <summary>
  /// This attribute lets corrupted-state exceptions raised in native code during cleanup reach the
  /// try and finally blocks, so the base Component is still disposed.
  /// </summary>
  [HandleProcessCorruptedStateExceptions]
  protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool Disposing)
    {
      // true means an explicit Dispose call, so the full managed and native teardown runs. false
      // means finalization, which takes the finalize-safe path.
      if (Disposing)
      {
        try
        {
          DisposeExceptionSafe();
        }
        finally
        {
          // In the finally block, so the Component base is disposed even if DisposeExceptionSafe
          // throws. That exception still propagates afterwards.
          base.Dispose(true);
        }
      }
      else
      {
        try
        {
          FinalizeExceptionSafe();
        }
        finally
        {
          // Same guarantee on the finalizer path: base.Dispose(false) runs even if
          // FinalizeExceptionSafe throws.
          base.Dispose(false);
        }
      }
    }

    #endregion

   /// <summary>
   /// Set only by a successful Initialize and shared by all instances. Altitude and
   /// BypassDriverStack read it.
   /// </summary>
   private static bool mInitialized = false;
   /// <summary>
   /// Shared by all instances and replaced by SetRegistrationKey. It is marshalled into each
   /// license-bearing native call.
   /// </summary>
   private static string mLicenseKey = string.Empty;
   /// <summary>
   /// Starts as true and is written by BypassDriverStack only before Initialize has succeeded.
   /// </summary>
   private static bool mBypassDriverStack = true;
  }
}
