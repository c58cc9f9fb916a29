// Stand-in for Android.Views and Android.Widget: plain view objects with ids, children, visibility, text
// and click listeners, and an inflater that builds them from the layout XML shipped with the app.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Views;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum WindowManagerFlags { KeepScreenOn = 0x80 }

    public enum ScrollbarStyles { InsideOverlay = 0, OutsideOverlay = 0x2000000 }

    public class Window : Java.Lang.Object
    {
        public WindowManagerFlags Flags { get; private set; }
        public void AddFlags(WindowManagerFlags flags) { Flags |= flags; }
    }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }
        public Context Context { get; }
        public int Id { get; set; } = -1;
        public ViewGroup Parent { get; internal set; }
        public ViewStates Visibility { get; set; }
        public bool HasFocus { get; private set; }
        public event EventHandler Click;

        /// <summary>
        /// Android returns null for id -1 (NO_ID); here a view with no id set matches -1 and
        /// returns itself.
        /// </summary>
        public virtual View FindViewById(int id) => Id == id ? this : null;
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        public void BringToFront() => Parent?.BringChildToFront(this);
        /// <summary>
        /// Always true here; Android returns false for a view that is not focusable or not visible.
        /// </summary>
        public bool RequestFocus() { HasFocus = true; return true; }
        public bool PerformClick() { Click?.Invoke(this, EventArgs.Empty); return Click != null; }
        public bool VerticalScrollBarEnabled { get; set; }
        public bool HorizontalScrollBarEnabled { get; set; }
        public bool ScrollbarFadingEnabled { get; set; }
        public ScrollbarStyles ScrollBarStyle { get; set; }
    }

    public class ViewGroup : View
    {
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            /// <summary>
            /// Width and height are ignored here; Android keeps them as Width and Height.
            /// </summary>
            public LayoutParams(int width, int height) { }
        }

        readonly List<View> children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        /// <summary>
        /// Throws for an index out of range; Android returns null.
        /// </summary>
        public View GetChildAt(int index) => children[index];
        /// <summary>
        /// A child that already has a parent is taken without error here and stays in the old
        /// parent's list too; Android throws.
        /// </summary>
        public void AddView(View child) { child.Parent = this; children.Add(child); }
        public void RemoveAllViews() { foreach (var c in children) c.Parent = null; children.Clear(); }
        public void BringChildToFront(View child) { if (children.Remove(child)) children.Add(child); }
        public override View FindViewById(int id) => base.FindViewById(id) ?? children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);
    }

    public interface ISurfaceHolder
    {
        void SetFormat(Android.Graphics.Format format);
    }

    public class SurfaceView : View
    {
        class Holder_ : ISurfaceHolder
        {
            public Android.Graphics.Format Format;
            public void SetFormat(Android.Graphics.Format format) { Format = format; }
        }
        public SurfaceView(Context context) : base(context) { }
        public ISurfaceHolder Holder { get; } = new Holder_();
    }

    [Flags]
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Mask = 0xff }

    public class MotionEvent : Java.Lang.Object
    {
        readonly float x, y;
        public MotionEvent(MotionEventActions action, float x, float y) { Action = action; this.x = x; this.y = y; }
        public MotionEventActions Action { get; }
        public float GetX() => x;
        public float GetY() => y;
    }

    public class GestureDetector : Java.Lang.Object
    {
        public class SimpleOnGestureListener : Java.Lang.Object
        {
            public virtual bool OnDoubleTap(MotionEvent e) => false;
            public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;
        }

        readonly SimpleOnGestureListener listener;
        MotionEvent down;
        public GestureDetector(Context context, SimpleOnGestureListener listener) { this.listener = listener; }

        /// <summary>A Down starts a gesture; a Move after it is a scroll.</summary>
        public bool OnTouchEvent(MotionEvent e)
        {
            var action = e.Action & MotionEventActions.Mask;
            if (action == MotionEventActions.Down) { down = e; return false; }
            // There is no touch slop and no double tap here (OnDoubleTap is never called), and
            // distances run from the Down, not from the previous event as in Android.
            if (action == MotionEventActions.Move && down != null)
                return listener.OnScroll(down, e, down.GetX() - e.GetX(), down.GetY() - e.GetY());
            down = null;
            return false;
        }
    }

    /// <summary>Builds views from Resources/layout/NAME.xml beside the app, with ids from the app's Resource class.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        readonly Context context;
        public LayoutInflater(Context context) { this.context = context; }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var name = ResourceName("Layout", resource);
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".xml");
            var view = Build(XDocument.Load(file).Root);
            // Returns the inflated view even when it is attached; Android returns root then.
            if (root != null && attachToRoot) root.AddView(view);
            return view;
        }

        View Build(XElement e)
        {
            var view = (View)Activator.CreateInstance(ViewType(e.Name.LocalName), context);
            var id = (string)e.Attribute(android + "id");
            if (id != null) view.Id = ResourceValue("Id", id.Substring(id.IndexOf('/') + 1));
            var visibility = (string)e.Attribute(android + "visibility");
            if (visibility != null) view.Visibility = Enum.Parse<ViewStates>(visibility, true);
            // Text is kept as written; Android resolves @string references.
            if (view is Android.Widget.TextView text) text.Text = (string)e.Attribute(android + "text") ?? "";
            foreach (var child in e.Elements()) ((ViewGroup)view).AddView(Build(child));
            return view;
        }

        /// <summary>A plain tag names an Android view; a dotted one a library view, found by its class name.</summary>
        static Type ViewType(string tag)
        {
            var name = tag.Substring(tag.LastIndexOf('.') + 1);
            var types = tag.Contains('.') ? AppDomain.CurrentDomain.GetAssemblies().SelectMany(SafeTypes) : typeof(View).Assembly.GetTypes();
            return types.First(t => t.Name == name && typeof(View).IsAssignableFrom(t)
                && (tag.Contains('.') || t.Namespace == "Android.Widget" || t.Namespace == "Android.Views" || t.Namespace == "Android.Webkit"));
        }

        static IEnumerable<Type> SafeTypes(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        string ResourceName(string kind, int value) =>
            ResourceClass(kind).GetFields().First(f => (int)f.GetValue(null) == value).Name;

        int ResourceValue(string kind, string name) => (int)ResourceClass(kind).GetField(name).GetValue(null);

        /// <summary>The app's generated Resource class, in the assembly of the context's activity.</summary>
        Type ResourceClass(string kind)
        {
            var asm = (context is Android.App.Activity ? context : Stubs.Phone.Top ?? context).GetType().Assembly;
            return asm.GetTypes().First(t => t.Name == kind && t.DeclaringType?.Name == "Resource");
        }
    }
}

