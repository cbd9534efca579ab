/*
 * Combines the web and local book lists into one list, with web books first and local books after.
 * Each sync or delete call forwards to the matching manager, then rebuilds the combined list with
 * an empty URL and no web refresh. So the web list is reused as cached, while the local folder is
 * rescanned every time. The two count properties are updated on every rebuild.
 */
using System;
using System.Collections.Generic;
using Sce.Pss.HighLevel.UI;
using Sce.Pss.Core;
using Sce.Pss.Core.Graphics;
using Sce.Pss.Core.Input;
using Sce.Pss.Core.Environment;
using ValvoNix;
namespace ValvoNix
{
	public class BookManager
	{
		private List<Book> allBooks;

		public List<Book> AllBooks {
			get {
				return allBooks;
			}
		}
		
		private int localBookNum;
		
		private int webBookNum;

		public int LocalBookNum {
			get {
				return localBookNum;
			}
		}

		public int WebBookNum {
			get {
				return webBookNum;
			}
		}
		
		private LocalBookManager localReader;
		
		private WebBookManager webSyncer;
		
		private string basicurl;

		public string BookUrl {
			get {
				return basicurl;
			}
			set {
				basicurl = value;
			}
		}

		public BookManager (LocalBookManager localReader, WebBookManager webSyncer)
		{
			this.localReader = localReader;
			this.webSyncer = webSyncer;
			allBooks = new List<Book> ();
		}

		/// <summary>
		/// Updates localBookNum as a side effect, so LocalBookNum reflects the last call made here.
		/// </summary>
		public List<Book> obtainLocalBooks (bool needRefresh)
		{
			
			List<Book> _tmplocalBooks = localReader.RefreshBooks (needRefresh);
			
			this.localBookNum = _tmplocalBooks.Count;
			
			return _tmplocalBooks;
		}

		public bool obtainAllBooks (String url, bool needRefresh)
		{
			// An empty URL keeps the previous basicurl, which lets the sync and delete methods
			// rebuild without knowing the URL.
			if (!url.Equals ("")) {
				basicurl = url;
			}
			allBooks.Clear ();
			List<Book> _tmpWebBooks;
			
			// When needRefresh is false, the web manager's cached list is used and nothing is
			// fetched.
			if (needRefresh) {
				_tmpWebBooks = webSyncer.refreshBooks (this.basicurl);
			} else {
				_tmpWebBooks = webSyncer.WebBooks;
			}
			
			this.webBookNum = _tmpWebBooks.Count;
			allBooks.AddRange (_tmpWebBooks);

			// Local books are always rescanned, whatever needRefresh is.
			List<Book> _tmpLocalBooks = obtainLocalBooks (true);
			
			allBooks.AddRange (_tmpLocalBooks);
			return true;
		}

		public bool syncAll ()
		{
			int result = webSyncer.syncAllBooks ();
			
			this.obtainAllBooks ("", false);
			
			// The rebuild runs even when the sync fails, and the result code is checked only
			// afterwards.
			return result == WebBookManager.IMPORT_SUCCESSFUL;
		}

		public bool syncSelected (Book b)
		{
			int result = webSyncer.syncSelectedBooks (b);
			
			this.obtainAllBooks ("", false);
			
			return result == WebBookManager.IMPORT_SUCCESSFUL;
		}

		public bool deleteAll ()
		{
			bool result = localReader.deleteAllBooks ();
			
			this.obtainAllBooks ("", false);
			
			return result;
		}

		public bool deleteSingle (Book b)
		{
			bool result = localReader.deleteSingleBook (b);
			
			this.obtainAllBooks ("", false);
			
			return result;
		}
	}
}
