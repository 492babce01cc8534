namespace CBFS_Process
{	/// <summary>
	/// The component that fires the process and thread events; the delegates pass it as Sender.
	/// </summary>
	public class CBFSProcess : System.ComponentModel.Component
	{
	}	// end of class CBFSProcess
}  // namespace CBFS_Process
