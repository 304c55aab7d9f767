/*
 * Enumerations for interface state, contact status, panel and page kinds, update choices, action
 * steps and the PWS lifecycle. Most members carry explicit values, so adding a member in the
 * middle keeps existing numbers.
 */
namespace EvteNix.Global.Enums
{
    public enum ContactStatus
    {
        RegisteredOnline = 0,
        RegisteredOffline = 1,
        Unregistered = 2
    }

    public enum ContactPanelPopUp
    {
        Group = 0,
        Contact = 1,
        Linkset = 2,
        Link = 3,
        OwnProfile = 4,
        /// <summary>
        /// None is the last value here, 5, while the same name is 3 in PortalPageType, so values
        /// from the two must not be compared as numbers.
        /// </summary>
        None = 5
    }

    public enum BrowsePanelDocks
    {
        ViewInfo = 0,
        IEBrowser = 1
    }

    public enum BrowsePageType
    {
        IEBrowser = 0,
        OwnerPortal = 1,
        ContactPortal = 2,
        ContactListView = 3,
        ContactIconView = 4,
        ContactDetailView = 5,
        LinksetListView = 6,
        LinksetIconView = 7,
        LinksetDetailView = 8,
        Upload = 9,
        Download = 10,
        Alerts = 11
    }

    public enum PortalPageType
    {
        Linkset = 0,
        Contact = 1,
        OwnerPortal = 2,
        None = 3
    }

    public enum PanelSwitchType
    {
        LoginPanel = 0,
        Tree = 1,
        Processing = 2,
        Updating = 3
    }


    public enum BulletType
    {
        Page = 0,
        Folder = 1,
        OpenFolder = 2,
        Download = 3,
        Comments = 4,
        Email = 5,
        Help = 6,
        Preferences = 7
    }

    public enum LinkDirectionType
    {
        Download = 0,
        Upload = 1
    }

    public enum RegisterDeviceStatus
    {
        Start = 0,
        Success = 1,
        Fail = 2,
        Cancel = 3
    }

    public enum ThreadStateType
    {
        PWS = 0,
        RCSPWS = 1
    }

    public enum UpdateAction
    {
        OptionUpdate = 0,
        CompulsaryUpdate = 1,
        UpdateFree = 2
    }

    public enum StatusType
    {
        Processing = 0,
        Canceled = 1,
        Completed = 2,
        Failed = 3
    }

    public enum ActionType
    {
        SignIn = 0,
        LoadNetworkDevice = 1,
        LaunchPWS = 2,
        LaunchRCS = 3,
        LoginZWS = 4,
        AddContact = 5,
        LogoutZWS = 6,
        TurnOffSylelor = 7,
        BindTree = 8,
        ShowStatusMessage = 9,
        /// <summary>
        /// Highest action value, 10; a new action should take 11 to keep stored or compared numbers
        /// stable.
        /// </summary>
        ShowReconnectionMessage = 10 
    }
	/// <summary>
	/// No explicit values, so members count from 0: PingReceived 0 through RequestPingFailed 3.
	/// </summary>
	public enum PWSDelegateType
    {
        PingReceived,
        DiePingReceived,
        RequestPingCompleted,
        RequestPingFailed
    }
    /// <summary>
    /// Off is 0, so an uninitialised PWSStatus field reads Off; the same type name also exists in
    /// Sylelor.ContentSharing.Common.
    /// </summary>
    public enum PWSStatus
    {
        Off = 0,
        On = 1,
        Launching = 2,
        Closing = 3,
        Failed = 4,
        RCSRedirecting = 5,
        RCSRestart = 6,
        PWSRestart = 7,
        None = 8
    }

    public enum ViewItemType
    {
        /// <summary>
        /// Starts at 1, so Public, InContact and InGroup take 2, 3 and 4, and
        /// default(ViewItemType), 0, matches no member.
        /// </summary>
        All=1,
        Public,
        InContact,
        InGroup
    }


}
