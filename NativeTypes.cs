/*
 * Declares opaque value types that match native structures by byte size alone, so managed code can
 * hold, copy or pass them by value while their contents stay unreadable from C#. The Size in each
 * StructLayout fixes the byte count. The single private field sets only the alignment and the
 * first bytes, and the runtime pads the rest up to Size. Nested types are only declared inside
 * their outer types, not embedded as fields, so they add no bytes to them.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// The long field fills all 8 bytes, so this type has 8-byte alignment and no padding.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
    internal struct CBFSFILTER_VCB
    {
        private long data;
    }

/// <summary>
/// Four bytes with int alignment; HINSTANCE__ and HWND__ below have the same shape.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
    internal struct HDC__
    {
        private int data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
    internal struct HINSTANCE__
    {
        private int data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
    internal struct HWND__
    {
        private int data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
    internal struct ICLRRuntimeHost
    {
        private long data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
    internal struct ICorRuntimeHost
    {
        private long data;
    }

 [StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
    internal struct IUnknown
    {
        private long data;
    }

    /// <summary>
    /// 392 bytes with one long at offset 0: the 384 bytes after it are padding added to reach Size.
    /// Alignment stays 8, so array elements sit 392 bytes apart, which is a multiple of 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 392)]
	[NativeCppClass]
    internal struct _CBFSFILTER_CALLBACKS_LIST
    {
        private long data;
    }

    /// <summary>
    /// UnsafeValueType marks the type as holding an unmanaged buffer that could overflow. The long
    /// fills 8 of the 56 bytes and 48 bytes of padding follow.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 56)]
	[UnsafeValueType, NativeCppClass]
    internal struct _CBFSFILTER_FILE_ATTRIBUTES
    {
        private long data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
	[NativeCppClass, UnsafeValueType]
    internal struct _EVENT_DATA_DESCRIPTOR
    {
        private long data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
	[UnsafeValueType, NativeCppClass]
    internal struct _EVENT_DESCRIPTOR
    {
        private long data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
	[NativeCppClass]
    internal struct _EXCEPTION_POINTERS
    {
        private long data;
    }
 /// <summary>
 /// Also 16 bytes, but int-aligned, unlike the long-based 16-byte types around it; 12 bytes of
 /// padding follow the field.
 /// </summary>
 [StructLayout(LayoutKind.Sequential, Size = 16)]
	[NativeCppClass, UnsafeValueType]
    internal struct _GUID
    {
        private int data;
    }

    /// <summary>
    /// Explicit layout with the only field at offset 0, so the long covers all 8 bytes. Further
    /// fields at offset 0 would overlap it as in a union.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
	[NativeCppClass]
    internal struct _LARGE_INTEGER
    {
        [FieldOffset(0)]
        private long data;


        /// <summary>
        /// Eight bytes with int alignment: the int takes 4 bytes and 4 bytes of padding follow.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)]
		[NativeCppClass]
        internal struct Parts
        {
            private int data;
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
	[NativeCppClass]
    internal struct _LIST_ENTRY
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
    internal struct _SECURITY_ATTRIBUTES
    {
        private long data;
    }

    /// <summary>
    /// 28 bytes with int alignment, so array elements sit 28 bytes apart even though 28 is not a
    /// multiple of 8; 24 bytes follow the field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
	[NativeCppClass, UnsafeValueType]
    internal struct _SERVICE_STATUS
    {
        private int data;
    }
    /// <summary>
    /// 72 bytes aligned to 8, made of the long and 64 bytes of padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 72)]
	[NativeCppClass]
    internal struct _TP_CALLBACK_ENVIRON_V3
    {
        private long data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
	[NativeCppClass]
    internal struct __crt_locale_data_public
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
	[NativeCppClass]
    internal struct __crt_locale_pointers
    {
        private long data;
    }

    /// <summary>
    /// Same shape as _GUID: 16 bytes, int-aligned.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
	[UnsafeValueType, NativeCppClass]
    internal struct __s_GUID
    {
        private int data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
    internal struct _iobuf
    {
        private long data;
    }
    /// <summary>
    /// Eight bytes with int alignment, while _lldiv_t below is 16 bytes aligned to 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
    internal struct _ldiv_t
    {
        private int data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
	[NativeCppClass, UnsafeValueType]
    internal struct _lldiv_t
    {
        private long data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
    internal struct UnnamedNativeType
    {
        private long data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 48)]
	[NativeCppClass]
    internal struct tagMSG
    {
        private long data;
    }
    /// <summary>
    /// The outer struct and both nested unions are each 24 bytes, so either union view would cover
    /// the whole value if placed at offset 0.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
    internal struct tagPROPVARIANT
    {
        private long data;


        /// <summary>
        /// Explicit layout with one field at offset 0; the remaining 16 of the 24 bytes are
        /// padding.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 24)]
		[UnsafeValueType, NativeCppClass]
        internal struct VariantUnion
        {
            [FieldOffset(0)]
            private long data;


            [StructLayout(LayoutKind.Sequential, Size = 24)]
			[NativeCppClass]
            internal struct VariantFields
            {
                private long data;


                /// <summary>
                /// 16 bytes, 8 less than the 24-byte VariantFields that declares it.
                /// </summary>
                [StructLayout(LayoutKind.Explicit, Size = 16)]
				[NativeCppClass]
                internal struct ValueUnion
                {
                    [FieldOffset(0)]
                    private long data;
                }
            }
        }


        /// <summary>
        /// Same 24-byte explicit shape as VariantUnion, declared as a separate type.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 24)]
		[UnsafeValueType, NativeCppClass]
        internal struct DecimalUnion
        {
            [FieldOffset(0)]
            private long data;


            [StructLayout(LayoutKind.Sequential, Size = 24)]
			[NativeCppClass]
            internal struct DecimalFields
            {
                private long data;


                [StructLayout(LayoutKind.Explicit, Size = 16)]
				[NativeCppClass]
                internal struct DecimalValueUnion
                {
                    [FieldOffset(0)]
                    private long data;
                }
            }
        }
    }

    /// <summary>
    /// 16 bytes with int alignment; the int takes 4 bytes and 12 bytes of padding follow.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
	[NativeCppClass, UnsafeValueType]
    internal struct tagRECT
    {
        private int data;
    }

    /// <summary>
    /// 56 bytes with int alignment.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 56)]
	[UnsafeValueType, NativeCppClass]
    internal struct tagTEXTMETRICA
    {
        private int data;
    }

    /// <summary>
    /// 60 bytes: the int alignment lets the size stay off a multiple of 8, so array elements sit 60
    /// bytes apart.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 60)]
	[UnsafeValueType, NativeCppClass]
    internal struct tagTEXTMETRICW
    {
        private int data;
    }
    /// <summary>
    /// Matches the layout of tagPROPVARIANT and adds one more nested level, RecordFields, under
    /// ValueUnion.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
    internal struct tagVARIANT
    {
        private long data;


        [StructLayout(LayoutKind.Explicit, Size = 24)]
		[UnsafeValueType, NativeCppClass]
        internal struct VariantUnion
        {
            [FieldOffset(0)]
            private long data;


            [StructLayout(LayoutKind.Sequential, Size = 24)]
			[NativeCppClass]
            internal struct VariantFields
            {
                private long data;


                [StructLayout(LayoutKind.Explicit, Size = 16)]
				[NativeCppClass]
                internal struct ValueUnion
                {
                    [FieldOffset(0)]
                    private long data;


                    /// <summary>
                    /// 16 bytes, the same size as the ValueUnion that declares it.
                    /// </summary>
                    [StructLayout(LayoutKind.Sequential, Size = 16)]
					[NativeCppClass]
                    internal struct RecordFields
                    {
                        private long data;
                    }
                }
            }
        }


        [StructLayout(LayoutKind.Explicit, Size = 24)]
		[NativeCppClass, UnsafeValueType]
        internal struct DecimalUnion
        {
            [FieldOffset(0)]
            private long data;


            [StructLayout(LayoutKind.Sequential, Size = 24)]
			[NativeCppClass]
            internal struct DecimalFields
            {
                private long data;


                [StructLayout(LayoutKind.Explicit, Size = 16)]
				[NativeCppClass]
                internal struct DecimalValueUnion
                {
                    [FieldOffset(0)]
                    private long data;


                    /// <summary>
                    /// 16 bytes, matching the DecimalValueUnion that declares it.
                    /// </summary>
                    [StructLayout(LayoutKind.Sequential, Size = 16)]
					[NativeCppClass]
                    internal struct DecimalRecordFields
                    {
                        private long data;
                    }
                }
            }
        }
    }
