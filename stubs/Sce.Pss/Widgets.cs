// Stand-in for the Sce.Pss UI toolkit's widgets: they keep the tree, positions relative to the
// parent, visibility and values, and answer the device's touches. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Sce.Pss.Core;
using Sce.Pss.Core.Imaging;

namespace Sce.Pss.HighLevel.UI
{
    [Flags]
    public enum Anchors { None = 0, Top = 1, Bottom = 2, Height = 4, Left = 16, Right = 32, Width = 64 }

    public enum LayoutOrientation { Horizontal, Vertical, Landscape, Portrait, Unknown }

    public enum LineBreak { Character, Char, Word, Hyphenation, AtCode, Clip }

    public enum HorizontalAlignment { Left, Center, Right }

    public enum VerticalAlignment { Top, Middle, Bottom }

    public enum ButtonStyle { Default, Custom }

    public enum CheckBoxStyle { CheckBox, RadioButton }

    public enum DialogBackgroundStyle { Default, Custom }

    public enum ImageScaleType { Stretch, Center, AspectInside, AspectOutside, NinePatch, Free }

    public enum ScrollBarVisibility { Visible, ScrollableVisible, ScrollingVisible, Invisible }

    public enum GridListScrollOrientation { Horizontal, Vertical }

    public enum TouchEventType { None, Down, Up, Move }

    public class UIColor
    {
        public float R;
        public float G;
        public float B;
        public float A;

