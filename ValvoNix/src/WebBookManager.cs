/*
 * Fetches a book list from a web server and downloads the listed books into
 * LocalBookManager.folderPath. refreshBooks reads the list at baseUrl, makes a BOOK_NET Book for
 * each name with path baseUrl + "/" + name, and caches them in webBooks. syncSelectedBooks
 * downloads one book and syncAllBooks downloads every cached book, so refreshBooks must run first
 * or syncAllBooks writes nothing. Each download is a GET with a 5-second timeout: text through a
 * StreamReader, everything else through a BinaryReader. If a write fails after the file was
 * opened, the partly written file is deleted and the exception goes up to the caller.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Net;
using Sce.Pss.HighLevel.UI;
using Sce.Pss.Core;
using Sce.Pss.Core.Graphics;
using Sce.Pss.Core.Input;
using Sce.Pss.Core.Environment;
using ValvoNix;

namespace ValvoNix
{
	/// <summary>
	/// Reads the server's book list and copies listed books into the local folder.
	/// </summary>
	public class WebBookManager
	{
		/// <summary>
		/// Callers get IMPORT_FAIL both for a book that is not BOOK_NET and for any exception
		/// during download or write, which is logged rather than thrown.
		/// </summary>
		public int syncSelectedBooks ( Book b)
		{
			
			if(b.BookType != Book.BOOK_NET){
				return IMPORT_FAIL;
			}
			
			try {
				this.writeSelectedBookToStoreage ( b);
				return IMPORT_SUCCESSFUL;
			} catch (Exception e) {
				System.Console.WriteLine(e.ToString());
				return IMPORT_FAIL;
			}
		}
		
		
		private string t_currentDoloadItem;
		private float t_downloadpercent;
		
		public const int IMPORT_SUCCESSFUL = 0x0f;
		public const int IMPORT_FAIL = 0xff;
		public const int IMPORT_UNKNOWN = 0;
		
		private long t_totalLength;
		private long t_downloadedLength;
	
		private string baseUrl;

		public string BaseUrl {
			get {
				return baseUrl;
			}
			set {
				baseUrl = value;
			}
		}

		private List<string> bookNames;
		private List<string> bookPaths;
		private List<Book> webBooks;

		public List<Book> WebBooks {
			get {
				return webBooks;
			}
		}

		/// <summary>
		/// The lists start empty, so WebBooks is an empty list rather than null before the first
		/// refresh, and BookManager can read its Count safely.
		/// </summary>
		public WebBookManager ()
		{
			this.bookNames = new List<string> ();
			this.bookPaths = new List<string> ();
			this.webBooks = new List<Book> ();
		}

		/// <summary>
		/// webBooks is replaced only after getBookList returns, so a failed list fetch leaves the
		/// previous cached list in place. Example: base "B" and listed name "a.txt" give path
		/// "B/a.txt".
		/// </summary>
		public List<Book> refreshBooks (String baseUrl)
		{
			
			this.baseUrl = baseUrl;
			this.bookNames = getBookList (baseUrl);
			webBooks = new List<Book> ();
			if (bookNames != null) {
				foreach (string s in bookNames) {
					string url = baseUrl + "/" + s;
					bookPaths.Add (url);
				Console.WriteLine("Path:"+url+" Name:"+System.Web.HttpUtility.UrlDecode(s,System.Text.Encoding.UTF8));
					Book b = new Book (s, url, Book.BOOK_NET);
					webBooks.Add (b);
				}
			}
			return webBooks;
		}


		/// <summary>
		/// Unlike syncSelectedBooks, a failure here is rethrown rather than returned as
		/// IMPORT_FAIL.
		/// </summary>
		public int syncAllBooks ()
		{
			try {
				this.writeAllBookToStoreage ();
				return IMPORT_SUCCESSFUL;
			} catch (Exception e) {
				Console.WriteLine (e.ToString ());
				throw e;
			}
		}

		/// <summary>
		/// The names are kept in bookNames and also returned.
		/// </summary>
		private List<String> getBookList (String url) 
		{
			try{
				StreamReader sr = getWebData (url);
				List<String> booklist = new List<String>();
				String s;
				// Reading stops at the first empty line as well as at the end of the stream.
				while((s=sr.ReadLine())!=null && !s.Equals("")){
					booklist.Add(s);
				}
				
				bookNames = booklist;
				sr.Close();
				return booklist;
			}catch(Exception e){
				throw e;
			}

	
		}
		
	

		//save to hardDisk
		private bool writeAllBookToStoreage ()
		{
			// The first book that throws stops the loop, and books already written before it stay
			// on disk.
			foreach (Book b in webBooks) {
				this.writeSelectedBookToStoreage (b);
			}

			return true;
		}
		
		
		
		//save to hardDisk
		private bool writeSelectedBookToStoreage (Book b)
		{
			// A local or unknown book returns false without any network access.
			if(b.BookType == Book.BOOK_NET){
				string bookpath = b.BookePath;					
				// Text files are copied line by line as UTF-8. Every other format, including
				// unknown, is copied as raw bytes.
				if(b.bookFormat == Book.BOOKFORMAT_TXT){
					StreamReader sr = getWebData (bookpath);
					try {
						storetoLocal (b.BookName, sr);
					} finally {
						sr.Close ();
					}
				}else { 
					
				BinaryReader br = getWebBinData (bookpath);
				try {
					storetoLocal (b.BookName, br);
				} finally {
					br.Close ();
				}
				}
			return true;
			}else{
				return false;
			}
		}

		/// <summary>
		/// Rejects names that resolve outside folderPath, such as ones containing "../". The name
		/// comes from the server listing.
		/// </summary>
		private static string localPathFor (string bookname)
		{
			string path = LocalBookManager.folderPath;
			string b = path + "/" + bookname;
			// The folder prefix ends with a separator, so a sibling folder also fails the check.
			// For example, "/Documents/ValvoNixOther/x" does not start with
			// "/Documents/ValvoNix/".
			string folder = Path.GetFullPath (path).TrimEnd ('/', Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string full = Path.GetFullPath (b);
			if (!full.StartsWith (folder, StringComparison.Ordinal)) {
				throw new IOException ("Invalid book name: " + bookname);
			}
			return b;
		}

		private bool storetoLocal ( string bookname, StreamReader reader)
		{
			string b = localPathFor (bookname);
			FileStream fs = null;
			try {
				
				// FileMode.Create truncates an existing file of the same name, so syncing again
				// overwrites the local copy.
				fs = File.Open (b, FileMode.Create);
				
				StreamWriter sw = new StreamWriter (fs);

				string line;
				//copy
				while ((line=reader.ReadLine ()) != null) {
					// ReadLine strips line endings, so each line gets "\n" back. "\r\n" text comes
					// out with "\n" only, and the last line always ends with a newline.
					line += "\n";
					sw.Write (line);
				}

				sw.Flush ();
				sw.Close ();
				return true;
				
			} catch (Exception e) {
				Console.WriteLine (e.ToString ());
				if (fs != null) {
					fs.Close ();
					File.Delete (b);
				}
				throw e;
			}
		}
		
		private bool storetoLocal ( string bookname, BinaryReader reader)
		{
			string b = localPathFor (bookname);
			FileStream fs = null;
			try {
				
				fs = File.Open (b, FileMode.Create);
				
				BinaryWriter bw = new BinaryWriter (fs);

				// The loop stops when Read returns 0 at the end of the stream. Only the bytes
				// actually read are written, so a final partial chunk is copied exactly.
				byte[] buffer = new byte[2048];
				int read=0;
				
				//copy
				while ((read = reader.Read (buffer, 0, 2048)) !=0 ) {
					bw.Write (buffer, 0, read);
					bw.Flush();
				}

				bw.Flush ();
				bw.Close ();
				return true;
				
			} catch (Exception e) {
				Console.WriteLine (e.ToString ());
				if (fs != null) {
					fs.Close ();
					File.Delete (b);
				}
					throw e;
			}
		}
		
		private static StreamReader getWebData (string url)
		{
			try {
				Encoding encoding = Encoding.UTF8;
				WebRequest wReq = System.Net.WebRequest.Create (url);
				//set time-out
				wReq.Timeout = 5000;
				wReq.Method = "GET";
				WebResponse wRsp = wReq.GetResponse ();
				
				Stream respStream = wRsp.GetResponseStream ();
				// The text is decoded as UTF-8 whatever the server reports.
				StreamReader sr = new StreamReader (respStream, encoding);
				
				// The returned reader wraps the live response stream, so the caller must close it,
				// as writeSelectedBookToStoreage and getBookList do.
				return sr;
			} catch (Exception e) {
				Console.WriteLine (e.ToString ());
				throw e;
			}
		}
		private static  BinaryReader getWebBinData(string url){
			try{
				WebRequest wReq = System.Net.WebRequest.Create (url);
				//set time-out
				wReq.Timeout = 5000;
				wReq.Method = "GET";
				WebResponse wRsp = wReq.GetResponse ();
				
				Stream respStream = wRsp.GetResponseStream ();
				BinaryReader sr = new BinaryReader(respStream);
				
				return sr;
			}catch(Exception e){
				Console.WriteLine(e.ToString());
				throw e;
			}
		}
	}
}
