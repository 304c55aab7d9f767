#region Using Statements
using System;
using System.Data;
using System.Net.Sockets;
using System.IO;
using System.Security.AccessControl;
using System.Threading;
using Sylelor.ContentSharing.Common;
using System.Text;
using Sylelor.ContentSharing.Shell;
#endregion

namespace Sylelor.ContentSharing.PWSLibrary
{
    public class WebServer
    {
       #region Private Members

       #region Private Variables

        private string sMyWebServerRoot;
        private Socket mySocket;
        private String myUserName;
        private string myDeviceName;
        private bool isRequiredDownloadHeader = false;
        private bool isZaprClient = false;
        private string[] tokensUrl;
        private bool isFolderPrivate;
        private static bool isSecurityNull = false;
        private String sHttpVersion = "HTTP/1.1";
        private byte[] bReceive = new byte[1024];
        private string navigationUrl = "";

        private string command = "";
        private string args = "";

        #endregion Private Variables

        #region  Private Sub-Routines and Functions

        /// <summary>
        /// This method would gets the MimeType form the FileType.
        /// </summary>
        /// <param name="fileName">The FileName</param>
        /// <returns>Returns MimeType of type string.</returns>
        private string GetMimeType(string fileName)
        {
            try
            {
                if (fileName.EndsWith(".htm") || fileName.EndsWith(".html"))
                    return "text/html";
                else if (fileName.EndsWith(".jpg") || fileName.EndsWith(".jpeg"))
                    return "image/jpeg";
                else if (fileName.EndsWith(".gif"))
                    return "image/gif";
                else if (fileName.EndsWith(".txt"))
                    return "text/plain";
                else if (fileName.EndsWith(".pdf"))
                    return "application/pdf";
                else
                    return "application/octet-stream";
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-GetMimeType:" + ex.ToString());
                return "application/octet-stream";
            }
        }

        /// <summary>
        /// This method will give responsible to build the header.
        /// It will send the HTTP Version, MIME Type, Content-Length(the length of the content), and Status Code to the browser.
        /// </summary>
        /// <param name="sHttpVersion">The Version of the Http.</param>
        /// <param name="sMIMEHeader">The MimeType.</param>
        /// <param name="iTotBytes">The Total Length of Bytes.</param>
        /// <param name="sStatusCode">The StatusCode of the Request.</param>
        private void SendHeader(string sHttpVersion, string sMIMEHeader, long iTotBytes, string sStatusCode)
        {
            try
            {
                StringBuilder sBuffer = new StringBuilder();
                // The blank line ending the header is part of this string, so it must always be
                // appended last.
                string headerLength = "Content-Length: " + iTotBytes + "\r\n\r\n";

                if (sMIMEHeader.Length == 0)
                {
                    sMIMEHeader = "text/html";  // Default Mime Type is text/html
                }

                sBuffer.Append(sHttpVersion);
                sBuffer.Append(sStatusCode + "\r\n");
                sBuffer.Append("Server: MyWebServer-b\r\n");
                sBuffer.Append("Content-Type: " + sMIMEHeader + "\r\n");
                sBuffer.Append("Accept-Ranges: bytes\r\n");
                sBuffer.Append("Pragma: no-cache \r\n");

                // In RCS mode the header is preceded by an 8-byte length frame holding the total
                // response size, so the receiving side knows how much belongs to this response.
                // Example: a 100-byte body with a 150-byte header gives 250, sent as BitConverter
                // bytes in machine byte order.
                if (PWSServerHost.InRCSMode)
                {
                    sBuffer.Append("Connection: closed \r\n");
                    // The terminating Content-Length line is not yet in sBuffer, so its length is
                    // added separately. That line is ASCII only, which makes its char count equal
                    // its UTF-8 byte count.
                    long actualSum = iTotBytes + System.Text.Encoding.UTF8.GetByteCount(sBuffer.ToString()) + headerLength.Length;
                    // The frame must go out before the header bytes. Changing anything in sBuffer
                    // after this point would make the announced total wrong.
                    SendToBrowser(BitConverter.GetBytes(actualSum));
                }

                sBuffer.Append(headerLength);
                byte[] myArray = System.Text.Encoding.UTF8.GetBytes(sBuffer.ToString());
                SendToBrowser(myArray);
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-SendHeader:" + ex.ToString());
            }
        }

        /// <summary>
        /// This method will give responsible to build the header.
        /// It will send the HTTP Version, MIME Type, Content-Length(the length of the content), and Status Code to the browser.
        /// </summary>
        /// <param name="sHttpVersion">The Version of the Http.</param>
        /// <param name="sMIMEHeader">The MimeType.</param>
        /// <param name="iTotBytes">The Total Length of Bytes.</param>
        /// <param name="sStatusCode">The StatusCode of the Request.</param>
        /// <param name="fileName">The FileName.</param>
        private void SendHeader(string sHttpVersion, string sMIMEHeader, long iTotBytes, string sStatusCode, string fileName)
        {
            try
            {
                StringBuilder sBuffer = new StringBuilder();
                string headerLen = "Content-Length: " + iTotBytes + "\r\n\r\n";

                if (sMIMEHeader.Length == 0)
                {
                    sMIMEHeader = "text/html";  // Default Mime Type is text/html
                }

                sBuffer.Append(sHttpVersion);
                sBuffer.Append(sStatusCode + "\r\n");
                sBuffer.Append("Server: MyWebServer-b\r\n");
                sBuffer.Append("Content-Type: ");
                sBuffer.Append(sMIMEHeader + "\r\n");
                sBuffer.Append("Accept-Ranges: bytes\r\n");
                sBuffer.Append("Pragma: no-cache \r\n");
                // An "attachment" disposition makes the browser save the file instead of showing
                // it. It is set only by the GETD? command.
                if (isRequiredDownloadHeader)
                    sBuffer.Append("Content-Disposition: attachment; filename=\"" + fileName + "\"\r\n");
                else
                    sBuffer.Append("Content-Disposition: filename=\"" + fileName + "\"\r\n");


                // The same length frame as in the other overload. The Content-Disposition line is
                // appended first, so it is included in the count.
                if (PWSServerHost.InRCSMode)
                {
                    sBuffer.Append("Connection: closed \r\n");
                    long actualSum = iTotBytes + System.Text.Encoding.UTF8.GetByteCount(sBuffer.ToString()) + headerLen.Length;
                    SendToBrowser(BitConverter.GetBytes(actualSum));
                }

                sBuffer.Append(headerLen);
                byte[] myArray = System.Text.Encoding.UTF8.GetBytes(sBuffer.ToString());
                SendToBrowser(myArray);
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-SendHeader:" + ex.ToString());
            }
        }

        /// <summary>
        /// This method is responsible to convert the string into Byte Array and Call overloaded SendToBrowser( byte[] ).
        /// </summary>
        /// <param name="sData">The string Data to be sent.</param>
        private void SendToBrowser(String sData)
        {
            try
            {
                SendToBrowser(System.Text.Encoding.UTF8.GetBytes(sData));
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-SendToBrowser:" + ex.ToString());
            }
        }

        /// <summary>
        /// This method will send data to browser as packets (4 Kb)
        /// </summary>
        /// <param name="bSendData"> sending data as byte array</param>
        /// <returns>returns the sended data length</returns>
        private int SendToBrowser(Byte[] bSendData)
        {
            int nSend = 0;
            int nTotBytes = bSendData.Length;

            int nIndex = 0;
            int nTotalBytesSent = 0;

            int MTU_Size = 4096;

            // A payload smaller than one slice is sent in a single call of exactly its length.
            if (MTU_Size > nTotBytes)
            {
                MTU_Size = nTotBytes;
            }

            try
            {
                // This is a do-while, so an empty array still reaches Send once with a count of
                // zero and then leaves with 0.
                do
                {
                    if (mySocket.Connected)
                    {
                        nSend = mySocket.Send(bSendData, nIndex, MTU_Size, SocketFlags.None);

                        if (nSend == -1)
                        {
                            TraceLog.WriteToTrace("Socket Send Error :" + mySocket.Connected + "\tSocket cannot Send Packet");
                            break;
                        }

                        nIndex = nIndex + nSend;
                        nTotalBytesSent = nTotalBytesSent + nSend;

                        // The last slice is shrunk to the bytes that remain, so Send never reads
                        // past the end of the array. Example: 10000 bytes go out as 4096, 4096 and
                        // 1808.
                        if (MTU_Size > (nTotBytes - nTotalBytesSent))
                        {
                            MTU_Size = nTotBytes - nTotalBytesSent;
                        }
                    }
                } while (nTotalBytesSent < nTotBytes && mySocket.Connected);
            }
            catch (SocketException se)
            {
                // Socket errors are only logged. The caller sees the short count returned below,
                // not an exception.
                TraceLog.WriteForPWS("In SendToBrowser(Byte[] bSendData) Exception:" + se.ErrorCode + "\t" + se.Message + "\t" + se.StackTrace);
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("In SendToBrowser(Byte[] bSendData) Exception:" + ex.Message + "\t" + ex.StackTrace);
            }

            return nTotalBytesSent;
        }

        #endregion Private Sub-Routines and Functions

        #endregion

        #region Public Events

        //Public Events for deactivating the timer which is running for prematurely closing the RCS connection
        public event ReceiveKeepAliveTimerResetHandler ReceiveKeepAliveTimerResetComplete;

