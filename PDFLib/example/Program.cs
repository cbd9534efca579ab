using System;
using System.IO;
using System.Threading;
using PDFLib;

namespace PDFLibExample
{
    /// <summary>
    /// Calls GetPDFText with the folder, user, PDF and JSON names given on the command line and
    /// prints what it returns.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            string rootfolder = Path.GetFullPath(args[0]) + "/";
            Console.WriteLine(new PDFCommon().GetPDFText(rootfolder, args[1], args[2], args[3]));
            // The callback runs on the thread pool: give it time before the process ends.
            Thread.Sleep(2000);
        }
    }
}
