/*
 * Exercises PDFCommon.GetPDFText end to end against a real FTP server and an HTTP listener, both
 * run locally by the FtpServer fixture. Each test uploads invoice.pdf and a one-label JSON into
 * the server folder, makes the call, then reads the result JSON, the finish marker and the
 * recorded callback paths that the call leaves behind. xUnit shares one fixture across all tests
 * of the class, so each test uses its own user id to keep its server folders apart.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using Newtonsoft.Json.Linq;
using OfficeOpenXml;
using PDFLib;
using Xunit;

namespace PDFLib.Tests
{
    /// <summary>
    /// Debian's FTP server (python3-pyftpdlib) on 127.0.0.1:2122 over a fresh folder, and a listener
    /// on 127.0.0.1:8093 that records the callbacks, as app.config names them.
    /// </summary>
    public class FtpServer : IDisposable
    {
        /// <summary>
        /// The GUID gives each fixture its own empty temporary folder, and that folder is passed to
        /// the FTP server as its root with -d.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "pdflib-tests-" + Guid.NewGuid().ToString("N"));
        public readonly List<string> Callbacks = new List<string>();
        private readonly Process ftp;
        private readonly HttpListener listener = new HttpListener();

        public FtpServer()
        {
            Directory.CreateDirectory(Root);
            // The pyftpdlib options are: -i binds the address, -p sets the port, -w grants write
            // permission, and -u and -P set the only account's user name and password.
            ftp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p 2122 -w -u tester -P secret -d " + Root)
            {
                RedirectStandardError = true,
                RedirectStandardOutput = true,
            });
            listener.Prefixes.Add("http://127.0.0.1:8093/");
            listener.Start();
            // Each BeginGetContext accepts a single request, so OnCallback calls it again to keep
            // listening.
            listener.BeginGetContext(OnCallback, null);
            // The loop polls for at most 50 × 100 ms = 5 s until the FTP port accepts a
            // connection; if it never does, the constructor still returns and the tests fail
            // later.
            for (int i = 0; i < 50 && !Listening(); i++)
            {
                Thread.Sleep(100);
            }
        }

        private static bool Listening()
        {
            try
            {
                // A successful connect is the proof that the server is up; the client is disposed
                // at once.
                using (new System.Net.Sockets.TcpClient("127.0.0.1", 2122)) { return true; }
            }
            catch (System.Net.Sockets.SocketException)
            {
                return false;
            }
        }

        private void OnCallback(IAsyncResult result)
        {
            HttpListenerContext context = listener.EndGetContext(result);
            // Requests arrive on a thread-pool thread while tests read the list, so both sides
            // lock on Callbacks. Only the URL path is kept, so any query string is dropped.
            lock (Callbacks) { Callbacks.Add(context.Request.Url.AbsolutePath); }
            context.Response.Close();
            // Without re-arming, only the first callback would ever be recorded.
            listener.BeginGetContext(OnCallback, null);
        }

        /// <summary>Puts the example PDF and a JSON with the given labels in the user's pdf folder.</summary>
        public void Upload(string userId, string pdfId, string jsonname, string labels)
        {
            // The layout is Root/userId/pdfId/, holding pdfId.pdf and json/jsonname.json.
            string folder = Path.Combine(Root, userId, pdfId);
            Directory.CreateDirectory(Path.Combine(folder, "json"));
            File.Copy("invoice.pdf", Path.Combine(folder, pdfId + ".pdf"), true);
            // The labels text is pasted into the array as it stands, so callers pass JSON objects.
            // The document gets one page, numbered 1.
            File.WriteAllText(Path.Combine(folder, "json", jsonname + ".json"), "{\"pages\":[{\"pageNo\":1,\"labels\":[" + labels + "]}]}");
        }

        public void Dispose()
        {
            ftp.Kill();
            listener.Close();
        }
    }

    public class PDFCommonTests : IClassFixture<FtpServer>
    {
        /// <summary>
        /// Each label has a type and a box given by two corner points.
        /// </summary>
        private const string TextLabel = "{\"labelType\":\"text\",\"labelBox\":[{\"x\":0.1,\"y\":0.07},{\"x\":0.7,\"y\":0.13}]}";
        private const string TableLabel = "{\"labelType\":\"table\",\"labelBox\":[{\"x\":0.12,\"y\":0.26},{\"x\":0.8,\"y\":0.36}]}";
        private readonly FtpServer server;
        private readonly string client = Path.Combine(Path.GetTempPath(), "pdflib-client-" + Guid.NewGuid().ToString("N")) + "/";

        public PDFCommonTests(FtpServer server)
        {
            this.server = server;
        }

        private JToken Result(string userId, string pdfId, string jsonname)
        {
            string path = Path.Combine(server.Root, userId, pdfId, "json", jsonname + "_result.json");
            // Every uploaded JSON holds one page with one label, so the first label of the first
            // page is the one to check.
            return JObject.Parse(File.ReadAllText(path))["pages"][0]["labels"][0];
        }

        [Fact]
        public void TextLabelIsFilledUploadedFinishedAndCalledBack()
        {
            server.Upload("u1", "invoice", "text", TextLabel);

            // "1" is the return value for a call that did not fail.
            Assert.Equal("1", new PDFCommon().GetPDFText(client, "u1", "invoice", "text"));

            // The text inside the box comes back as its lines joined by "\n".
            Assert.Equal("Invoice number 2024-117\nIssued to Harbour Supplies Ltd", (string)Result("u1", "invoice", "text")["labelValue"]);
            Assert.Equal("1", File.ReadAllText(Path.Combine(server.Root, "u1", "invoice", "json", "text_finish.txt")));
            // The callbacks arrive asynchronously, so the test waits up to 5 s for two of them.
            for (int i = 0; i < 50 && server.Callbacks.Count < 2; i++)
            {
                Thread.Sleep(100);
            }
            lock (server.Callbacks)
            {
                Assert.Contains("/first/u1/invoice/text", server.Callbacks);
                Assert.Contains("/second/u1/invoice/text", server.Callbacks);
            }
        }

        [Fact]
        public void TableLabelBecomesAWorkbookBesideThePdf()
        {
            server.Upload("u2", "invoice", "table", TableLabel);

            Assert.Equal("1", new PDFCommon().GetPDFText(client, "u2", "invoice", "table"));

            // For a table label, labelValue is the file name of a workbook saved in the pdf's
            // folder on the server, not in its json folder.
            string name = (string)Result("u2", "invoice", "table")["labelValue"];
            Assert.EndsWith(".xlsx", name);
            using (ExcelPackage excel = new ExcelPackage(new FileInfo(Path.Combine(server.Root, "u2", "invoice", name))))
            {
                ExcelWorksheet sheet = excel.Workbook.Worksheets["Sheet1"];
                string[][] expected = { new[] { "Item", "Quantity", "Price" }, new[] { "Rope", "4", "12.50" }, new[] { "Anchor chain", "1", "89.00" } };
                for (int row = 0; row < 3; row++)
                {
                    for (int col = 0; col < 3; col++)
                    {
                        Assert.Equal(expected[row][col], sheet.Cells[row + 1, col + 1].Text);
                    }
                }
                // Empty cells below the table and to its right show that the table was written as
                // exactly three rows by three columns.
                Assert.Null(sheet.Cells[4, 1].Value);
                Assert.Null(sheet.Cells[1, 4].Value);
            }
        }

        [Fact]
        public void NamesLeavingTheirFolderAndMissingFilesAreErrors()
        {
            PDFCommon common = new PDFCommon();
            // Each name that climbs out of its folder is rejected, and the message names the
            // parameter that failed.
            Assert.StartsWith("Invalid userId.", common.GetPDFText(client, "..", "invoice", "x"));
            Assert.StartsWith("Invalid pdfId.", common.GetPDFText(client, "u3", "../u4", "x"));
            Assert.StartsWith("Invalid jsonname.", common.GetPDFText(client, "u3", "invoice", "../x"));

            // Nothing on the server: nothing is processed, and the call still returns "1".
            Assert.Equal("1", common.GetPDFText(client, "u3", "missing", "labels"));
            // No user folder appears on the server.
            Assert.False(Directory.Exists(Path.Combine(server.Root, "u3")));
            // The download failure is written to a local log under PDFData/userId/pdfId, in a file
            // named after the current day.
            string log = Path.Combine(client + "PDFData", "u3", "missing", "Error_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
            Assert.Contains("WebException", File.ReadAllText(log));

            // A result that can't be uploaded is an error: no finish marker follows it.
            server.Upload("u5", "invoice", "text", TextLabel);
            // A folder with the result file's name sits at that path, so writing the result there
            // fails.
            Directory.CreateDirectory(Path.Combine(server.Root, "u5", "invoice", "json", "text_result.json"));
            Assert.NotEqual("1", common.GetPDFText(client, "u5", "invoice", "text"));
            // The finish marker is written only after the result has been uploaded.
            Assert.False(File.Exists(Path.Combine(server.Root, "u5", "invoice", "json", "text_finish.txt")));
        }
    }
}