        #endregion

        #region Public Delegate

        //Handler for the Event Timer Deactivating
        public delegate void ReceiveKeepAliveTimerResetHandler();

        #endregion

        //Constructor of the class
        public WebServer(Socket s, string message, string protocol)
        {
            try
            {
                mySocket = s;
                sMyWebServerRoot = _appShell.GetPropertyValue(Library.SylelorPhysicalPath);
                myUserName = _appShell.GetPropertyValue(Library.SylelorUserName);
                myDeviceName = _appShell.GetPropertyValue(Library.SylelorUserDeviceName);
                command = protocol;
                args = message;
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer:" + ex.ToString());
            }
        }

        private AppShell _appShell = AppShell.GetAppShellInstance();

        /// <summary>
        /// This method would handle the Browser Request and deligates to other methods to process the request.
        /// </summary>
        public void HandleConnection()
        {
            try
            {
                // The liveness probe is answered before the request is split, so it needs no '&'
                // parameters and never reaches the five-token check below.
                if (command.Equals(PWSCommands.CHECKZWS2ZC))
                {
                    SendHeader(sHttpVersion, "", "HELLO".Length, " 200 OK");
                    SendToBrowser("HELLO"); return;
                }


                // Tokens 0 to 3 identify the requester and are echoed back through
                // string.Join("&", tokensUrl, 0, 4); token 4 holds the item hash and its sub path.
                tokensUrl = args.Split('&');

                // Fewer than five tokens means there is no item part, so the request goes straight
                // to the error page in the catch block.
                if (tokensUrl.Length <= 4)
                {
                    throw new Exception("Invalid request:");
                }
                //to handle the & in the file names
                if (tokensUrl.Length > 5)
                {
                    if (tokensUrl[tokensUrl.Length - 1].IndexOf("cp=") > -1)
                    {
                        // The later tokens are not cleared. GetStartRecordNumber and ListFiles
                        // scan every token for "cp=", so the page token must keep its own slot.
                        tokensUrl[4] = string.Join("&", tokensUrl, 4, tokensUrl.Length - 1 - 4);
                    }
                    else
                    {
                        tokensUrl[4] = string.Join("&", tokensUrl, 4, tokensUrl.Length - 4);
                    }
                }


                switch (command)
                {
                    case PWSCommands.ZINGEELIST:
                        processCommand_LIST(); break;

                    case PWSCommands.ZINGEETHUMB:
                        processCommand_THUMB(); break;

                    case PWSCommands.GET:
                        processCommand_GenericGET(); break;

                    case PWSCommands.GETD:
                        isRequiredDownloadHeader = true;
                        processCommand_GenericGET(); break;


                    case PWSCommands.GETF:
                        ProcessCommand_GetF(); break;

                    case PWSCommands.CHECKZWS2ZC:
                        SendHeader(sHttpVersion, "", "HELLO".Length, " 200 OK");
                        SendToBrowser("HELLO"); break;
                }
            }
            catch (System.Exception ex)
            {
                // Every failure is answered with the invalid-link page under a 200 status, so the
                // browser always gets a page rather than a dropped connection.
                TraceLog.WriteForPWS("WebServer-HandleConnection:" + ex.ToString());
                string errorPage = this.GetPWSErrorPage(CustomErrors.Invalidlink, args);
                SendHeader(sHttpVersion, "", System.Text.Encoding.UTF8.GetByteCount(errorPage), " 200 OK");
                SendToBrowser(errorPage);
            }
            finally
            {
                // This runs on every path, including after an error page. In RCS mode it only
                // raises the keep-alive event and leaves the socket open.
                this.CloseSocket();
            }
        }

        /// <summary>
        /// This method would handle the Processing of Command "LIST". 
        /// </summary>
        private void processCommand_LIST()
        {
            string hashCode = Library.default_PWSRoot;

            try
            {
                string metaData;
                string zapiRequestDATA;
                string zapiRequesterData;
                string[] records;
                int startRecordNumber = 1;
                int currentPage = 1;
                //Get the hashCode from the request
                hashCode = tokensUrl[DefaultPWSParameter.hashcodePart];

                //Get the startRecordNumber
                startRecordNumber = GetStartRecordNumber(tokensUrl, out currentPage);

                //Get the ListView Data based on hashcode and startRecordNumber
                zapiRequesterData = tokensUrl[0];
                // The owner listing their own share gets the unfiltered list. Any other requester
                // gets the filtered list.
                if (myUserName.ToString() == zapiRequesterData)
                {
                    zapiRequestDATA = _appShell.GetListForContact(hashCode, myUserName, tokensUrl[0], "ZUserID ASC", startRecordNumber, PWSServerHost.PageSize);
                }
                else
                {
                    zapiRequestDATA = _appShell.GetListForContactWithFilter(hashCode, myUserName, tokensUrl[0], "ZUserID ASC", startRecordNumber, PWSServerHost.PageSize);
                }



                try
                {
                    //Get the Metadata from the data string
                    metaData = zapiRequestDATA.Substring(0, zapiRequestDATA.LastIndexOf(Library.MetaSplitCharacter));
                    // The root folder is shown under the device name, and root navigation is
                    // remembered for the page templates.
                    if (metaData.StartsWith(Library.default_PWSRoot))
                    {
                        metaData = metaData.Replace(Library.default_PWSRoot, myDeviceName);
                        navigationUrl = Library.default_PWSRoot;
                    }
                    //added the current page to the request params to know the current page 
                    metaData = metaData + Library.MetaSplitCharacter + currentPage;

                    //Get the record values from the data
                    zapiRequestDATA = zapiRequestDATA.Substring(zapiRequestDATA.LastIndexOf(Library.MetaSplitCharacter) + 1);
                    // Record text of one character or less after trimming counts as no records and
                    // leads to the empty page.
                    if (zapiRequestDATA.Trim().Length > 1)
                        records = zapiRequestDATA.Split(Library.RecordSplitCharacter.ToCharArray());
                    else
                        records = null;

                    //check the whether it is zapr or browser client
                    if ( records!=null && records.Length > 0 )
                    {
                        // isZaprClient is only ever false here, so this path always produces the
                        // HTML view.
                        if (isZaprClient)
                        {
                            //Send the listview xml to the ZAP requested client
                            GenerateXMLData_LISTCommand(zapiRequesterData, metaData, records, hashCode);
                        }
                        else
                        {
                            //Send the listview to the browser if the request is from browser directly
                            GenerateHTMLData_LISTCommand(string.Join("&", tokensUrl, 0, 4), metaData, records, hashCode, "");
                        }
                    }
                    else
                    {
                        // Slashes in the metadata are turned into backslashes before display.
                        displayEmptyPage(string.Join("&", tokensUrl, 0, 4), metaData.Replace("/", "\\"), new string[0], hashCode, "");
                    }


                }
                catch (System.Exception ex)
                {
                    //Display ErrorPage
                    string errorPage = GetPWSErrorPage(CustomErrors.Invalidlink, hashCode);
                    SendHeader(sHttpVersion, "", System.Text.Encoding.UTF8.GetByteCount(errorPage), " 200 OK");
                    SendToBrowser(errorPage);
                    TraceLog.WriteForPWS("Error in WebServer Class processCommand_LIST: " + Thread.CurrentThread.Name + "\t" + " ErrorMessage: " + ex.Message + "\t" + ex.StackTrace);
                }


            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-processCommand_LIST:" + ex.ToString());
                //Display ErrorPage
                string errorPage = GetPWSErrorPage(CustomErrors.Invalidlink, hashCode);
                SendHeader(sHttpVersion, "", System.Text.Encoding.UTF8.GetByteCount(errorPage), " 200 OK");
                SendToBrowser(errorPage);
                TraceLog.WriteForPWS("Error in WebServer Class processCommand_LIST: " + Thread.CurrentThread.Name + "\t" + " ErrorMessage: " + ex.Message + "\t" + ex.StackTrace);
            }
        }

        /// <summary>
        /// This method would gets the startRecordNumber from the request params based on the PageSize,pageIndex
        /// </summary>
        /// <param name="requestParams">The request params..</param>
        /// <returns>Returns start record number</returns>
        private int GetStartRecordNumber(string[] requestParams, out int currentPage)
        {
            int startRecordNumber = 1;
            string pendingValue;
            int startIndex = -1;
            currentPage = 1;

            for (int i = 0; i < requestParams.Length; i++)
            {
                if (requestParams[i].IndexOf("cp=") > -1)
                {
                    startIndex = requestParams[i].IndexOf("cp=");
                    pendingValue = requestParams[i].Substring(startIndex + 3);

                    if (pendingValue == null) //null check
                        currentPage = 1;
                    else
                        currentPage = Convert.ToInt32(pendingValue);

                    if (currentPage <= 1)
                        startRecordNumber = 1;
                    else
                        startRecordNumber = ((currentPage - 1) * 20) + 1;

                    // Only the first token containing "cp=" is used.
                    break;
                }
            }

            return startRecordNumber;
        }

