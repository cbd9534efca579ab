// Stand-in for ValvoNix's book server, which is unknown: serves one folder on 127.0.0.1:PORT.
// GET / gives the folder's file names, URL-encoded, one a line; GET /NAME gives that file's bytes;
// anything else is 404. Usage: BookServer PORT FOLDER (books/ beside this file holds three small books).
using System;
using System.IO;
using System.Net;
using System.Text;

namespace BookServer
{
    public class Program
    {
        public static void Main(string[] args)
        {
            string folder = Path.GetFullPath(args[1]);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("Serving " + folder + " on http://127.0.0.1:" + args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                byte[] body = null;
                string name = Uri.UnescapeDataString(context.Request.Url.AbsolutePath.Substring(1));
                if (context.Request.HttpMethod == "GET" && name == "")
                {
                    StringBuilder list = new StringBuilder();
                    foreach (string file in Directory.GetFiles(folder))
                    {
                        list.Append(Uri.EscapeDataString(Path.GetFileName(file))).Append('\n');
                    }
                    body = Encoding.UTF8.GetBytes(list.ToString());
                }
                else if (context.Request.HttpMethod == "GET" && Path.GetFileName(name) == name && File.Exists(Path.Combine(folder, name)))
                {
                    body = File.ReadAllBytes(Path.Combine(folder, name));
                }
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + (body == null ? " 404" : " 200"));
                context.Response.StatusCode = body == null ? 404 : 200;
                if (body != null)
                {
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                context.Response.Close();
            }
        }
    }
}
