/*
 * Declares the delegate types that carry callbacks and background work between the application's
 * classes. Each signature fixes what its event passes along, such as tree nodes, status text, PWS
 * replies and update progress. Because they are internal, they stay inside this assembly.
 */
namespace EvteNix.Global.Delegates
{
    internal delegate void Handler_ErrorMessage(int errorCode, string[] errorReplace);
    internal delegate void Handler_StatusBarMessage(string Message);
    internal delegate void Handler_SignIn();
    internal delegate void Handler_SignOut();
    /// <summary>
    /// Takes the PWSStatus from Sylelor.ContentSharing.Common, not the enum of the same name in
    /// Global.Enums; the two must not be mixed up.
    /// </summary>
    internal delegate void Handler_RCSConnectionStatus(Sylelor.ContentSharing.Common.PWSStatus PWSStatus);
    internal delegate void Handler_LogoutZWS();
    internal delegate void Handler_InternetConnection(bool status);
    /// <summary>
    /// Wraps the reconnection worker; the reconnection handler starts it with BeginInvoke and
    /// recognises its completion by testing for this type.
    /// </summary>
    internal delegate void Handler_InternetReconnect();
    /// <summary>
    /// The parent node is passed as object, so the receiver must cast it back.
    /// </summary>
    internal delegate void Handler_CreateNode(string identifier, string displayName, ZaprTree.Enums.NodeType nodeType, bool isOnline, bool isRegistered, int secureLevel, object parentZgNode);
    internal delegate void Handler_CreateLink(string[] files, ZaprTree.ZgNode targetNode);
    internal delegate void Handler_BindTree();
    internal delegate void Handler_UpdateGUI(object sender, UpdateGUIArgs e);
    internal delegate void Handler_LaunchPWS();
    internal delegate void Handler_ShutdownZapr();
    internal delegate void Handler_DragNode(ZaprTree.ZgNode sourceNode, ZaprTree.ZgNode targetNode, bool isCopy);
    internal delegate void Handler_RegisterDeviceForm(int deviceID);
    internal delegate void Handler_CahngePanel();
    internal delegate void Handler_AddLinkToListView(ObjectCreator.LinkCreateOject LinkInfo);
    /// <summary>
    /// The only delegate here with a return value; callers get back the created link object.
    /// </summary>
    internal delegate ObjectCreator.LinkCreateOject Handler_CreateZaprLink(string filename, UserInstanceInfo userInfo, bool isForEdit);
    /// <summary>
    /// Carries no arguments and no name prefix, unlike the handlers around it.
    /// </summary>
    internal delegate void NetworkHandler();
    internal delegate void Handler_MergeContacts();
    internal delegate void Handler_UpdateContacts(string contactEmail, string contactName);
    internal delegate void Handler_FinaliseSylelorForm();

    internal delegate void Handler_Updating(bool isDownloadFinished);


    ///<summary>
    ///  PWS Status Hanlder
    ///</summary>
    internal delegate void Handler_SylelorPing();
    internal delegate void Handler_PWSPingReceived(string sylelorResponse);
    internal delegate void Handler_PWSDiePingReceived(string paramReceived);
    internal delegate void Handler_PWSStartupCompleted(string PWSIPAddress);
    internal delegate void Handler_PWSRequestPingFailed(string param);
    internal delegate void Handler_PWSStartupFailed(string errorCode, int socketCode);
    /// <summary>
    /// Takes the Global.Enums PWSStatus, the other one from Handler_RCSConnectionStatus.
    /// </summary>
    internal delegate void Handler_PWSRestart_Main(Enums.PWSStatus pWSStatus);
    internal delegate void Handler_SylelorDie();
	
	/// <summary>
	/// Performance test
	/// </summary>
	internal delegate void Handler_PerformaceProcessBar();
}
