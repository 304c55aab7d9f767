/*
 * Mutable holder for one network interface's address, mask, gateway, MAC address and speed, each
 * behind a plain get/set property.
 */
namespace Sylelor.ContentSharing.Common.Objects
{
	/// <summary>
	/// Summary description for ObjectIPInfo.
	/// </summary>
	public class ObjectIPInfo
	{
        private string _IPAddress;
        private string _Mask;
        private string _GateWay;
        private string _MACAddress;
        /// <summary>
        /// Speed is a long that stays 0 until set; the addresses are kept as text.
        /// </summary>
        private long _Speed;

		public ObjectIPInfo()
		{
		}
		
		public long Speed
		{
			get{return _Speed; }
			set{_Speed = value; }
		}
		public string IPAddress
		{
			get{return _IPAddress; }
			set{ _IPAddress = value; }
		}

		public string Mask
		{
			get{return _Mask; }
			set{_Mask = value; }
		}
		
		public string GateWay
		{
			get{return _GateWay; }
			set{_GateWay = value; }
		}
		
		public string MACAddress
		{
			get{return _MACAddress; }
			set{_MACAddress = value; }
		}

	}
}