        /// <summary>
        /// This method would collect the XML Data and sends the XML data to ZAP.
        /// </summary>
        /// <param name="requesterID">The ID of the Requester.</param>
        /// <param name="metadata">The MetaData Information of the Request.</param>
        /// <param name="records">The Records of the List.</param>
        /// <param name="requestedfolderhashCode">The hashCode of the Folder.</param>
        private void GenerateXMLData_LISTCommand(string requesterID, string metadata, string[] records, string requestedfolderhashCode)
        {
            try
            {
                PWSLISTDS.ListLinksRow newRow = null;
                PWSLISTDS pwsListDS = new PWSLISTDS();
                string[] filesMetaData = null;
                string dataString = "";
                string contentType = "text/xml";

                try
                {
                    pwsListDS.ListLinks.ExtendedProperties.Add("Heading", (requestedfolderhashCode.Equals(Library.default_PWSRoot) ? _appShell.GetPropertyValue(Library.SylelorUserName) : requestedfolderhashCode));


                    pwsListDS.ListLinks.ExtendedProperties.Add("Main Comments", "I am a testing Main Comments....");



                    for (int i = 0; i < records.Length; i++)
                    {
                        filesMetaData = records[i].Split(Library.ColumnSplitCharacter.ToCharArray());
                        newRow = pwsListDS.ListLinks.NewListLinksRow();

                        //sets the Thumbnail 
                        if (filesMetaData[8] != "0")
                            newRow["Thumbnail"] = _appShell.GetThumbNail(filesMetaData[1]);
                        else
                            newRow["Thumbnail"] = new byte[0];

                        newRow["DisplayName"] = filesMetaData[2];
                        newRow["CallbackURL"] = GetCallbackURL(requesterID, filesMetaData[1], "");
                        newRow["FileName"] = this.GetFileName(filesMetaData[0]);
                        newRow["Comments"] = filesMetaData[7];
                        newRow["FileSize"] = filesMetaData[6];
                        // Column 4 holds DateTime ticks. A non-numeric value throws and sends the
                        // error text below instead of XML.
                        newRow["LastModified"] = (new DateTime(Convert.ToInt64(filesMetaData[4]))).ToString();
                        newRow["Status"] = 1;
                        pwsListDS.ListLinks.AddListLinksRow(newRow);
                    }

                    dataString = pwsListDS.GetXml();
                    // Content-Length is the UTF-8 byte count, not the char count, so non-ASCII
                    // names keep the length exact.
                    SendHeader(sHttpVersion, contentType, System.Text.Encoding.UTF8.GetByteCount(dataString), " 200 OK");
                    SendToBrowser(System.Text.Encoding.UTF8.GetBytes(dataString));
                }
                catch (System.Exception ex)
                {
                    // This error body goes out as text/html, because an empty MIME type defaults
                    // to it in SendHeader.
                    string errorPage = CustomErrors.ListLinkRequestProcessError + ex.Message + "\r\n Stack Trace:" + ex.StackTrace;
                    SendHeader(sHttpVersion, "", System.Text.Encoding.UTF8.GetByteCount(errorPage), " 200 OK");
                    SendToBrowser(errorPage);
                    TraceLog.WriteForPWS("Error in WebServer Class processCommand_LIST: " + Thread.CurrentThread.Name + "\t" + " ErrorMessage: " + ex.Message + "\t" + ex.StackTrace);
                }
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-GenerateXMLData_LISTCommand:" + ex.ToString());
            }
        }

