namespace ZaprUserControls.Global.Enums
{
    /// <summary>
    /// The state of the login panel. The panel, its header and the program each name the
    /// states in their own words; the names of one state share its value.
    /// </summary>
    public enum LoginPanelStatus
    {
        Offline = 0, NotSignedin = Offline, Logout = Offline,
        LoginInProgress = 1, LoggingIn = LoginInProgress, Signingin = LoginInProgress,
        Online = 2, LoggedIn = Online, SignedIn = Online, Login = Online,
        SigningOut = 3
    }
}
