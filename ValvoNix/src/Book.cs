/*
 * Represents one book file, local or from the web, and turns it into a readable text stream. The
 * format is chosen from the file name's extension when the book is built. openStream then picks a
 * reader for that format. The EPUB and PDF paths keep the opened file stream, and the EPUB reader,
 * in fields. Dispose must be called after reading those formats to release them. NickName gives
 * the URL-decoded name that is shown to users.
 */
using System;
using System.IO;
using System.Text;
using Sce.Pss.HighLevel.UI;
using Sce.Pss.Core;
using Sce.Pss.Core.Graphics;
using Sce.Pss.Core.Input;
using Sce.Pss.Core.Environment;
using eBdb;
using eBdb.EpubReader;

using ValvoNix;
using iTextSharp.text.pdf;
using iTextSharp.text;
using iTextSharp.text.pdf.parser;
using System.Web;

namespace ValvoNix
{
	public class Book
	{
		public int bookFormat{ get; private set;}
		
		/// <summary>
		/// The format codes are only compared for equality, so their values have no meaning beyond
		/// being distinct.
		/// </summary>
		public const int BOOKFORMAT_TXT = 0xf0f0f0f;
		public const int BOOKFORMAT_EPUB = 0xff3f0ff;
		public const int BOOKFORMAT_PDF = 0x33333333;
		public const int BOOKFORMAT_UNKNOWN = 0x00;


		public Book (string bookname, string bookpath, int booktype)
		{
			this.bookName = bookname;
			this.bookPath = bookpath;
			this.bookType = booktype;
			
			
			// Only all-lowercase or all-uppercase extensions match, so "a.Txt" falls through to
			// BOOKFORMAT_UNKNOWN.
			if (bookName.EndsWith (".txt") || bookName.EndsWith (".TXT")) {
				bookFormat = BOOKFORMAT_TXT;
			}else if(bookName.EndsWith(".epub") || bookName.EndsWith(".EPUB")){
				bookFormat = BOOKFORMAT_EPUB;
			}else if(bookName.EndsWith(".pdf") || bookName.EndsWith(".PDF")){
				bookFormat = BOOKFORMAT_PDF;
			}else{
				bookFormat = BOOKFORMAT_UNKNOWN;
			}
		}

		public override string ToString ()
		{
			string bType;
			switch (this.bookType) {
			case BOOK_LOCAL:
				bType = "localbook";
				break;
			case BOOK_NET:
				bType = "netbook";
				break;
			default:
				bType = "unknown";
				break;
			}
			return "Book name:" + this.NickName + " Book path:" + this.bookPath + " Book type:" + bType;
		}

		/// <summary>
		/// Returns null for an unknown format, so callers must check the result.
		/// </summary>
		public StreamReader openStream ()
		{
			if (bookFormat == BOOKFORMAT_TXT) {
				return File.OpenText (bookPath);
			} else if (bookFormat == BOOKFORMAT_EPUB) {
				// The stream and reader go into fields rather than a using block, because the
				// returned reader still depends on them until Dispose.
				fs = File.OpenRead (bookPath);
				epub = new Epub (fs);
				return epub.openStream ();
			} else if (bookFormat == BOOKFORMAT_PDF) {
				
					fs = File.OpenRead (bookPath);
				
							PdfReader iPdfReader = new PdfReader (fs);

							PdfReaderContentParser parser = new PdfReaderContentParser (iPdfReader);
							StringBuilder bulder = new StringBuilder ();

							GC.Collect();
							// Only the first 20 pages are extracted, and iText numbers pages from
							// 1. A 35-page PDF yields pages 1 to 20, while a 5-page PDF yields
							// pages 1 to 5.
							for (int i=1; i<=((iPdfReader.NumberOfPages<20)?iPdfReader.NumberOfPages:20) ; i++) {
								ITextExtractionStrategy strategy = parser.ProcessContent<SimpleTextExtractionStrategy> (i, new SimpleTextExtractionStrategy ());
								bulder.Append (strategy.GetResultantText ());
							}

						// The extracted text is re-encoded as UTF-8 in memory, so the caller gets
						// a StreamReader just as it does for the other formats.
						return new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(bulder.ToString())));
				
		
			}
			
			return null;
		}

		private string bookName;

		public string BookName {
			get {
				return bookName;
			}
			set {
				this.bookName = value;
			}
		}

		private string nickName;
		
		private string bookPath;

		public string BookePath {
			get {
				return bookPath;
			}
			set {
				bookPath = value;
			}
		}

		private int bookType;

		private FileInfo bookFileInfo;

		public  FileInfo BookFileInfo {
			get {
				return bookFileInfo;
			}
			set {
				// The value is dropped unless the type is already BOOK_LOCAL, so the type must be
				// set first; the constructor does this.
				if (this.bookType == Book.BOOK_LOCAL) {
					bookFileInfo = value;
				}
			}
		}

		public const int BOOK_LOCAL = 0xFF;
		public const int BOOK_NET = 0xFFFF;
		public const int BOOK_UNKNOWN = 0xFF0000;

		public enum BoookType
		{
			LocalBook = BOOK_LOCAL,
			NetBook = BOOK_NET,
			UnknownBook = BOOK_UNKNOWN,
		}

		private FileStream fs;
		private Epub epub;

		/// <summary>
		/// Safe to call when nothing was opened, because each field is null-checked.
		/// </summary>
		public void Dispose ()
		{
			if (epub != null) {
				epub.Dispose ();
			}
			if (fs != null) {
				fs.Close ();
				fs.Dispose ();
				GC.Collect ();
			}
			return;
		}

		public string NickName {
			get{
				// For example, a stored name of "a%20b.txt" is shown as "a b.txt".
				return HttpUtility.UrlDecode(this.bookName,Encoding.UTF8);	
			}
		}

		public int BookType {
			get {
				return bookType;
			}
			set {
				// Any value other than the two known types is stored as BOOK_UNKNOWN. The
				// constructor bypasses this setter and stores its argument as given.
				switch (value) {
				case BOOK_LOCAL:
					bookType = value;
					break;
				case BOOK_NET:
					bookType = value;
					break;
				default:
					bookType = BOOK_UNKNOWN;
					break;
				}
			}
		}

		public override bool Equals (object obj)
		{
			Book tmpBook = obj as Book;
			if (tmpBook == null) {
				return false;
			}
			// Two books are equal when both name and path match by ordinal string comparison; the
			// type is ignored.
			if (this.bookName.Equals (tmpBook.bookName) && this.bookPath.Equals (tmpBook.bookPath)) {
				return true;
			} 
				return false;
		}
	}
}
