// Stand-in for the native layer under CBFSFilter (in its real form a kernel filter driver and its
// user-mode library). It is not the driver: no filter can be attached, so every call for a filter
// id or a VCB fails with ERROR_INVALID_HANDLE. What lives in user mode does its real work here: the
// last error, the rule cache, the default rules, the kept settings and the NTSTATUS table. It holds
// no valid licence key, so every call that carries one is refused with error 7055.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal static unsafe class Module1
{
  private const uint ERROR_FILE_NOT_FOUND = 2;
  private const uint ERROR_INVALID_HANDLE = 6;
  private const uint ERROR_INVALID_PARAMETER = 87;
  private const uint ERROR_MR_MID_NOT_FOUND = 317;
  private const uint ERROR_NOT_VALID_LICENSE_KEY = 7055;

  private class Rule
  {
    public string Mask;
    public string EaName;
    public uint AccessFlags;
    public uint CallbackFlags;
    public uint NotifyFlags;
  }

  [ThreadStatic]
  private static uint mLastError;

  // Rule caches by list head; each holds list 1 (filter rules) and list 2 (pass-through rules).
  private static readonly Dictionary<IntPtr, List<Rule>[]> mRuleCaches = new Dictionary<IntPtr, List<Rule>[]>();
  // Default rules (mask, access flag) by product name.
  private static readonly Dictionary<string, List<KeyValuePair<string, uint>>> mDefaultRules = new Dictionary<string, List<KeyValuePair<string, uint>>>();
  private static uint mAltitude;
  private static int mBypassDriverStack;
  private static uint mProcessProtectionState;

  private static int Fail(uint ErrorCode)
  {
    mLastError = ErrorCode;
    return 0;
  }

  private static readonly void* INVALID_HANDLE_VALUE = (void*) -1;

  // This stand-in holds no valid licence key: every key is refused.
  private static int RefuseLicenseKey(sbyte* LicenseKey)
  {
    return Fail(ERROR_NOT_VALID_LICENSE_KEY);
  }

  private static string Ansi(sbyte* Text)
  {
    return Marshal.PtrToStringAnsi((IntPtr) Text);
  }

  private static bool SameName(string A, string B)
  {
    return string.Equals(A, B, StringComparison.OrdinalIgnoreCase);
  }

  /// <summary>
  /// Win32 GetLastError reports the last error of any system call on the calling thread. Here it
  /// reports only codes set through Fail in this class.
  /// </summary>
  public static uint GetLastError()
  {
    return mLastError;
  }

  public static uint GetFilterLastError()
  {
    return mLastError;
  }

  public static int CBFSFltInitialize(sbyte* ProductName)
  {
    if (string.IsNullOrEmpty(Ansi(ProductName)))
      return Fail(ERROR_INVALID_PARAMETER);
    return 1;
  }

  #region Rule cache

  public static _LIST_ENTRY* CBFSFltCreateRulesCache()
  {
    _LIST_ENTRY* ListHead = (_LIST_ENTRY*) Marshal.AllocHGlobal(sizeof(_LIST_ENTRY));
    lock (mRuleCaches)
      mRuleCaches[(IntPtr) ListHead] = new List<Rule>[] { new List<Rule>(), new List<Rule>() };
    return ListHead;
  }

  public static void CBFSFltFreeRulesCache(_LIST_ENTRY* ListHead)
  {
    lock (mRuleCaches)
      if (!mRuleCaches.Remove((IntPtr) ListHead))
        return;
    Marshal.FreeHGlobal((IntPtr) ListHead);
  }

  private static List<Rule> RuleList(_LIST_ENTRY* ListHead, uint RuleType)
  {
    List<Rule>[] lists;
    if (RuleType < 1 || RuleType > 2 || !mRuleCaches.TryGetValue((IntPtr) ListHead, out lists))
      return null;
    return lists[RuleType - 1];
  }

  public static int CBFSFltAcceptRuleToCache(_LIST_ENTRY* ListHead, char* Mask, sbyte* EaName, uint AccessFlags, uint CallbackFlags, uint NotifyFlags, uint RuleType)
  {
    if (Mask == null)
      return Fail(ERROR_INVALID_PARAMETER);
    string mask = new string(Mask);
    // The EA name arrives as UTF-16 text behind an sbyte pointer.
    string eaName = EaName == null ? null : new string((char*) EaName);
    lock (mRuleCaches)
    {
      List<Rule> rules = RuleList(ListHead, RuleType);
      if (rules == null)
        return Fail(ERROR_INVALID_HANDLE);
      Rule rule = rules.Find(r => SameName(r.Mask, mask) && SameName(r.EaName, eaName));
      if (rule == null)
      {
        rule = new Rule { Mask = mask, EaName = eaName };
        rules.Add(rule);
      }
      rule.AccessFlags |= AccessFlags;
      rule.CallbackFlags |= CallbackFlags;
      rule.NotifyFlags |= NotifyFlags;
    }
    return 1;
  }

  public static int CBFSFltRemoveRuleByMaskFromCache(_LIST_ENTRY* ListHead, char* Mask, uint AccessFlags, uint CallbackFlags, uint NotifyFlags, uint RuleType)
  {
    if (Mask == null)
      return Fail(ERROR_INVALID_PARAMETER);
    string mask = new string(Mask);
    bool found = false;
    lock (mRuleCaches)
    {
      List<Rule> rules = RuleList(ListHead, RuleType);
      if (rules == null)
        return Fail(ERROR_INVALID_HANDLE);
      foreach (Rule rule in rules)
      {
        if (!SameName(rule.Mask, mask))
          continue;
        found = true;
        rule.AccessFlags &= ~AccessFlags;
        rule.CallbackFlags &= ~CallbackFlags;
        rule.NotifyFlags &= ~NotifyFlags;
      }
      rules.RemoveAll(r => r.AccessFlags == 0 && r.CallbackFlags == 0 && r.NotifyFlags == 0);
    }
    return found ? 1 : Fail(ERROR_FILE_NOT_FOUND);
  }

  public static int CBFSFltDeclineAllRulesFromCache(_LIST_ENTRY* ListHead, uint RuleType)
  {
    lock (mRuleCaches)
    {
      List<Rule> rules = RuleList(ListHead, RuleType);
      if (rules == null)
        return Fail(ERROR_INVALID_HANDLE);
      rules.Clear();
    }
    return 1;
  }

  public static int CBFSFltGetRuleFromCache(_LIST_ENTRY* ListHead, int Index, uint RuleType, out string Mask, out string EaName, out uint AccessFlags, out uint CallbackFlags, out uint NotifyFlags)
  {
    Mask = EaName = null;
    AccessFlags = CallbackFlags = NotifyFlags = 0;
    lock (mRuleCaches)
    {
      List<Rule> rules = RuleList(ListHead, RuleType);
      if (rules == null)
        return Fail(ERROR_INVALID_HANDLE);
      if (Index < 0 || Index >= rules.Count)
        return Fail(ERROR_INVALID_PARAMETER);
      Rule rule = rules[Index];
      Mask = rule.Mask;
      EaName = rule.EaName;
      AccessFlags = rule.AccessFlags;
      CallbackFlags = rule.CallbackFlags;
      NotifyFlags = rule.NotifyFlags;
    }
    return 1;
  }

  #endregion

  #region Default rules

  public static int CBFSFltAddDefaultRule(char* Mask, uint AccessFlag, sbyte* ProductName)
  {
    string product = Ansi(ProductName);
    if (Mask == null || string.IsNullOrEmpty(product))
      return Fail(ERROR_INVALID_PARAMETER);
    KeyValuePair<string, uint> rule = new KeyValuePair<string, uint>(new string(Mask), AccessFlag);
    lock (mDefaultRules)
    {
      List<KeyValuePair<string, uint>> rules;
      if (!mDefaultRules.TryGetValue(product, out rules))
        mDefaultRules[product] = rules = new List<KeyValuePair<string, uint>>();
      if (!rules.Exists(r => SameName(r.Key, rule.Key) && r.Value == AccessFlag))
        rules.Add(rule);
    }
    return 1;
  }

  public static int CBFSFltDeleteDefaultRule(char* Mask, uint AccessFlag, sbyte* ProductName)
  {
    string product = Ansi(ProductName);
    if (Mask == null || product == null)
      return Fail(ERROR_INVALID_PARAMETER);
    string mask = new string(Mask);
    lock (mDefaultRules)
    {
      List<KeyValuePair<string, uint>> rules;
      if (mDefaultRules.TryGetValue(product, out rules) && rules.RemoveAll(r => SameName(r.Key, mask) && r.Value == AccessFlag) > 0)
        return 1;
    }
    return Fail(ERROR_FILE_NOT_FOUND);
  }

  public static uint CBFSFltGetDefaultRulesCount(sbyte* ProductName)
  {
    string product = Ansi(ProductName);
    List<KeyValuePair<string, uint>> rules;
    lock (mDefaultRules)
      return product != null && mDefaultRules.TryGetValue(product, out rules) ? (uint) rules.Count : 0;
  }

  public static int CBFSFltDisableDefaultRules(sbyte* ProductName)
  {
    string product = Ansi(ProductName);
    if (product == null)
      return Fail(ERROR_INVALID_PARAMETER);
    lock (mDefaultRules)
      mDefaultRules.Remove(product);
    return 1;
  }

  #endregion

  #region Settings kept by the library

  public static int CBFSFltSetAltitudeParameter(uint Altitude)
  {
    mAltitude = Altitude;
    return 1;
  }

  public static int CBFSFltSetBypassDriverStackParameter(int Bypass)
  {
    mBypassDriverStack = Bypass;
    return 1;
  }

  public static int CBFSFltSetProcessProtectionState(uint State)
  {
    mProcessProtectionState = State;
    return 1;
  }

  // Common NTSTATUS values and the Win32 codes they stand for.
  private static readonly Dictionary<uint, uint> mNtStatusTable = new Dictionary<uint, uint>
  {
    { 0x00000000, 0 },   // STATUS_SUCCESS
    { 0x00000103, 997 }, // STATUS_PENDING
    { 0x80000005, 234 }, // STATUS_BUFFER_OVERFLOW
    { 0x80000006, 18 },  // STATUS_NO_MORE_FILES
    { 0xC0000001, 31 },  // STATUS_UNSUCCESSFUL
    { 0xC0000002, 1 },   // STATUS_NOT_IMPLEMENTED
    { 0xC0000008, 6 },   // STATUS_INVALID_HANDLE
    { 0xC000000D, 87 },  // STATUS_INVALID_PARAMETER
    { 0xC000000F, 2 },   // STATUS_NO_SUCH_FILE
    { 0xC0000011, 38 },  // STATUS_END_OF_FILE
    { 0xC0000017, 8 },   // STATUS_NO_MEMORY
    { 0xC0000022, 5 },   // STATUS_ACCESS_DENIED
    { 0xC0000023, 122 }, // STATUS_BUFFER_TOO_SMALL
    { 0xC0000034, 2 },   // STATUS_OBJECT_NAME_NOT_FOUND
    { 0xC0000035, 183 }, // STATUS_OBJECT_NAME_COLLISION
    { 0xC000003A, 3 },   // STATUS_OBJECT_PATH_NOT_FOUND
    { 0xC0000043, 32 },  // STATUS_SHARING_VIOLATION
    { 0xC000007F, 112 }, // STATUS_DISK_FULL
    { 0xC00000BB, 50 },  // STATUS_NOT_SUPPORTED
    { 0xC0000101, 145 }, // STATUS_DIRECTORY_NOT_EMPTY
    { 0xC0000120, 995 }, // STATUS_CANCELLED
  };

  public static uint CBFSFltGetWin32ErrorFromNtStatus(int Status)
  {
    uint win32Error;
    if (mNtStatusTable.TryGetValue((uint) Status, out win32Error))
      return win32Error;
    // FACILITY_WIN32 statuses carry the Win32 code in their low word.
    if (((uint) Status & 0xFFFF0000) == 0xC0070000)
      return (uint) Status & 0xFFFF;
    return ERROR_MR_MID_NOT_FOUND;
  }

  #endregion

  #region Calls that carry the licence key

  public static int CBFSFltAddReparsePointRule(char* Mask, char* ReparseMask, sbyte* ProductName, sbyte* LicenseKey, uint Profile)
  {
    return RefuseLicenseKey(LicenseKey);
  }

  public static int CBFSFltDeleteReparsePoint(char* Mask, sbyte* ProductName, sbyte* LicenseKey)
  {
    return RefuseLicenseKey(LicenseKey);
  }

  public static int CBFSFltDeleteAllReparsePoints(sbyte* ProductName, sbyte* LicenseKey)
  {
    return RefuseLicenseKey(LicenseKey);
  }

  public static void* CBFSFltCreateNonCbFile(char* FileName, uint ShareMode, uint DesiredAccess, uint CreationDisposition, uint FlagsAndAttributes, sbyte* LicenseKey)
  {
    RefuseLicenseKey(LicenseKey);
    return INVALID_HANDLE_VALUE;
  }

  public static void* CBFSFltOpenFileHandle(char* FileName, sbyte* LicenseKey)
  {
    RefuseLicenseKey(LicenseKey);
    return INVALID_HANDLE_VALUE;
  }

  public static void* CBFSFltCreateVirtualFile(uint FilterId, char* FileName, uint DesiredAccess, uint ShareMode, _SECURITY_ATTRIBUTES* SecurityAttributes, uint CreationDisposition, uint FlagsAndAttributes, void* TemplateFile, sbyte* LicenseKey)
  {
    RefuseLicenseKey(LicenseKey);
    return INVALID_HANDLE_VALUE;
  }

  public static int CBFSFltAttachFilter(sbyte* LicenseKey, _LIST_ENTRY* ListHead, uint Timeout, uint MinWorkerThreadCount, uint MaxWorkerThreadCount, int ResolveNtDeviceName, int ProcessCachedCallbacks, out uint FilterId)
  {
    FilterId = 0;
    return RefuseLicenseKey(LicenseKey);
  }

  #endregion

  #region Calls for an attached filter (none can be attached)

  public static int CBFSFltDetachFilter(uint FilterId, int WaitForCompletion) { return Fail(ERROR_INVALID_HANDLE); }
  public static int CBFSFltGetRule(uint FilterId, int Index, uint RuleType, out string Mask, out string EaName, out uint AccessFlags, out uint CallbackFlags, out uint NotifyFlags)
  {
    Mask = EaName = null;
    AccessFlags = CallbackFlags = NotifyFlags = 0;
    return Fail(ERROR_INVALID_HANDLE);
  }
  public static int CBFSFltAcceptRule(void* Vcb, uint FilterId, char* Mask, uint AccessFlags, uint CallbackFlags, uint NotifyFlags) { return Fail(ERROR_INVALID_HANDLE); }
  public static int CBFSFltAcceptRuleEx(void* Vcb, uint FilterId, uint RuleType, char* Mask, sbyte* EaName, uint AccessFlags, uint CallbackFlags, uint NotifyFlags) { return Fail(ERROR_INVALID_HANDLE); }
  public static int CBFSFltRemoveRuleByMask(uint FilterId, uint RuleType, char* Mask, uint AccessFlags, uint CallbackFlags, uint NotifyFlags) { return Fail(ERROR_INVALID_HANDLE); }
  public static int CBFSFltDeclineAllRules(uint FilterId, uint RuleType) { return Fail(ERROR_INVALID_HANDLE); }
  public static void* CBFSFltGetCreatorToken(CBFSFILTER_VCB* Vcb) { Fail(ERROR_INVALID_HANDLE); return null; }
  public static void* CBFSFltGetOriginatorToken(CBFSFILTER_VCB* Vcb) { Fail(ERROR_INVALID_HANDLE); return null; }
  public static int CBFSFltResetTimeout(CBFSFILTER_VCB* Vcb, uint Timeout) { return Fail(ERROR_INVALID_HANDLE); }
  public static int CBFSFltSuspendCurrentFileCallbacks(uint FilterId, CBFSFILTER_VCB* Vcb) { return Fail(ERROR_INVALID_HANDLE); }
  public static int CBFSFltExtendWriteBufferLength(uint FilterId, ushort WriteBufferExtraBytes) { return Fail(ERROR_INVALID_HANDLE); }
  public static int CBFSFltWaitForNotificationQueueComplete(uint FilterId) { return Fail(ERROR_INVALID_HANDLE); }
  public static int CBFSFltSetPreprocessedRulesCacheSize(uint FilterId, uint CacheSize) { return Fail(ERROR_INVALID_HANDLE); }
  public static int CBFSFltProcessFilterFlags(uint FilterId, uint FilterFlags) { return Fail(ERROR_INVALID_HANDLE); }
  public static int CBFSFltProcessFailedRequests(uint FilterId, int Process) { return Fail(ERROR_INVALID_HANDLE); }
  public static int CBFSFltIsFlushFilesOnClose(uint FilterId) { return Fail(ERROR_INVALID_HANDLE); }
  public static int CBFSFltFlushFilesOnClose(uint FilterId, int Flush) { return Fail(ERROR_INVALID_HANDLE); }
  public static int CBFSFltIsForceSectionCloseOnFileOpen(uint FilterId) { return Fail(ERROR_INVALID_HANDLE); }
  public static int CBFSFltForceSectionCloseOnFileOpen(uint FilterId, int Force) { return Fail(ERROR_INVALID_HANDLE); }
  public static int CBFSFltIsOwnProcessFiltered(uint FilterId) { return Fail(ERROR_INVALID_HANDLE); }
  public static int CBFSFltSetOwnProcessFiltered(uint FilterId, int Filtered) { return Fail(ERROR_INVALID_HANDLE); }
  public static int CBFSFltIsReadWriteFileInPreCreateCallback(uint FilterId) { return Fail(ERROR_INVALID_HANDLE); }
  public static int CBFSFltReadWriteFileInPreCreateCallback(uint FilterId, int Allow) { return Fail(ERROR_INVALID_HANDLE); }

  #endregion
}
