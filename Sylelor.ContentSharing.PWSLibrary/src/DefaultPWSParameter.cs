namespace Sylelor.ContentSharing.PWSLibrary
{
    /// <summary>
    /// Fixed positions in a request: tokens 0 to 3 name the requester, token 4 holds the item hash.
    /// </summary>
    public class DefaultPWSParameter
    {
        public const short hashcodePart = 4;
    }
}