        public UIColor(float r, float g, float b, float a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0},{1},{2},{3})", R, G, B, A);
        }
    }

    /// <summary>An image file; a missing file throws, as on the device.</summary>
    public class ImageAsset : IDisposable
    {
        /// <summary>
        /// Only checks that the file exists and keeps its path; unlike the real asset, no image is
        /// loaded or decoded.
        /// </summary>
        public ImageAsset(string filename)
        {
            if (!File.Exists(filename))
            {
                throw new FileNotFoundException("image not found: " + filename, filename);
            }
            Filename = filename;
        }

        public string Filename { get; }

        /// <summary>
        /// Does nothing in this stub, since nothing is cached; the real call removes the image from
        /// the toolkit's cache.
        /// </summary>
        public static void UnloadFromCache(string filename)
        {
        }

        public void UnloadFromCache()
        {
        }

        public void Dispose()
        {
        }
    }

    public class NinePatchMargin
    {
        public NinePatchMargin(int left, int top, int right, int bottom)
        {
        }
    }

    public class CustomButtonImageSettings
    {
        public ImageAsset BackgroundNormalImage;
        public ImageAsset BackgroundPressedImage;
        public ImageAsset BackgroundDisabledImage;
        public NinePatchMargin BackgroundNinePatchMargin;
    }

    public class TouchEvent
    {
        public TouchEventType Type { get; set; }
        public Vector2 WorldPosition { get; set; }
    }

    public class TouchEventCollection : List<TouchEvent>
    {
    }

    public class TouchEventArgs : EventArgs
    {
        public TouchEventArgs(TouchEventCollection touchEvents)
        {
            TouchEvents = touchEvents;
        }

        public TouchEventCollection TouchEvents { get; }
    }

    public class Widget : IDisposable
    {
        private readonly List<Widget> children = new List<Widget>();

        public string Name { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
        public virtual float Width { get; set; }
        public virtual float Height { get; set; }
        public bool Visible { get; set; } = true;
        public float Alpha { get; set; } = 1.0f;
        public Anchors Anchors { get; set; }
        public Widget Parent { get; private set; }

        public event EventHandler<TouchEventArgs> TouchEventReceived;

        public void SetPosition(float x, float y)
        {
            X = x;
            Y = y;
        }

        public void SetSize(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public Vector2 WorldPosition
        {
            get
            {
                Vector2 position = Parent == null ? new Vector2(0, 0) : Parent.WorldPosition;
                return new Vector2(position.X + X, position.Y + Y);
            }
        }

        public virtual void AddChildLast(Widget child)
        {
            lock (children)
            {
                child.Parent?.RemoveChild(child);
                children.Add(child);
                child.Parent = this;
            }
        }

        public virtual void RemoveChild(Widget child)
        {
            if (child == null)
            {
                return;
            }
            lock (children)
            {
                if (children.Remove(child))
                {
                    child.Parent = null;
                }
            }
        }

        internal Widget[] ChildrenSnapshot()
        {
            lock (children) { return children.ToArray(); }
        }

        public virtual void Dispose()
        {
            Parent?.RemoveChild(this);
        }

        protected virtual void OnUpdate(float elapsedTime)
        {
        }

        internal void UpdateTree(float elapsedTime)
        {
            OnUpdate(elapsedTime);
            foreach (Widget child in ChildrenSnapshot())
            {
                child.UpdateTree(elapsedTime);
            }
        }

        protected virtual bool Touchable
        {
            get { return TouchEventReceived != null; }
        }

        /// <summary>The top-most visible widget under the point that takes touches.</summary>
        internal Widget HitTest(Vector2 point)
        {
            Widget[] all = ChildrenSnapshot();
            for (int i = all.Length - 1; i >= 0; i--)
            {
                if (all[i].Visible)
                {
                    Widget hit = all[i].HitTest(point);
                    if (hit != null)
                    {
                        return hit;
                    }
                }
            }
            return Touchable && Contains(point) ? this : null;
        }

        internal bool Contains(Vector2 point)
        {
            Vector2 world = WorldPosition;
            return point.X >= world.X && point.X < world.X + Width && point.Y >= world.Y && point.Y < world.Y + Height;
        }

        /// <summary>A Down or Up touch on this widget; the Up of a tap is at the same point.</summary>
        internal virtual void Touch(TouchEventType type, Vector2 point)
        {
            TouchEvent touchEvent = new TouchEvent { Type = type, WorldPosition = point };
            TouchEventReceived?.Invoke(this, new TouchEventArgs(new TouchEventCollection { touchEvent }));
        }

        /// <summary>Text or value shown on the screen printout.</summary>
        internal virtual string State()
        {
            return null;
        }
    }

    public class Panel : Widget
    {
        public UIColor BackgroundColor { get; set; }
        public bool Clip { get; set; }

        internal override string State()
        {
            return BackgroundColor == null ? null : "color=" + BackgroundColor;
        }
    }

    public class RootWidget : Panel
    {
    }

    public class ImageBox : Widget
    {
        public ImageAsset Image { get; set; }
        public ImageScaleType ImageScaleType { get; set; }

        internal override string State()
        {
            return Image == null ? null : "image=" + Path.GetFileName(Image.Filename);
        }
    }

    public class Label : Widget
    {
        public string Text { get; set; } = "";
        public UIColor TextColor { get; set; }
        public UIColor BackgroundColor { get; set; }
        public Font Font { get; set; }
        public LineBreak LineBreak { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }

        internal override string State()
        {
            return "\"" + Text + "\"" + (Font == null ? "" : " size=" + Font.Size) + (TextColor == null ? "" : " color=" + TextColor);
        }
    }

    public class Button : Widget
    {
        public string Text { get; set; } = "";
        public UIColor TextColor { get; set; }
        public Font TextFont { get; set; }
        public ButtonStyle Style { get; set; }
        public CustomButtonImageSettings CustomImage { get; set; }
        public UIColor BackgroundFilterColor { get; set; }

        public event EventHandler<TouchEventArgs> ButtonAction;

        protected override bool Touchable
        {
            get { return true; }
        }

        internal override void Touch(TouchEventType type, Vector2 point)
        {
            base.Touch(type, point);
            if (type == TouchEventType.Up && Contains(point))
            {
                ButtonAction?.Invoke(this, new TouchEventArgs(new TouchEventCollection()));
            }
        }

        internal override string State()
        {
            return "\"" + Text + "\"";
        }
    }

    public class CheckBox : Widget
    {
        public bool Checked { get; set; }
        public CheckBoxStyle Style { get; set; }

        public event EventHandler<TouchEventArgs> CheckedChanged;

        protected override bool Touchable
        {
            get { return true; }
        }

        internal override void Touch(TouchEventType type, Vector2 point)
        {
            base.Touch(type, point);
            if (type == TouchEventType.Up && Contains(point))
            {
                Checked = !Checked;
                CheckedChanged?.Invoke(this, new TouchEventArgs(new TouchEventCollection()));
            }
        }

        internal override string State()
        {
            return "checked=" + Checked;
        }
    }

    public class SliderValueChangeEventArgs : EventArgs
    {
    }

    public class Slider : Widget
    {
        public float MinValue { get; set; }
        public float MaxValue { get; set; } = 1.0f;
        public float Value { get; set; }
        public float Step { get; set; }
        public bool ValueChangeEventEnabled { get; set; }

        public event EventHandler<SliderValueChangeEventArgs> ValueChanging;

        protected override bool Touchable
        {
            get { return true; }
        }

        /// <summary>The value follows the touch's x across the slider, snapped to Step.</summary>
        internal override void Touch(TouchEventType type, Vector2 point)
        {
            base.Touch(type, point);
            float share = Math.Clamp((point.X - WorldPosition.X) / Width, 0f, 1f);
            float value = MinValue + share * (MaxValue - MinValue);
            if (Step > 0)
            {
                value = Math.Min(MaxValue, MinValue + (float)Math.Round((value - MinValue) / Step) * Step);
            }
            Value = value;
            if (ValueChangeEventEnabled)
            {
                ValueChanging?.Invoke(this, new SliderValueChangeEventArgs());
            }
        }

        internal override string State()
        {
            return "value=" + Value.ToString(CultureInfo.InvariantCulture);
        }
    }

    public class EditableText : Widget
    {
        public string Text { get; set; } = "";
        public string DefaultText { get; set; }
        public UIColor TextColor { get; set; }
        public Font Font { get; set; }
        public LineBreak LineBreak { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }

        protected override bool Touchable
        {
            get { return true; }
        }

        internal override string State()
        {
            return "\"" + Text + "\"";
        }
    }

    public class PopupSelectionChangedEventArgs : EventArgs
    {
        public PopupSelectionChangedEventArgs(int newIndex)
        {
            NewIndex = newIndex;
        }

        public int NewIndex { get; }
    }

    public class PopupList : Widget
    {
        public List<string> ListItems { get; } = new List<string>();
        public int SelectedIndex { get; set; } = -1;
        public UIColor TextColor { get; set; }
        public Font Font { get; set; }

        public event EventHandler<PopupSelectionChangedEventArgs> SelectionChanged;

        protected override bool Touchable
        {
            get { return true; }
        }

        /// <summary>Selects the item with this text, as picking it from the open list does.</summary>
        internal void SelectText(string text)
        {
            int index = ListItems.IndexOf(text);
            if (index >= 0)
            {
                SelectedIndex = index;
                SelectionChanged?.Invoke(this, new PopupSelectionChangedEventArgs(index));
            }
        }

        internal override string State()
        {
            return SelectedIndex >= 0 && SelectedIndex < ListItems.Count ? "\"" + ListItems[SelectedIndex] + "\"" : "\"\"";
        }
    }

    public class ProgressBar : Widget
    {
        public float Progress { get; set; }

        internal override string State()
        {
            return "progress=" + Progress.ToString("0.###", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Its animation is not drawn.</summary>
    public class BusyIndicator : Widget
    {
        public void Start()
        {
        }

        public void Stop()
        {
        }
    }

    /// <summary>A panel whose content is PanelWidth x PanelHeight and scrolls by PanelX, PanelY.</summary>
    public class ScrollPanel : Widget
    {
        public float PanelWidth { get; set; }
        public float PanelHeight { get; set; }
        public float PanelX { get; set; }
        public float PanelY { get; set; }
        public UIColor PanelColor { get; set; }
        public bool HorizontalScroll { get; set; }
        public ScrollBarVisibility ScrollBarVisibility { get; set; }
    }

    /// <summary>Shows its pages side by side, the first in view.</summary>
    public class PagePanel : Widget
    {
        /// <summary>
        /// Pages can't be flicked here; the first stays in view, unlike the real panel, which lets
        /// the user swipe between pages.
        /// </summary>
        public void AddPage(Widget page)
        {
            page.SetPosition(ChildrenSnapshot().Length * Width, 0);
            AddChildLast(page);
        }
    }

    public class ListPanelItem : Panel
    {
        public int Index { get; set; }
    }

    public delegate ListPanelItem ListItemCreator();

    public delegate void ListItemUpdater(ListPanelItem item);

    public class ListSection
    {
        public ListSection(string title, int itemCount)
        {
            Title = title;
            ItemCount = itemCount;
        }

        public string Title { get; }
        public int ItemCount { get; }
    }

    public class ListSectionCollection : List<ListSection>
    {
    }

    /// <summary>
    /// One row for each section's title and one item per row of its sections, each made by the
    /// creator and filled by the updater, with Index counted over all sections.
    /// </summary>
    public class ListPanel : Widget
    {
        private ListItemCreator creator;
        private ListItemUpdater updater;
        private ListSectionCollection sections;
        private bool dirty;

        public ScrollBarVisibility ScrollBarVisibility { get; set; }

        public ListSectionCollection Sections
        {
            get { return sections; }
            set
            {
                sections = value;
                dirty = true;
            }
        }

        public void SetListItemCreator(ListItemCreator creator)
        {
            this.creator = creator;
            dirty = true;
        }

        public void SetListItemUpdater(ListItemUpdater updater)
        {
            this.updater = updater;
            dirty = true;
        }

        protected override void OnUpdate(float elapsedTime)
        {
            if (dirty && creator != null && updater != null && sections != null)
            {
                dirty = false;
                foreach (Widget child in ChildrenSnapshot())
                {
                    RemoveChild(child);
                }
                float y = 0;
                int index = 0;
                foreach (ListSection section in sections)
                {
                    Label title = new Label { Name = "section", Text = section.Title };
                    title.SetPosition(0, y);
                    title.SetSize(Width, 30);
                    AddChildLast(title);
                    y += title.Height;
                    for (int i = 0; i < section.ItemCount; i++, index++)
                    {
                        ListPanelItem item = creator();
                        item.Index = index;
                        updater(item);
                        item.SetPosition(0, y);
                        AddChildLast(item);
                        y += item.Height;
                    }
                }
            }
        }
    }

    /// <summary>ItemCount items laid out in a grid of ItemWidth x ItemHeight on StartItemRequest.</summary>
    public class GridListPanel : Widget
    {
        private ListItemCreator creator;
        private ListItemUpdater updater;

        /// <summary>
        /// The orientation is ignored: items are always laid out in rows, left to right and then
        /// down, where the real panel scrolls along the orientation given.
        /// </summary>
        public GridListPanel(GridListScrollOrientation orientation)
        {
        }

        public int ItemCount { get; set; }
        public float ItemWidth { get; set; }
        public float ItemHeight { get; set; }
        public float ItemVerticalGap { get; set; }
        public UIColor BackgroundColor { get; set; }
        public ScrollBarVisibility ScrollBarVisibility { get; set; }

        public void SetListItemCreator(ListItemCreator creator)
        {
            this.creator = creator;
        }

        public void SetListItemUpdater(ListItemUpdater updater)
        {
            this.updater = updater;
        }

        public void StartItemRequest()
        {
            foreach (Widget child in ChildrenSnapshot())
            {
                RemoveChild(child);
            }
            int columns = Math.Max(1, (int)(Width / ItemWidth));
            for (int i = 0; i < ItemCount; i++)
            {
                ListPanelItem item = creator();
                item.Index = i;
                item.SetPosition(i % columns * ItemWidth, i / columns * (ItemHeight + ItemVerticalGap));
                item.SetSize(ItemWidth, ItemHeight);
                updater?.Invoke(item);
                AddChildLast(item);
            }
        }
    }

    public class Effect
    {
    }

    public class BunjeeJumpEffect : Effect
    {
    }

    public class TiltDropEffect : Effect
    {
    }

    /// <summary>A modal panel, centred on the 960x544 screen from Show until Hide.</summary>
    public class Dialog : Widget
    {
        public Dialog()
        {
        }

        /// <summary>
        /// The background image and margin are dropped in this stub, unlike the real dialog, which
        /// draws them as its background.
        /// </summary>
        public Dialog(ImageAsset backgroundImage, NinePatchMargin margin)
        {
        }

        public DialogBackgroundStyle BackgroundStyle { get; set; }
        public ImageAsset CustomBackgroundImage { get; set; }
        public NinePatchMargin CustomBackgroundNinePatchMargin { get; set; }
        public UIColor CustomBackgroundColor { get; set; }
        public Effect ShowEffect { get; set; }
        public Effect HideEffect { get; set; }

        /// <summary>
        /// ShowEffect is not played; the dialog appears at once, where the real one animates with
        /// the effect when it opens.
        /// </summary>
        public virtual void Show()
        {
            SetPosition((960 - Width) / 2, (544 - Height) / 2);
            UISystem.ShowDialog(this);
        }

        /// <summary>
        /// HideEffect is not played; the dialog goes at once, where the real one animates out
        /// before it is removed.
        /// </summary>
        public virtual void Hide()
        {
            UISystem.HideDialog(this);
        }
    }

    public class Scene
    {
        public Scene()
        {
            RootWidget = new RootWidget();
            RootWidget.SetSize(960, 544);
        }

        public RootWidget RootWidget { get; }
        public float DesignWidth { get; set; }
        public float DesignHeight { get; set; }

        internal void Show()
        {
            OnShowing();
            OnShown();
        }

        protected virtual void OnShowing()
        {
        }

        protected virtual void OnShown()
        {
        }

        internal void Update(float elapsedTime)
        {
            OnUpdate(elapsedTime);
        }

        protected virtual void OnUpdate(float elapsedTime)
        {
            RootWidget.UpdateTree(elapsedTime);
        }
    }

    public enum FourWayDirection { Up, Down, Left, Right }

    public enum MoveTarget { CurrentScene, NextScene, BothScenes }

    public enum CrossFadeTransitionInterpolator { Linear }

    public enum PushTransitionInterpolator { Constant, Linear }

    public enum SlideTransitionInterpolator { Linear, Decelerate }

    /// <summary>Instant: TransitionStopped is raised on the UI system's next Update.</summary>
    public class Transition
    {
        public event EventHandler<EventArgs> TransitionStopped;

        internal void Stop()
        {
            TransitionStopped?.Invoke(this, EventArgs.Empty);
        }
    }

    public class CrossFadeTransition : Transition
    {
        /// <summary>
        /// The time and interpolator are ignored here, while the real transition animates over the
        /// time given.
        /// </summary>
        public CrossFadeTransition(float time, CrossFadeTransitionInterpolator interpolator)
        {
        }
    }

    public class PushTransition : Transition
    {
        public PushTransition(float time)
        {
        }

        public PushTransition(float time, FourWayDirection direction, PushTransitionInterpolator interpolator)
        {
        }
    }

    public class SlideTransition : Transition
    {
        public SlideTransition(float time)
        {
        }

        public SlideTransition(float time, FourWayDirection direction, MoveTarget moveTarget, SlideTransitionInterpolator interpolator)
        {
        }
    }

    public class JumpFlipTransition : Transition
    {
    }
}