namespace Android.Widget
{
    public class FrameLayout : ViewGroup { public FrameLayout(Context context) : base(context) { } }
    public class LinearLayout : ViewGroup { public LinearLayout(Context context) : base(context) { } }
    public class RelativeLayout : ViewGroup { public RelativeLayout(Context context) : base(context) { } }

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }
        public string Text { get; set; } = "";
    }

    public class Button : TextView { public Button(Context context) : base(context) { } }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public int ImageResource { get; private set; }
        public Android.Graphics.Drawables.Drawable Drawable { get; private set; }
        public void SetImageResource(int resId) { ImageResource = resId; }
        public void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable) { Drawable = drawable; }
    }

    public class ImageButton : ImageView { public ImageButton(Context context) : base(context) { } }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public int Progress { get; set; }
        public int SecondaryProgress { get; set; }
    }

    public class SeekBar : ProgressBar
    {
        public interface IOnSeekBarChangeListener
        {
            void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser);
            void OnStartTrackingTouch(SeekBar seekBar);
            void OnStopTrackingTouch(SeekBar seekBar);
        }

        public SeekBar(Context context) : base(context) { }
        public IOnSeekBarChangeListener Listener { get; private set; }
        public void SetOnSeekBarChangeListener(IOnSeekBarChangeListener l) { Listener = l; }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public void Show() { Stubs.Phone.Toasts.Add(text); Console.WriteLine("[TOAST] " + text); }
    }
}

namespace Android.Graphics
{
    public enum Format { Rgbx8888 = 3 }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object { }
}
