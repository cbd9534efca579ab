// Stand-in for the Sce.Pss runtime, which can't be had here: only the members ValvoNix calls, in the
// namespaces it imports. Nothing is drawn. The device is standard input (see Device below).
using System;
using System.Collections.Generic;
using System.Threading;
using Sce.Pss.HighLevel.UI;

namespace Sce.Pss.Core
{
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }
    }
}

namespace Sce.Pss.Core.Audio
{
    /// <summary>Imported by the program but not called.</summary>
    internal class AudioNamespace { }
}

namespace Sce.Pss.Core.Resources
{
    /// <summary>Imported by the program but not called.</summary>
    internal class ResourcesNamespace { }
}

namespace Sce.Pss.Core.Text
{
    /// <summary>Imported by the program but not called.</summary>
    internal class TextNamespace { }
}

namespace Sce.Pss.Core.Environment
{
    public static class SystemEvents
    {
        /// <summary>
        /// Takes the next line of the device's input when the last one is done; the end of input
        /// or "quit" is the system's close request, which ends the process.
        /// </summary>
        public static void CheckEvents()
        {
            if (!Device.Busy)
            {
                string line = Device.NextLine();
                if (line == null || line.Trim() == "quit")
                {
                    System.Environment.Exit(0);
                }
                if (line.Length > 0)
                {
                    Device.Command(line);
                }
            }
        }
    }

    /// <summary>
    /// The handheld: lines on standard input, coordinates on the 960x544 screen.
    /// touch X Y, drag X1 Y1 X2 Y2, press BUTTON, type TEXT, screen, quit.
    /// </summary>
    internal static class Device
    {
        private static readonly Queue<string> lines = new Queue<string>();
        private static Thread reader;
        private static bool ended;
        private static readonly Queue<Sce.Pss.Core.Input.TouchData> pendingTouches = new Queue<Sce.Pss.Core.Input.TouchData>();
        private static Sce.Pss.Core.Input.GamePadButtons pendingButtons;

        /// <summary>True while a command still has frames to play, such as the Up of a tap.</summary>
        internal static bool Busy
        {
            get { lock (pendingTouches) { return pendingTouches.Count > 0 || pendingButtons != 0; } }
        }

        /// <summary>The next line typed, "" when none is waiting, null once input has ended.</summary>
        internal static string NextLine()
        {
            lock (lines)
            {
                if (reader == null)
                {
                    reader = new Thread(ReadInput) { IsBackground = true };
                    reader.Start();
                }
                if (lines.Count > 0)
                {
                    return lines.Dequeue();
                }
                return ended ? null : "";
            }
        }

        private static void ReadInput()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lock (lines) { lines.Enqueue(line); }
            }
            lock (lines) { ended = true; }
        }

        /// <summary>Plays one device command; a tap's Down comes on the next frame, its Up on the one after.</summary>
        internal static void Command(string line)
        {
            string[] words = line.Trim().Split(' ', 2);
            string[] args = words.Length > 1 ? words[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
            switch (words[0])
            {
                case "touch":
                    Touches(float.Parse(args[0]), float.Parse(args[1]), float.Parse(args[0]), float.Parse(args[1]));
                    break;
                case "drag":
                    Touches(float.Parse(args[0]), float.Parse(args[1]), float.Parse(args[2]), float.Parse(args[3]));
                    break;
                case "press":
                    lock (pendingTouches) { pendingButtons |= Enum.Parse<Sce.Pss.Core.Input.GamePadButtons>(args[0], true); }
                    break;
                case "type":
                    UISystem.Type(words.Length > 1 ? words[1] : "");
                    break;
                case "screen":
                    Console.Write(UISystem.Screen());
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }

        private static void Touches(float x1, float y1, float x2, float y2)
        {
            lock (pendingTouches)
            {
                pendingTouches.Enqueue(new Sce.Pss.Core.Input.TouchData { X = x1, Y = y1, Status = Sce.Pss.Core.Input.TouchStatus.Down });
                pendingTouches.Enqueue(new Sce.Pss.Core.Input.TouchData { X = x2, Y = y2, Status = Sce.Pss.Core.Input.TouchStatus.Up });
            }
        }

        internal static List<Sce.Pss.Core.Input.TouchData> NextTouches()
        {
            List<Sce.Pss.Core.Input.TouchData> touches = new List<Sce.Pss.Core.Input.TouchData>();
            lock (pendingTouches)
            {
                if (pendingTouches.Count > 0)
                {
                    touches.Add(pendingTouches.Dequeue());
                }
            }
            return touches;
        }

        internal static Sce.Pss.Core.Input.GamePadButtons NextButtons()
        {
            lock (pendingTouches)
            {
                Sce.Pss.Core.Input.GamePadButtons buttons = pendingButtons;
                pendingButtons = 0;
                return buttons;
            }
        }
    }
}

namespace Sce.Pss.Core.Graphics
{
    public enum PixelFormat { None, Rgba, Depth24Stencil8 }

    public enum MultiSampleMode { None }

    public class GraphicsContext
    {
        public GraphicsContext(int width, int height, PixelFormat colorFormat, PixelFormat depthFormat, MultiSampleMode multiSampleMode)
        {
        }

        public void SetClearColor(float r, float g, float b, float a)
        {
        }

        public void Clear()
        {
        }

        /// <summary>Waits one frame.</summary>
        public void SwapBuffers()
        {
            Thread.Sleep(16);
        }
    }
}

namespace Sce.Pss.Core.Imaging
{
    public enum FontStyle { Regular, Bold, Italic }

    public enum FontAlias { System }

    /// <summary>Keeps the path and size; the file is not loaded, since nothing is drawn.</summary>
    public class Font
    {
        public Font(string filename, int size, FontStyle style)
        {
            Path = filename;
            Size = size;
        }

        public Font(FontAlias alias, int size, FontStyle style) : this(alias.ToString(), size, style)
        {
        }

        public string Path { get; }

        public int Size { get; }

        public void Dispose()
        {
        }
    }
}

namespace Sce.Pss.Core.Input
{
    [Flags]
    public enum GamePadButtons
    {
        Left = 1 << 0,
        Up = 1 << 1,
        Right = 1 << 2,
        Down = 1 << 3,
        Square = 1 << 4,
        Cross = 1 << 5,
        Circle = 1 << 6,
        Triangle = 1 << 7,
        L = 1 << 8,
        R = 1 << 9,
    }

    public struct GamePadData
    {
        public GamePadButtons ButtonsDown;
        public float AnalogLeftY;
    }

    public static class GamePad
    {
        /// <summary>A pressed button is down for one frame.</summary>
        public static GamePadData GetData(int deviceIndex)
        {
            GamePadButtons buttons = Sce.Pss.Core.Environment.Device.NextButtons();
            return new GamePadData { ButtonsDown = buttons };
        }
    }

    public enum TouchStatus { None, Down, Up, Move }

    /// <summary>A touch at X, Y on the 960x544 screen.</summary>
    public struct TouchData
    {
        public float X;
        public float Y;
        public TouchStatus Status;
    }

    public static class Touch
    {
        public static List<TouchData> GetData(int deviceIndex)
        {
            return Sce.Pss.Core.Environment.Device.NextTouches();
        }
    }
}
