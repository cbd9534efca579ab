// Stand-in for eBdb.EpubReader, which no registry here serves: the members ValvoNix calls, handing
// on to VersOne.Epub. openStream gives the book's text in reading order, a paragraph a line.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using VersOne.Epub;

namespace eBdb.EpubReader
{
    public class Epub : IDisposable
    {
        private readonly EpubBook book;

        public Epub(Stream stream)
        {
            book = VersOne.Epub.EpubReader.ReadBook(stream);
        }

        public StreamReader openStream()
        {
            StringBuilder text = new StringBuilder();
            foreach (EpubLocalTextContentFile file in book.ReadingOrder)
            {
                string html = Regex.Replace(file.Content, @"<head.*?</head>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                html = Regex.Replace(html, @"</(p|div|h\d|li)>|<br\s*/?>", "\n", RegexOptions.IgnoreCase);
                foreach (string line in WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", "")).Split('\n'))
                {
                    if (line.Trim().Length > 0)
                    {
                        text.Append(line.Trim()).Append('\n');
                    }
                }
            }
            return new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(text.ToString())), Encoding.UTF8);
        }

        public void Dispose()
        {
        }
    }
}
