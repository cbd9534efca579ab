/*
 * Owns the local books folder. When the folder is missing, it creates it and copies in three
 * sample files. RefreshBooks scans the folder, keeps names that end in txt, epub or pdf in either
 * letter case, and wraps each one as a local Book. The delete methods remove the file and its
 * labels through ConfigStorage, then rescan so that LocalBooks matches the disk.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Sce.Pss.HighLevel.UI;
using Sce.Pss.Core;
using Sce.Pss.Core.Graphics;
using Sce.Pss.Core.Input;
using Sce.Pss.Core.Environment;
using ValvoNix;

using eBdb;
namespace ValvoNix
{
	public class LocalBookManager
	{
		
		public const string folderPath = "/Documents/ValvoNix";
		
		public LocalBookManager(){
		
		}
		
		/// <summary>
		/// Runs once before the class is first used. The samples are copied only when the folder
		/// itself is missing, so deleting single samples does not bring them back.
		/// </summary>
		static  LocalBookManager(){
			
			if (!Directory.Exists (folderPath)) {
				
				
				Directory.CreateDirectory (folderPath);
				
				File.Copy("/Application/sample/valvonix.pdf","/Documents/ValvoNix/ValvoNix.pdf");
				File.Copy("/Application/sample/sample.txt","/Documents/ValvoNix/%E7%BA%A2%E6%A5%BC%E6%A2%A6.txt");
				File.Copy("/Application/sample/sgyy.epub","/Documents/ValvoNix/%E4%B8%89%E5%9B%BD%E6%BC%94%E4%B9%89.epub");
			}
		}
		
		
		private bool isTest = false;
		
		private FileInfo[] existFileInfo;
		
		private List<Book> localBooks;

		public List<Book> LocalBooks {
			get {
				return localBooks;
			}
		}



		private int testfilenum;
		private String testfilepattern;

		/// <summary>
		/// Writes the UTF-8 bytes of fc to a new file in the folder, but only if no file of that
		/// name exists.
		/// </summary>
		private void TEST_creatFile (string testfile, string fc)
		{
			if (!(File.Exists (LocalBookManager.folderPath + "/" + testfile))) {
				
				using (FileStream fs = File.Open(LocalBookManager.folderPath + "/" + testfile,FileMode.Create)) {
					byte[] data = System.Text.Encoding.UTF8.GetBytes(fc);
					int len = data.Length;
					fs.SetLength(len);
					
					fs.Write(data,0,len);
					fs.Close();
				}
				
			}
		}

		public void TEST_deleteFile ()
		{
			// Deletes the files named testfilepattern followed by 0 up to testfilenum minus 1, and
			// only when isTest is true.
			if (isTest) {
				for (int i=0; i<testfilenum; i++) {
					File.Delete (LocalBookManager.folderPath + "/" + testfilepattern + i);
				}
			}
		}

		/// <summary>
		/// With needRefresh false, the list from the last scan is returned, which is null before
		/// the first true call.
		/// </summary>
		public List<Book> RefreshBooks (bool needRefresh)
		{
			if (needRefresh) {
				DirectoryInfo folder = new DirectoryInfo (LocalBookManager.folderPath);

				existFileInfo = folder.GetFiles ();

				String[] existFileNames = getFileNameList ();
				
				String[] filePathList = getFilePathList ();

				localBooks = new List<Book> ();

				// Names and paths are built by the same filter over the same existFileInfo, so
				// index i refers to the same file in both arrays.
				for (int i=0; i<existFileNames.Length; i++) {
					Book tb = new Book (existFileNames [i], filePathList [i], Book.BOOK_LOCAL);
					tb.BookFileInfo = new FileInfo (filePathList [i]);

					localBooks.Add (tb);
				}
			}

			return localBooks;
		}

		/// <summary>
		/// Does not rescan, so the indexes used by deleteAllBooks stay valid during its loop.
		/// </summary>
		private bool deleteSingleBook (int index)
		{
			
			Book delBook = localBooks [index];
				try {
					File.Delete (delBook.BookePath);
					ConfigStorage.deleteLabelofOneBook(delBook);
					return true;
				} catch (Exception ex) {
					throw ex;
				}
		}


		public bool deleteSingleBook (Book b)
		{
			// Non-local books return false, and nothing is deleted.
			if (b.BookType == Book.BOOK_LOCAL) {
				try {
					File.Delete (b.BookePath);
					ConfigStorage.deleteLabelofOneBook(b);
					return true;
				} catch (Exception ex) {
					throw ex;
				}finally{
					// Rescans even when the delete throws, so the cached list is rebuilt either
					// way.
					this.RefreshBooks(true);
				}
			}

			return false;
		}

		public bool deleteAllBooks ()
		{
			try{
			// Rescans first so the loop runs over the current folder contents.
			this.RefreshBooks (true);
			for (int i=0; i<this.localBooks.Count; i++) {
				this.deleteSingleBook(i);
			}
				return true;
			}catch(Exception e){
					
				System.Console.WriteLine(e.ToString());
				// Any failure is logged and reported as false. Files deleted before the failure
				// stay deleted.
				return false;
			}finally{
					this.RefreshBooks(true);
				}
		}

		private string[] getFilePathList ()
		{
			List<string> filepaths = new List<string> ();
			foreach (FileInfo finfo in existFileInfo) {
				// The match is on the name's ending without a dot, so a name such as "abctxt"
				// passes here, yet Book classifies it as an unknown format.
				if (finfo.Name.EndsWith ("txt") || finfo.Name.EndsWith ("TXT") || finfo.Name.EndsWith ("epub") || finfo.Name.EndsWith ("EPUB") || finfo.Name.EndsWith ("PDF") || finfo.Name.EndsWith ("pdf")) {
					filepaths.Add (LocalBookManager.folderPath + "/" + finfo.Name);
				}
			}

			return filepaths.ToArray ();
		}

		private string[] getFileNameList ()
		{
			List<string> filenames = new List<string> ();
			foreach (FileInfo finfo in existFileInfo) {
				if (finfo.Name.EndsWith ("txt") || finfo.Name.EndsWith ("TXT") || finfo.Name.EndsWith ("epub") || finfo.Name.EndsWith ("EPUB") || finfo.Name.EndsWith ("PDF") || finfo.Name.EndsWith ("pdf")) {
					filenames.Add (finfo.Name);
				}
			}

			return filenames.ToArray ();
		}
	}
}
