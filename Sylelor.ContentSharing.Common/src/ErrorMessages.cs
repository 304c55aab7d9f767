/*
 * Builds a message-box description for an error code from an XML table held in
 * Files.ZaprErrorMessage. GetErrorMessage looks the code up through GetErrorMessageDataSet. On
 * first use that method loads the table into a static typed DataSet, and after that it returns the
 * same instance. Row fields are copied over, with "(Empty)" treated as absent, and the button
 * string is matched against the ZpMessageBoxButtons names. An unknown code gets a generic alert,
 * and failures are written to TraceLog rather than thrown.
 */
using System;
using System.IO;


namespace Sylelor.ContentSharing.Common
{
	public class ErrorMessages
	{
		/// <summary>
		/// Loaded lazily and shared by every caller in the process; once assigned it is never
		/// reloaded.
		/// </summary>
		private static Sylelor.ContentSharing.Common.Dataset.ZaprErrorMessage _DsZaprErrorMessage;
		
		/// <summary>
		/// This function returns error details based on error code
		/// </summary>
		public static Sylelor.ContentSharing.Common.Objects.ObjectErrorMessage GetErrorMessage(int errorCode)
		{	
			GetErrorMessageDataSet();

			Sylelor.ContentSharing.Common.Objects.ObjectErrorMessage objErrMsg = null;

			try
			{
				objErrMsg = new Sylelor.ContentSharing.Common.Objects.ObjectErrorMessage();

				// FindByErrorCode searches on the table's primary key and gives null when no row
				// has that code, which leads to the generic message in the else branch.
				Sylelor.ContentSharing.Common.Dataset.ZaprErrorMessage.ZaprErrorMessagesRow rowDetails = GetErrorMessageDataSet().ZaprErrorMessages.FindByErrorCode(errorCode);

				if(rowDetails!=null)
				{
					// The stored text marks line breaks with the two characters backslash and n;
					// each pair becomes the platform newline, so "Line1\nLine2" shows on two
					// lines.
					objErrMsg.ErrorText  = rowDetails.MessageText.Replace("\\n", new StringWriter().NewLine);
					// "(Empty)" marks a blank column in the data; the title then falls back to
					// "Alert".
					if(rowDetails.Titile == null || rowDetails.Titile == "(Empty)")
					{
						objErrMsg.Title =  "Alert";
					}
					else
					{
						objErrMsg.Title =  rowDetails.Titile;
					}
					objErrMsg.HelpLink = rowDetails.HelpLink;
					// Unlike the title, the caption and checkbox text are compared only with
					// "(Empty)", not with null.
					if(rowDetails.Caption == "(Empty)")
					{
						objErrMsg.Caption = "An error has occurred whilst processing request.";
					}
					else
					{
						objErrMsg.Caption = rowDetails.Caption ;
					}
					if(rowDetails.CheckBoxMessage == "(Empty)")
					{
						objErrMsg.CheckBoxMessage = "";
					}
					else
					{
						objErrMsg.CheckBoxMessage = rowDetails.CheckBoxMessage;
					}
					// Both sides are lowercased, so "yesno" or "YESNO" in the data selects YesNo;
					// a value matching no member, such as "Close", falls through to OK.
					if(rowDetails.ButtonType.ToLower() == ErrorMessages.ZpMessageBoxButtons.YesNo.ToString().ToLower())
					{
						objErrMsg.ButtonType = ErrorMessages.ZpMessageBoxButtons.YesNo;
					}
					else if(rowDetails.ButtonType.ToLower() == ErrorMessages.ZpMessageBoxButtons.OK.ToString().ToLower())
					{
						objErrMsg.ButtonType = ErrorMessages.ZpMessageBoxButtons.OK;
					}
					else if(rowDetails.ButtonType.ToLower() == ErrorMessages.ZpMessageBoxButtons.OkCancel.ToString().ToLower())
					{
						objErrMsg.ButtonType = ErrorMessages.ZpMessageBoxButtons.OkCancel;
					}
					else if(rowDetails.ButtonType.ToLower() == ErrorMessages.ZpMessageBoxButtons.YesNoCancel.ToString().ToLower())
					{
						objErrMsg.ButtonType = ErrorMessages.ZpMessageBoxButtons.YesNoCancel;
					}
					else if(rowDetails.ButtonType.ToLower() == ErrorMessages.ZpMessageBoxButtons.DeleteCancel.ToString().ToLower())
					{
						objErrMsg.ButtonType = ErrorMessages.ZpMessageBoxButtons.DeleteCancel;
					}
					else if(rowDetails.ButtonType.ToLower() == ErrorMessages.ZpMessageBoxButtons.OkClose.ToString().ToLower())
					{
						objErrMsg.ButtonType = ErrorMessages.ZpMessageBoxButtons.OkClose;
					}
					else if(rowDetails.ButtonType.ToLower() == ErrorMessages.ZpMessageBoxButtons.RepairCancel.ToString().ToLower())
					{
						objErrMsg.ButtonType = ErrorMessages.ZpMessageBoxButtons.RepairCancel;
					}
					else if(rowDetails.ButtonType.ToLower() == ErrorMessages.ZpMessageBoxButtons.OverwriteCancel.ToString().ToLower())
					{
						objErrMsg.ButtonType = ErrorMessages.ZpMessageBoxButtons.OverwriteCancel;
					}
					else
					{
						objErrMsg.ButtonType = ErrorMessages.ZpMessageBoxButtons.OK;
					}
				}
				else
				{
					// Unknown codes get a fixed OK alert; Caption is not set in this branch.
					objErrMsg.ButtonType = ErrorMessages.ZpMessageBoxButtons.OK;
					objErrMsg.Title = "Alert";
					objErrMsg.ErrorText = "An error has occurred whilst processing request.";
					objErrMsg.HelpLink = "http://www.product-help.example/help/index.aspx";
					objErrMsg.CheckBoxMessage = "";
				}
			}
			catch(Exception ex)
			{
				// Any exception while building, such as a null ButtonType, is logged and the
				// caller receives null instead of a message object.
				objErrMsg = null;
				TraceLog.WriteToTrace("ErrorMessages-GetErrorMessage: " + ex.Message);
			}
		
			return objErrMsg;
		}

