/*
 * Fills the label values of a JSON page layout with text read from a PDF, both fetched from FTP,
 * and publishes the result. GetPDFText downloads the files into a PDFData/userId/pdfId tree,
 * copies each listed page into its own PDF with iTextSharp and reads its positioned text with
 * Spire.Pdf. Text labels get the fragments inside their box; table labels get the name of an
 * uploaded EPPlus workbook. The result JSON and a finish marker are uploaded, then callback URLs
 * are requested. The FTP and callback settings and PDFFolder are instance fields that GetPDFText
 * sets first and the private helpers read.
 */
using System;
using System.IO;
using System.Net;
using iTextSharp.text.pdf;
using Spire.Pdf;
using System.Drawing;
using Spire.Pdf.General.Find;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading;
using System.Data;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Configuration;
using Document = iTextSharp.text.Document;
using PdfDocument = Spire.Pdf.PdfDocument;

namespace PDFLib
{
    /// <summary>
    /// An instance keeps its FTP and callback settings and the last PDFData path between calls, so
    /// concurrent GetPDFText calls on one instance share and overwrite these fields.
    /// </summary>
    public class PDFCommon
    {
        /// <summary>
        /// Set by GetPDFText to the PDFData root; used as the log folder by the outer catch and by
        /// the callback code.
        /// </summary>
        private string PDFFolder;
        /// <summary>
        /// Defaults only: GetPDFText overwrites the host, user, password and callback list from
        /// appSettings before any FTP or callback helper runs.
        /// </summary>
        private string host = "ftp://203.0.113.10";
        private string user = "<FTP_USER>";
        private string pass = "<FTP_PASSWORD>";
        private string strURL_Notifi = "http://203.0.113.10:8080/pdftool-trigger";
        /// <summary>
        /// Used both as the local subfolder under each PDF folder and as a segment of the remote
        /// FTP path, so it starts with a slash.
        /// </summary>
        private string jsonFolderName = "/json";
        /// <summary>
        /// Returns "1" when it finishes, or the exception message when setup or processing throws;
        /// results reach the caller through FTP uploads and callbacks, not the return value.
        /// </summary>
        public string GetPDFText(string rootfolder, string userId, string pdfId, string jsonname)
        {
            try
            {
                #region "GetConfig"
                // A key missing from appSettings yields null; the later string concatenation then
                // builds paths and URLs without that part.
                host = ConfigurationManager.AppSettings["FTP_Server"];
                user = ConfigurationManager.AppSettings["FTP_User"];
                pass = ConfigurationManager.AppSettings["FTP_Pass"];
                strURL_Notifi = ConfigurationManager.AppSettings["URL_Return"];
                #endregion
                #region "Setup Folder"
                //Setup Folder
                string strTargertFolder = rootfolder + "PDFData";
                // Stored before any validation so the outer catch has a folder to log into.
                PDFFolder = strTargertFolder;
                if (!Directory.Exists(strTargertFolder))
                {
                    Directory.CreateDirectory(strTargertFolder);
                }

                string strUserFolder = strTargertFolder + "/" + userId;
                // Rejects a userId that resolves outside PDFData, for example one containing "../"
                // or a rooted path.
                if (!IsInsideFolder(strTargertFolder, strUserFolder))
                {
                    throw new ArgumentException("Invalid userId.", "userId");
                }
                if (!Directory.Exists(strUserFolder))
                {
                    Directory.CreateDirectory(strUserFolder);
                }

                string strPDFFolder = strUserFolder + "/" + pdfId;
                // The second check also tests the file name built from pdfId, so the PDF path
                // itself must stay within its folder.
                if (!IsInsideFolder(strUserFolder, strPDFFolder) || !IsInsideFolder(strPDFFolder, strPDFFolder + "/" + pdfId + ".pdf"))
                {
                    throw new ArgumentException("Invalid pdfId.", "pdfId");
                }
                if (!Directory.Exists(strPDFFolder))
                {
                    Directory.CreateDirectory(strPDFFolder);
                }

                //Download File PDF
                string strpdfFile = strPDFFolder + "/" + pdfId + ".pdf";
                // The PDF is downloaded only when no local copy exists, so later calls for the
                // same pdfId reuse it.
                if (!File.Exists(strpdfFile))
                {
                    downloadFileFromFtp(strPDFFolder, strpdfFile, userId, pdfId, "");
                }

                //Down Json File
                string strJsonFolder = strPDFFolder + jsonFolderName;
                if (!Directory.Exists(strJsonFolder))
                {
                    Directory.CreateDirectory(strJsonFolder);
                }

                string strJsonFile = strJsonFolder + "/" + jsonname + ".json";
                // jsonname is checked only for the json file path; the result and finish file
                // names below are built from the same value.
                if (!IsInsideFolder(strJsonFolder, strJsonFile))
                {
                    throw new ArgumentException("Invalid jsonname.", "jsonname");
                }
                // The JSON is always fetched fresh; deleting the old copy first means a failed
                // download leaves no stale file for the existence check below.
                if (File.Exists(strJsonFile))
                {
                    File.Delete(strJsonFile);
                }
                // Download failures are logged inside the helper and not thrown, so success is
                // judged only by whether the files exist afterwards.
                downloadFileFromFtp(strPDFFolder, strJsonFile, userId, pdfId, jsonFolderName);

                #endregion
                // Extraction runs only when both the PDF and the JSON are present locally.
                if (File.Exists(strpdfFile) && File.Exists(strJsonFile))
                {
                    #region "Init variable"
                    try
                    {

                        // The deserialized object is edited in place: each label's labelValue is
                        // overwritten and the whole object is serialized back as the result.
                        PDFFile objFile = JsonConvert.DeserializeObject<PDFFile>(File.ReadAllText(strJsonFile));
                        // One reader over the whole PDF serves every page copy in the loop and is
                        // disposed when the output section finishes.
                        using (PdfReader readerInputPdf = new PdfReader(strpdfFile))
                        {
                            Document sourceDocument = null;
                            PdfImportedPage importedPage = null;
                            FileStream targetPageStream = null;
                            // Hold each page's Text in a List
                            List<PdfTextFindCollection> lstText = new List<PdfTextFindCollection>();
                            // Only the pages listed in the JSON are processed, in list order;
                            // pageNo is passed to iTextSharp, whose page numbers start at 1.
                            List<page> lstPages = objFile.pages;
                            string strTargetPage;
                            // Records page indexes already retried after an out-of-memory error,
                            // so each page gets at most one such retry.
                            Dictionary<int, int> dicPageError = new Dictionary<int, int>();
                            #endregion
                            #region "Loop Page"
                            // A failed page is caught below and the loop continues, so one bad
                            // page does not stop the others from being filled.
                            for (int indexpage = 0; indexpage < lstPages.Count; indexpage++)
                            {
                                try
                                {
                                    page objpage = lstPages[indexpage];
                                    int pageNo = objpage.pageNo;
                                    #region "Extract Page"
                                    // The single-page copy is written next to the PDF, for example
                                    // file.pdf_3.pdf for pageNo 3, and deleted after the page is
                                    // done.
                                    strTargetPage = strpdfFile + "_" + pageNo + ".pdf";
                                    // Initialize a new document. 
                                    sourceDocument = new Document(readerInputPdf.GetPageSizeWithRotation(pageNo));
                                    // Make a copy of the document. 
                                    targetPageStream = new System.IO.FileStream(strTargetPage, FileMode.Create);
                                    // The copy takes its page size, rotation included, from the
                                    // source page, so label fractions map onto the same geometry.
                                    PdfCopy pdfCopyProvider = new PdfCopy(sourceDocument, targetPageStream);
                                    // Open the document 
                                    sourceDocument.Open();

                                    importedPage = pdfCopyProvider.GetImportedPage(readerInputPdf, pageNo);
                                    pdfCopyProvider.AddPage(importedPage);
                                    // Both are closed here so the single-page file is complete on
                                    // disk before Spire.Pdf opens it below.
                                    pdfCopyProvider.Close();
                                    sourceDocument.Close();
                                    #endregion
                                    // Spire.Pdf reads the single-page file, so inside this block
                                    // page index 0 is always the JSON page being processed.
                                    using (PdfDocument pdf = new PdfDocument())
                                    {
                                        try
                                        {
                                            pdf.LoadFromFile(strTargetPage);
                                        }
                                        catch
                                        {
                                            // When the first load fails, memory is forced to be
                                            // reclaimed and the code waits 10 seconds before one
                                            // more attempt; a second failure goes to the page
                                            // catch.
                                            GC.Collect(2, GCCollectionMode.Forced, true);
                                            GC.WaitForPendingFinalizers();
                                            Thread.Sleep(10000);
                                            pdf.LoadFromFile(strTargetPage);
                                        }
                                        // The list is reused across pages and cleared here, so it
                                        // holds only the text found on the current page.
                                        lstText.Clear();
                                        foreach (PdfPageBase page in pdf.Pages)
                                        {
                                            // FindAllText returns every positioned text fragment
                                            // of the page; both label extractors filter these by
                                            // box instead of searching the page again.
                                            PdfTextFindCollection col = page.FindAllText();
                                            lstText.Add(col);
                                        }
                                        foreach (label objlabel in objpage.labels)
                                        {
                                            try
                                            {
                                                // The first point of labelBox is read as left/top
                                                // and the second as right/bottom, each as a fraction
                                                // of page width or height.
                                                List<Point> lstPoints = objlabel.labelBox;
                                                float fLeft = lstPoints[0].x;
                                                float fTop = lstPoints[0].y;
                                                float fRight = lstPoints[1].x;
                                                float fBottom = lstPoints[1].y;
                                                string strlabelType = objlabel.labelType;
                                                // Only "text" and "table" labels are filled; any
                                                // other labelType keeps the value it had in the
                                                // JSON.
                                                if (strlabelType.Equals("text"))
                                                {
                                                    // The row-joining method is tried first; the
                                                    // crop-based method is used only when it returns an
                                                    // empty string.
                                                    string strTextOut = getTextByLoc2(pdf, strTargetPage, fLeft, fTop, fRight, fBottom, lstText);
                                                    if (strTextOut == "")
                                                    {
                                                        strTextOut = getTextByLoc(pdf, strTargetPage, fLeft, fTop, fRight, fBottom);
                                                    }
                                                    // Output made only of CRLF pairs counts as empty, so
                                                    // the label gets "" rather than bare line breaks.
                                                    if (strTextOut.Replace("\r\n", "") == "")
                                                    {
                                                        strTextOut = "";
                                                    }
                                                    objlabel.labelValue = strTextOut;
                                                }
                                                else if (strlabelType.Equals("table"))
                                                {
                                                    // The label value becomes the uploaded workbook's
                                                    // file name, or "" when the table had too few
                                                    // fragments or failed.
                                                    string strexceltable = getTableByLoc(pdf, strTargetPage, fLeft, fTop, fRight, fBottom, userId, pdfId, lstText);
                                                    objlabel.labelValue = strexceltable;

                                                }
                                            }
                                            catch
                                            {

                                            }

                                        }
                                        pdf.Close();
                                        pdf.Dispose();
                                    }
                                    // Deleting the copy, forcing a full collection and pausing 500
                                    // ms runs after every successful page before the next one
                                    // starts.
                                    File.Delete(strTargetPage);
                                    GC.Collect(2, GCCollectionMode.Forced, true);
                                    GC.WaitForPendingFinalizers();
                                    Thread.Sleep(500);
                                }
                                catch (Exception ex)
                                {
                                    // The page's single-page copy is closed and deleted, as it is
                                    // after a page that succeeds.
                                    if (targetPageStream != null)
                                    {
                                        targetPageStream.Close();
                                        File.Delete(targetPageStream.Name);
                                    }
                                    // Out-of-memory failures are recognised by message text; on
                                    // the first such failure for a page the code waits a minute
                                    // and retries it.
                                    if (ex.Message.Contains("OutOfMemoryException") && !dicPageError.ContainsKey(indexpage))
                                    {
                                        dicPageError.Add(indexpage, indexpage);
                                        GC.Collect(2, GCCollectionMode.Forced, true);
                                        GC.WaitForPendingFinalizers();
                                        Thread.Sleep(60 * 1000);
                                        // Stepping the index back offsets the loop's increment, so
                                        // the same page runs again.
                                        indexpage--;
                                    }
                                    else
                                    {
                                        // Any other page error, or a second out-of-memory failure,
                                        // is logged in the PDF folder and the page's labels keep
                                        // whatever was set before the failure.
                                        Log.OutputLog(strPDFFolder, ex.ToString());
                                    }
                                }
                            }

                            #endregion
                            #region "Output"
                            string strJsonReturn = JsonConvert.SerializeObject(objFile);
                            // The result is named jsonname_result.json next to the downloaded
                            // JSON, for example form_result.json for jsonname "form".
                            string stroutputFileJson = strJsonFolder + "/" + jsonname + "_result.json";
                            if (File.Exists(stroutputFileJson))
                            {
                                File.Delete(stroutputFileJson);
                            }
                            // The old file is deleted first, so AppendText here creates a new file
                            // holding only this run's JSON.
                            using (StreamWriter tw = File.AppendText(stroutputFileJson))
                            {
                                tw.Write(strJsonReturn);
                                tw.Flush();
                            }
                            //Upload to FTP
                            uploadFiletoFtp(stroutputFileJson, userId, pdfId,jsonFolderName);

                            //Create File Finish
                            string strFileFinish = strJsonFolder + "/" + jsonname + "_finish.txt";
                            if (File.Exists(strFileFinish))
                            {
                                File.Delete(strFileFinish);
                            }
                            using (StreamWriter f = File.AppendText(strFileFinish))
                            {
                                f.Write("1");
                                f.Flush();
                            }
                            //Upload to FTP
                            uploadFiletoFtp(strFileFinish, userId, pdfId, jsonFolderName);
                            // Callbacks go out only after both uploads. A failed upload ends the
                            // call with its error, before the finish file and the callbacks.
                            CallUrl(userId, pdfId, jsonname);
                            // The reader is closed explicitly here and disposed again by the using
                            // block.
                            readerInputPdf.Close();
                            #endregion
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.OutputLog(strPDFFolder, ex.ToString());
                        // Errors while processing are logged in the PDF folder and their message
                        // is returned instead of "1".
                        return ex.Message;
                    }

                }
            }
            catch (Exception ex)
            {
                Log.OutputLog(PDFFolder, ex.ToString());
                // Setup errors, including invalid names and failed folder creation, are logged
                // under PDFFolder and returned as the message.
                return ex.Message;
            }
            return "1";
        }
        /// <summary>
        /// Notifies every configured listener by requesting baseUrl/userId/pdfId/jsonname for each
        /// entry in the comma-separated URL_Return list.
        /// </summary>
        private void CallUrl(string userId, string pdfID, string jsonname)
        {
            string[] strLstUrl = strURL_Notifi.Split(',');
            for (int i = 0; i < strLstUrl.Length; i++)
            {
                try
                {
                    // Entries are trimmed, so "a, b" yields the two base URLs without spaces.
                    string strUrl = strLstUrl[i].Trim();
                    // A malformed entry throws here, is logged by the catch below, and the
                    // remaining entries are still notified.
                    Uri myUri = new Uri(strUrl + "/" + userId + "/" + pdfID + "/" + jsonname);
                    WebRequest myWebRequest = System.Net.WebRequest.Create(myUri);
                    // The request runs on a thread-pool thread; GetPDFText returns without
                    // waiting, and response failures are only logged.
                    ThreadPool.QueueUserWorkItem(o =>
                    {
                        try
                        {
                            // The response is closed at once; its content is not read.
                            WebResponse myWebResponse = myWebRequest.GetResponse();
                            myWebResponse.Close();
                        }
                        catch (Exception ex)
                        {
                            Log.OutputLog(PDFFolder, ex.ToString());
                        }
                    });
                }
                catch (Exception ex)
                {
                    Log.OutputLog(PDFFolder, ex.ToString());
                }
            }
        }
        /// <summary>
        /// Compares absolute paths after resolving "..", so the check works on where a path ends
        /// up, not on how it is spelled.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            // A separator is appended to the base, so with base /data/PDFData, /data/PDFData2/x is
            // rejected while /data/PDFData/x is accepted.
            string basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            // Case is ignored, which matches case-insensitive file systems; on a case-sensitive
            // one, paths differing only in case also pass.
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Deletes each file directly in the folder after resetting its attributes, so read-only
        /// files are removed too; subfolders are left in place.
        /// </summary>
        private void DeleteFile(string target_dir)
        {
            string[] files = Directory.GetFiles(target_dir);

            foreach (string file in files)
            {
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }
        }
        /// <summary>
        /// Extracts the text inside a label box with Spire.Pdf's rectangle extraction; used when
        /// the fragment-based method finds nothing.
        /// </summary>
        private string getTextByLoc(PdfDocument doc, string strTargetPage, float left, float top, float right, float bottom)
        {
            string strOutput = "";

            // Box fractions become page units: with a 600-wide page, left 0.1 and right 0.5 give x
            // from 60 to 300 and a width of 240.
            SizeF oSize = doc.Pages[0].Size;

            float fLeft = left * oSize.Width;
            float fRight = right * oSize.Width;

            float fTop = top * oSize.Height;
            float fBottom = bottom * oSize.Height;

            float width = fRight - fLeft;
            float height = fBottom - fTop;
            RectangleF cropArea = new RectangleF(fLeft, fTop, width, height);
            strOutput = doc.Pages[0].ExtractText(cropArea);
            // When " .NET." appears after the first character, everything up to and including it
            // is dropped; a match at index 0 is kept.
            int nIndex = strOutput.IndexOf(" .NET.");
            if (nIndex > 0)
            {
                strOutput = strOutput.Substring(nIndex + 6);
            }

            return convertText(strOutput);
        }
        /// <summary>
        /// Rebuilds a label's text from the page's found fragments: keeps those inside the box,
        /// groups them into rows by vertical position and joins the rows with newlines.
        /// </summary>
        private string getTextByLoc2(PdfDocument doc, string strTargetPage, float left, float top, float right, float bottom, List<PdfTextFindCollection> collections)
        {
            string strOutput = "";
            try
            {


                SizeF oSize = doc.Pages[0].Size;

                float fLeft = left * oSize.Width;
                float fRight = right * oSize.Width;

                float fTop = top * oSize.Height;
                float fBottom = bottom * oSize.Height;

                // One table row per kept fragment, holding its rounded bounds and horizontal
                // center; row_index and status are added after filling.
                DataTable dtText = new DataTable();
                dtText.Columns.Add("Text");
                dtText.Columns.Add("Top", typeof(int));
                dtText.Columns.Add("Left", typeof(int));
                dtText.Columns.Add("Right", typeof(int));
                dtText.Columns.Add("Bottom", typeof(int));
                dtText.Columns.Add("Width", typeof(int));
                dtText.Columns.Add("Center", typeof(int));
                dtText.Columns.Add("TextByte", typeof(int));

                foreach (PdfTextFindCollection collection in collections)
                {
                    foreach (PdfTextFind find in collection.Finds)
                    {

                        PointF pos = find.Position;
                        SizeF size = find.Size;
                        string strFind = find.MatchText;
                        float fText_Left = pos.X;
                        float fText_Right = pos.X + size.Width;
                        float fText_Top = pos.Y;
                        float fText_Bottom = pos.Y + size.Height;

                        // Fragments starting within 20 units of the page's left edge are skipped
                        // whatever the box.
                        if (CheckValidText(fLeft, fRight, fTop, fBottom, fText_Left, fText_Right, fText_Top, fText_Bottom) && fText_Left > 20)
                        {

                            DataRow dr = dtText.NewRow();
                            dr["Text"] = convertText(strFind.Trim());
                            // Top and Left come from the fragment's position, while Right, Bottom
                            // and Width come from its first bounds rectangle.
                            dr["Top"] = (int)Math.Round(find.Position.Y);
                            dr["Left"] = (int)Math.Round(find.Position.X);
                            dr["Right"] = (int)Math.Round(find.TextBounds[0].Right);
                            dr["Bottom"] = (int)Math.Round(find.TextBounds[0].Bottom);
                            dr["Width"] = (int)Math.Round(find.TextBounds[0].Width);
                            // Center is the rounded left plus half the width rounded up: left
                            // 100.4 and width 31 give 100 + 16 = 116.
                            dr["Center"] = (int)Math.Round(find.TextBounds[0].Left) + (int)Math.Ceiling(find.TextBounds[0].Width / 2f);
                            dtText.Rows.Add(dr);
                        }
                    }

                }
                //
                //Function Group row_index
                //
                int irow_index = 0;
                // Columns added after filling start as DBNull in every row, which the status
                // checks read as "not yet grouped".
                dtText.Columns.Add("row_index", typeof(int));
                dtText.Columns.Add("col_index", typeof(int));
                dtText.Columns.Add("status", typeof(int));
                // Rows are visited top to bottom; DBNull.ToString() gives "", so only fragments
                // not yet placed in a row start a new row.
                foreach (DataRow dr in dtText.Select("", "Top  ASC,Left ASC"))
                {
                    if (dr["status"].ToString() == "")
                    {
                        irow_index++;
                        // A new row takes every ungrouped fragment whose Top lies between this
                        // fragment's Top and Bottom; unlike updateRowIndex, this is not chained
                        // through the fragments it adds.
                        foreach (DataRow dr1 in dtText.Select(string.Format("Top >={0} and Top <={1} and status is null", dr["Top"], (int)dr["Bottom"]), "Top ASC"))
                        {
                            dr1["row_index"] = irow_index;
                            dr1["status"] = 1;
                        }
                    }

                }
                //
                //Join rows of text
                //
                int iLastRow = 0;
                // Fragments are joined in row order and left to right with no separator; a newline
                // goes between rows, so rows A,B and C give "AB\nC".
                foreach (DataRow dr in dtText.Select("", "row_index  ASC,Left ASC"))
                {
                    if (iLastRow > 0 && iLastRow != (int)dr["row_index"])
                    {
                        strOutput += "\n";
                    }
                    strOutput += dr["Text"].ToString();
                    iLastRow = (int)dr["row_index"];
                }
            }
            catch (Exception ex)
            {
                // On error the text joined so far is returned after logging in the page file's
                // folder.
                Log.OutputLog(Path.GetDirectoryName(strTargetPage), ex.ToString());
            }

            return convertText(strOutput);
        }
        /// <summary>
        /// Decides whether a text fragment belongs to a box, allowing partial overlap: half the
        /// fragment's height and a third or half of its width may lie outside.
        /// </summary>
        private bool CheckValidText(float fLeft, float fRight, float fTop, float fBottom, float Text_Left, float Text_Right, float Text_Top, float Text_Bottom)
        {
            bool check = false;

            // Half the text height: a fragment's top must sit at least this far above the box
            // bottom to count as inside.
            float iMagin = (Text_Bottom - Text_Top) / 2;

            float iWidth = Text_Right - Text_Left;
            float fMagin_l = iWidth / 2;
            float fMagin_l2 = iWidth / 3;

            // The first four cases accept a fragment whose left or right edge is inside the box
            // and whose top or bottom is inside with the margins; for box x 100..300, y 50..150,
            // text x 90..130, y 60..72 fails here but passes the next case.
            if (Text_Left >= fLeft && Text_Left + fMagin_l2 <= fRight && Text_Top >= fTop && Text_Top <= fBottom - iMagin)
            {
                check = true;
            }
            else if (Text_Right - fMagin_l >= fLeft && Text_Right <= fRight && Text_Top >= fTop && Text_Top <= fBottom - iMagin)
            {
                check = true;
            }
            else if (Text_Left >= fLeft && Text_Left + fMagin_l <= fRight && (Text_Bottom - iMagin) >= fTop && Text_Bottom <= fBottom && Text_Top + 2 >= fTop)
            {
                check = true;
            }
            else if (Text_Right - fMagin_l >= fLeft && Text_Right <= fRight && (Text_Bottom - iMagin) >= fTop && Text_Bottom <= fBottom)
            {
                check = true;
            }
            else
            {
                // Fragments that straddle the box's left edge or top edge are accepted when most
                // of their width or height lies inside.
                if (fLeft >= Text_Left && fLeft <= Text_Right - fMagin_l && Text_Top >= fTop && Text_Top <= fBottom - iMagin)
                {
                    check = true;
                }
                else if (Text_Right - fMagin_l >= fLeft && Text_Right <= fRight && Text_Top >= fTop && Text_Top <= fBottom - iMagin)
                {
                    check = true;
                }
                else if (fLeft >= Text_Left && fLeft <= Text_Right - fMagin_l && Text_Bottom - iMagin > fTop && Text_Bottom < fBottom)
                {
                    check = true;
                }
                else if (Text_Left > fLeft && Text_Left + fMagin_l < fRight && (fTop > Text_Top && fTop < (Text_Bottom - iMagin)))
                {
                    check = true;
                }
                //Contain
                else if (fLeft >= Text_Left && fRight <= Text_Right && Text_Top >= fTop && Text_Bottom <= fBottom)
                {
                    check = true;
                }
                else if (Text_Left > fLeft && Text_Right < fRight && fTop >= Text_Top && fBottom <= Text_Bottom)
                {
                    check = true;
                }
            }
            return check;
        }
        /// <summary>
        /// Turns subscript digits into ASCII digits, drops the bell control character and maps
        /// vertical presentation parentheses to ( and ); the two arrays pair up by index.
        /// </summary>
        private string convertText(string strText)
        {
            if (strText != "")
            {

                string[] strsources = { "₀", "₁", "₂", "₃", "₄", "₅", "₆", "₇", "₈", "₉", "\u0007", "︵", "︶" };
                string[] strreplace = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "", "(", ")" };
                for (int i = 0; i < strsources.Length; i++)
                {
                    strText = strText.Replace(strsources[i], strreplace[i]);
                }

            }
            return strText;
        }
        /// <summary>
        /// Copies pages startpage to endpage, both inclusive and counted from 1, into a new PDF
        /// whose page size comes from startpage.
        /// </summary>
        private void ExtractPages(string sourcePDFpath, string outputPDFpath, int startpage, int endpage)
        {
            PdfReader readerInputPdf = null;
            Document sourceDocument = null;

            PdfCopy pdfCopyProvider = null;

            PdfImportedPage importedPage = null;

            readerInputPdf = new PdfReader(sourcePDFpath);
            // Initialize a new document. 
            sourceDocument = new Document(readerInputPdf.GetPageSizeWithRotation(startpage));

            // Make a copy of the document. 

            pdfCopyProvider = new PdfCopy(sourceDocument,
                      new System.IO.FileStream(outputPDFpath, FileMode.Create));
            // Open the document 

            sourceDocument.Open();

            // Walk the specified range and add the page copies to the output file.

            for (int i = startpage; i <= endpage; i++)
            {
                importedPage = pdfCopyProvider.GetImportedPage(readerInputPdf, i);
                pdfCopyProvider.AddPage(importedPage);
            }
            // Close the source documents

            sourceDocument.Close();

            readerInputPdf.Close();

        }
        /// <summary>
        /// Rebuilds a table from fragments inside the box, assigns each a row and column, writes
        /// the grid to an Excel sheet, uploads it, and returns its file name or "".
        /// </summary>
        private string getTableByLoc(PdfDocument doc, string strTargetPage, float left, float top, float right, float bottom, string UserId, string pdfID, List<PdfTextFindCollection> collections)
        {
            string strOutput = "";
            try
            {

                // The box conversion and fragment filtering below work exactly as in
                // getTextByLoc2.
                SizeF oSize = doc.Pages[0].Size;

                float fLeft = left * oSize.Width;
                float fRight = right * oSize.Width;

                float fTop = top * oSize.Height;
                float fBottom = bottom * oSize.Height;

                DataTable dtText = new DataTable();
                dtText.Columns.Add("Text");
                dtText.Columns.Add("Top", typeof(int));
                dtText.Columns.Add("Left", typeof(int));
                dtText.Columns.Add("Right", typeof(int));
                dtText.Columns.Add("Bottom", typeof(int));
                dtText.Columns.Add("Width", typeof(int));
                dtText.Columns.Add("Center", typeof(int));
                dtText.Columns.Add("TextByte", typeof(int));

                foreach (PdfTextFindCollection collection in collections)
                {
                    foreach (PdfTextFind find in collection.Finds)
                    {

                        PointF pos = find.Position;
                        SizeF size = find.Size;
                        string strFind = find.MatchText;
                        float fText_Left = pos.X;
                        float fText_Right = pos.X + size.Width;
                        float fText_Top = pos.Y;
                        float fText_Bottom = pos.Y + size.Height;

                        if (CheckValidText(fLeft, fRight, fTop, fBottom, fText_Left, fText_Right, fText_Top, fText_Bottom) && fText_Left > 20)
                        {

                            DataRow dr = dtText.NewRow();
                            dr["Text"] = convertText(strFind.Trim());
                            dr["Top"] = (int)Math.Round(find.Position.Y);
                            dr["Left"] = (int)Math.Round(find.Position.X);
                            dr["Right"] = (int)Math.Round(find.TextBounds[0].Right);
                            dr["Bottom"] = (int)Math.Round(find.TextBounds[0].Bottom);
                            dr["Width"] = (int)Math.Round(find.TextBounds[0].Width);
                            dr["Center"] = (int)Math.Round(find.TextBounds[0].Left) + (int)Math.Ceiling(find.TextBounds[0].Width / 2f);
                            dtText.Rows.Add(dr);
                        }
                    }

                }
                //
                //Function Group row_index
                //
                int irow_index = 0;
                // status drives the pipeline: null ungrouped, 1 has a row, 2 merged cell anchor,
                // 99 absorbed into an anchor, 3 has a column, 4 column confirmed by center.
                dtText.Columns.Add("row_index", typeof(int));
                dtText.Columns.Add("col_index", typeof(int));
                dtText.Columns.Add("status", typeof(int));
                foreach (DataRow dr in dtText.Select("", "Top  ASC,Left ASC"))
                {
                    if (dr["status"].ToString() == "")
                    {
                        irow_index++;
                        // Unlike the text path, row grouping here chains through every fragment it
                        // adds, so overlapping fragments form one row.
                        updateRowIndex(ref dtText, (int)dr["Top"], (int)dr["Bottom"], irow_index);
                    }

                }
                //
                //Function Group Text
                // merge Text in 1 Col
                //
                foreach (DataRow dr in dtText.Select("", "Left  ASC,Top ASC"))
                {
                    if (dr["status"].ToString() == "1")
                    {
                        string strText = dr["Text"].ToString();
                        dr["status"] = 2;
                        int fmargin = 2;
                        int LeftTemp = (int)dr["Right"] + fmargin;
                        // Because fragments are visited by ascending Left, every status-1 fragment
                        // left of the anchor has already been handled, so this selects only
                        // neighbours to its right.
                        DataRow[] drright = dtText.Select(string.Format("Left <={0} and row_index={1}  and status =1", LeftTemp, dr["row_index"]), "Top ASC,Left ASC");

                        DataTable dtGroupText = dtText.Clone();
                        DataRow drtemp1 = dtGroupText.NewRow();
                        drtemp1.ItemArray = dr.ItemArray;
                        drtemp1["status"] = 1;
                        dtGroupText.Rows.Add(drtemp1);

                        // Each match is marked 99 and stretches the anchor: "Total" at 100..130
                        // followed by "Amount" at 131..170 gives Right 170, Width 70, Center 135
                        // and a search limit of 172.
                        while (drright.Length > 0)
                        {
                            DataRow dr1 = drright[0];
                            DataRow drtemp = dtGroupText.NewRow();
                            drtemp.ItemArray = dr1.ItemArray;
                            dtGroupText.Rows.Add(drtemp);

                            dr1["status"] = 99;
                            dr["Right"] = dr1["Right"];
                            dr["Width"] = (int)dr["Right"] - (int)dr["Left"];

                            // Width is halved with integer division before the ceiling, so a width
                            // of 71 adds 35 to Left.
                            float fcenter = (int)dr["Width"] / 2;
                            dr["Center"] = (int)dr["Left"] + (int)Math.Ceiling(fcenter);

                            if ((int)dr["Right"] + fmargin > LeftTemp)
                            {
                                LeftTemp = (int)dr["Right"] + fmargin;
                            }
                            // The loop ends because every match is marked 99 and leaves the
                            // status-1 set.
                            drright = dtText.Select(string.Format("Left <={0} and row_index={1} and status =1", LeftTemp, dr["row_index"]), "Left ASC");
                        }

                        // Fragments in the cell whose Top lies within half a height of another's
                        // Top are snapped to that fragment's Top and Bottom, so slightly offset
                        // words sort as one line.
                        foreach (DataRow dtr in dtGroupText.Select("", "Top ASC"))
                        {
                            int iHeight = (int)dtr["Bottom"] - (int)dtr["Top"];
                            int iTopTemp = (int)dtr["Top"];
                            foreach (DataRow drtemp in dtGroupText.Select(string.Format("Top>={0} and Top <={1} and status=1", iTopTemp - iHeight / 2, iTopTemp + iHeight / 2), "Top ASC"))
                            {
                                drtemp["Top"] = dtr["Top"];
                                drtemp["Bottom"] = dtr["Bottom"];
                                drtemp["status"] = 2;
                            }
                            dtGroupText.AcceptChanges();
                        }
                        DataRow[] drs = dtGroupText.Select("", "Top ASC,Left ASC");
                        int itempTop = (int)drs[0]["Top"];
                        int itempBottom = (int)drs[0]["Bottom"];
                        int itempLeft = (int)drs[0]["Left"];
                        strText = drs[0]["Text"].ToString();
                        for (int i = 1; i < drs.Length; i++)
                        {
                            DataRow dtr = drs[i];
                            // Each fragment is compared with the one before it: entirely above
                            // goes first with a newline, starting at or below its bottom minus 1
                            // goes last with a newline, otherwise it joins the same line by left
                            // order.
                            if (itempTop >= (int)dtr["Bottom"])
                            {
                                strText = dtr["Text"].ToString() + "\n" + strText;
                            }
                            else if (itempBottom - 1 <= (int)dtr["Top"])
                            {
                                strText = strText + "\n" + dtr["Text"].ToString();
                            }
                            else
                            {
                                if (itempLeft <= (int)dtr["Left"])
                                {
                                    strText += dtr["Text"].ToString();
                                }
                                else
                                {
                                    strText = dtr["Text"].ToString() + strText;
                                }
                            }
                            itempTop = (int)dtr["Top"];
                            itempBottom = (int)dtr["Bottom"];
                            itempLeft = (int)dtr["Left"];
                        }

                        // The anchor now carries the whole cell's text; the absorbed fragments
                        // stay in the table only as status 99.
                        dr["Text"] = strText;
                    }
                }
                //
                //Function Group col_index
                //
                int indexcol = 0;

                // Columns are formed left to right; among fragments with equal Left the widest
                // anchors the column, and its span from Left to Right collects others.
                foreach (DataRow dr in dtText.Select("", "Left  ASC,Width desc"))
                {
                    if (dr["status"].ToString() == "2")
                    {
                        int iLeftTemp = (int)dr["Right"];
                        indexcol++;
                        dr["col_index"] = indexcol;
                        dr["status"] = 3;
                        Dictionary<int, int> dicRow_Index = new Dictionary<int, int>();
                        int itemprow_index = (int)dr["row_index"];
                        dicRow_Index.Add(itemprow_index, itemprow_index);
                        int iLeftTemp2 = -1;
                        // Candidates starting within the anchor's span join while their Left stays
                        // within the furthest Right reached so far, and only one per row; skipped
                        // ones stay at status 2 for later columns.
                        foreach (DataRow dr1 in dtText.Select(string.Format("Left >={0} and Left <={1} and status =2", dr["Left"], iLeftTemp), "Left ASC"))
                        {
                            if (dr1["status"].ToString() == "2")
                            {
                                if (iLeftTemp2 < 0 || (int)dr1["Left"] <= iLeftTemp2)
                                {
                                    int iLeftTemp1 = (int)dr1["Right"];
                                    if (iLeftTemp2 < iLeftTemp1)
                                    {
                                        iLeftTemp2 = iLeftTemp1;
                                    }
                                    itemprow_index = (int)dr1["row_index"];
                                    if (!dicRow_Index.ContainsKey(itemprow_index))
                                    {
                                        dicRow_Index.Add(itemprow_index, itemprow_index);
                                        dr1["col_index"] = indexcol;
                                        dr1["status"] = 3;
                                    }

                                }
                            }
                        }
                    }
                }
                // This right edge is shared by every anchor of the next pass and is not reset
                // between them.
                int iRightBase = -1;
                foreach (DataRow dr in dtText.Select("", "col_index  ASC, Left DESC"))
                {
                    if (dr["status"].ToString() == "3")
                    {
                        dr["status"] = 4;
                        int iCenterTemp = (int)dr["Center"];
                        // Fragments whose Center is within 3 units of the anchor's, for example
                        // 197 to 203 for a center of 200, are moved into the anchor's column.
                        foreach (DataRow dr1 in dtText.Select(string.Format("Center >={0} and Center <={1} and status =3", iCenterTemp - 3, iCenterTemp + 3), "col_index  ASC"))
                        {
                            if (iRightBase < 0 || (int)dr1["Left"] <= iRightBase)
                            {
                                int iLeftTemp1 = (int)dr1["Right"];
                                if (iRightBase < iLeftTemp1)
                                {
                                    iRightBase = iLeftTemp1;
                                }
                                dr1["col_index"] = dr["col_index"];
                                dr1["status"] = 4;
                            }
                        }
                    }
                }
                // Scanning column numbers downwards closes gaps: with columns 1, 3 and 4, number 2
                // is empty, so 3 becomes 2 and 4 becomes 3.
                for (int i = indexcol; i >= 1; i--)
                {
                    if (dtText.Select(string.Format("col_index={0}", i)).Length == 0)
                    {
                        foreach (DataRow drtemp in dtText.Select(string.Format("col_index >{0}", i), "col_index  ASC"))
                        {
                            drtemp["col_index"] = (int)drtemp["col_index"] - 1;
                        }
                    }
                }
                #region "Output Excel Only table"
                // A workbook is made only when the table holds more than one fragment row,
                // absorbed ones included; otherwise the label gets "".
                if (dtText.Rows.Count > 1)
                {
                    using (ExcelPackage excel = new ExcelPackage())
                    {

                        int row;
                        int col;
                        int countrow = 1;
                        int countcol = 1;
                        ExcelWorksheet oWS = excel.Workbook.Worksheets.Add("Sheet1");
                        // Absorbed fragments are skipped, and fragments sharing a cell are
                        // appended in left order.
                        foreach (DataRow dr in dtText.Select("status <> 99", "row_index asc,col_index asc,left asc"))// format Text
                        {
                            row = ((int)dr["row_index"]);
                            col = ((int)dr["col_index"]);
                            if (row > countrow)
                            {
                                countrow = row;
                            }
                            if (col > countcol)
                            {
                                countcol = col;
                            }
                            if (oWS.Cells[row, col].Value != null)
                            {
                                oWS.Cells[row, col].Value = oWS.Cells[row, col].Value?.ToString() + dr["Text"].ToString();

                            }
                            else
                            {
                                oWS.Cells[row, col].Value = dr["Text"].ToString();
                            }
                            // Column width grows only, to the widest fragment: a span of 100 gives
                            // round(26.458, 2) + 3 = 29.46.
                            double iW = Math.Round(((int)dr["Right"] - (int)dr["Left"]) * 0.2645833333, 2) + 3;// width character:= 0.2645833333  mm
                            if (oWS.Column(col).Width < iW)
                            {
                                oWS.Column(col).Width = iW;
                            }
                        }
                        // Thin borders and wrapping cover the whole grid from cell 1,1 to the
                        // largest row and column used.
                        oWS.Cells[1, 1, countrow, countcol].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        oWS.Cells[1, 1, countrow, countcol].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                        oWS.Cells[1, 1, countrow, countcol].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        oWS.Cells[1, 1, countrow, countcol].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                        oWS.Cells[1, 1, countrow, countcol].Style.WrapText = true;
                        // The millisecond timestamp keeps workbooks from several table labels on
                        // one page apart; the page number is already in the base name.
                        string strFilePath = strTargetPage + "_" + DateTime.Now.ToString("yyyyMMddHHmmss.fff") + ".xlsx";
                        {
                            FileInfo excelFile = new FileInfo(strFilePath);
                            excel.SaveAs(excelFile);
                            // The workbook goes to the PDF's own FTP folder, not the json folder,
                            // and the label receives only its file name.
                            uploadFiletoFtp(strFilePath, UserId, pdfID, "");
                            strOutput = Path.GetFileName(strFilePath);
                        }
                    }// end excel
                }
                #endregion
                dtText = null;
            }
            catch (Exception ex)
            {
                // Errors are logged in the page file's folder and the method returns "", or the
                // file name if the upload had already completed.
                Log.OutputLog(Path.GetDirectoryName(strTargetPage), ex.ToString());
            }
            return strOutput;
        }
        /// <summary>
        /// Assigns a row to every ungrouped fragment whose Top is within a band, then repeats with
        /// each added fragment's own band, so rows chain through overlapping fragments.
        /// </summary>
        private void updateRowIndex(ref DataTable dt, int top, int bottom, int irow_index)
        {
            List<Item> lstItem = new List<Item>();
            // The band ends 2 units above Bottom: a fragment at 100..112 takes Tops 100 to 110,
            // and an added one at 108..120 then reaches Tops up to 118.
            foreach (DataRow dr1 in dt.Select(string.Format("Top >={0} and Top <={1} and status is null", top, bottom - 2), "Top ASC"))
            {
                dr1["row_index"] = irow_index;
                dr1["status"] = 1;

                Item item = new Item();
                item.Top = (int)dr1["Top"];
                item.Bottom = (int)dr1["Bottom"];
                lstItem.Add(item);

            }
            for (int i = 0; i < lstItem.Count; i++)
            {
                // Recursion stops because each pass only selects fragments with null status and
                // marks them 1 at once.
                updateRowIndex(ref dt, lstItem[i].Top, lstItem[i].Bottom, irow_index);
            }
        }
        #region "FTP Command"
        /// <summary>
        /// Uploads a local file to host/userId/pdfId plus jsonFolder plus the file name; jsonFolder
        /// is "/json" for results or "" for workbooks.
        /// </summary>
        private void uploadFiletoFtp(string input, string userId, string pdfId,string jsonFolder)
        {
            FileStream fs = null;
            Stream strm = null;
            try
            {
                FileInfo finput = new FileInfo(input);
                string strFileName = Path.GetFileName(input);

                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(host + "/" + userId + "/" + pdfId + jsonFolder + "/" + strFileName);
                request.Credentials = new NetworkCredential(user, pass);
                request.UseBinary = true;
                request.UsePassive = true;
                request.KeepAlive = true;
                request.Method = WebRequestMethods.Ftp.UploadFile;
                // ContentLength is set from the local file's size before the stream is sent.
                request.ContentLength = finput.Length;
                // The file is streamed in 2 KB chunks. An upload error is thrown on to the caller
                // once the streams are closed.
                int buffLength = 2048;
                byte[] buff = new byte[buffLength];
                fs = finput.OpenRead();
                int contentLen;
                strm = request.GetRequestStream();
                contentLen = fs.Read(buff, 0, buffLength);
                while (contentLen != 0)
                {
                    strm.Write(buff, 0, contentLen);
                    contentLen = fs.Read(buff, 0, buffLength);
                }
                strm.Close();
                fs.Close();
            }
            catch
            {
                if (strm != null)
                {
                    strm.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
                // The error is rethrown after cleanup, so GetPDFText stops before the finish file
                // and callbacks.
                throw;
            }
        }
        /// <summary>
        /// Downloads host/userID/pdfID plus jsonFolder plus the output file's name into the output
        /// path, trying up to three times.
        /// </summary>
        private void downloadFileFromFtp(string strTargertFolder, string strOutPutFile, string userID, string pdfID, string jsonFolder)
        {
            try
            {
                // Only "Unable to connect to the remote server" errors are retried, after a
                // one-second pause; any other error, or a third failure, ends the attempts.
                for (int i = 0; i < 3; i++)
                {
                    try
                    {
                        string filename = Path.GetFileName(strOutPutFile);
                        FtpWebRequest request = (FtpWebRequest)WebRequest.Create(host + "/" + userID + "/" + pdfID + jsonFolder + "/" + filename);

                        request.Credentials = new NetworkCredential(user, pass);
                        request.UseBinary = true;
                        request.UsePassive = true;
                        request.KeepAlive = true;
                        request.Method = WebRequestMethods.Ftp.DownloadFile;
                        using (FtpWebResponse response = request.GetResponse() as FtpWebResponse)
                        using (Stream ftpStream = response.GetResponseStream())
                        using (Stream fileStream = File.Create(strOutPutFile))
                        {
                            CopyStream(ftpStream, fileStream);

                        }
                        // Leaves the retry loop after the first complete copy.
                        break;
                    }
                    catch (Exception ex)
                    {
                        // A file cut short by a failed transfer is not kept, so the PDF is
                        // downloaded again on the next call.
                        File.Delete(strOutPutFile);
                        if (ex.Message.Contains("Unable to connect to the remote server") && i < 2)
                        {
                            Thread.Sleep(1000);
                        }
                        else
                        {
                            // The error is passed to the outer catch, which logs it, so callers
                            // never see a download failure except as a missing file.
                            throw ex;
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                // Logged in the folder passed by the caller, which is the PDF's folder in
                // GetPDFText.
                Log.OutputLog(strTargertFolder, ex.ToString());
            }

        }
        #endregion
        /// <summary>
        /// Copies the whole input in 8 KB blocks until Read returns 0; neither stream is closed
        /// here.
        /// </summary>
        private void CopyStream(Stream input, Stream output)
        {
            byte[] buffer = new byte[8192];
            int bytesRead;
            while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, bytesRead);
            }
        }
    }
}
