/*
 * Declares the enums, event delegates and the large-integer struct through which a file-system
 * filter component reports operations to managed handlers. The flag enums build masks that choose
 * which operations raise callbacks or notifications. The delegates mostly come in pairs: the C
 * form takes request values by ref, so a handler can change them and often set ProcessRequest,
 * while the N form gets the same values by value plus an Int32 Status. FileContext and
 * HandleContext are IntPtr values taken by ref in most C forms, so a handler can set them, and the
 * pre and post forms of an operation both carry that pair. Every delegate receives the raising
 * CBFSFilter as Sender.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using CBFS_Filter;

namespace CBFS_Filter
{
    /// <summary>
    /// Bit flags: AllAccess 7 = ReadOnly 1 | WriteOnly 2 | DeleteProtect 4.
    /// </summary>
    public enum CBFSFltAccessFlags
    {
        /// <summary>
        /// The enum has no Flags attribute, so a combined value such as ReadOnly | DeleteProtect
        /// (5) prints as 5 from ToString, while 7 prints as AllAccess because it is defined; test
        /// one bit with (value &amp; DeleteProtect) != 0.
        /// </summary>
        ReadOnly = 1,
        WriteOnly = 2,
        DeleteProtect = 4,
        AllAccess = 7
    }

    /// <summary>
    /// Each callback is a single bit from 2048 (bit 11) up to GetSizesCallback at bit 31, which is
    /// negative in a signed int.
    /// </summary>
    public enum CBFSFltCallbackFlags
    {
        /// <summary>
        /// NoCallback is the empty mask: ANDing any mask with it always gives zero, so emptiness is
        /// tested by comparing a mask with NoCallback, not by ANDing with it.
        /// </summary>
        NoCallback = 0,
        /// <summary>
        /// Each value doubles the previous one and bits 11 through 31 are all taken, so a new
        /// callback flag can only get a unique bit from 0 through 10.
        /// </summary>
        CreateHardLinkCallback = 2048,
        ReparseTagCallback = 4096,
        PostCreateCallback = 8192,
        PostOpenCallback = 16384,
        CleanupCallback = 32768,
        ReadCallback = 65536,
        WriteCallback = 131072,
        CreateCallback = 262144,
        RenameCallback = 524288,
        SetSizesCallback = 1048576,
        DeleteCallback = 2097152,
        SetBasicInfoCallback = 4194304,
        EnumerateDirectoryCallback = 8388608,
        OpenCallback = 16777216,
        CloseCallback = 33554432,
        SetSecurityCallback = 67108864,
        PostReadCallback = 134217728,
        UserFsRequestCallback = 268435456,
        PostWriteCallback = 536870912,
        ReparseFileNameCallback = 1073741824,
        /// <summary>
        /// This is int.MinValue, bit 31 alone; unchecked((uint)GetSizesCallback) is 2147483648,
        /// while a checked conversion to uint throws OverflowException. Summing 2048 through
        /// 1073741824 gives 2147481600, and adding -2147483648 gives the -2048 of AllCallbacks.
        /// </summary>
        GetSizesCallback = -2147483648,
        /// <summary>
        /// -2048 is 0xFFFFF800, i.e. all bits 11 through 31 set, which covers every callback flag
        /// above it.
        /// </summary>
        AllCallbacks = -2048
    }

    /// <summary>
    /// DeleteFile and ProcessRequest are ref, so the handler's decision is seen by the caller after
    /// the call returns.
    /// </summary>
    public delegate void CBFSFltCanFileBeDeletedEventC(CBFSFilter Sender, string FileName, ref bool DeleteFile, ref IntPtr FileContext, ref IntPtr HandleContext, ref bool ProcessRequest);
        
    /// <summary>
    /// U1 marshals the bool as a single byte instead of the default 4-byte Win32 BOOL.
    /// </summary>
    public delegate void CBFSFltCanFileBeDeletedEventN(CBFSFilter Sender, string FileName, [MarshalAs(UnmanagedType.U1)] bool DeleteFile, Int32 Status);
        
    /// <summary>
    /// Cleanup takes both context pointers by ref, whereas the close callback below takes
    /// HandleContext by value and cannot replace it.
    /// </summary>
    public delegate void CBFSFltCleanupFileEventC(CBFSFilter Sender, string FileName, ref IntPtr FileContext, ref IntPtr HandleContext);
        
    public delegate void CBFSFltCleanupFileEventN(CBFSFilter Sender, string FileName);
        
    /// <summary>
    /// EnumerationContext arrives by value here, while the enumeration callback takes it by ref; a
    /// handler can set it while enumerating but can only read it when enumeration closes.
    /// </summary>
    public delegate void CBFSFltCloseEnumerationEvent(CBFSFilter Sender, string DirectoryName, IntPtr EnumerationContext);
        
    public delegate void CBFSFltCloseFileEventC(CBFSFilter Sender, string FileName, ref IntPtr FileContext, IntPtr HandleContext);
        
    public delegate void CBFSFltCloseFileEventN(CBFSFilter Sender, string FileName);
        
    /// <summary>
    /// Every request parameter is ref, so a handler can rewrite access, attributes, share mode,
    /// options and disposition; ShareMode and CreateDisposition are 16-bit while the others are
    /// 32-bit, so wider values must be narrowed to fit.
    /// </summary>
    public delegate void CBFSFltCreateFileEventC(CBFSFilter Sender, string FileName, ref UInt32 DesiredAccess, ref UInt32 FileAttributes, ref UInt16 ShareMode, ref UInt32 CreateOptions, ref UInt16 CreateDisposition, ref bool VirtualFile, ref bool ProcessRequest);
        
    /// <summary>
    /// The N form carries the same request values by value, with Status added last.
    /// </summary>
    public delegate void CBFSFltCreateFileEventN(CBFSFilter Sender, string FileName, UInt32 DesiredAccess, UInt32 FileAttributes, UInt16 ShareMode, UInt32 CreateOptions, UInt16 CreateDisposition, Int32 Status);
        
    /// <summary>
    /// ReplaceIfExists is ref, as in the rename callback, so a handler can change it; LinkName is
    /// by value and cannot be replaced through this delegate.
    /// </summary>
    public delegate void CBFSFltCreateHardLinkEventC(CBFSFilter Sender, string FileName, string LinkName, ref bool ReplaceIfExists, ref IntPtr FileContext, ref IntPtr HandleContext, ref bool ProcessRequest);
        
    public delegate void CBFSFltCreateHardLinkEventN(CBFSFilter Sender, string FileName, string LinkName, Int32 Status);
        
    /// <summary>
    /// Values 0 to 3 in order; the enum relies on default numbering, so reordering changes the
    /// values passed to and from native code.
    /// </summary>
    public enum CBFSFltDataFlow
    {
        dfUserNonCached,
        dfUserCached,
        dfSystemNonCached,
        dfSystemCached
    }

    /// <summary>
    /// Only FileContext is carried, with no HandleContext.
    /// </summary>
    public delegate void CBFSFltDeleteVirtualFileEvent(CBFSFilter Sender, string FileName, ref IntPtr FileContext);
        
    /// <summary>
    /// Numbered 1 to 7, mirroring the Windows service state codes from stopped to paused.
    /// </summary>
    public enum CBFSFltDriverState
    {
        CBFSFILTER_SERVICE_STOPPED = 1,
        CBFSFILTER_SERVICE_START_PENDING = 2,
        CBFSFILTER_SERVICE_STOP_PENDING = 3,
        CBFSFILTER_SERVICE_RUNNING = 4,
        CBFSFILTER_SERVICE_CONTINUE_PENDING = 5,
        CBFSFILTER_SERVICE_PAUSE_PENDING = 6,
        CBFSFILTER_SERVICE_PAUSED = 7
    }

    /// <summary>
    /// Every per-entry field is ref, so a handler can fill or change an entry and set FileFound;
    /// FileName stays by value, and Status sits by value among the ref parameters.
    /// </summary>
    public delegate void CBFSFltEnumerateDirectoryEventC(CBFSFilter Sender, string DirectoryName, string FileName, ref DateTime CreationTime, ref DateTime LastAccessTime, ref DateTime LastWriteTime, ref Int64 EndOfFile, ref Int64 AllocationSize, ref Int64 FileId, ref UInt32 FileAttributes, Int32 Status, ref IntPtr FileContext, ref IntPtr HandleContext, ref IntPtr EnumerationContext, ref bool FileFound);
        
    public delegate void CBFSFltEnumerateDirectoryEventN(CBFSFilter Sender, string DirectoryName, string FileName, DateTime CreationTime, DateTime LastAccessTime, DateTime LastWriteTime, Int64 EndOfFile, Int64 AllocationSize, Int64 FileId, UInt32 FileAttributes, Int32 Status);
        
    public delegate void CBFSFltFilterAttachEvent(CBFSFilter Sender);
        
    /// <summary>
    /// The C and N forms of the volume attach and detach events have identical signatures but are
    /// distinct types: one method group converts to either, yet an instance of one cannot be
    /// assigned to a variable of the other.
    /// </summary>
    public delegate void CBFSFltFilterAttachToFsVolumeEventC(CBFSFilter Sender, string VolumeName);
        
    public delegate void CBFSFltFilterAttachToFsVolumeEventN(CBFSFilter Sender, string VolumeName);
        
    public delegate void CBFSFltFilterDetachEvent(CBFSFilter Sender);
        
    public delegate void CBFSFltFilterDetachFromFsVolumeEventC(CBFSFilter Sender, string VolumeName);
        
    public delegate void CBFSFltFilterDetachFromFsVolumeEventN(CBFSFilter Sender, string VolumeName);
        
    /// <summary>
    /// LegacyMode is 0, so default(CBFSFltFilterMode) and an unset field of this type both mean
    /// LegacyMode.
    /// </summary>
    public enum CBFSFltFilterMode
    {
        LegacyMode,
        MiniFilterMode
    }

    /// <summary>
    /// The matching C form is PostGetFileSizesEventC, which takes the sizes by ref.
    /// </summary>
    public delegate void CBFSFltGetFileSizesEventN(CBFSFilter Sender, string FileName, Int64 EndOfFile, Int64 AllocationSize, Int32 Status);
        
    /// <summary>
    /// mntMountBoth 3 is the bitwise OR of mntMountNotify 1 and mntMountCallback 2.
    /// </summary>
    public enum CBFSFltMountEvent
    {
        mntIgnore = 0,
        mntMountNotify = 1,
        mntMountCallback = 2,
        mntMountBoth = 3
    }

    /// <summary>
    /// Bit flags; value 4096 (bit 12) is left out.
    /// </summary>
    public enum CBFSFltNotifyFlags
    {
        /// <summary>
        /// Notify values reuse bits that the callback enum also uses: CreateHardLinkNotify 32768
        /// equals CleanupCallback and GetSizesNotify 2048 equals CreateHardLinkCallback, so notify
        /// masks and callback masks must be kept apart.
        /// </summary>
        NoNotify = 0,
        ReadNotify = 1,
        WriteNotify = 2,
        CreateNotify = 4,
        RenameNotify = 8,
        SetSizesNotify = 16,
        DeleteNotify = 32,
        SetBasicInfoNotify = 64,
        EnumerateDirectoryNotify = 128,
        OpenNotify = 256,
        CloseNotify = 512,
        SetSecurityNotify = 1024,
        GetSizesNotify = 2048,
        UserFsRequestNotify = 8192,
        CleanupNotify = 16384,
        CreateHardLinkNotify = 32768,
        /// <summary>
        /// 61439 is 0xEFFF, i.e. bits 0 through 15 with bit 12 cleared, covering every flag listed
        /// above.
        /// </summary>
        AllNotify = 61439
    }

    /// <summary>
    /// Identical in shape to CBFSFltCreateFileEventC but a separate delegate type.
    /// </summary>
    public delegate void CBFSFltOpenFileEventC(CBFSFilter Sender, string FileName, ref UInt32 DesiredAccess, ref UInt32 FileAttributes, ref UInt16 ShareMode, ref UInt32 CreateOptions, ref UInt16 CreateDisposition, ref bool VirtualFile, ref bool ProcessRequest);
        
    public delegate void CBFSFltOpenFileEventN(CBFSFilter Sender, string FileName, UInt32 DesiredAccess, UInt32 FileAttributes, UInt16 ShareMode, UInt32 CreateOptions, UInt16 CreateDisposition, Int32 Status);
        
    /// <summary>
    /// DeleteFile is by value here and marshaled as one byte, as in the N form; only the context
    /// pointers remain ref.
    /// </summary>
    public delegate void CBFSFltPostCanFileBeDeletedEventC(CBFSFilter Sender, string FileName, [MarshalAs(UnmanagedType.U1)] bool DeleteFile, Int32 Status, ref IntPtr FileContext, ref IntPtr HandleContext);
        
    /// <summary>
    /// The request values are by value, so a post handler can read but not change them; the context
    /// pointers stay ref.
    /// </summary>
    public delegate void CBFSFltPostCreateFileEventC(CBFSFilter Sender, string FileName, UInt32 DesiredAccess, UInt32 FileAttributes, UInt16 ShareMode, UInt32 CreateOptions, UInt16 CreateDisposition, Int32 Status, ref IntPtr FileContext, ref IntPtr HandleContext);
        
    public delegate void CBFSFltPostCreateHardLinkEventC(CBFSFilter Sender, string FileName, string LinkName, Int32 Status, ref IntPtr FileContext, ref IntPtr HandleContext);
        
    /// <summary>
    /// Unlike the other post forms, EndOfFile and AllocationSize are ref, so a handler can alter
    /// the sizes passed back.
    /// </summary>
    public delegate void CBFSFltPostGetFileSizesEventC(CBFSFilter Sender, string FileName, ref Int64 EndOfFile, ref Int64 AllocationSize, Int32 Status, ref IntPtr FileContext, ref IntPtr HandleContext);
        
    public delegate void CBFSFltPostOpenFileEventC(CBFSFilter Sender, string FileName, UInt32 DesiredAccess, UInt32 FileAttributes, UInt16 ShareMode, UInt32 CreateOptions, UInt16 CreateDisposition, Int32 Status, ref IntPtr FileContext, ref IntPtr HandleContext);
        
    /// <summary>
    /// Buffer is a managed copy; the Native variant instead passes the raw pointer.
    /// </summary>
    public delegate void CBFSFltPostReadFileEventC(CBFSFilter Sender, string FileName, Int64 Position, Byte[] Buffer, Int32 BytesToRead, CBFSFltDataFlow Direction, Int32 Status, ref IntPtr FileContext, ref IntPtr HandleContext);
        
    /// <summary>
    /// Buffer is an unmanaged address, so reaching the bytes takes Marshal.Copy or unsafe code
    /// rather than array indexing.
    /// </summary>
    public delegate void CBFSFltPostReadFileNativeEventC(CBFSFilter Sender, string FileName, Int64 Position, IntPtr Buffer, Int32 BytesToRead, CBFSFltDataFlow Direction, Int32 Status, ref IntPtr FileContext, ref IntPtr HandleContext);

    public delegate void CBFSFltPostRenameOrMoveFileEventC(CBFSFilter Sender, string FileName, string NewFileName, Int32 Status, ref IntPtr FileContext, ref IntPtr HandleContext);

    /// <summary>
    /// This post form passes Status but no context pointers, unlike the read and write post forms.
    /// </summary>
    public delegate void CBFSFltPostUserFsRequestEventC(CBFSFilter Sender, string FileName, UInt32 UserFsControlCode, IntPtr Buffer, UInt32 BufferLength, Int32 Status);

    public delegate void CBFSFltPostWriteFileEventC(CBFSFilter Sender, string FileName, Int64 Position, Byte[] Buffer, Int32 BytesToWrite, CBFSFltDataFlow Direction, Int32 Status, ref IntPtr FileContext, ref IntPtr HandleContext);

    public delegate void CBFSFltPostWriteFileNativeEventC(CBFSFilter Sender, string FileName, Int64 Position, IntPtr Buffer, Int32 BytesToWrite, CBFSFltDataFlow Direction, Int32 Status, ref IntPtr FileContext, ref IntPtr HandleContext);

    /// <summary>
    /// Position and BytesToRead are ref, so a handler can move or resize the range; Buffer is an
    /// array reference, so writes to its elements are seen by whoever holds the same array without
    /// any ref.
    /// </summary>
    public delegate void CBFSFltReadFileEventC(CBFSFilter Sender, string FileName, ref Int64 Position, Byte[] Buffer, ref Int32 BytesToRead, CBFSFltDataFlow Direction, ref IntPtr FileContext, ref IntPtr HandleContext, ref bool ProcessRequest);

    public delegate void CBFSFltReadFileEventN(CBFSFilter Sender, string FileName, Int64 Position, Int32 BytesToRead, Int32 Status);
        
    /// <summary>
    /// Native twin of the read callback, with the same ref parameters and the buffer as an IntPtr.
    /// </summary>
    public delegate void CBFSFltReadFileNativeEventC(CBFSFilter Sender, string FileName, ref Int64 Position, IntPtr Buffer, ref Int32 BytesToRead, CBFSFltDataFlow Direction, ref IntPtr FileContext, ref IntPtr HandleContext, ref bool ProcessRequest);

    public delegate void CBFSFltRenameOrMoveFileEventC(CBFSFilter Sender, string FileName, string NewFileName, ref bool ReplaceIfExists, ref IntPtr FileContext, ref IntPtr HandleContext, ref bool ProcessRequest);
        
    public delegate void CBFSFltRenameOrMoveFileEventN(CBFSFilter Sender, string FileName, string NewFileName, Int32 Status);
        
    /// <summary>
    /// NewFileNameLength travels alongside NewFileName and must be kept consistent with it when
    /// UseNewFileName is set.
    /// </summary>
    public delegate void CBFSFltReparseFileNameEvent(CBFSFilter Sender, string FileName, UInt32 DesiredAccess, string ReparsedFileName, ref string NewFileName, ref UInt32 NewFileNameLength, ref bool UseNewFileName);
        
    /// <summary>
    /// Plain 0 and 1, not bit flags; combining them with | gives 1, which cannot be told apart from
    /// rtUseReparsePoint alone.
    /// </summary>
    public enum CBFSFltReparseFlags
    {
        rtChangePath,
        rtUseReparsePoint
    }

    /// <summary>
    /// ReparseDataBufferLength is UInt16, so the length it reports is at most 65535.
    /// </summary>
    public delegate void CBFSFltReparseWithTagEvent(CBFSFilter Sender, string FileName, UInt32 ReparseTag, IntPtr ReparseDataBuffer, UInt16 ReparseDataBufferLength);

    public delegate void CBFSFltSetAllocationSizeEventC(CBFSFilter Sender, string FileName, ref Int64 AllocationSize, ref IntPtr FileContext, ref IntPtr HandleContext, ref bool ProcessRequest);
        
    public delegate void CBFSFltSetAllocationSizeEventN(CBFSFilter Sender, string FileName, Int64 AllocationSize, Int32 Status);
        
    public delegate void CBFSFltSetEndOfFileEventC(CBFSFilter Sender, string FileName, ref Int64 EndOfFile, ref IntPtr FileContext, ref IntPtr HandleContext, ref bool ProcessRequest);
        
    public delegate void CBFSFltSetEndOfFileEventN(CBFSFilter Sender, string FileName, Int64 EndOfFile, Int32 Status);
        
    /// <summary>
    /// FileAttributes is Int32 here but UInt32 in the create and enumerate delegates; moving a
    /// value with bit 31 set between them needs an unchecked cast, e.g. 0x80000000 becomes
    /// -2147483648.
    /// </summary>
    public delegate void CBFSFltSetFileAttributesEventC(CBFSFilter Sender, string FileName, ref DateTime CreationTime, ref DateTime LastAccessTime, ref DateTime LastWriteTime, ref Int32 FileAttributes, ref IntPtr FileContext, ref IntPtr HandleContext, ref bool ProcessRequest);
        
    /// <summary>
    /// This N form still takes the three times by ref, unlike the other N forms, which pass values
    /// only.
    /// </summary>
    public delegate void CBFSFltSetFileAttributesEventN(CBFSFilter Sender, string FileName, ref DateTime CreationTime, ref DateTime LastAccessTime, ref DateTime LastWriteTime, Int32 FileAttributes, Int32 Status);
        
    /// <summary>
    /// SecurityInformation and the descriptor pointer are by value in both forms; the C form adds
    /// only the ref contexts and ProcessRequest.
    /// </summary>
    public delegate void CBFSFltSetFileSecurityEventC(CBFSFilter Sender, string FileName, UInt32 SecurityInformation, IntPtr SecurityDescriptor, UInt32 Length, ref IntPtr FileContext, ref IntPtr HandleContext, ref bool ProcessRequest);
        
    public delegate void CBFSFltSetFileSecurityEventN(CBFSFilter Sender, string FileName, UInt32 SecurityInformation, IntPtr SecurityDescriptor, UInt32 Length, Int32 Status);
        
    /// <summary>
    /// The C form adds only ProcessRequest; the control code and buffer arrive by value in both
    /// forms.
    /// </summary>
    public delegate void CBFSFltUserFsRequestEventC(CBFSFilter Sender, string FileName, UInt32 UserFsControlCode, IntPtr Buffer, UInt32 BufferLength, ref bool ProcessRequest);
        
    public delegate void CBFSFltUserFsRequestEventN(CBFSFilter Sender, string FileName, UInt32 UserFsControlCode, IntPtr Buffer, UInt32 BufferLength);
        
    /// <summary>
    /// Thread creation and termination events carry only Sender.
    /// </summary>
    public delegate void CBFSFltWorkerThreadCreationEvent(CBFSFilter Sender);
        
    public delegate void CBFSFltWorkerThreadTerminationEvent(CBFSFilter Sender);
        
    /// <summary>
    /// Write twin of the read callback: Position and BytesToWrite are ref, and element writes to
    /// Buffer reach any holder of the same array.
    /// </summary>
    public delegate void CBFSFltWriteFileEventC(CBFSFilter Sender, string FileName, ref Int64 Position, Byte[] Buffer, ref Int32 BytesToWrite, CBFSFltDataFlow Direction, ref IntPtr FileContext, ref IntPtr HandleContext, ref bool ProcessRequest);
        
    public delegate void CBFSFltWriteFileEventN(CBFSFilter Sender, string FileName, Int64 Position, Int32 BytesToWrite, Int32 Status);
        
    public delegate void CBFSFltWriteFileNativeEventC(CBFSFilter Sender, string FileName, ref Int64 Position, IntPtr Buffer, ref Int32 BytesToWrite, CBFSFltDataFlow Direction, ref IntPtr FileContext, ref IntPtr HandleContext, ref bool ProcessRequest);
        
    /// <summary>
    /// LowPart and HighPart overlay QuadPart: with QuadPart = 0x100000002, on little-endian LowPart
    /// is 2 and HighPart is 1.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 16)]
    public struct CBFSFILTER_LARGE_INTEGER
    {
        /// <summary>
        /// On little-endian, LowPart is the low 32 bits of QuadPart: QuadPart = -1 gives LowPart
        /// 4294967295 and HighPart -1.
        /// </summary>
        [FieldOffset(0)]
        public UInt32 LowPart;

        /// <summary>
        /// HighPart is signed, so a negative QuadPart shows up as a negative HighPart.
        /// </summary>
        [FieldOffset(4)]
        public Int32 HighPart;

        /// <summary>
        /// Writing either half changes QuadPart in place, so on little-endian HighPart = 1 with
        /// LowPart = 0 reads back as QuadPart 4294967296.
        /// </summary>
        [FieldOffset(0)]
        public Int64 QuadPart;
    }
}
