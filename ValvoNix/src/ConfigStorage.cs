/*
 * Keeps app settings and per-book bookmarks (labels) as static in-memory collections, and saves
 * each to its own UTF-8 text file, one record per line with fields joined by a fixed separator
 * string. Settings are a string-to-string dictionary: typed getters parse on read, and setters
 * format values as text, with fonts and colors packing several parts joined by a second separator.
 * Loading adds to what is already in memory, and setters change only memory, so a write method
 * must run for changes to last. The static constructor creates the config folder before any file
 * is opened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Sce.Pss.Core;
using Sce.Pss.Core.Input;
using Sce.Pss.Core.Graphics;
using Sce.Pss.HighLevel.UI;
using Sce.Pss.Core.Imaging;

namespace ValvoNix
{
    public class ConfigStorage
    {
        public const String configFolder = "/Documents/ValvoNix/config";
        public const string labelconfig = "/Documents/ValvoNix/config/booklabel.bat";
        public const string gobalConfig = "/Documents/ValvoNix/config/gobalconfig.bat";
        /// <summary>
        /// Separates the fields of one line in either file; subSpilter separates the parts inside
        /// one value, such as the R, G, B and A of a stored color.
        /// </summary>
        public const string spilter = "|@?|";
        public const string subSpilter = "||x?||";

        public const string CONFIG_KEY_IS_CONFIGED = "isConfiged";
        public const string CONFIG_KEY_SERVER_ADDRESS = "serverAddress";
        public const string CONFIG_KEY_GOBAL_COLOR = "GobalColor";

        public const string CONFIG_KEY_PAGE_WIDTH = "PageWidth";
        public const string CONFIG_KEY_PAGE_HEIGHT = "PageHeight";
        public const string CONFIG_KEY_PAGE_TEXTCOLOR = "PageTextColor";
        public const string CONFIG_KEY_PAGE_FONT = "PageFont";
        public const string CONFIG_KEY_PAGE_ALLOWIMGBACKGROUND = "AllowimgBackgound";
        public const string CONFIG_KEY_PAGE_BACKGROUNDCOLOR = "PageBackGroundColor";
        public const string CONFIG_KEY_PAGE_BACKGROUNDIMAGE = "BackGroundImage";
        public const string CONFIG_KEY_LANGUAGE = "language";
        public const string CONFIG_KEY_ISFIRSTRUN = "firstRun";


        /// <summary>
        /// All bookmarks of all books, in insertion order; they are filtered and sorted per book on
        /// request.
        /// </summary>
        static List<BookLabel> bookLabels;
        /// <summary>
        /// Every setting as text, keyed by the CONFIG_KEY_ constants. The getters index it
        /// directly, so a missing key throws KeyNotFoundException, and callers check ContainsKey
        /// where a key may be absent.
        /// </summary>
        private static Dictionary<string, string> configurations;

        /// <summary>
        /// Runs once before any static member is first used, so the folder exists before either
        /// file is opened with a create mode.
        /// </summary>
        static ConfigStorage()
        {
            //checkfile         
            if (!Directory.Exists(configFolder))
            {
                Directory.CreateDirectory(configFolder);
            }
            bookLabels = new List<BookLabel>();
            configurations = new Dictionary<string, string>();
        }

        public static void loadGobalConfig()
        {
            // OpenOrCreate makes an empty file when none exists, so the loop reads no lines.
            FileStream fs = File.Open(gobalConfig, FileMode.OpenOrCreate, FileAccess.Read);
            StreamReader sr = new StreamReader(fs, Encoding.UTF8);
            string line = null;
            while ((line = sr.ReadLine()) != null)
            {
                // A line that doesn't split into exactly two parts comes back null and is skipped.
                String[] kv = parseConfig(line);
                if (kv != null)
                {
                    // Add throws ArgumentException on a key already present, so a repeated key in
                    // the file, or a second call to this method, ends in an exception.
                    configurations.Add(kv[0], kv[1]);
                }
            }
            sr.Close();
        }

        public static void writeGobalConfig()
        {
            // Create truncates the file, so the whole dictionary is rewritten; for example, the
            // PageWidth entry becomes PageWidth, the separator, then 960 on one line.
            FileStream fs = File.Open(gobalConfig, FileMode.Create, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
            foreach (KeyValuePair<string, string> cfg in configurations)
            {
                sw.WriteLine(cfg.Key + spilter + cfg.Value);
            }
            sw.Flush();
            sw.Close();
        }
        //int的读哦写
        public static int getIntValue(string key)
        {
            string s = configurations[key];
            int v = 0;
            // A value that isn't a valid integer leaves v at 0, so a bad entry reads as 0 instead
            // of throwing.
            int.TryParse(s, out v);
            return v;
        }
        public static string getStringValue(string key)
        {
            return configurations[key];
        }

        public static float getFloatValue(string key)
        {
            string s = configurations[key];
            float v = 0;
            float.TryParse(s, out v);
            return v;
        }
        public static Font getFont(string key)
        {
            string s = configurations[key];
            // Stored as a font path and a size joined by subSpilter; a value without exactly two
            // parts gives null, and a non-numeric size makes int.Parse throw.
            string[] fontstr = s.Split(new string[] { subSpilter }, StringSplitOptions.None);
            if (fontstr.Length == 2)
            {
                return new Font(fontstr[0], int.Parse(fontstr[1]), FontStyle.Regular);
            }
            return null;

        }
        public static Sce.Pss.HighLevel.UI.UIColor getColor(string key)
        {
            string s = configurations[key];
            // Four parts in R, G, B, A order, as setColor writes them; any other count gives fully
            // transparent black, and a non-numeric part makes float.Parse throw.
            string[] colorString = s.Split(new string[] { subSpilter }, StringSplitOptions.None);
            if (colorString.Length == 4)
            {
                return new UIColor(float.Parse(colorString[0]), float.Parse(colorString[1]), float.Parse(colorString[2]), float.Parse(colorString[3]));
            }
            return new UIColor(0, 0, 0, 0);
        }

        /// <summary>
        /// The setters insert or overwrite the in-memory value and always return true; nothing
        /// reaches disk until writeGobalConfig runs.
        /// </summary>
        public static bool setStringValue(string key, string svalue)
        {
            if (configurations.ContainsKey(key))
            {
                configurations[key] = svalue;
            }
            else
            {
                configurations.Add(key, svalue);
            }
            return true;
        }
        public static bool setIntValue(string key, int ivalue)
        {
            if (configurations.ContainsKey(key))
            {
                configurations[key] = "" + ivalue;
            }
            else
            {
                configurations.Add(key, "" + ivalue);
            }
            return true;
        }
        public static bool setFloatValue(string key, float fvalue)
        {
            if (configurations.ContainsKey(key))
            {
                configurations[key] = "" + fvalue;
            }
            else
            {
                configurations.Add(key, "" + fvalue);
            }
            return true;
        }

        public static bool setFont(string key, string fontPath, string fontSise)
        {
            // Path and size are joined by subSpilter, the layout that getFont splits apart.
            string value = fontPath + subSpilter + fontSise;
            if (configurations.ContainsKey(key))
            {
                configurations[key] = value;

            }
            else
            {
                configurations.Add(key, value);
            }
            return true;
        }
        public static bool setColor(string key, UIColor c)
        {
            // Each float is written with its default string conversion, the form that getColor
            // parses back.
            string value = "" + c.R + subSpilter + c.G + subSpilter + c.B + subSpilter + c.A;
            if (configurations.ContainsKey(key))
            {
                configurations[key] = value;
            }
            else
            {
                configurations.Add(key, value);
            }
            return true;
        }

        
        public static bool ContainsKey(string key)
        {
            return configurations.ContainsKey(key);
        }
        private static string[] parseConfig(string source)
        {
            // A line with a key, the separator and 960 splits into two items; a value that itself
            // contains the separator splits into three, and the line is dropped.
            string[] items = source.Split(new string[] { spilter }, StringSplitOptions.None);
            if (items != null)
                if (items.Length != 2)
                    return null;
            return items;
        }


        #region BookLable
        /// <summary>
        /// Labels are appended to bookLabels, so calling this twice loads every label twice.
        /// </summary>
        public static void loadLabelformFile()
        {
            FileStream fs = File.Open(labelconfig, FileMode.OpenOrCreate, FileAccess.Read);
            StreamReader sr = new StreamReader(fs, Encoding.UTF8);
            string line = null;
            while ((line = sr.ReadLine()) != null)
            {
                BookLabel l = parseStringToLabel(line);
                if (l != null)
                {
                    bookLabels.Add(l);
                }
            }
            sr.Close();
        }

        public static void writeLabeltoFile()
        {
            FileStream fs = File.Open(labelconfig, FileMode.Create, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
            foreach (BookLabel l in bookLabels)
            {
                // Each label becomes one line in the five-field layout that parseStringToLabel
                // reads back.
                sw.WriteLine(l.ToString());
            }
            sw.Flush();
            sw.Close();
        }
        private static BookLabel parseStringToLabel(string source)
        {
            try
            {
                // The fields come in ToString order: page, percent, book name, preview, add time.
                // Any other count rejects the line.
                string[] items = source.Split(new string[] { spilter }, StringSplitOptions.None);
                if (items.Length != 5) { return null; }
                BookLabel b = new BookLabel();
                int recordPage = -1;
                bool b1 = int.TryParse(items[0], out recordPage);
                if (!b1) { return null; }
                b.recordPage = recordPage;

                float percent = -1;
                bool b2 = float.TryParse(items[1], out percent);
                if (!b2) { return null; }
                b.percent = percent;

                // An empty name, preview or time rejects the whole line.
                if (items[2] == null | items[2].Equals("")) { return null; }
                b.bookname = items[2];

                if (items[3] == null | items[3].Equals("")) { return null; }
                b.preview = items[3];

                if (items[4] == null | items[4].Equals("")) { return null; }
                // Convert.ToDateTime reads the text that DateTime.ToString wrote, both in the
                // current culture; text it can't parse throws into the catch below, and the line
                // is dropped.
                DateTime dt = Convert.ToDateTime(items[4]);
                b.addtime = dt;
                return b;
            }
            catch (Exception)
            {
                // Any failure drops only this line, because loadLabelformFile skips a null result.
                return null;
            }
        }


        /// <summary>
        /// One bookmark: a page and progress percentage in a book identified by its name, a preview
        /// snippet, and the time it was added.
        /// </summary>
        public class BookLabel
        {
            public int recordPage;
            public float percent;
            public String bookname;
            public String preview;
            public DateTime addtime;
            public override String ToString()
            {
                return recordPage + spilter + percent + spilter + bookname + spilter + preview + spilter + addtime.ToString();
            }

            //等于,名字，记录位置和预览文字，相同就可以认为是一样的
            public override bool Equals(Object o)
            {
                // Two labels match when page, book name and preview all agree; percent and add
                // time are ignored, so marking the same spot again counts as the same label.
                if (o == null)
                    return false;
                BookLabel obj = o as BookLabel;
                if (obj == null)
                    return false;
                if (obj == this)
                    return true;
                else if (obj.recordPage == recordPage && obj.bookname.Equals(bookname) && obj.preview.Equals(preview))
                    return true;
                return false;
            }

            public static int Compare(BookLabel l1, BookLabel l2)
            {
                // The arguments are swapped so a later add time sorts first, which puts the newest
                // label at the front.
                return DateTime.Compare(l2.addtime, l1.addtime);
            }
        }


        /// <summary>
        /// Replaces any stored label equal by page, name and preview with a new one stamped with
        /// the current time. It returns null when it replaced a label and the new label when the
        /// spot was new, so callers can tell the two cases apart.
        /// </summary>
        public static BookLabel addLabel(Book b, int cureentPage, float percent, string preview)
        {
            BookLabel l = new BookLabel();
            l.bookname = b.NickName;
            l.recordPage = cureentPage;
            l.percent = percent;
            l.preview = preview;
            l.addtime = DateTime.Now;
            bool ret = false;
            foreach (BookLabel bl in bookLabels)
            {
                if (bl.Equals(l))
                {
                    bookLabels.Remove(bl);
                    ret = true;
                    // Leaving right after Remove keeps the foreach from continuing over a list
                    // that just changed, which would throw; at most one match is removed.
                    break;
                }
            }
            // The new label always goes at the end, whether or not it replaced an old one.
            bookLabels.Add(l);
            if (ret)
            {
                return null;
            }
            return l;
        }

        public static List<BookLabel> getBookLabel(Book b)
        {
            List<BookLabel> ret = new List<BookLabel>();
            foreach (BookLabel l in bookLabels)
            {
                if (l.bookname.Equals(b.NickName))
                {
                    ret.Add(l);
                }
            }
            // Labels are matched by NickName and sorted newest first by BookLabel.Compare; the
            // result is a new list, so changing it leaves the stored labels alone.
            ret.Sort(BookLabel.Compare);
            return ret;
        }

        //删除无效话，返回没有的状态，使用时需要判断是否是已存在
        public static bool deleteLabel(BookLabel b)
        {
            // List.Remove uses BookLabel.Equals, so this removes the first label with the same
            // page, name and preview, not necessarily this instance; it returns false when none
            // matches.
            return bookLabels.Remove(b);
        }
        //删除一本书中的所以标签
        public static bool deleteLabelofOneBook(Book b)
        {
            // Building a new list avoids removing from bookLabels while enumerating it; the method
            // returns true even when the book had no labels.
            List<BookLabel> newList = new List<BookLabel>();
            foreach (BookLabel l in bookLabels)
            {
                if (!l.bookname.Equals(b.NickName))
                {
                    newList.Add(l);
                }
            }
            bookLabels = newList;
            return true;
        }
        #endregion



    }
}
