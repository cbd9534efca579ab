/*
 * Splits a book's text stream into pages on a background thread and serves them by index from a
 * dictionary guarded by a lock. initializeBook clears threadTrigger to stop any running split and
 * waits for it. It then resets the per-book state from the configured page height and font, and
 * starts speratetoPage, which calls readContent until the stream ends. readContent fills each page
 * up to a character budget and a line budget, and carries the cut-off tail of a line into the next
 * page through prevBreakstring. Callers fetch pages with requestPageContent and bookmark them with
 * addBookLabel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Sce.Pss.Core.Imaging;
using System.Threading;

namespace ValvoNix
{
    /// <summary>
    /// Splits the current book into pages on a thread of its own; readers should check IsLoaded
    /// before relying on MaxPage or the page count.
    /// </summary>
    public class TxtBookPageManager
    {
        /// <summary>
        /// This is the character budget for one page: readContent cuts any line that would pass it
        /// and carries the rest over to the next page.
        /// </summary>
        public const int MAXWORDS = 1100;
        /// <summary>
        /// Line budget for a page, checked by readContent's loop; derived from page height and font
        /// size.
        /// </summary>
        private int pageColnum = 0;
        /// <summary>
        /// Number of characters counted as one display line, both for charging short lines and for
        /// counting the lines a long one wraps into.
        /// </summary>
        private int wordperCol = 0;
        private Dictionary<int, string> pageContentMaps;
        /// <summary>
        /// Holds the tail of a line that was cut at the end of the previous page; it is consumed
        /// before the next line is read from the stream.
        /// </summary>
        private string prevBreakstring;
        private Book currentBook;
        private bool isLoaded;
        private Thread genPageThread;
        /// <summary>
        /// Clearing this asks the split thread to stop after its current page; resetAllStates sets
        /// it back to true.
        /// </summary>
        public bool threadTrigger;
        /// <summary>
        /// Stays -1 until the split reaches the end of the stream, then holds the index of the last
        /// page.
        /// </summary>
        private int maxPage;

        public Book CurrentBook
        {
            get
            {
                return currentBook;
            }
        }

        public int MaxPage
        {
            get
            {
                return maxPage;
            }
        }

        public bool IsLoaded
        {
            get
            {
                return isLoaded;
            }
        }

        public TxtBookPageManager()
        {
        }

        public TxtBookPageManager( Book currentBook )
        {
            initializeBook( currentBook );
        }

        /// <summary>
        /// Stops and waits for an earlier split, then clears all state before starting the split,
        /// so pages from an earlier book never mix with this one.
        /// </summary>
        public void initializeBook( Book currentBook )
        {
            System.GC.Collect();
            threadTrigger = false;
            if ( genPageThread != null )
            {
                // The flag was cleared just before this, so the old thread leaves its loop and
                // Join returns; the state is reset only afterwards, so the old thread cannot touch
                // the new book's fields.
                genPageThread.Join();
            }
            this.currentBook = currentBook;
            resetAllStates();
            genPageThread = new Thread( speratetoPage );
            // As a background thread, it does not keep the process alive at exit.
            genPageThread.IsBackground = true;
            genPageThread.Start();
        }

        public void resetAllStates()
        {
            int height = ConfigStorage.getIntValue( ConfigStorage.CONFIG_KEY_PAGE_HEIGHT );
            Font font = ConfigStorage.getFont( ConfigStorage.CONFIG_KEY_PAGE_FONT );
            // For example, a height of 544 with font size 24 gives 544/24 - 1 = 21; integer
            // division drops the remainder, and the font size must not be zero.
            pageColnum = height / font.Size - 1;
            // With font size 24 this gives 850/24 - 1 = 34 characters per line.
            wordperCol = 850 / font.Size - 1;
            isLoaded = false;
            prevBreakstring = "";
            pageContentMaps = new Dictionary<int, string>();
            maxPage = -1;
            // Set last so the new split runs; initializeBook cleared it only to stop the old
            // thread.
            threadTrigger = true;
        }

        public void speratetoPage( System.Object state )
        {
            // Reading starts at the beginning of the stream, and pages are numbered from 0 in the
            // order they are read.
            StreamReader reader = currentBook.openStream();
            int currentPage = 0;
            while ( threadTrigger )
            {
                string pageContent = readContent( reader );
                if ( pageContent == null )
                {
                    break;
                }
                // This lock is shared with requestPageContent, because other threads read the
                // dictionary while pages are being added.
                lock ( pageContentMaps )
                {
                    pageContentMaps.Add( currentPage, pageContent );
                }
                currentPage++;
            }
            // When the split is stopped, this is skipped, and maxPage stays -1 unless readContent
            // has already reached the end of the stream.
            if ( threadTrigger )
            {
                // At the end of the stream, currentPage equals the page count, so the last index
                // is one less; this overwrites the count that readContent stored.
                maxPage = currentPage - 1;
            }
            reader.Close();
            // This is set even after a stop, so IsLoaded means the thread has finished, not that
            // every page exists.
            isLoaded = true;
            Console.WriteLine( "page num" + pageContentMaps.Count );
        }

        /// <summary>
        /// Joins non-empty lines with '\n' until either budget is used up, and returns null only
        /// when the stream ends with nothing gathered.
        /// </summary>
        private string readContent( StreamReader sr )
        {
            string page = "";
            int totalWords = MAXWORDS;
            int currentWords = page.Length;
            int currentColnums = 0;
            while ( currentWords < totalWords && currentColnums <= pageColnum )
            {
                string line;
                if ( !prevBreakstring.Equals( "" ) )
                {
                    line = prevBreakstring;
                    prevBreakstring = "";
                }
                else
                {
                    line = sr.ReadLine();
                }

                // At the end of the stream a partly filled page is still returned; an empty one
                // becomes null, which ends speratetoPage's loop.
                if ( line == null )
                {
                    maxPage = pageContentMaps.Count;
                    if ( !page.Equals( "" ) )
                    {
                        break;
                    }
                    page = null;
                    break;
                }
                // Empty lines are skipped and use none of either budget.
                if ( !line.Equals( "" ) )
                {
                    string subString = "";
                    if ( line.Length < totalWords - currentWords )
                    {
                        // A short line is charged a whole line's width. For example, with
                        // wordperCol 34, a 10-character line adds 34 characters and 10/34 + 1 = 1
                        // line, and a 70-character line adds 70 characters and 3 lines.
                        if ( line.Length <= wordperCol )
                        {
                            currentWords += wordperCol;
                        }
                        else
                        {
                            currentWords += line.Length;
                        }
                        subString = line;
                        currentColnums += subString.Length / wordperCol + 1;
                    }
                    else
                    {
                        // If the line is too long for what is left, exactly the remainder is taken
                        // and the budget is filled, which ends the loop. For example, with 1000
                        // characters used, a 150-character line keeps 100 and carries 50 over.
                        subString = line.Substring( 0, totalWords - currentWords );
                        prevBreakstring = line.Substring( totalWords - currentWords );
                        currentWords = totalWords;
                        currentColnums += subString.Length / wordperCol + 1;
                    }
                    if ( !page.Equals( "" ) )
                    {
                        page = page + '\n' + subString;
                    }
                    else
                    {
                        page = subString;
                    }
                }
            }
            return page;
        }

        public ConfigStorage.BookLabel addBookLabel( int currentPage )
        {
            string pageContent = requestPageContent( currentPage );
            // This is null when the page has not been split yet.
            if ( pageContent == null )
            {
                return null;
            }
            // The bookmark snippet is the first 30 characters at most, with line breaks flattened
            // to spaces.
            pageContent = pageContent.Substring( 0, Math.Min( 30, pageContent.Length ) );
            pageContent = pageContent.Replace( "\n", " " );
            // The position ratio assumes maxPage is already set: for example, page 10 with maxPage
            // 40 gives 0.25.
            return ConfigStorage.addLabel( currentBook, currentPage, (float)currentPage / maxPage, pageContent );
        }

        public TxtBookPage requestPages( int pageIdx )
        {
            return null;
        }

        public string requestPageContent( int pageIdx )
        {
            lock ( pageContentMaps )
            {
                // A missing index gives null instead of an exception, so callers can poll for
                // pages that are still being split.
                return pageContentMaps.ContainsKey( pageIdx ) ? pageContentMaps[pageIdx] : null;
            }
        }

        ~TxtBookPageManager()
        {
            Console.WriteLine( "TxtBookPageManager end~" );
            // The finalizer aborts a split thread that is still running.
            if ( genPageThread != null && genPageThread.IsAlive )
            {
                genPageThread.Abort();
            }
            genPageThread = null;
        }

    }
}
