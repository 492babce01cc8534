namespace CBFS_Process
{	/// <summary>
	/// Current state of the CBFile Driver.
	/// </summary>
	public enum DRIVER_STATE : uint
	{	SERVICE_STOPPED = 0x00000001
	,   SERVICE_START_PENDING = 0x00000002
	,   SERVICE_STOP_PENDING = 0x00000003
	,   SERVICE_RUNNING = 0x00000004
	,   SERVICE_CONTINUE_PENDING = 0x00000005
	,   SERVICE_PAUSE_PENDING = 0x00000006
	,   SERVICE_PAUSED = 0x00000007

	}                                                    // DRIVER_STATE
} //end of root namespace
