/*
 * Fills HTML templates whose placeholders look like "<< VAR_Name >>" with row data and page-level
 * values. The tags table given to the constructor maps each placeholder to a column index, or to
 * -1 for values that GetGlobalTagValues computes from fields set through the properties and
 * SetGlobaltemplateValues. ParseTemplate records which placeholders the current template holds.
 * The row methods then split each record into columns, format name, date and size, and substitute
 * them. ReplaceMainTemplateTags re-parses with the outer page, so rows must be filled first and
 * their output passed in through InnerTemplateData.
 */
using System;
using System.Collections;
using System.Text;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Web;
namespace Sylelor.ContentSharing.Common
{
	public class HTMLParser
	{
		/// <summary>
		/// Placeholders found by the last ParseTemplate call; only tags listed here are
		/// substituted, and the table is null until ParseTemplate runs.
		/// </summary>
		private Hashtable htableTokens;
		private string htmltemplate = "";
		/// <summary>
		/// Shared output buffer that is only appended to, so each ReplaceListTemplateTags or
		/// ReplaceOnePageViewTemplateTags call also returns rows from earlier calls on the same
		/// instance.
		/// </summary>
		private StringBuilder sb;
		/// <summary>
		/// Maps each placeholder string to a value convertible to int: -1 means a computed page
		/// value, and any other number is a column index into the split record.
		/// </summary>
		private Hashtable tags;
		private string sylelorUserID;
		private string senderReceiverInfo;
		private string devFriendlyName;
		private string MainHeading="";
		private short noOfRecords;
		private short noOfColumns;
		private string innerTemplateData;
		/// <summary>
		/// Hash code of the row being filled; the thumbnail, callback and download placeholders
		/// read it.
		/// </summary>
		private string itemHashCode="";
		/// <summary>
		/// Static, so the arrow markup built from the latest DomainURL is shared by every instance.
		/// </summary>
		static string rightArrow;
		private string requestedfolderhashCode;
		private string MainComments="";
		private string breacCrumbpath="";
		private string domainURL="";
		/// <summary>
		/// Thumbnail path for the current row; an empty value makes GetThumbURL build a server
		/// thumbnail request from the hash code.
		/// </summary>
		private string fileType="";
		private int currentPage=1;
		private string navigationUrl="";
		/// <summary>
		/// Class attribute for the current row's download image; folders get class='hide'.
		/// </summary>
		private string downloadImageCss="";
		private bool InRCSMode;
		public bool inRCSMode
		{
			get{return InRCSMode;}
			set{InRCSMode = value;}
		}

		public string template
		{
			get{return htmltemplate;}
			set{htmltemplate = value;}
		}

		public string InnerTemplateData
		{
			set
			{innerTemplateData=value;}
		}
		public string deviceFriendlyName
		{
			get{return devFriendlyName;}
			set{devFriendlyName = value;}
		}
		public string sylelorUserName
		{
			set{sylelorUserID = value;}
		}
		public string breadCrumbPath
		{
			set{breacCrumbpath = value;}
		}
		public string DomainURL
		{
			set
			{ 
				domainURL = value;
				rightArrow="<img src='" + domainURL + "images/arrowright_breadcrumb.gif' width='4' height='7'>&nbsp;";
			}
		}
		public string NavigationURL
		{
			set
			{ 
				navigationUrl = value;
			}
		}
		public void SetGlobaltemplateValues(string sylelorUserID, string senderReceiverInfo,string metadata, string mainComments,string requestedFolderhashCode)
		{
			this.senderReceiverInfo = senderReceiverInfo;
			this.sylelorUserID = sylelorUserID;
			this.MainComments = mainComments;
			this.requestedfolderhashCode = requestedFolderhashCode;
			// Metadata is split on every character of Library.MetaSplitCharacter and needs at
			// least three parts: breadcrumb path, column count and record count. A fourth part
			// sets the page; with exactly three parts the page resets to 1.
			if(!metadata.Trim().Equals(""))
			{
				string[] metadatareturnarray = metadata.Split(Library.MetaSplitCharacter.ToCharArray());
				if(metadatareturnarray.Length>2)
				{
					// For a path "Phone\Docs\Reports" the heading becomes "Reports".
					this.breacCrumbpath = metadatareturnarray[0];
					if(breacCrumbpath.IndexOf("\\")>-1) // sets the folder name using the deepest folder name of the breacCrumbpath
					this.MainHeading = breacCrumbpath.Substring(breacCrumbpath.LastIndexOf("\\")+1);
					else // in case of Devicename
						this.MainHeading = metadatareturnarray[0];
					// Counts go through Convert.ToInt16, so a value above 32767 or a non-number
					// throws.
					noOfColumns = Convert.ToInt16(metadatareturnarray[1]);
					noOfRecords = Convert.ToInt16(metadatareturnarray[2]);
					currentPage=(metadatareturnarray.Length==4)? 
						Convert.ToInt32(metadatareturnarray[3]):1;
				}
			}			
		}
		public HTMLParser(Hashtable templateTags)
		{
			sb = new StringBuilder();
			tags = templateTags;
		}
		
