/*
 * Mutable holder for the text, title, caption, help link, checkbox message and button set of a
 * message to show, each behind a plain get/set property.
 */
namespace Sylelor.ContentSharing.Common.Objects
{
	/// <summary>
	/// Summary description for ObjectErrorMessage.
	/// </summary>
	public class ObjectErrorMessage
	{
		private string _ErrorText;
		private string _Title;
		private string _HelpLink;
		/// <summary>
		/// Until set, the button type is the enum's zero value and every string is null.
		/// </summary>
		private Sylelor.ContentSharing.Common.ErrorMessages.ZpMessageBoxButtons _ButtonType;
		private string _CheckBoxMessage;
		private string _Caption;
		
		public ObjectErrorMessage()
		{
	
		}
		public Sylelor.ContentSharing.Common.ErrorMessages.ZpMessageBoxButtons ButtonType
		{
			get{return _ButtonType;}
			set{_ButtonType = value ;}
		}
		public string ErrorText
		{
			get{return _ErrorText;}
			set{_ErrorText = value ;}
		}
		public string Title
		{
			get{return _Title;}
			set{_Title = value;}
		}
		public string HelpLink
		{
			get{return _HelpLink;}
			set{_HelpLink = value;}
		}
		public string CheckBoxMessage
		{
			get{return _CheckBoxMessage;}
			set{_CheckBoxMessage = value;}
		}
		public string Caption
		{
			get{return _Caption;}
			set{_Caption = value;}
		}
	}
}
