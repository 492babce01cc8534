using System.Runtime.InteropServices;

namespace CBFS_Process
{
	#region Event Accessories

	/// <summary>
	/// Information about the process being created.
	/// </summary>
	/// <param name='Sender'>The object that fired the event.</param>
	/// <param name='ProcessId'>Unique numeric identifier of the process.</param>
	/// <param name='ParentProcessId'>Unique process identifier of the parent process.</param>
	/// <param name='CreatingProcessId'>Contains the process identifier assigned to the process that creates the new process.</param>
	/// <param name='CreatingThreadId'>Contains the thread identifier assigned to the thread that creates the new process.</param>
	/// <param name='ProcessName'>Indicates the name of the running process executable including the path if it can be obtained otherwise only the name.</param>
	/// <param name='ImageFileName'>Indicates the file name that is used to create the section object.</param>
	/// <param name='FileOpenNameAvailable'>Determines whether the file name is available and may differ from the the ProcessName property.</param>
	/// <param name='CommandLine'>Command-line arguments assigned to the new process.</param>
	public delegate void ProcessCreationEvent(CBFSProcess Sender, uint ProcessId, uint ParentProcessId, uint CreatingProcessId, uint CreatingThreadId, string ProcessName, string ImageFileName, [MarshalAs(UnmanagedType.U1)]bool FileOpenNameAvailable, string CommandLine);
	
	/// <summary>
	/// Information about the open handle operation.
	/// </summary>
	/// <param name='Sender'>The object that fired the event.</param>
	/// <param name='Duplication'>If TRUE, the new handle is created by duplicating an existing handle.</param>
	/// <param name='ProcessId'>Unique numeric identifier of the process.</param>
	/// <param name='OriginatorProcessId'>The process identifier of the thread that initiates the open handle operation.</param>
	/// <param name='OriginatorThreadId'>The thread identifier of the thread that initiates the open handle operation.</param>
	/// <param name='DesiredAccess'>Describes the desired rights to access the object.</param>
	/// <param name='OriginalDesiredAccess'>Contains the original access rights requested.</param>
	/// <param name='SourceProcessId'>The source process identifier.</param>
	/// <param name='TargetProcessId'>The target process identifier.</param>
	/// <param name='AllowedAccess'>This value determines what access rights are allowed.</param>
	public delegate void ProcessHandleOperationEvent(CBFSProcess Sender, [MarshalAs(UnmanagedType.U1)]bool Duplication, uint ProcessId, uint OriginatorProcessId, uint OriginatorThreadId, ACCESS_MASK DesiredAccess, ACCESS_MASK OriginalDesiredAccess, uint SourceProcessId, uint TargetProcessId, ref ACCESS_MASK AllowedAccess);
	
	/// <summary>
	/// Information about the process being terminating.
	/// </summary>
	/// <param name='Sender'>The object that fired the event.</param>
	/// <param name='ProcessId'>Unique numeric identifier of the process.</param>
	/// <param name='ProcessName'>Indicates the name of the running process executable including the path if it can be obtained otherwise only the name.</param>
	public delegate void ProcessTerminationEvent(CBFSProcess Sender, uint ProcessId, string ProcessName);
	
	/// <summary>
	/// Information about the creation of a thread in a specified process.
	/// </summary>
	/// <param name='Sender'>The object that fired the event.</param>
	/// <param name='ProcessId'>Unique numeric identifier of the process.</param>
	/// <param name='ThreadId'>The new thread handle identifier.</param>
	/// <param name='CreatingProcessId'>The process which created the thread.</param>
	/// <param name='CreatingThreadId'>The originator thread.</param>
	public delegate void ThreadCreationEvent(CBFSProcess Sender, uint ProcessId, uint ThreadId, uint CreatingProcessId, uint CreatingThreadId);

	/// <summary>
	/// Information about the open handle thread operation.
	/// </summary>
	///<param name='Sender'>The object that fired the event.</param>
	/// <param name='Duplication'>If TRUE, the new handle is created by duplicating an existing handle.</param>
	/// <param name='ProcessId'>Unique numeric identifier of the process.</param>
	/// <param name='ThreadId'>The new thread handle identifier.</param>
	/// <param name='OriginatorProcessId'>The process identifier of the thread that initiates the open handle operation.</param>
	/// <param name='OriginatorThreadId'>The thread identifier of the thread that initiates the open handle operation.</param>
	/// <param name='DesiredAccess'>Describes the desired rights to access the object.</param>
	/// <param name='OriginalDesiredAccess'>Contains the original access rights requested.</param>
	/// <param name='SourceProcessId'>The source process identifier.</param>
	/// <param name='TargetProcessId'>The target process identifier.</param>
	/// <param name='AllowedAccess'>This value determines what access rights are allowed.</param>
	public delegate void ThreadHandleOperationEvent(CBFSProcess Sender, [MarshalAs(UnmanagedType.U1)]bool Duplication, uint ProcessId, uint ThreadId, uint OriginatorProcessId, uint OriginatorThreadId, ACCESS_MASK DesiredAccess, ACCESS_MASK OriginalDesiredAccess, uint SourceProcessId, uint TargetProcessId, ref ACCESS_MASK AllowedAccess);

	/// <summary>
	/// Notifies the application that the thread is being terminated.
	/// </summary>
	/// <param name='Sender'>The object that fired the event.</param>
	/// <param name='ProcessId'>Unique numeric identifier of the process.</param>
	/// <param name='ThreadId'>The new thread handle identifier.</param>
	public delegate void ThreadTerminationEvent(CBFSProcess Sender, uint ProcessId, uint ThreadId);
	#endregion

}  // end of namespace
