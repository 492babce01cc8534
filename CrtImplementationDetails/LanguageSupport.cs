/*
 * Declares an opaque 8-byte value type, which native C++ code uses as a class.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CrtImplementationDetails {
    [StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
    internal struct LanguageSupport
    {
        private long data;
    }

}
