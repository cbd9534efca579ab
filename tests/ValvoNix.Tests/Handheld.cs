using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace ValvoNix.Tests
{
    /// <summary>
    /// Runs ValvoNix as its start command does (/Application and /Documents given by the test run)
    /// and plays the device's input lines on its standard input.
    /// </summary>
    public sealed class Handheld : IDisposable
    {
        public const string Folder = "/Documents/ValvoNix";
        private readonly Process process;
        private readonly List<string> output = new List<string>();
        private string last = "";

        /// <summary>A first start when fresh: the save data folder is removed before the program starts.</summary>
        public Handheld(bool fresh)
        {
            if (fresh && Directory.Exists(Folder))
            {
                Directory.Delete(Folder, true);
            }
            process = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "ValvoNix.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            });
            process.OutputDataReceived += (sender, e) => { lock (output) { output.Add(e.Data ?? ""); } };
            process.BeginOutputReadLine();
        }

        /// <summary>A first start that picks English, ending on the welcome screen.</summary>
        public static Handheld AtWelcome()
        {
            Handheld handheld = new Handheld(true);
            handheld.WaitFor("scene LanguageSelectScene");
            handheld.Tap(" ENButton [");
            handheld.Tap(" OKButton [");
            handheld.WaitFor("\"Book Management\"");
            return handheld;
        }

        public void Send(string line)
        {
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
        }

        public string Screen()
        {
            int start;
            lock (output) { start = output.Count; }
            Send("screen");
            for (int i = 0; i < 500; i++)
            {
                lock (output)
                {
                    int begin = output.FindIndex(start, line => line.StartsWith("scene "));
                    int end = begin < 0 ? -1 : output.FindIndex(begin, line => line == "end");
                    if (end >= 0)
                    {
                        return last = string.Join("\n", output.GetRange(begin, end - begin));
                    }
                }
                Thread.Sleep(20);
            }
            throw new TimeoutException("no screen printout");
        }

        /// <summary>The screen once it holds the text, within 20 seconds.</summary>
        public string WaitFor(string text)
        {
            return Until(screen => screen.Contains(text));
        }

        /// <summary>The screen once the condition holds, within 20 seconds.</summary>
        public string Until(Func<string, bool> condition)
        {
            for (int i = 0; i < 100; i++)
            {
                if (condition(Screen()))
                {
                    return last;
                }
                Thread.Sleep(200);
            }
            throw new TimeoutException("the screen never changed as awaited:\n" + last);
        }

        /// <summary>The last line of the last screen holding the text: the top-most such widget.</summary>
        public string Line(string text)
        {
            string found = null;
            foreach (string line in last.Split('\n'))
            {
                if (line.Contains(text))
                {
                    found = line;
                }
            }
            return found ?? throw new ArgumentException("'" + text + "' is not on the screen:\n" + last);
        }

        /// <summary>Taps the widget on the line holding the text, at a share of its width (the middle by default).</summary>
        public void Tap(string text, float across = 0.5f)
        {
            Match rect = Regex.Match(Line(text), @"\[(-?[\d.]+),(-?[\d.]+) ([\d.]+)x([\d.]+)\]");
            float x = float.Parse(rect.Groups[1].Value, CultureInfo.InvariantCulture) + float.Parse(rect.Groups[3].Value, CultureInfo.InvariantCulture) * across;
            float y = float.Parse(rect.Groups[2].Value, CultureInfo.InvariantCulture) + float.Parse(rect.Groups[4].Value, CultureInfo.InvariantCulture) / 2;
            Do(string.Format(CultureInfo.InvariantCulture, "touch {0} {1}", Math.Max(0, x), y));
        }

        /// <summary>Sends a command and waits for it to be played.</summary>
        public void Do(string command)
        {
            Send(command);
            Screen();
        }

        public void Dispose()
        {
            Send("quit");
            if (!process.WaitForExit(10000))
            {
                process.Kill();
            }
        }
    }
}
