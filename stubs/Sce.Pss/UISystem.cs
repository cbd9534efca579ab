// Stand-in for the Sce.Pss UI toolkit's system: it keeps the current scene and the shown dialogs,
// hands the device's touches to the widget under them, and prints the screen. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Sce.Pss.Core;
using Sce.Pss.Core.Graphics;
using Sce.Pss.Core.Input;

namespace Sce.Pss.HighLevel.UI
{
    public static class UISystem
    {
        private static readonly List<Dialog> dialogs = new List<Dialog>();
        private static readonly List<Transition> stoppedTransitions = new List<Transition>();
        private static Widget touched;
        private static Widget keyboardTarget;

        public static Scene CurrentScene { get; private set; }

        public static GamePadData GamePadData { get; private set; }

        /// <summary>
        /// Initialize does nothing with the graphics context in this stub, unlike the real toolkit,
        /// which prepares it for drawing the UI.
        /// </summary>
        public static void Initialize(GraphicsContext graphics)
        {
        }

        /// <summary>Makes the scene current at once; the transition stops on the next Update.</summary>
        public static void SetScene(Scene scene, Transition transition)
        {
            CurrentScene = scene;
            touched = null;
            if (transition != null)
            {
                lock (stoppedTransitions) { stoppedTransitions.Add(transition); }
            }
            scene?.Show();
        }

        internal static void ShowDialog(Dialog dialog)
        {
            lock (dialogs)
            {
                dialogs.Remove(dialog);
                dialogs.Add(dialog);
            }
        }

        internal static void HideDialog(Dialog dialog)
        {
            lock (dialogs) { dialogs.Remove(dialog); }
        }

        internal static Dialog[] Dialogs
        {
            get { lock (dialogs) { return dialogs.ToArray(); } }
        }

        public static void Update(List<TouchData> touchData, ref GamePadData gamePadData)
        {
            Transition[] transitions;
            lock (stoppedTransitions)
            {
                transitions = stoppedTransitions.ToArray();
                stoppedTransitions.Clear();
            }
            foreach (Transition transition in transitions)
            {
                transition.Stop();
            }
            GamePadData = gamePadData;
            foreach (TouchData touch in touchData)
            {
                Deliver(touch);
            }
            Scene scene = CurrentScene;
            if (scene != null)
            {
                scene.Update(16.0f);
            }
            foreach (Dialog dialog in Dialogs)
            {
                dialog.UpdateTree(16.0f);
            }
        }

        /// <summary>
        /// Render draws nothing in this stub, while the real one draws the current scene and the
        /// shown dialogs each frame.
        /// </summary>
        public static void Render()
        {
        }

        private static void Deliver(TouchData touch)
        {
            Vector2 point = new Vector2(touch.X, touch.Y);
            if (touch.Status == TouchStatus.Down)
            {
                touched = null;
                Dialog[] shown = Dialogs;
                if (shown.Length > 0)
                {
                    touched = shown[shown.Length - 1].HitTest(point);
                }
                else if (CurrentScene != null)
                {
                    touched = CurrentScene.RootWidget.HitTest(point);
                }
                touched?.Touch(TouchEventType.Down, point);
            }
            else if (touch.Status == TouchStatus.Up && touched != null)
            {
                Widget widget = touched;
                touched = null;
                if (widget is EditableText || widget is PopupList)
                {
                    keyboardTarget = widget;
                }
                widget.Touch(TouchEventType.Up, point);
            }
        }

        /// <summary>The on-screen keyboard: the text goes to the EditableText or PopupList tapped last.</summary>
        internal static void Type(string text)
        {
            if (keyboardTarget is EditableText edit)
            {
                edit.Text = text;
            }
            else if (keyboardTarget is PopupList popup)
            {
                popup.SelectText(text);
            }
        }

        /// <summary>The current scene and the shown dialogs: each visible widget's type, name, rectangle and text or value, then "end".</summary>
        public static string Screen()
        {
            StringBuilder screen = new StringBuilder();
            Scene scene = CurrentScene;
            screen.Append("scene ").Append(scene == null ? "none" : scene.GetType().Name).Append('\n');
            if (scene != null)
            {
                Print(screen, scene.RootWidget, 1);
            }
            foreach (Dialog dialog in Dialogs)
            {
                screen.Append("dialog ").Append(dialog.GetType().Name).Append('\n');
                Print(screen, dialog, 1);
            }
            return screen.Append("end\n").ToString();
        }

        private static void Print(StringBuilder screen, Widget widget, int depth)
        {
            foreach (Widget child in widget.ChildrenSnapshot())
            {
                if (!child.Visible)
                {
                    continue;
                }
                Vector2 world = child.WorldPosition;
                screen.Append(' ', depth * 2).Append(child.GetType().Name);
                if (!string.IsNullOrEmpty(child.Name))
                {
                    screen.Append(' ').Append(child.Name);
                }
                screen.Append(string.Format(CultureInfo.InvariantCulture, " [{0},{1} {2}x{3}]", world.X, world.Y, child.Width, child.Height));
                if (child.Alpha != 1.0f)
                {
                    screen.Append(string.Format(CultureInfo.InvariantCulture, " alpha={0}", child.Alpha));
                }
                string state = child.State();
                if (state != null)
                {
                    screen.Append(' ').Append(state.Replace("\n", "\\n"));
                }
                screen.Append('\n');
                Print(screen, child, depth + 1);
            }
        }
    }
}
