// Stand-in for the Android host: Android.Views, plain objects with properties and events; nothing
// is drawn. Layouts are built from the app's XML by Res.Inflate (Host.cs).
using Android.Content;
using Android.Graphics;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Gone = 8 }

    public enum SoftInput { StateAlwaysHidden = 3 }

    public interface IMenuItem { int ItemId { get; } }

    public class Window { public void SetSoftInputMode(SoftInput mode) { } }

    public class View
    {
        internal ViewGroup Parent;

        public View(Context context) { Context = context; }

        public Context Context { get; }
        public int Id { get; set; } = -1;
        public object Tag { get; set; }
        public bool Enabled { get; set; } = true;
        public ViewStates Visibility { get; set; }
        public object WindowToken => null;
        /// <summary>Visible itself and inside visible parents.</summary>
        internal bool Shown => Visibility == ViewStates.Visible && (Parent?.Shown ?? true);

        public event EventHandler Click;
        /// <summary>
        /// Touch and ScrollChange handlers are dropped and never raised, unlike on Android.
        /// </summary>
        public event EventHandler<TouchEventArgs> Touch { add { } remove { } }
        public event EventHandler<ScrollChangeEventArgs> ScrollChange { add { } remove { } }
        internal void PerformClick() => Click?.Invoke(this, EventArgs.Empty);

        public void SetBackgroundColor(Color color) { }
        public bool RequestFocus() => true;
        public bool RequestFocusFromTouch() => true;
        public T FindViewById<T>(int id) where T : View => (T)Find(id);

        /// <summary>This view and the views inside it, in layout order.</summary>
        internal virtual IEnumerable<View> All() => [this];
        internal View Find(int id) => All().FirstOrDefault(v => v.Id == id);

        public class TouchEventArgs : EventArgs { }
        public class ScrollChangeEventArgs : EventArgs { }
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new();
        public ViewGroup(Context context) : base(context) { }
        public void AddView(View child) { child.Parent = this; Children.Add(child); }
        public void RemoveAllViews() => Children.Clear();
        internal override IEnumerable<View> All() => Children.SelectMany(c => c.All()).Prepend(this);
    }

    public class LayoutInflater
    {
        Context context;
        public static LayoutInflater From(Context context) => new() { context = context };
        /// <summary>
        /// root and attachToRoot are ignored: the new view is returned unattached, while Android
        /// adds it to root and returns root when attachToRoot is true.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => Res.Inflate(context, resource);
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0 }

    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(object windowToken, HideSoftInputFlags flags) => true;
    }
}