		/// <summary>
		/// The member names double as the button strings stored in the message data, so renaming a
		/// member changes which rows match it.
		/// </summary>
		public enum ZpMessageBoxButtons
		{
			YesNoCancel,
			YesNo,
			OkCancel,
			OK,
			DeleteCancel,
			OkClose, 
			RepairCancel,
			OverwriteCancel
		}
		private static Sylelor.ContentSharing.Common.Dataset.ZaprErrorMessage GetErrorMessageDataSet()
		{
			if(_DsZaprErrorMessage == null)
			{
				StringReader streamReaderXsd = null;
				
				_DsZaprErrorMessage = new Sylelor.ContentSharing.Common.Dataset.ZaprErrorMessage();

				try
				{
					((System.ComponentModel.ISupportInitialize)(_DsZaprErrorMessage)).BeginInit();
					// IncludeSchema keeps the schema with the data when this DataSet is
					// serialized; the BeginInit/EndInit pair brackets these property changes.
					_DsZaprErrorMessage.DataSetName = "ZaprErrorMessage";
					_DsZaprErrorMessage.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
					((System.ComponentModel.ISupportInitialize)(_DsZaprErrorMessage)).EndInit();

					// ReadXml loads rows from the XML text; a failure is traced, and the empty or
					// partly filled DataSet is still cached and returned.
					streamReaderXsd = new StringReader(Files.ZaprErrorMessage);
					_DsZaprErrorMessage.ReadXml(streamReaderXsd);
					streamReaderXsd.Dispose();
				}
				catch(Exception ex)
				{
					TraceLog.WriteToTrace("ErrorMessages-GetErrorMessageDataSet: " + ex.Message);
				}
				finally
				{
					if( streamReaderXsd != null )
					{
						streamReaderXsd.Close();
						streamReaderXsd.Dispose();
					}
				}

			}
			return  _DsZaprErrorMessage;
		}

	}
}
