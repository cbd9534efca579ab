/*
 * Echoes a message to the console and appends it, with a timestamp, to a daily error log under the
 * given folder, creating the folder and file first when missing.
 */
using System;
using System.IO;

namespace PDFLib
{
    public class Log
    {
        /// <summary>  
        /// 日志输出  
        /// </summary>  
        public static void OutputLog(string rootfolder, string message)
        {
            Console.WriteLine(message);
            string strDir = rootfolder;
            if (!Directory.Exists(strDir)) { Directory.CreateDirectory(strDir); }

            // The yyyyMMdd stamp in the name starts a new file each local day, and later calls on
            // the same day append to it.
            string fileName = string.Format("{0}/Error_{1}.log", strDir, DateTime.Now.ToString("yyyyMMdd"));
            if (!File.Exists(fileName)) { using (File.CreateText(fileName)) { } }

            using (StreamWriter sw = File.AppendText(fileName))
            {
                sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " : " + message);
            }
        }
    }
}
