using System;

namespace CBFS_Process
{	/// <summary>
	/// Current status of the service.
	/// </summary>
	public struct SERVICE_STATUS
	{	/// <summary>Type of service.</summary>
		/// <remarks>
		/// The seven uint fields follow the Win32 SERVICE_STATUS layout in order, and a struct is
		/// laid out sequentially by default, so reordering, adding or resizing fields would misread
		/// native data. currentState uses the same values as DRIVER_STATE.
		/// </remarks>
		public uint serviceType;

		/// <summary>Current state of the service.</summary>
		public uint currentState;

		/// <summary>Control codes the service accepts and processes in its handler function </summary>
		public uint controlsAccepted;

		/// <summary>Error code the service uses to report an error that occurs when it is starting or stopping</summary>
		public uint win32ExitCode;

		/// <summary>Service-specific error code.</summary>
		public uint serviceSpecificExitCode;

		/// <summary>Check-point value the service increments periodically to report its progress during a lengthy start, stop, pause, or continue operation.</summary>
		public uint checkPoint;

		/// <summary>Estimated time required for a pending start, stop, pause, or continue operation, in milliseconds. </summary>
		public uint waitHint;
	}	// end of struct SERVICE_STATUS

} //end of root namespace
