namespace Sylelor.ContentSharing.Common
{
	/// <summary>
	/// Summary description for ZPConstants.
	/// </summary>
	

	public enum SylelorRequest
	{
		/// <summary>
		/// Numbering starts at 1, so GET is 2 and ZAPRAC is 9. Reordering changes the numeric
		/// codes.
		/// </summary>
		ZING = 1, GET, LIST, DIE, THUMB, GETF, GETD, HC, ZAPRAC
	}

	 public enum PWSStatus
	 {
		/// <summary>
		/// Implicit values from 0 (Stop) to 11 (CausedException). Order matters wherever the
		/// numbers are stored or compared.
		/// </summary>
		Stop,Starting,Started,Connecting2RCS,Connected2RCS,ReConnect2RCS,ReConnecting2RCS,Shuttingdown,ReStartPWS,ServingContent,Waiting,CausedException,
		// Names the web server (PWSServerHost) raises; the handlers react to the older names.
		PWSSTATUS_NOTSTARTED, PWSSTATUS_STARTING, PWSSTATUS_INPROGRESS, PWSSTATUS_LISTENING, PWSSTATUS_ENDED, RCSerror,
		Die, Launched, Running,
		PWSSTATUS_CONNECTED = Started, PWSSTATUS_OFFLINE = Die, PWSSTATUS_ENDEDUNEXPECTEDLY = Launched, PWSSTATUS_ERROR = Running
	 }

	
	public enum ContactStatus
	{
		/// <summary>
		/// Starts at 1, so Deleted is 4. Zero, the default of an unset field, is not a named
		/// status.
		/// </summary>
		Visible = 1
		, Invisible
		,Blocked
		,Deleted
	}

	public enum ItemType
	{
		/// <summary>
		/// Error is -1 so it sits apart from real item kinds. Directory is 1 and LinkSet is 2.
		/// </summary>
		Error = -1, 
		Item = 0,
		Directory,
		LinkSet,
	}
}