		public void ParseTemplate(string template)
		{
			htableTokens = new Hashtable();
			htmltemplate = template;
			// Matches "<<", one whitespace character, word characters, one whitespace character
			// and ">>", as in "<< VAR_Heading >>"; a token with two spaces or a hyphen is not
			// found. A repeated token is stored once, and the later Replace handles every
			// occurrence.
			string _regex = @"<<\s([\w])*\s>>";
			RegexOptions options = RegexOptions.IgnoreCase |RegexOptions.Multiline;
			Regex reg = new Regex (_regex, options);
			MatchCollection coll;
			coll = reg.Matches (template);
			for (int i = 0; i < coll.Count; ++i)
			{
				if(!htableTokens.ContainsKey( coll[i].Value))
				{
					htableTokens.Add(coll[i].Value,"");
				}

			}
		}

		/// <summary>
		/// Each non-null record is split on the characters of Library.ColumnSplitCharacter and
		/// filled into the template from the last ParseTemplate call.
		/// </summary>
		public string ReplaceListTemplateTags(string requesterID, string[] records)
		{
			string outerRowData="";
			for(int i=0;i<records.Length;i++)
			{
				if(records[i] != null)
				{
					outerRowData = SetRowDataDataInHashtable(records[i].Split(Library.ColumnSplitCharacter.ToCharArray()));
					sb.Append(outerRowData);
				}
			}
			return sb.ToString();
		}
		/// <summary>
		/// Fills rows the same way as ReplaceListTemplateTags but collects them in a local string,
		/// so the result holds only this call's records and sb is left unchanged.
		/// </summary>
		public string ReplaceListTemplateSecureTags(string requesterID, string[] records)
		{
			string outerRowData="";
			string innerout="";
			for(int i=0;i<records.Length;i++)
			{
				if(records[i] != null)
				{
					outerRowData = SetRowDataDataInHashtable(records[i].Split(Library.ColumnSplitCharacter.ToCharArray()));
					innerout += outerRowData;
				}
			}
			return innerout;
		}
		/// <summary>
		/// Fills one row. The record needs at least ten columns: 0 path, 1 hash code, 2 a value or
		/// "(null)", 4 ticks, 6 size in bytes, 8 and 9 flags. The array is rewritten in place
		/// before substitution.
		/// </summary>
		public string SetRowDataDataInHashtable(string [] record)
		{
			string rowOuterData = htmltemplate;
			int tagID=0;
			this.itemHashCode = record[1];
			// Reset for each row so that a folder's thumbnail or hidden class does not carry into
			// the next row.
			downloadImageCss="";
			fileType="";
			// Reduces the path to its last segment, for example "Docs\a.txt" to "a.txt".
			record[0] = GetFileName(record[0]);
			// sets Link and File/Folder name in a single column
			if(record[2].Equals("(null)"))
			{
				// The name moves into column 2 and column 0 is emptied, so the name shows once
				// without a trailing comma.
				record[2] = record[0];
				record[0]="";
			}
			else
				record[0]+=",";// so that a comma  can be appended after the zingeename
			// sets the thumbnail and css for download
			if(record[9]=="1")
			{
				// A column 9 value of "1" marks a folder. Otherwise a column 8 value of "0" picks
				// the generic thumbnail. In any other case fileType stays empty, and the server
				// thumbnail URL is used.
				fileType = domainURL + ThumbNails.FolderThumbnail;
				downloadImageCss="class='hide'";
			}
			else if(record[8]=="0")
				fileType = domainURL + ThumbNails.GenericThumbNail;
				
			// File Size
			decimal fileSize = Convert.ToDecimal(record[6]);
			decimal fileSiseSaved = 0;
			string sizeUnit = "";
			
			// last modified - date format
			record[4] = new DateTime(Convert.ToInt64(record[4])).ToString(Library.DateFormatString);
			
			// send file size in the format of Zapr website
			if(fileSize>0 && fileSize<=1024)
			{
				// Sizes from 1 to 1024 bytes show as "1 KB". Larger sizes are divided by 1024, and
				// again by 1024 once they reach 1024 KB, then rounded half-to-even: 1500 bytes is
				// 1.46 KB, shown as "1 KB"; 5,000,000 bytes is 4.77 MB, shown as "5 MB".
				record[6] = "1 KB";
			}
			else if(fileSize==0)
			{
				record[6] = "0 KB";
			}
			else
			{
				fileSiseSaved = fileSize / 1024;//divs to KB
				if(fileSiseSaved >= 1024)// divs by the filesize to MB
				{
					fileSiseSaved = fileSiseSaved / 1024;
					record[6] = Math.Round(fileSiseSaved,0) + " MB";
				}
				else
				{
					record[6] = Math.Round(fileSiseSaved,0) + " KB";
				}
			}
			foreach (DictionaryEntry pair in tags)
			{
				if( pair.Key != null )
				{
					if(htableTokens.Contains(pair.Key))
					{
						// -1 asks GetGlobalTagValues for a page value; any other number picks that
						// column, with "(null)" shown as empty and the text HTML-encoded.
						tagID=Convert.ToInt32(pair.Value);
						if(tagID==-1)
							sizeUnit = GetGlobalTagValues(pair.Key.ToString());
						else
						{
							sizeUnit = record[Convert.ToInt32(pair.Value.ToString())];
							if(sizeUnit.Equals("(null)"))
								sizeUnit="";
							sizeUnit = HttpUtility.HtmlEncode(sizeUnit);
						}
						// Replace swaps every occurrence in this row's copy; htmltemplate itself
						// is not changed, so the next row starts from the clean template.
						rowOuterData = rowOuterData.Replace(pair.Key.ToString(), sizeUnit);
					}
				}
			}
			return rowOuterData;
		}
		/// <summary>
		/// Fills each record with SetSingleRowDataDataInHashtable, then rewrites the permission
		/// digit; the records here are not checked for null, unlike in the list methods.
		/// </summary>
		public string ReplaceOnePageViewTemplateTags(string[] records)
		{
			string outerRowData="";
			//If user gets Permission as 0..then the Permission will be read Public and insted of Private..if 2(Private)
			for(int i=0;i<records.Length;i++)
			{
				outerRowData = SetSingleRowDataDataInHashtable(records[i].Split(Library.ColumnSplitCharacter.ToCharArray()));
				// The marker is 20 characters long, so x lands on the character right after it:
				// "Permission:</strong>0" becomes "Permission:</strong> Public", and "2" becomes "
				// Private"; any other value is kept.
				int x = outerRowData.IndexOf("Permission:</strong>");
				x = x+20;
				string ch = outerRowData.Substring(x,1);
				if(ch == "0")
				{ 
					int lnth = outerRowData.Length;
					string lnth2 = outerRowData.Substring(x,1);
					string lnth3 = lnth2.Remove(0, 1);
					StringBuilder sb1 = new StringBuilder();
					sb1.Append(outerRowData.Substring(0, x));
					sb1.Append(" Public");
					sb1.Append(outerRowData.Substring(x + 1, lnth - x - 1));
					 outerRowData = "";
					outerRowData = sb1.ToString();
				}
				else if(ch == "2")
				{ 
					int lnth = outerRowData.Length;
					string lnth2 = outerRowData.Substring(x,1);
					string lnth3 = lnth2.Remove(0, 1);
					StringBuilder sb1 = new StringBuilder();
					sb1.Append(outerRowData.Substring(0, x));
					sb1.Append(" Private");
					sb1.Append(outerRowData.Substring(x + 1, lnth - x - 1));
					 outerRowData = "";
					outerRowData = sb1.ToString();
				}
				sb.Append(outerRowData);
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// Single-item form: column 2 is not rearranged, and columns 8 and 9 are read only when the
		/// record has more than nine columns, but columns 1, 4 and 6 are still required.
		/// </summary>
		public string SetSingleRowDataDataInHashtable(string [] record)
		{
				string rowOuterData = htmltemplate;
				int tagID=0;
				this.itemHashCode = record[1];
				downloadImageCss="";
				fileType="";
				record[0] = GetFileName(record[0]);
				if(record.Length>9 && record[9]=="1")
				{
					fileType = domainURL + ThumbNails.FolderThumbnail;
					downloadImageCss="class='hide'";
				}
				else if(record.Length>9 && record[8]=="0")
					fileType = domainURL + ThumbNails.GenericThumbNail;
				
				// File Size
				decimal fileSize = Convert.ToDecimal(record[6]);
				decimal fileSiseSaved = 0;
				string sizeUnit = "";
			
				// last modified - date format
				record[4] = new DateTime(Convert.ToInt64(record[4])).ToString(Library.DateFormatString);
			
				// send file size in the format of Zapr website
				if(fileSize>0 && fileSize<=1024)
				{
					record[6] = "1 KB";
				}
				else if(fileSize==0)
				{
					record[6] = "0 KB";
				}
				else
				{
					fileSiseSaved = fileSize / 1024;//divs to KB
					if(fileSiseSaved >= 1024)// divs by the filesize to MB
					{
						fileSiseSaved = fileSiseSaved / 1024;
						record[6] = Math.Round(fileSiseSaved,0) + " MB";
					}
					else
					{
						record[6] = Math.Round(fileSiseSaved,0) + " KB";
					}
				}
				
				foreach (DictionaryEntry pair in tags)
				{
					if( pair.Key != null && htableTokens.Contains(pair.Key))
					{
						tagID=Convert.ToInt32(pair.Value);
						if(tagID==-1)
							htableTokens[pair.Key] = GetGlobalTagValues(pair.Key.ToString());
						else
						{
							sizeUnit = record[Convert.ToInt32(pair.Value.ToString())];
							if(!sizeUnit.Equals("(null)"))
								htableTokens[pair.Key] = HttpUtility.HtmlEncode(sizeUnit);
							else
								htableTokens[pair.Key]="";
						}
						// Each value is first stored in htableTokens and then read back, so after
						// the loop htableTokens holds the last row's values.
						rowOuterData = rowOuterData.Replace(pair.Key.ToString(), htableTokens[pair.Key.ToString()].ToString());
					}
				}
				return rowOuterData;
		}		

		/// <summary>
		/// Re-parses with the outer template, which replaces htmltemplate and htableTokens; row
		/// methods called afterwards would use the outer template.
		/// </summary>
		public string ReplaceMainTemplateTags(string maintemplate)
		{
			ParseTemplate(maintemplate);
			return SetMainTemplateData();
		}
		
		/// <summary>
		/// Computed placeholders get their values; column placeholders have no row here and are
		/// removed.
		/// </summary>
		private string SetMainTemplateData()
		{
			string allrowData = htmltemplate;
			int tagID=0;
			string rowData1 = "";
			foreach (DictionaryEntry pair in tags)
			{
				if( pair.Key != null && htableTokens.Contains(pair.Key))
				{
					tagID=Convert.ToInt32(pair.Value);
					if(tagID==-1)
						rowData1 = GetGlobalTagValues(pair.Key.ToString());
					else
						rowData1="";
					
					allrowData = allrowData.Replace(pair.Key.ToString(), rowData1);
				}
			}			
			
			return allrowData;
		}
		/// <summary>
		/// Gives the values for -1 placeholders. User text is HTML-encoded and request URLs are
		/// URL-encoded. ListData is inserted as given, since the row methods already encoded it.
		/// Any key not listed gives "".
		/// </summary>
		private string GetGlobalTagValues(string key)
		{
			string returnValue = key;
			switch(returnValue)
			{
				case "<< VAR_ListData >>":
					return innerTemplateData;
				case "<< VAR_BreadCrumb >>":
					return CreateBreadCrumb();
				case "<< VAR_Heading >>":
					return HttpUtility.HtmlEncode(MainHeading);
				case "<< VAR_MainComments >>":
					// Comments equal to "(null)" break out of the switch and reach the empty
					// string returned at the end.
					if(MainComments !="(null)")
						return HttpUtility.HtmlEncode(MainComments);
					break;
				case "<< VAR_Navigation >>":
					return CreateNavigation(navigationUrl,currentPage);
				case "<< VAR_SylelorUserID >>":
					return HttpUtility.HtmlEncode(sylelorUserID);
				case "<< VAR_SylelorContactUserID >>":
					return HttpUtility.HtmlEncode(senderReceiverInfo);
				case "<< VAR_Thumbnail >>":
					return GetThumbURL(itemHashCode);	
				case "<< VAR_CallBackUrl >>":
					return GetCallbackURL(itemHashCode);
				case "<< VAR_DownloadUrl >>":
					return GetDownloadURL(itemHashCode);
				case "<< VAR_CopyURL >>":
					return HttpUtility.HtmlEncode(GetCopyURL(navigationUrl));
				case "<< VAR_DeviceFriendlyName >>":
					return HttpUtility.HtmlEncode(devFriendlyName);
				case "<< VAR_DomainURL >>":
					return domainURL;
				case "<< VAR_LogoLink >>":
					// A null requestedfolderhashCode throws here, so SetGlobaltemplateValues must
					// run before this placeholder or the breadcrumb is filled.
					if(requestedfolderhashCode.Equals(Library.default_PWSRoot))
						return "tile-device_online.gif";
					else
						return "tile-filefolder.gif";
				case "<< VAR_cssClass >>":
					return downloadImageCss;
				default:
					return "";
			}
			return "";
		}
		/// <summary>
		/// Starts with the device entry; away from the root it adds one entry per
		/// backslash-separated segment. For "Dev\A\B\C", Dev links to sender&amp;hash, A to
		/// sender&amp;hash/A and B to sender&amp;hash/A/B, while C is plain text; the first segment
		/// never enters a link path.
		/// </summary>
		private string CreateBreadCrumb()
		{
			string currentPath="";
			StringBuilder eachBreadCrumb = new StringBuilder();
			string[] breacCrumbpathArr;
			eachBreadCrumb.Append(rightArrow);
			eachBreadCrumb.Append(getDeviceLink());

			breacCrumbpathArr = this.breacCrumbpath.Split("\\".ToCharArray());
			if(!requestedfolderhashCode.Equals(Library.default_PWSRoot) && breacCrumbpathArr.Length>0)
			{
				for(int i=0; i<breacCrumbpathArr.Length;i++)
				{
					eachBreadCrumb.Append(rightArrow);
					if(i==breacCrumbpathArr.Length-1)
						eachBreadCrumb.Append(this.GetCurrentBreadCrumbDepth(false,breacCrumbpathArr[i],breacCrumbpathArr[i]));
					else
					{
						if(i==0)
							currentPath = senderReceiverInfo + "&" + requestedfolderhashCode;
						else
							currentPath = senderReceiverInfo + "&" + requestedfolderhashCode + "/" + string.Join("/",breacCrumbpathArr,1,i); 
						eachBreadCrumb.Append(this.GetCurrentBreadCrumbDepth(true,currentPath,breacCrumbpathArr[i]));
					}
				}
			}
			return eachBreadCrumb.ToString();
		}
		/// <summary>
		/// Link targets and labels are HTML-encoded, so the '&amp;' between sender info and hash
		/// code appears as &amp;amp; in the href.
		/// </summary>
		private string GetCurrentBreadCrumbDepth(bool isLink,string link,string display)
		{
			if(isLink)
				return "<a href='GET?" + HttpUtility.HtmlEncode(link) + "' class='breadcrumb'>" + HttpUtility.HtmlEncode(display) + "</a>&nbsp";
			return "<font class='breadcrumb'>" + HttpUtility.HtmlEncode(display) + "</font>&nbsp;";
		}
		private string getDeviceLink()
		{
			string devLink="";
			// Away from the root, the device name links back to the root listing; at the root it
			// is plain text.
			if(!requestedfolderhashCode.Equals(Library.default_PWSRoot))
				devLink = "<a href='LISTLINKS?" + HttpUtility.HtmlEncode(senderReceiverInfo) + "&amp;" + HttpUtility.HtmlEncode(Library.default_PWSRoot) + "' class='breadcrumb'>" + HttpUtility.HtmlEncode(devFriendlyName) + "</a>&nbsp;";
			else
				devLink =	"<font class='breadcrumb'>" + HttpUtility.HtmlEncode(devFriendlyName) + "</font>&nbsp;";
			return devLink;			
		}
		/// <summary>
		/// Builds the pager for pages of 20 records. noOfRecords / 20 is whole-number division, so
		/// Math.Ceiling changes nothing and the remainder check adds the partial page: 45 records
		/// give 2 + 1 = 3 pages, and 40 records give 2.
		/// </summary>
		private string CreateNavigation(string rootHashCode, int currentPage)
		{	
			if(noOfRecords<=20)
				return "&nbsp;";
			decimal iTemp = noOfRecords / 20;
			short noOfPages = Convert.ToInt16(Math.Ceiling(iTemp));	
			noOfPages += Convert.ToInt16((noOfRecords % 20) > 0 ? 1 : 0);			
			//check for current page
			string page = "";				
			string firstHalf = "";
			// A window of up to four pages on each side of the current page.
			int left = (currentPage - 4);
			int right = (currentPage + 4);
			rootHashCode = "&amp;" + HttpUtility.HtmlEncode(rootHashCode) + "&amp;";
			string senderInfo = HttpUtility.HtmlEncode(this.senderReceiverInfo);
			if (currentPage > 1)
			{
				firstHalf += page="<a href=\"GET?" + senderInfo + rootHashCode + "cp=" + (currentPage-1) + "\">&lt; Back</a> ";
			}
			else
			{
				firstHalf += "&lt;Back";
			}
			
			//each page calculation
			if (left < 1)
			{
				// Near the start the window is widened to nine pages: for page 1, left -3 and
				// right 5 become 1 and 9.
				right = right-left<9?right-left+1:right;
				left = 1;
			}
			else if (right > noOfPages)
			{
				// Near the end the window shifts left by the overflow: with 20 pages and page 18,
				// right is 22, so left moves from 14 to 12.
				left -= (right - noOfPages);
			}
			for (int i = 1; i <= noOfPages; ++i)
			{
				page = "";
				if (i == currentPage)
				{
					page = " <font color='#333333'><b>" + currentPage.ToString() + "</b></font> ";
				}
				else if (noOfPages < 10)
				{
					// With fewer than ten pages every page is linked, whatever the window.
					page = "<a href=\"GET?" + senderInfo + rootHashCode + "cp=" + i + "\">" + i + "</a> ";

				}
				//previous to current
				else if (i < currentPage && i >= left)
				{
					page = "<a href=\"GET?" + senderInfo + rootHashCode + "cp=" + i + "\">" + i + "</a> ";
				}
					//next to current
				else if (i > currentPage && i <= right)
				{
					page = "<a href=\"GET?" + senderInfo + rootHashCode + "cp=" + i + "\">" + i + "</a> ";
				}
				else if (i > right)
				{
					// A page past the window ends the loop; pages before it add nothing.
					break;
				}
				firstHalf += page;
			}
			if (right < noOfPages)
			{
				// A jump to the last page is added when the window stops short of it.
				page = " ... <a href=\"GET?" + senderInfo + rootHashCode + "cp=" + noOfPages + "\">" + noOfPages + "</a> ";
				firstHalf += page;
			}
			if ((noOfPages > 1) && (currentPage < noOfPages))
			{
				firstHalf += page="<a href=\"GET?" + senderInfo + rootHashCode + "cp=" + (currentPage+1) + "\">Next &gt;</a> ";
			}
			else
			{
				firstHalf += page = "Next &gt;";
			}
			return firstHalf;
		}
		private string GetCallbackURL(string itemHashCode)
		{
			string callBackURL="";
			callBackURL="GET?" + this.senderReceiverInfo + "&" +itemHashCode;
			// The whole string is URL-encoded, so '?' becomes %3f and '&' becomes %26; the server
			// thumbnail and download URLs are built the same way.
			return HttpUtility.UrlEncode(callBackURL);
		}
		private string GetThumbURL(string itemHashCode)
		{
			string thumbnailURL="";
			if(fileType.Equals(""))
			{
				thumbnailURL="GETTHUMB?" + senderReceiverInfo + "&" + itemHashCode;
				return HttpUtility.UrlEncode(thumbnailURL);
			}
			else
			{
				// Local thumbnail paths get forward slashes and are returned without encoding.
				thumbnailURL = fileType.Replace("\\","/");
			}
			return thumbnailURL;
		}
		private string GetDownloadURL(string itemHashCode)
		{
			string downloadURL="";
			downloadURL="GETD?" + senderReceiverInfo + "&" + itemHashCode;
			return HttpUtility.UrlEncode(downloadURL);			
		}
		private string GetCopyURL(string rootHashCode)
		{
			string copyurl="";
			string tcopyurl;
			copyurl = rootHashCode;
			tcopyurl = sylelorUserID + "/" + devFriendlyName + "/" + HttpUtility.UrlEncode(copyurl);
			tcopyurl = this.domainURL.Replace("www.","") + tcopyurl ;
			return tcopyurl;
		}
		/// <summary>
		/// Returns the text after the last backslash, or after the last slash when the path has no
		/// backslash. A path ending in a separator, such as "Docs\Work\", is returned whole; a path
		/// without any separator gives "".
		/// </summary>
		private string GetFileName(string filePath)
		{
			int delimiterPosition = -1 ; 
			if( filePath.IndexOf("\\") > -1 ) 
			{
				delimiterPosition = filePath.LastIndexOf( "\\" ) ;
			}
			else if ( filePath.IndexOf("/") > -1 ) 
			{
				delimiterPosition =filePath.LastIndexOf( "/" ) ;
			}
			if(delimiterPosition > -1) 
			{
				delimiterPosition++ ;
				if( !(filePath.Substring( delimiterPosition ).Equals("")))
				{
					return filePath.Substring( delimiterPosition ) ;
				}
				return filePath.Substring( 0 , delimiterPosition );
			}
			return "";
		}
	}
}
