/*
 * Plain data classes describe a PDF document as a tree: a file holds pages, a page holds labels,
 * and each label carries its text fields and a box made of float points. Item holds a separate
 * integer vertical span.
 */
using System.Collections.Generic;

namespace PDFLib
{
    public class Point
    {
        public float x { get; set; }
        public float y { get; set; }

    }

    public class label
    {
        public string LID { get; set; }
        public string SID { get; set; }
        public string SECID { get; set; }
        public string labelName { get; set; }
        public string labelType { get; set; }
        public string labelFileName { get; set; }
        public string labelStepType { get; set; }
        /// <summary>
        /// The box is a list of points, and nothing here fixes their count or order.
        /// </summary>
        public List<Point> labelBox { get; set; }
        public string labelValue { get; set; }
    }
    public class page
    {
        public string PID { get; set; }
        public int pageNo { get; set; }
        public List<label> labels { get; set; }
    }
    public class PDFFile
    {
        public string FID { get; set; }
        public string UID { get; set; }
        public string pdfFileName { get; set; }
        public List<page> pages { get; set; }
    }
    /// <summary>
    /// A fragment's vertical span, queued by PDFCommon.updateRowIndex while it groups rows.
    /// </summary>
    public class Item
    {
        public int Top { get; set; }
        public int Bottom { get; set; }
    }

}
