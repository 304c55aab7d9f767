/*
 * Maps a web-service contact status to an integer code through one stateless instance method, so
 * callers create a Casting before converting.
 */
using System;

using Sylelor.ContentSharing.ZWSAPI.SylelorWS;


namespace EvteNix.Global
{
    public class Casting
    {
        public Casting()
        {
        }


        #region "Casting Functions"
        /// <summary>
        /// Approved gives 1, OptedOut 2, Pending 3 and Unknown 4. Any other status value maps to
        /// -1.
        /// </summary>
        public Int32 ConvertToInt32(Sylelor.ContentSharing.ZWSAPI.SylelorWS.ContactStatus m_status)
        {
            // Each status is compared by equality in turn and the first match returns, so the
            // chain never throws; an unlisted value, such as an integer cast to ContactStatus,
            // reaches the final else.
            if (m_status == Sylelor.ContentSharing.ZWSAPI.SylelorWS.ContactStatus.Approved)
                return 1;
            else if (m_status == Sylelor.ContentSharing.ZWSAPI.SylelorWS.ContactStatus.OptedOut)
                return 2;
            else if (m_status == Sylelor.ContentSharing.ZWSAPI.SylelorWS.ContactStatus.Pending)
                return 3;
            else if(m_status == Sylelor.ContentSharing.ZWSAPI.SylelorWS.ContactStatus.Unknown)
                return 4;
            else
                return -1;
        }

        #endregion


    }

}
