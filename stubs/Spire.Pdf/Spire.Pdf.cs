// Stand-in for Spire.Pdf, which no registry here serves: only the members PDFLib calls, handing on
// to PdfPig. Sizes and positions are in points with the origin at the page's top-left corner.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Spire.Pdf.General.Find;
using UglyToad.PdfPig.Content;

namespace Spire.Pdf
{
    public class PdfDocument : IDisposable
    {
        private UglyToad.PdfPig.PdfDocument document;

        public List<PdfPageBase> Pages { get; } = new List<PdfPageBase>();

        public void LoadFromFile(string fileName)
        {
            Close();
            document = UglyToad.PdfPig.PdfDocument.Open(fileName);
            foreach (Page page in document.GetPages())
            {
                Pages.Add(new PdfPageBase(page));
            }
        }

        public void Close()
        {
            Pages.Clear();
            document?.Dispose();
            document = null;
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class PdfPageBase
    {
        private readonly Page page;

        internal PdfPageBase(Page page)
        {
            this.page = page;
        }

        public SizeF Size => new SizeF((float)page.Width, (float)page.Height);

        /// <summary>
        /// One fragment per run of text as drawn on a line: letters that follow each other on the
        /// same baseline with no wider gap than a space.
        /// </summary>
        public PdfTextFindCollection FindAllText()
        {
            List<PdfTextFind> finds = new List<PdfTextFind>();
            StringBuilder text = new StringBuilder();
            RectangleF bounds = RectangleF.Empty;
            Letter last = null;
            foreach (Letter letter in page.Letters)
            {
                bool blank = string.IsNullOrWhiteSpace(letter.Value);
                if (last != null && (Math.Abs(letter.StartBaseLine.Y - last.StartBaseLine.Y) > last.PointSize / 4
                    || letter.StartBaseLine.X < last.StartBaseLine.X
                    || letter.StartBaseLine.X - last.EndBaseLine.X > last.PointSize / 2))
                {
                    AddFind(finds, text, bounds);
                    text.Clear();
                    bounds = RectangleF.Empty;
                }
                text.Append(letter.Value);
                if (!blank)
                {
                    RectangleF box = ToPage(letter);
                    bounds = bounds.IsEmpty ? box : RectangleF.Union(bounds, box);
                }
                last = letter;
            }
            AddFind(finds, text, bounds);
            return new PdfTextFindCollection(finds.ToArray());
        }

        /// <summary>
        /// The text of the fragments whose centre lies inside the area, a line each, top to bottom.
        /// </summary>
        public string ExtractText(RectangleF area)
        {
            List<PdfTextFind> inside = new List<PdfTextFind>();
            foreach (PdfTextFind find in FindAllText().Finds)
            {
                RectangleF b = find.TextBounds[0];
                if (area.Contains(b.Left + b.Width / 2, b.Top + b.Height / 2))
                {
                    inside.Add(find);
                }
            }
            inside.Sort((a, b) => a.Position.Y == b.Position.Y ? a.Position.X.CompareTo(b.Position.X) : a.Position.Y.CompareTo(b.Position.Y));
            StringBuilder text = new StringBuilder();
            PdfTextFind previous = null;
            foreach (PdfTextFind find in inside)
            {
                if (previous != null)
                {
                    text.Append(find.Position.Y >= previous.TextBounds[0].Bottom - 1 ? "\r\n" : " ");
                }
                text.Append(find.MatchText);
                previous = find;
            }
            return text.ToString();
        }

        private RectangleF ToPage(Letter letter)
        {
            var r = letter.GlyphRectangle;
            return new RectangleF((float)r.Left, (float)(page.Height - r.Top), (float)r.Width, (float)r.Height);
        }

        private static void AddFind(List<PdfTextFind> finds, StringBuilder text, RectangleF bounds)
        {
            if (text.ToString().Trim().Length > 0 && !bounds.IsEmpty)
            {
                finds.Add(new PdfTextFind(text.ToString(), bounds));
            }
        }
    }
}

namespace Spire.Pdf.General.Find
{
    public class PdfTextFindCollection
    {
        public PdfTextFind[] Finds { get; }

        public PdfTextFindCollection(PdfTextFind[] finds)
        {
            Finds = finds;
        }
    }

    public class PdfTextFind
    {
        public PdfTextFind(string matchText, RectangleF bounds)
        {
            MatchText = matchText;
            TextBounds = new List<RectangleF> { bounds };
        }

        public string MatchText { get; }

        public List<RectangleF> TextBounds { get; }

        public PointF Position => TextBounds[0].Location;

        public SizeF Size => TextBounds[0].Size;
    }
}
