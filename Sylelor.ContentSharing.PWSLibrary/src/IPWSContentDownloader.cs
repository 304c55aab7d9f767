namespace Sylelor.ContentSharing.PWSLibrary
{
    /// <summary>
    /// Callback that receives a single string parameter.
    /// </summary>
    public delegate void InformMe(string paramReceived);
}
