// Stand-in for iTextSharp 5's text parser (iTextSharp.text.pdf.parser), which no registry here
// serves: the members ValvoNix calls. The PdfReader of iTextSharp.LGPLv2.Core is written out whole
// and its pages' real text is read by PdfPig.
using System.IO;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace iTextSharp.text.pdf.parser
{
    public interface ITextExtractionStrategy
    {
        string GetResultantText();
    }

    public class SimpleTextExtractionStrategy : ITextExtractionStrategy
    {
        private string text = "";

        internal void AppendText(string pageText)
        {
            text += pageText;
        }

        public string GetResultantText()
        {
            return text;
        }
    }

    public class PdfReaderContentParser
    {
        private readonly UglyToad.PdfPig.PdfDocument document;

        public PdfReaderContentParser(PdfReader reader)
        {
            MemoryStream output = new MemoryStream();
            PdfStamper stamper = new PdfStamper(reader, output);
            stamper.Close();
            document = UglyToad.PdfPig.PdfDocument.Open(output.ToArray());
        }

        public E ProcessContent<E>(int pageNumber, E strategy) where E : SimpleTextExtractionStrategy
        {
            strategy.AppendText(ContentOrderTextExtractor.GetText(document.GetPage(pageNumber)) + "\n");
            return strategy;
        }
    }
}