        /// <summary>
        /// This method would gets the CallbackURL Information.
        /// </summary>
        /// <param name="requesterID">The RequesterID.</param>
        /// <param name="ItemHashCode">The ItemHashCode.</param>
        /// <param name="PWSIPAddress">The IPAddress of the PWS running.</param>
        /// <returns>Returns the CallbackURL</returns>
        private string GetCallbackURL(string requesterID, string ItemHashCode, string PWSIPAddress)
        {
            try
            {
                string callBackUrlString = "";

                // Example: requester "u1" and item "h9" with an empty address give
                // "GETLINK?u1&h9".
                callBackUrlString = PWSIPAddress + PWSCommands.ZINGEEGET + requesterID + "&" + ItemHashCode;

                return callBackUrlString;
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-GetCallbackURL:" + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// This method will give the file name from the filePath.
        /// </summary>
        /// <param name="filePath">The physical file path.</param>
        /// <returns>Return the fileName</returns>
        private string GetFileName(string filePath)
        {
            try
            {
                // Adding 1 makes start at least 0, so a path without a backslash returns the whole
                // string and the empty-string return is never reached.
                int start = filePath.LastIndexOf("\\") + 1;
                if (start > -1)
                {
                    return filePath.Substring(start);
                }
                return "";
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-GetFileName:" + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// This method would collect the HTML Data and sends the HTML data to browser.
        /// </summary>
        /// <param name="userKey">The Key of the User.</param>
        /// <param name="metadata">The MetaData Information of the Request.</param>
        /// <param name="records">The Records of the List.</param>
        /// <param name="requestedFolderhashCode">The hashCode of the Folder.</param>
        private void GenerateHTMLData_LISTCommand(string userKey, string metadata, string[] records, string requestedFolderhashCode,string comments)
        {
            try
            {
                string filePath = "";
                String sBuffer = "";
                string contentType = "text/html";
                string rowTemplateData = null;
                string mainTemplateData = null;

                try
                {
                    rowTemplateData = GetTemplate("ListViewTemplate");                    
                    mainTemplateData = GetTemplate("MainTemplate");

                    //start the parsing process
                    if (filePath.Length > 1)
                    {
                        sBuffer = "Error :" + filePath;
                    }
                    else
                    {
                        sBuffer = StartParseProcess(userKey, rowTemplateData, metadata, records, mainTemplateData, requestedFolderhashCode,comments);
                    }

                    SendHeader(sHttpVersion, contentType, System.Text.Encoding.UTF8.GetByteCount(sBuffer), " 200 OK");
                    SendToBrowser(System.Text.Encoding.UTF8.GetBytes(sBuffer));
                }
                catch (System.Exception ex)
                {

                    string errorPage = GetPWSErrorPage(CustomErrors.Invalidlink, requestedFolderhashCode);
                    SendHeader(sHttpVersion, "", System.Text.Encoding.UTF8.GetByteCount(errorPage), " 200 OK");
                    SendToBrowser(errorPage);
                    TraceLog.WriteForPWS("Error in WebServer Class GenerateHTMLData_LISTCommand: " + Thread.CurrentThread.Name + "\t" + " ErrorMessage: " + ex.Message + "\t" + ex.StackTrace);
                }
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-GenerateHTMLData_LISTCommand:" + ex.ToString());
            }
        }

        /// <summary>
        /// This method would collects the files information and mapping those details to Template File and give the HTML 
        /// Building responsibility to HTMLParser class.
        /// </summary>
        /// <param name="hashCode">The HashCode.</param>
        /// <param name="mainTemplate">The MainTemplate.</param>
        /// <param name="rowTemplate">The RowTemplate.</param>
        /// <returns>Returns the entire HTML Data.</returns>
        private string StartParseProcess(string userKey, string rowTemplate, string metadata, string[] records, string mainTemplate, string hashCode,string comments)
        {
            try
            {
                HTMLParser htmlParser = new HTMLParser(PWSServerHost.GetTemplateTags());
                htmlParser.inRCSMode = PWSServerHost.InRCSMode;
                htmlParser.DomainURL = _appShell.GetPropertyValue(Library.DomainURL);
                htmlParser.ParseTemplate(rowTemplate);
                htmlParser.SetGlobaltemplateValues(myUserName, userKey, metadata, comments, hashCode);
                htmlParser.deviceFriendlyName = myDeviceName;
                htmlParser.NavigationURL = navigationUrl;
                // With no records, InnerTemplateData stays unset and only the main template is
                // filled. displayEmptyPage relies on this.
                if (records.Length > 0)
                {
                    string tempHTMLPublicString = "";
                    string tempHTMLPublicSecureString = "";
                    string HTMLString = "";


                    // Both arrays are sized to the full record count, so the unused tail stays
                    // null. A null in slot 0 means that group is empty.
                    string[] folders = new string[records.Length];
                    string[] privateFolders = new string[records.Length];

                    int index = 0;
                    int privateindex = 0;
                    int j;
                    for (j = 0; j < records.Length; j++)
                    {
                        int recordslength = records[j].Length;
                        // The security flag is the last column, a single character.
                        string isSecure = records[j].Substring(recordslength - 1);
                        if (isSecure == "0")
                        {
                            folders[index] = records[j];
                            index++;
                        }
                        else if (isSecure == "2")
                        {
                            privateFolders[privateindex] = records[j];
                            privateindex++;
                        }
                    }
                    if (folders[0] != null)
                    {
                        tempHTMLPublicString = htmlParser.ReplaceListTemplateTags(userKey, folders);
                        // The section heading is inserted just before the first "<table" of the
                        // rendered rows. Rows with no "<table" make Substring throw, and this
                        // method then returns null.
                        int tableindex = tempHTMLPublicString.IndexOf("<table");

                        StringBuilder sb = new StringBuilder();
                        sb.Append(tempHTMLPublicString.Substring(0, tableindex));
                        sb.Append("<table width='575 px' bgcolor=#EFEFEF style='border: 1px solid #CCCCCC;' align='center'><tr><td><B>Public</B></td></tr></table>");
                        sb.Append(tempHTMLPublicString.Substring(tableindex));
                        HTMLString += sb.ToString();
                    }

                    if (privateFolders[0] != null)
                    {
                        tempHTMLPublicSecureString = htmlParser.ReplaceListTemplateSecureTags(userKey, privateFolders);
                        int tableindex = tempHTMLPublicSecureString.IndexOf("<table");

                        StringBuilder sb1 = new StringBuilder();
                        sb1.Append(tempHTMLPublicSecureString.Substring(0, tableindex));
                        sb1.Append("<table width='575 px' bgcolor=#EFEFEF style='border: 1px solid #CCCCCC;' align='center'><tr><td><B>Private</B></td></tr></table>");
                        sb1.Append(tempHTMLPublicSecureString.Substring(tableindex));
                        HTMLString += sb1.ToString();
                    }



                    htmlParser.InnerTemplateData = HTMLString;
                }

                return htmlParser.ReplaceMainTemplateTags(mainTemplate);
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-StartParseProcess:" + ex.ToString());
                // A null result makes the caller's byte count throw, which sends the caller's own
                // error page.
                return null;
            }
        }

        /// <summary>
        /// This method would process the GET command.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="fileName"></param>
        /// <param name="hashCode"></param>
        private void processCommand_GET(string path, string fileName, string hashCode)
        {
            try
            {
                processCommand_GETLINK_HTMLResponseSystemFiles(path, fileName, hashCode);
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-processCommand_GET:" + ex.ToString());
            }
        }

        /// <summary>
        /// This method would process GET by reading the file data.
        /// </summary>
        /// <param name="path">The physical file path.</param>
        /// <param name="fileName">The filename.</param>
        /// <param name="hashCode">The hashCode of the File.</param>
        private void processCommand_GETLINK_HTMLResponseSystemFiles(string path, string fileName, string hashCode)
        {
            string myMimeType = "";
            string sRequestedFile = "";
            string errorPage = "";

            BinaryReader oBinaryReader = null;

            FileStream stream = null;
            long iTotBytes = 0;
            byte[] bytes = new byte[4096];
            int bytesRead = -1;
            try
            {
                sRequestedFile = path;
                sRequestedFile += !fileName.Equals("") ? "\\" + fileName : "";

                // A path with no '.' is refused even if the file exists, because the MIME lookup
                // below needs an extension.
                if (!System.IO.File.Exists(sRequestedFile) || sRequestedFile.IndexOf(".") < 0)
                {
                    errorPage = this.GetPWSErrorPage(CustomErrors.Invalidlink, hashCode);
                    SendHeader(sHttpVersion, "", System.Text.Encoding.UTF8.GetByteCount(errorPage), " 200 OK");
                    SendToBrowser(errorPage);
                }
                else
                {
                    // Get the MimeType form the FileName.
                    myMimeType = _appShell.GetMimeType(sRequestedFile.Substring(sRequestedFile.LastIndexOf(".")));
                    // "0" or a one-character value from the MIME lookup is treated as unknown.
                    if (myMimeType == null || myMimeType.Equals("0") || myMimeType.Length < 2)
                        myMimeType = "application/octet-stream";


                    // FileShare.Read lets other readers keep the file open while it is being sent.
                    stream = new FileStream(sRequestedFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                    oBinaryReader = new BinaryReader(stream);

                    long buffer_Size = stream.Length; //Total Length Of the File.
                    int sentBytes = 0;

                    // The header is already sent when streaming starts. An error during the loop
                    // appends the error page after partial file bytes.
                    SendHeader(sHttpVersion, myMimeType, buffer_Size, " 200 OK", sRequestedFile.Substring(sRequestedFile.LastIndexOf("\\") + 1));


                    do
                    {
                        // Read the data from the file, one packet of 4 Kb at a time.
                        bytes = ReadFile(oBinaryReader, out bytesRead);
                        //send the Read bytes to browser.
                        sentBytes = SendToBrowser(bytes);
                        iTotBytes += sentBytes;

                    } while ((iTotBytes) < buffer_Size && sentBytes > 0);
                }

            }
            catch (System.Exception ex)
            {
                errorPage = this.GetPWSErrorPage(CustomErrors.Invalidlink, hashCode);
                SendHeader(sHttpVersion, "", System.Text.Encoding.UTF8.GetByteCount(errorPage), " 200 Ok");
                SendToBrowser(errorPage);
                TraceLog.WriteForPWS("Error: " +
                    "processCommand_GETLINK_HTMLResponseSystemFiles: " +
                    "PWSThread Name: " + Thread.CurrentThread.Name + "\t" +
                    " ErrorMessage: " + ex.Message + "\t" + ex.StackTrace + "\t" +
                    " DateTime: " + DateTime.Now.ToString());
            }
            finally
            {
                if (stream != null)
                    stream.Close();
                if (oBinaryReader != null)
                    oBinaryReader.Close();
            }
        }

        /// <summary>
        /// This method would process the THUMB Command. It can be FILE or a FOLDER.
        /// </summary>
        private void processCommand_THUMB()
        {

            try
            {
                byte[] pic = null;
                String titlePart = "";
                short hashcodePart = DefaultPWSParameter.hashcodePart;
                bool isFile = false;
                string mimeType = "image/gif";
                string errorGif = ThumbNails.GenericThumbNail;
                string filePath = "";
                string hashCode = "";
                bool isFolderChecking = false;
                int objectType = -1;

                try
                {
                    #region Processing THUMB Command

                    //split the titlePart..may be we require to find the system files..
                    String[] titleComponents = tokensUrl[DefaultPWSParameter.hashcodePart].Split("/".ToCharArray());

                    // Get the hashCode of the file.
                    if (tokensUrl[hashcodePart].IndexOf("/") > -1)
                        hashCode = tokensUrl[hashcodePart].Substring(0, tokensUrl[hashcodePart].IndexOf("/"));
                    else
                        hashCode = tokensUrl[hashcodePart];


                    //Gets the ObjectType.
                    objectType = _appShell.WhatIs(hashCode);

                    if (objectType == -1)
                    {
                        // Check for the invalid hashCode. If not in system, display the ErrorPage with the ErrorMessage
                        throw new Exception("invalid link");

                    }

                    //case 0: means the given hashCode is a FILE
                    else if (objectType == 0)
                    {
                        //gets the PATH for the hashCode from Local Database. This would returns the Actual PhysicalPath. 
                        filePath = _appShell.PathFromHash(hashCode, myUserName);

                        //Append the sub path of the request to the filePath.
                        filePath += tokensUrl[hashcodePart].IndexOf("/") > -1 ? tokensUrl[hashcodePart].Substring(tokensUrl[hashcodePart].IndexOf("/") + 1) : "";

                        //Get the FileName.
                        if (filePath.Substring(filePath.LastIndexOf("\\") + 1).Equals(""))    // checks the path has "File\\"
                            titlePart = filePath.Substring(0, filePath.LastIndexOf("\\"));    // gets the Filename
                        else
                            titlePart = filePath.Substring(filePath.LastIndexOf("\\") + 1); // gets the FileName

                        //Check the Cache. If the thumbnail is Exists, retrieves the thumbnail from the Cache
                        if ((pic = this.getThumbnailFromServerCache(hashCode)) == null)
                        {
                            //Returns the ThumbNail from _appShell
                            pic = _appShell.GetThumbNail(hashCode);
                            PWSServerHost.AddDataToCache(hashCode, pic);
                        }


                    }

                    //case 1: means the given hashCode is a FOLDER.
                    else if (objectType == 1)
                    {
                        //gets the PATH for the hashCode from Local Database. This would returns the Actual PhysicalPath. 
                        filePath = _appShell.PathFromHash(hashCode, myUserName);

                        //Get the sub path of the request.
                        titlePart = tokensUrl[hashcodePart].IndexOf("/") > -1 ? tokensUrl[hashcodePart].Substring(tokensUrl[hashcodePart].IndexOf("/") + 1) : "";

                        // This rejects sub paths such as "..\\" that resolve outside the shared
                        // folder, before any disk access.
                        if (!IsInsideFolder(filePath, titlePart))
                            throw new Exception("invalid link");

                        //Check the filePath and titlePart to find out whether it is a Folder or a File.
                        isFolderChecking = this.isFolderCheck(filePath, titlePart);
                        isFile = !isFolderChecking;

                        //If it is a FILE, get the thumbnail based on its file type.
                        if (isFile)
                        {
                            errorGif = GetDefaultThumbNailByFileType(titlePart);
                            //Default Thumbnail types are ".jpg", ".jpeg", ".gif", ".bmp", ".tif", ".png".
                            //It returns a generic as the thumbnail for other FileType.
                            if (errorGif.Equals(""))
                            {
                                filePath = filePath + "\\" + titlePart.Replace("/", "\\");

                                //Check the Cache. If the thumbnail is Exists, retrieves the thumbnail from the Cache
                                if ((pic = this.getThumbnailFromServerCache(filePath)) == null)
                                {
                                    //gets the thumbnail for the respected file type
                                    pic = Sylelor.ContentSharing.Common.ThumbNail.GetThumbNailInstance().GetThumbNailBytes_New(filePath);


                                    PWSServerHost.AddDataToCache(filePath, pic);
                                }
                            }
                        }
                        // It is a FOLDER. Return the generic FolderThumbNail.
                        else
                        {
                            errorGif = ThumbNails.FolderThumbnail;
                        }
                    }

                    //Let get thumbNail for unknown , if we didnt get th for known

                    if (pic == null)
                    {
                        //Display the default ThumbNail if Any of the error occurs.
                        if (errorGif.Equals("")) errorGif = ThumbNails.GenericThumbNail;
                        pic = getThumbnailFromServerCache(sMyWebServerRoot + errorGif);
                        if (pic == null)
                        {
                            pic = File.ReadAllBytes(sMyWebServerRoot + errorGif);
                            PWSServerHost.AddDataToCache(sMyWebServerRoot + errorGif, pic);
                        }
                    }

                    //Send the Data to the browser.
                    SendHeader(sHttpVersion, mimeType, pic.Length, " 200 OK", titlePart.Substring(titlePart.LastIndexOf("\\") + 1));
                    SendToBrowser(pic);

                    #endregion Processing THUMB Command
                }
                catch (System.Exception ex)
                {
                    String dataString = CustomErrors.Invalidlink + ex.Message + "\r\n" + ex.StackTrace;
                    SendHeader(sHttpVersion, "", System.Text.Encoding.UTF8.GetByteCount(dataString), " 404 Not Found");
                    SendToBrowser(dataString);
                    TraceLog.WriteForPWS("Error: " +
                        "processCommand_THUMB: " +
                        "PWSThread Name: " + Thread.CurrentThread.Name + "\t" +
                        " ErrorMessage: " + ex.Message + "\t" + ex.StackTrace + "\t" +
                        " DateTime: " + DateTime.Now.ToString());
                }
                finally
                {
                    //Memory release.
                    pic = null;
                }
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-processCommand_THUMB:" + ex.ToString());
            }
        }

        //Returns the Default ThumbNail for the given fileType.
        //Default Thumbnail types are ".jpg", ".jpeg", ".gif", ".bmp", ".tif", ".png". For these an empty string is returned.
        //It returns a generic as the thumbnail for other FileType.
        private string GetDefaultThumbNailByFileType(string fileName)
        {
            try
            {
                fileName = fileName.Substring(fileName.LastIndexOf(".") + 1);
                fileName = fileName.ToLower();

                switch (fileName)
                {
                    case "jpg":
                    case "gif":
                    case "bmp":
                    case "tif":
                    case "png":
                    case "jpeg":
                        return "";
                    default:
                        return ThumbNails.GenericThumbNail;
                }
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-GetDefaultThumbNailByFileType:" + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// This method would reads the File based on the BiteArray.
        /// </summary>
        /// <param name="bReader">The reader of the file.</param>
        /// <param name="bytesRead">The number of Byte read in the File.</param>
        /// <returns>Returns the Byte Array.</returns>
        private byte[] ReadFile(BinaryReader bReader, out int bytesRead)
        {
            // Buffer size to read at a time
            int buffSize = 4096;
            byte[] Buffer = null;
            try
            {
                // ReadBytes returns fewer than 4096 bytes near the end of the file, and an empty
                // array at the end.
                Buffer = bReader.ReadBytes(buffSize);
                bytesRead = Buffer.Length;
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-ReadFile:" + ex.ToString());
                // On failure the method returns null, and the caller's send then throws into its
                // error branch.
                bytesRead = -1;
            }
            return Buffer;
        }

        /// <summary>
        /// This method will process the GETF Command.
        /// </summary>
        private void ProcessCommand_GetF()
        {
            try
            {
                string hashCode = "";
                int hashcodePart = DefaultPWSParameter.hashcodePart; //The hashCode part position from the request params.
                string filesMetaData = ""; //Will hold the Files MetaData. "filename, Path , fileSize, typeoffile,OwnerUserID...."
                string dataString = "";
                string returnedData = "";  //Will hold the ListView Response MetaData. "Path , NumberOfRows, LastListedIndex"
                string contentType = "text/html"; //Content Type
                string[] SingleFileMetaData = null;
                string pathOfFile = "";
                string TraceHashCode = "";
                string unknownPart = "";
                string[] comments = null;

                string METASPLIT = Sylelor.ContentSharing.Common.Library.MetaSplitCharacter;

                string COLSPLIT = Sylelor.ContentSharing.Common.Library.ColumnSplitCharacter;

                //Gets the Root Directory.
                string sharedFolderRoot = Sylelor.ContentSharing.Common.Library.default_PWSRoot;

                string fullPathDetails = "";

                try
                {
                    //For multiple Sub Files
                    if (tokensUrl[hashcodePart].Equals(Sylelor.ContentSharing.Common.Library.default_PWSRoot))  // hashcode == "Shared"
                    {
                        TraceHashCode = myDeviceName;

                        // The root item has no database row, so its record is built by hand in the
                        // same column layout that the one-page template parses.
                        filesMetaData = "(null)" + METASPLIT + "11" + METASPLIT + "1" + METASPLIT + "C:\\" + sharedFolderRoot + COLSPLIT + sharedFolderRoot + COLSPLIT + TraceHashCode + COLSPLIT + sharedFolderRoot + COLSPLIT + "632828739786474699" + COLSPLIT + "632828739775832935" + COLSPLIT + "0" + COLSPLIT + "(null)" + COLSPLIT + "0" + COLSPLIT + "1" + COLSPLIT + "7" + COLSPLIT + "0";

                        returnedData = TraceHashCode + METASPLIT + "11" + METASPLIT + "1";

                        hashCode = tokensUrl[hashcodePart];

                    }
                    //For Single Sub Folder's Files
                    else if (tokensUrl[hashcodePart].IndexOf("/") > -1)
                    {
                        hashCode = tokensUrl[hashcodePart].Substring(0, tokensUrl[hashcodePart].IndexOf("/"));
                        pathOfFile = _appShell.PathFromHash(hashCode, myUserName);
                        unknownPart = tokensUrl[hashcodePart].IndexOf("/") > -1 ? tokensUrl[hashcodePart].Substring(tokensUrl[hashcodePart].IndexOf("/") + 1) : "";

                        // This blocks sub paths that resolve outside the shared folder.
                        if (!IsInsideFolder(pathOfFile, unknownPart))
                            throw new Exception("invalid link");

                        if (!unknownPart.Trim().Equals(""))
                        {
                            fullPathDetails = "\\" + unknownPart;
                        }

                        filesMetaData = GetSharedItemRecordFromSystem(pathOfFile, unknownPart, hashCode + (fullPathDetails).Replace("\\", "/"));

                        // This takes the last path segment as the display name. A path ending in
                        // '\\' drops that trailing separator first.
                        pathOfFile = pathOfFile.Substring(pathOfFile.LastIndexOf("\\") + 1).Equals("") ? pathOfFile.Substring(0, pathOfFile.LastIndexOf("\\")) : pathOfFile.Substring(pathOfFile.LastIndexOf("\\") + 1);
                        pathOfFile = pathOfFile + fullPathDetails;
                        returnedData = pathOfFile + METASPLIT + "8" + METASPLIT + "1";

                    }

                    //For Single Files in Sub Folder
                    else
                    {
                        hashCode = tokensUrl[hashcodePart];
                        pathOfFile = _appShell.PathFromHash(hashCode, myUserName);
                        pathOfFile = pathOfFile.Substring(pathOfFile.LastIndexOf("\\") + 1).Equals("") ? pathOfFile.Substring(0, pathOfFile.LastIndexOf("\\")) : pathOfFile.Substring(pathOfFile.LastIndexOf("\\") + 1);


                        filesMetaData = _appShell.ItemFromHash(hashCode, myUserName);
                        TraceHashCode = _appShell.CommentFromHash(hashCode);
                        // Only the text after the last MetaSplitCharacter holds the comment
                        // columns. Column 0 is the title and column 1 is the comment text.
                        TraceHashCode = TraceHashCode.Substring(TraceHashCode.LastIndexOf(METASPLIT) + 1);
                        comments = TraceHashCode.Split(COLSPLIT.ToCharArray());

                        returnedData = filesMetaData.Substring(0, filesMetaData.LastIndexOf(METASPLIT));

                        if (comments != null && comments.Length > 1)
                        {
                            // A "(null)" title falls back to the item's folder or file name.
                            comments[0] = comments[0].Equals("(null)") ? pathOfFile : comments[0];
                            TraceHashCode = comments[1];
                        }
                        else
                        {
                            comments = new string[2] { pathOfFile, string.Empty };
                        }

                        // The literal "Comment" in the returned metadata is the placeholder for
                        // the title.
                        returnedData = returnedData.Replace("Comment", comments[0]);
                        filesMetaData = filesMetaData.Substring(filesMetaData.LastIndexOf(METASPLIT) + 1);
                    }


                    if (filesMetaData != null && filesMetaData.Length > 0)
                    {
                        // This must be set before rendering, because ProcessOnePageListView copies
                        // it into the parser.
                        navigationUrl = hashCode + (fullPathDetails).Replace("\\", "/");

                        SingleFileMetaData = new string[1];
                        SingleFileMetaData[0] = filesMetaData;

                        dataString = GenerateHTML_OnePageItemCommand(string.Join("&", tokensUrl, 0, 4), returnedData.Replace("/", "\\"), SingleFileMetaData, hashCode, TraceHashCode);
                        SendHeader(sHttpVersion, contentType, System.Text.Encoding.UTF8.GetByteCount(dataString), " 200 OK");
                        SendToBrowser(System.Text.Encoding.UTF8.GetBytes(dataString));
                    }
                    else
                    {
                        //Send the ErrorPage.
                        string errorPage = GetPWSErrorPage(CustomErrors.Invalidlink, hashCode);
                        TraceLog.WriteToTrace("Item Not Found in processCommand_GETF :" + SingleFileMetaData + "\t filesMetaData:" + filesMetaData);
                        SendHeader(sHttpVersion, "", System.Text.Encoding.UTF8.GetByteCount(errorPage), " 200 OK");
                        SendToBrowser(errorPage);
                    }

                }
                catch (System.Exception ex)
                {
                    //Send the ErrorPage.
                    string errorPage = GetPWSErrorPage(CustomErrors.Invalidlink, hashCode);
                    SendHeader(sHttpVersion, "", System.Text.Encoding.UTF8.GetByteCount(errorPage), " 200 OK");
                    SendToBrowser(errorPage);
                    TraceLog.WriteForPWS("Error in WebServer Class ProcessCommand_GetF: \t ErrorMessage: " + ex.Message + "\t" + ex.StackTrace);
                }
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-ProcessCommand_GetF:" + ex.ToString());
            }
        }

        /// <summary>
        /// This method would process the Item in system
        /// </summary>
        /// <param name="path">The Item Physical Path.</param>
        /// <param name="fileName">The Item fileName.</param>
        /// <param name="hashCode">The Item hashCode</param>
        /// <returns>Return the ListView Record Values for single Item.</returns>
        private string GetSharedItemRecordFromSystem(string path, string fileName, string hashCode)
        {

            SylelorFileInfo theFile;
            theFile = new SylelorFileInfo();

            string pathOfFile = path + (fileName.Trim().Length > 0 ? "\\" + fileName : "");

            // A path that is neither a folder nor a file is treated as a file, and FileInfo.Length
            // then throws for it.
            bool isFolder = isFolderCheck(path, fileName);

            if (isFolder)
            {
                DirectoryInfo dirSearchName = new DirectoryInfo(pathOfFile);
                theFile.index = 1;
                theFile.filePath = hashCode;
                theFile.fileHash = hashCode;
                theFile.fileName = dirSearchName.Name;
                theFile.lastModified = dirSearchName.LastWriteTime.Ticks;
                theFile.size = -1;
                theFile.isDirectory = '1';

            }
            else
            {
                FileInfo fileSearchName = new FileInfo(pathOfFile);
                theFile.index = 1;
                theFile.filePath = hashCode;
                theFile.fileHash = hashCode;
                theFile.fileName = fileSearchName.Name;
                theFile.lastModified = fileSearchName.LastWriteTime.Ticks;
                theFile.size = fileSearchName.Length;
                theFile.isDirectory = '0';
                // A 1 marks an image type whose thumbnail can be generated, matching the flag
                // checked in column 8 by listing readers.
                theFile.thumbnailSize = GetDefaultThumbNailByFileType(fileSearchName.Name) == "" ? 1 : 0;

            }

            SylelorFileInfo[] allFiles = { theFile };

            string[] records = ConvertToRecords(allFiles, isFolderPrivate);
            // There is one record, so the join returns it unchanged.
            return string.Join(Sylelor.ContentSharing.Common.Library.ColumnSplitCharacter, records);
        }

        /// <summary>
        /// Process Generic GET
        /// </summary>
        private void processCommand_GenericGET()
        {
            try
            {
                String titlePart = "";
                bool isFile = false;
                bool isFolder = false;
                string[] titleComponents = null;
                short hashcodePart = DefaultPWSParameter.hashcodePart;
                string filePath = "";
                string hashCode = "";
                int objectType = -1;
                int recCount = -1;
                int currPage = 1;
                int index = 4;
                string[] listData = null;
                string postData = "";
                string commnetsinFolder = "";
                string metaData = "";

                string[] comments = null;

                try
                {
                    #region Processing GET Command.

                    //split the titlePart..may be we require to find the system files..
                    titleComponents = tokensUrl[index].Split("/".ToCharArray());

                    // Get the hashCode of the file.
                    if (tokensUrl[index].IndexOf("/") > -1)
                        hashCode = tokensUrl[index].Substring(0, tokensUrl[index].IndexOf("/"));
                    else
                        hashCode = tokensUrl[index];

                    //If the request is not for the root Hashcode. 
                    if (!hashCode.Equals(Sylelor.ContentSharing.Common.Library.default_PWSRoot))
                    {
                        //Gets the ObjectType.
                        objectType = _appShell.WhatIs(hashCode);
                    }


                    else
                        objectType = 2;

                    if (objectType == -1)
                    {
                        // Check for the invalid hashCode. If not in system, display the ErrorPage with the ErrorMessage
                        throw new Exception("invalid link");

                    }

                    //case 0: means the given hashCode is a FILE
                    else if (objectType == 0)
                    {
                        //gets the PATH for the hashCode from Local Database. This would returns the Actual PhysicalPath. 
                        filePath = _appShell.PathFromHash(hashCode, myUserName);
                        //Get the sub path of the request.
                        titlePart = tokensUrl[index].IndexOf("/") > -1 ? tokensUrl[index].Substring(tokensUrl[index].IndexOf("/") + 1) : "";
                        // This rejects sub paths that escape the shared item's folder before the
                        // file is opened.
                        if (!IsInsideFolder(filePath, titlePart))
                            throw new Exception("invalid link");
                        processCommand_GET(filePath, titlePart, hashCode);

                    }

                    //case 1: means the given hashCode is a FOLDER.
                    else if (objectType == 1)
                    {
                        //gets the PATH for the hashCode from Local Database. This would returns the Actual PhysicalPath. 
                        filePath = _appShell.PathFromHash(hashCode, myUserName);
                        //Get the sub path of the request.
                        titlePart = tokensUrl[index].IndexOf("/") > -1 ? tokensUrl[index].Substring(tokensUrl[index].IndexOf("/") + 1) : "";

                        if (!IsInsideFolder(filePath, titlePart))
                            throw new Exception("invalid link");

                        //Check the filePath and titlePart to confirms that it is not a File.
                        isFolder = this.isFolderCheck(filePath, titlePart);
                        isFile = !isFolder;

                        //check whether it is a folder?
                        if (isFolder)
                        {
                            if (!titlePart.Trim().Equals(""))
                            {
                                commnetsinFolder = "\\" + titlePart;
                            }
                            else
                            {
                                commnetsinFolder = "";

                                // get the comments for the hash code
                                metaData = _appShell.CommentFromHash(hashCode);

                                metaData = metaData.Substring(metaData.LastIndexOf(Library.MetaSplitCharacter) + 1);

                                comments = metaData.Split(Library.ColumnSplitCharacter.ToCharArray());

                                string data = _appShell.ItemFromHash(hashCode, myUserName);
                                string isSecure = data.Substring(data.Length - 1, 1);

                                // The privacy flag is the last character of the item record: "2"
                                // is private and "0" is public. isSecurityNull is static, so the
                                // last known value is shared with later requests on other
                                // connections.
                                if (isSecure == "2")
                                {
                                    isFolderPrivate = true;
                                    isSecurityNull = true;
                                }
                                else if (isSecure == "0")
                                {
                                    isFolderPrivate = false;
                                    isSecurityNull = false;
                                }

                            }

                            //List folder Items and the SubFoldes
                            listData = ListFiles(filePath + commnetsinFolder, true, hashCode + commnetsinFolder.Replace("\\", "/"), tokensUrl, ref recCount, ref currPage);
                            navigationUrl = hashCode + commnetsinFolder.Replace("\\", "/");

                            //Getting the folder Name the respected hashCode.
                            filePath = filePath.Substring(filePath.LastIndexOf("\\") + 1).Equals("") ? filePath.Substring(0, filePath.LastIndexOf("\\")) : filePath.Substring(filePath.LastIndexOf("\\") + 1);
                            filePath = filePath + commnetsinFolder;
                            
                            // handle the comments for Sent Item while folder View

                            if (comments != null && comments.Length > 1)
                            {
                                comments[0] = comments[0].Equals("(null)") ? filePath : comments[0];
                                metaData = comments[1];
                            }
                            else
                            {
                                comments = new string[2] { filePath, string.Empty };
                            }

                            //Returned Data from the system. 
                            postData = comments[0]
          + Library.MetaSplitCharacter + "10" + Library.MetaSplitCharacter + recCount + Library.MetaSplitCharacter + currPage;

                            // recCount is forced to 0 by ListFiles when the page has no items, so
                            // empty pages use the empty template.
                            if (recCount > 0)
                                //Converted to HTMLPage.
                                GenerateHTMLData_LISTCommand(string.Join("&", tokensUrl, 0, 4), postData.Replace("/", "\\"), listData, hashCode, metaData);
                            else
                            {
                                displayEmptyPage(string.Join("&", tokensUrl, 0, 4), postData.Replace("/", "\\"), new string[0], hashCode, metaData);
                            }
                        }
                        // If it is not a folder, process it as a System File.
                        else
                        {
                            // The file name is the last segment. The segments between the hash and
                            // the name (titleComponents[1..n-2]) are added to the folder path.
                            // Example: "h/a/b/f.txt" gives "\\a\\b" and "f.txt".
                            titlePart = tokensUrl[index].LastIndexOf("/") > -1 ? tokensUrl[index].Substring(tokensUrl[index].LastIndexOf("/") + 1) : "";
                            if (titleComponents.Length > 2)
                            {
                                commnetsinFolder = "\\" + string.Join("\\", titleComponents, 1, titleComponents.Length - 2);
                                filePath = filePath + commnetsinFolder;
                            }

                            processCommand_GETLINK_HTMLResponseSystemFiles(filePath, titlePart, hashCode);


                        }
                    }

                    //case 2: Request is zero.Send the List of Sent Items. (Root Request)
                    else if (objectType == 2)
                    {
                        processCommand_LIST();
                    }

                    #endregion Processing GET Command.
                }
                catch (System.Exception ex)
                {
                    //Send the Error Page.
                    string errorPage = GetPWSErrorPage(CustomErrors.Invalidlink, hashCode);
                    SendHeader(sHttpVersion, "", System.Text.Encoding.UTF8.GetByteCount(errorPage), " 200 OK");
                    SendToBrowser(errorPage);
                    TraceLog.WriteForPWS("Error in WebServer Class processCommand_GenericGET: \t ErrorMessage: " + ex.Message + "\t" + ex.StackTrace);
                }
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-processCommand_GenericGET:" + ex.ToString());
            }
        }

        /// <summary>
        /// This method would check the file or Folder with the given title and HashCode(filePath).
        /// </summary>
        /// <param name="pathFromLocalDB">The path taken from the Local DB.</param>
        /// <param name="unknownPart">TitlePart of the Request.</param>
        /// <returns>Returns True if it is a FOLDER.</returns>
        private bool isFolderCheck(string pathFromLocalDB, string unknownPart)
        {
            if (System.IO.Directory.Exists(pathFromLocalDB + "\\" + unknownPart))
                return true;
            else if (System.IO.File.Exists(pathFromLocalDB + "\\" + unknownPart))
                return false;
            else
                return false;
        }

        /// <summary>
        /// Checks that the sub path of the request resolves to a location within the given base path.
        /// </summary>
        private bool IsInsideFolder(string basePath, string subPath)
        {
            char separator = Path.DirectorySeparatorChar;
            string fullBase = Path.GetFullPath((basePath + "\\").Replace('\\', separator)).TrimEnd(separator);
            string fullPath = Path.GetFullPath((basePath + "\\" + subPath).Replace('\\', separator)).TrimEnd(separator);
            return fullPath.Equals(fullBase, StringComparison.OrdinalIgnoreCase)
                || fullPath.StartsWith(fullBase + separator, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// This method would display the OnePageListView Page for the User.
        /// </summary>
        /// <param name="senderReceiverInfo">The sender and receiver information.</param>
        /// <param name="metadata">The MetaData Information of the Request.</param>
        /// <param name="records">The Records of the List.</param>
        /// <param name="requestedFolderhashCode">The hashCode of the Folder.</param>
        private string GenerateHTML_OnePageItemCommand(string senderReceiverInfo, string metadata, string[] records, string requestedFolderhashCode, string comments)
        {
            string filePath = "";
            string templateData = "";

            try
            {
                templateData = GetTemplate("OnePageTemplate");

                //start the parsing process
                if (filePath.Length > 1)
                {
                    return "Error :" + filePath;
                }
                else
                {
                    return ProcessOnePageListView(senderReceiverInfo, templateData, metadata, records, requestedFolderhashCode, comments);

                }
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-GenerateHTML_OnePageItemCommand:" + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// This method would collects the files information and mapping those details to Template File and give the HTML 
        /// Building responsibility to HTMLParser class.
        /// </summary>
        /// <param name="templateData">The Template.</param>
        /// <param name="requestedFolderhashCode">The HashCode.</param>
        /// <returns>Returns the entire HTML Data.</returns>
        private string ProcessOnePageListView(string senderReceiverInfo, string templateData, string metadata, string[] records, string requestedFolderhashCode, string comments)
        {
            try
            {
                HTMLParser htmlParser = new HTMLParser(PWSServerHost.GetTemplateTags());
                htmlParser.DomainURL = _appShell.GetPropertyValue(Library.DomainURL);
                htmlParser.inRCSMode = PWSServerHost.InRCSMode;

                htmlParser.ParseTemplate(templateData);
                htmlParser.SetGlobaltemplateValues(myUserName, senderReceiverInfo, metadata, comments, requestedFolderhashCode);
                htmlParser.deviceFriendlyName = myDeviceName;
                htmlParser.NavigationURL = navigationUrl;
                // Listing links in the template get the requester parameters appended, so
                // navigating back keeps the same requester.
                htmlParser.template = htmlParser.template.Replace(PWSCommands.ZINGEELIST, PWSCommands.ZINGEELIST + senderReceiverInfo);
                return htmlParser.ReplaceOnePageViewTemplateTags(records);
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-ProcessOnePageListView:" + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// This method would  get the files and folder information for the particular folder hashCode. The files and folders are fully depends on PageSize(20) - PageIndex.
        /// </summary>
        /// <param name="path">The filePath.</param>
        /// <param name="isFolder">Check the folder of not.</param>
        /// <param name="hashCode">The hashCode of the Folder.</param>
        /// <param name="requestParams">The Request Params that contains "startRecordNumber, EndRecordnumber"</param>
        /// <param name="recCount"> return the total count to save it in the Client</param>
        /// <returns>Returns the RecordValues for the Folder Request. The file and folders are enclosed in Array of Records</returns>
        private string[] ListFiles(string path, bool isFolder, string hashCode, string[] requestParams, ref int recCount, ref int currPage)
        {
            try
            {
                int startRecordNumber = 1;
                int currentPage = 1;
                string pendingValue;
                int startIndex = -1;

                if (requestParams.Length > 0)
                {
                    for (int i = 0; i < requestParams.Length; i++)
                    {
                        if (requestParams[i].IndexOf("cp=") > -1)
                        {
                            startIndex = requestParams[i].IndexOf("cp=");
                            pendingValue = requestParams[i].Substring(startIndex + 3);

                            if (pendingValue == null) //null check
                                currentPage = 1;
                            else
                                currentPage = Convert.ToInt32(pendingValue);

                            // This is the same cp= rule as GetStartRecordNumber, but it also
                            // reports the page back through currPage. A missing cp= leaves
                            // currPage unchanged.
                            if (currentPage <= 1)
                                startRecordNumber = 1;
                            else
                                startRecordNumber = ((currentPage - 1) * 20) + 1;

                            currPage = currentPage;
                            break;
                        }
                    }
                }

                System.Collections.ArrayList theFiles = new System.Collections.ArrayList();

                if (isFolder && !Directory.Exists(path))
                    return null;

                if (!isFolder && !File.Exists(path))
                    return null;

                if (isFolder)
                {
                    DirectoryInfo dirSearch = new DirectoryInfo(path);

                    //For the Folder Only
                    recCount = dirSearch.GetDirectories().Length;

                    if (recCount > 0 && startRecordNumber <= recCount)
                    {
                        FillFolderInfo(dirSearch.GetDirectories(), ref theFiles, hashCode, startRecordNumber);
                    }

                    // Once the folders are exhausted, the start index is rebased onto the file
                    // list; a page that still holds folders starts at the first file.
                    if (startRecordNumber > recCount)
                    {
                        startRecordNumber -= recCount;
                    }
                    else
                    {
                        startRecordNumber = 1;
                    }

                    //For the FOlder and the Files
                    recCount = recCount + dirSearch.GetFiles().Length;

                    // Files are only added when folders have not already filled the page.
                    if (theFiles.Count < 20)
                    {
                        FileInfo[] files = dirSearch.GetFiles();

                        if (files.Length > 0)
                        {
                            FillFileInfo(files, ref theFiles, hashCode, theFiles.Count, startRecordNumber);
                        }
                    }

                    // get securityin folder...its set by sender
                    string metaData = _appShell.ItemFromHash(hashCode, myUserName);
                    string isSecure = metaData.Substring(metaData.Length - 1, 1);

                    if (isSecure == "2")
                    {
                        isFolderPrivate = true;
                        isSecurityNull = true;
                    }
                    else if (isSecure == "0")
                    {
                        isFolderPrivate = false;
                        isSecurityNull = false;
                    }
                    else
                    {
                        // An unrecognised flag keeps the privacy last recorded by any request,
                        // through the static isSecurityNull.
                        isFolderPrivate = isSecurityNull;
                    }
                }

                SylelorFileInfo[] objFilesDetails = new SylelorFileInfo[theFiles.Count];


                for (int i = 0; i < theFiles.Count; i++)
                {
                    objFilesDetails[i] = (SylelorFileInfo)theFiles[i];
                }

                // An empty page reports 0 so callers render the empty template.
                recCount = theFiles.Count < 1 ? 0 : recCount;

                if (objFilesDetails.Length == 0)
                    return null;
                else
                    return ConvertToRecords(objFilesDetails, isFolderPrivate);
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-ListFiles:" + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// This method would fills the folders information to List.
        /// </summary>
        /// <param name="diArr">The DirectoryInfo.</param>
        /// <param name="al">The ArrayList to Hold the Folders Information.</param>
        /// <param name="hashCode">The HashCode Holder for the Each Folder.</param>
        /// <param name="startRecord"> Gives the startRecord index for the Folder based on PageSize = 20.</param>
        private void FillFolderInfo(DirectoryInfo[] diArr, ref System.Collections.ArrayList al, string hashCode, int startRecord)
        {
            try
            {

                SylelorFileInfo theFile;
                short i = 0;

                foreach (System.IO.DirectoryInfo foundDir in diArr)
                {
                    if ((foundDir.Attributes & FileAttributes.Hidden) == 0)
                    // directories with the hidden attribute are not displayed
                    {
                        // A short counter caps above 32767 entries and wraps negative, after which
                        // no more directories are taken.
                        i++;
                        if (i >= startRecord)
                        {
                            if (al.Count == PWSServerHost.PageSize)//20
                                break;

                            theFile = new SylelorFileInfo();
                            theFile.index++;
                            theFile.filePath = hashCode + "/" + foundDir.Name;
                            theFile.fileHash = hashCode + "/" + foundDir.Name;
                            theFile.fileName = foundDir.Name;
                            theFile.lastModified = foundDir.LastWriteTime.Ticks;
                            theFile.size = -1;
                            theFile.isDirectory = '1';

                            al.Add(theFile);
                        }
                    }

                }
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-FillFolderInfo:" + ex.ToString());
            }
        }


        /// <summary>
        /// This method would fills the file infromation.
        /// </summary>
        /// <param name="fiArr">The FileInfo.</param>
        /// <param name="al">The ArrayList to hold the File Array.</param>
        /// <param name="hashCode">The HashCode Holder for the each file in the FileSystem of the OS.</param>
        /// <param name="fileStartIndex">The fileStartIndex.</param>
        /// <param name="startRecord">Gives the startRecord index for the File based on PageSize = 20.</param>
        private void FillFileInfo(FileInfo[] fiArr, ref System.Collections.ArrayList al, string hashCode, int fileStartIndex, int startRecord)
        {
            try
            {
                short i = 0;
                SylelorFileInfo theFile;

                foreach (System.IO.FileInfo foundFile in fiArr)
                {
                    if ((foundFile.Attributes & FileAttributes.Hidden) == 0)
                    {
                        i++;
                        if (i >= startRecord)
                        {
                            if (al.Count == PWSServerHost.PageSize)//20
                                break;

                            theFile = new SylelorFileInfo();
                            // The file index is offset by the folders already on the page, so the
                            // numbering continues after them.
                            theFile.index = theFile.index + fileStartIndex;
                            theFile.filePath = hashCode + "/" + foundFile.Name;
                            theFile.fileHash = hashCode + "/" + foundFile.Name;
                            theFile.fileName = foundFile.Name;
                            theFile.lastModified = foundFile.LastWriteTime.Ticks;
                            theFile.size = foundFile.Length;
                            theFile.isDirectory = '0';
                            theFile.thumbnailSize = GetDefaultThumbNailByFileType(foundFile.Name) == "" ? 1 : 0;

                            al.Add(theFile);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-FillFileInfo:" + ex.ToString());
            }
        }

        /// <summary>
        /// This method would return the converting the List Information to List Record Values.
        /// </summary>
        /// <param name="zFInfo">The PWS FileDetails.</param>
        /// <param name="isFolderPrivate">The isPrivateFolder check</param>
        /// <returns>Returns the List Record values for the Single Folder Request.</returns>
        private string[] ConvertToRecords(SylelorFileInfo[] zFInfo, bool isFolderPrivate)
        {
            try
            {
                string splitString = Sylelor.ContentSharing.Common.Library.ColumnSplitCharacter;
                System.Text.StringBuilder filePrefixString = new System.Text.StringBuilder(); ;
                for (int i = 0; i < zFInfo.Length; i++)
                {
                    if (i > 0)
                        filePrefixString.Append(Sylelor.ContentSharing.Common.Library.RecordSplitCharacter);

                    filePrefixString.Append(zFInfo[i].filePath + splitString);
                    filePrefixString.Append(zFInfo[i].fileHash + splitString);
                    filePrefixString.Append("(null)" + splitString);
                    filePrefixString.Append("(null)" + splitString);
                    filePrefixString.Append(zFInfo[i].lastModified + splitString);
                    filePrefixString.Append(zFInfo[i].lastModified + splitString);
                    filePrefixString.Append(zFInfo[i].size + splitString);
                    filePrefixString.Append("(null)" + splitString);
                    filePrefixString.Append(zFInfo[i].thumbnailSize + splitString);
                    filePrefixString.Append(zFInfo[i].isDirectory + splitString);
                    filePrefixString.Append(zFInfo[i].index + splitString);
                    if (isFolderPrivate)
                    {
                        filePrefixString.Append("2");
                    }
                    else
                    {
                        filePrefixString.Append("0");
                    }

                }

                // The records are joined and then split back on RecordSplitCharacter, so a path
                // containing that character yields extra records.
                return filePrefixString.ToString().Split(Sylelor.ContentSharing.Common.Library.RecordSplitCharacter.ToCharArray());
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-ConvertToRecords:" + ex.ToString());
                return null;
            }
        }     

        /// <summary>
        /// This Method would close the Socket if the RCS is Not Enabled. If RCS is Enabled, raises the event that resets the KeepAlive timer.
        /// </summary>
        private void CloseSocket()
        {
            try
            {
                // In RCS mode the connection is reused for later requests, so the socket stays
                // open and the host's keep-alive timer is reset instead.
                if (PWSServerHost.InRCSMode)
                {
                    //Invoke the Handler for deactivating the wait-timerin the PWSServerHost.
                    if (ReceiveKeepAliveTimerResetComplete != null)
                    {
                        ReceiveKeepAliveTimerResetComplete();
                    }
                }
                else
                {
                    //check whether the socket got connection or not and closing the socket.
                    if (mySocket.Connected)
                    {
                        // Shutdown before Close lets queued data be flushed to the browser.
                        mySocket.Shutdown(SocketShutdown.Both);
                    }
                    mySocket.Close();
                }
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-CloseSocket:" + ex.ToString());
            }
        }

        //Gets the PWSErrorPage by replacing the errorText with the Error Message.
        private string GetPWSErrorPage(string errorText, string fileHash)
        {
            try
            {
                string templateData = "";
                string err = "";
                // A request with fewer than four requester tokens gets empty ones in the page.
                if (tokensUrl == null || tokensUrl.Length < 4) Array.Resize(ref tokensUrl, 4);

                templateData = GetTemplate("ErrorTemplate");

                HTMLParser htmlParser = new HTMLParser(PWSServerHost.GetTemplateTags());
                htmlParser.sylelorUserName = myUserName;
                htmlParser.DomainURL = _appShell.GetPropertyValue(Library.DomainURL);
                htmlParser.inRCSMode = PWSServerHost.InRCSMode;
                htmlParser.SetGlobaltemplateValues(myUserName, string.Join("&", tokensUrl, 0, 4), "", "", fileHash);

                // The error text is placed before the parser replaces the shared tags.
                templateData = templateData.Replace("<< VAR_PWSErrorText >>", errorText);

                htmlParser.deviceFriendlyName = myDeviceName;

                string zaprRequestParams = string.Join("&", tokensUrl, 0, 4);

                templateData = templateData.Replace("<< VAR_SylelorUserID >>", myUserName);
                // The contact link is built from the requester tokens and points back to the share
                // root.
                templateData = templateData.Replace("<< VAR_SylelorContactUserID >>", zaprRequestParams + "&" + Library.default_PWSRoot);
                if (err.Length > 1 && err.IndexOf("not found") > -1)
                {
                    return err;
                }

                return htmlParser.ReplaceMainTemplateTags(templateData);
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-GetPWSErrorPage:" + ex.ToString());
                return null;
            }

        }

        /// <summary>
        /// Returns null for a missing key. It also returns null when the cached value is not a byte
        /// array, since the cast error is logged and swallowed.
        /// </summary>
        private byte[] getThumbnailFromServerCache(string key)
        {
            object obj = null;

            try
            {
                obj = PWSServerHost.GetDataFromCache(key);

                if (obj == null)
                    return null;
                else
                    return (byte[])obj;
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("getThumbnailFromServerCache:" + ex.ToString());
            }

            return null;
        }

        /// <summary>
        /// This method returns the Template based on the given Key.
        /// </summary>
        /// <param name="key">The key of of the template</param>
        /// <returns>return the templateData</returns>
        private string GetTemplate(string key)
        {
            object obj = null;
            string templateData = "";

            // Templates are loaded once and then served from the shared cache under their key
            // name.
            obj = PWSServerHost.GetDataFromCache(key);
            if (obj == null)
            {
                templateData = Templates.GetTemplate(key);
                PWSServerHost.AddDataToCache(key, templateData);
            }
            else
            {
                templateData = obj.ToString();
            }

            return templateData;
        }

        /// <summary>
        /// Displaying the empty page when the lis is returned empty.
        /// </summary>
        /// <param name="userKey"></param>
        /// <param name="metaData"></param>
        /// <param name="records"></param>
        /// <param name="hashCode"></param>
        private void displayEmptyPage(string userKey, string metaData, string[] records, string hashCode, string comments)
        {
            string templateData = "";

            try
            {
                templateData = GetTemplate("EmptyTemplate");

                //start the parsing process               

                string sBuffer = StartParseProcess(userKey, string.Empty, metaData, records, templateData, hashCode,comments);

                SendHeader(sHttpVersion, "text/html", System.Text.Encoding.UTF8.GetByteCount(sBuffer), " 200 OK");
                SendToBrowser(System.Text.Encoding.UTF8.GetBytes(sBuffer));
            }
            catch (System.Exception ex)
            {
                TraceLog.WriteForPWS("WebServer-GenerateHTML_OnePageItemCommand:" + ex.ToString());
            }
        }
    }
}
