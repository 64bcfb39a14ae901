// Stand-in for the Android host: Android.Widget, Android.Text and Android.Support.V7.Widget
// (RecyclerView and its layout managers), in memory as the app calls them.
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";
        public TextView(Context context) : base(context) { }

        /// <summary>Every set raises TextChanged, as typing does.</summary>
        public string Text
        {
            get => text;
            set { text = value ?? ""; TextChanged?.Invoke(this, new TextChangedEventArgs(text)); }
        }
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;
        internal void PerformEditorAction() => EditorAction?.Invoke(this, new EditorActionEventArgs());

        public void SetTextColor(Color color) { }
        public void SetTextSize(ComplexUnitType unit, float size) { }
        public void SetAllCaps(bool allCaps) { }

        public class EditorActionEventArgs : EventArgs { }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public void SetSelection(int index) { }
        public void SelectAll() { }
    }

    public class Button : TextView { public Button(Context context) : base(context) { } }

    public class CompoundButton : Button
    {
        bool on;
        public CompoundButton(Context context) : base(context) { }

        /// <summary>A change raises CheckedChange; a radio button checked in a RadioGroup unchecks the others.</summary>
        public bool Checked
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (value && this is RadioButton && Parent is RadioGroup group)
                    foreach (var other in group.Children.OfType<RadioButton>().Where(r => r != this)) other.Checked = false;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public class CheckedChangeEventArgs(bool isChecked) : EventArgs { public bool IsChecked { get; } = isChecked; }
    }

    public class CheckBox : CompoundButton { public CheckBox(Context context) : base(context) { } }
    public class ToggleButton : CompoundButton { public ToggleButton(Context context) : base(context) { } }
    public class RadioButton : CompoundButton { public RadioButton(Context context) : base(context) { } }

    public class LinearLayout : ViewGroup { public LinearLayout(Context context) : base(context) { } }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }
        public int CheckedRadioButtonId => Children.OfType<RadioButton>().FirstOrDefault(r => r.Checked)?.Id ?? -1;
        public void ClearCheck() { foreach (var r in Children.OfType<RadioButton>()) r.Checked = false; }
    }

    public class Toolbar : ViewGroup { public Toolbar(Context context) : base(context) { } }

    public class DatePicker : View
    {
        public DatePicker(Context context) : base(context) { }
        public DateTime DateTime { get; set; } = DateTime.Today;
    }

    public class AdapterView : ViewGroup
    {
        public AdapterView(Context context) : base(context) { }

        public class ItemSelectedEventArgs(long id) : EventArgs
        {
            public long Id { get; } = id;
        }
    }

    public class Spinner : AdapterView
    {
        ArrayAdapter adapter;
        int position = -1;
        public Spinner(Context context) : base(context) { }

        /// <summary>Setting an adapter selects its first item, without ItemSelected.</summary>
        public ArrayAdapter Adapter
        {
            get => adapter;
            set { adapter = value; position = value?.Items.Count > 0 ? 0 : -1; }
        }
        public int SelectedItemPosition => position;
        public Java.Lang.Object SelectedItem => position < 0 ? null : new Android.Runtime.Wrapped(adapter.Items[position]);
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public void SetSelection(int position)
        {
            // ItemSelected is raised at once, inside this call, while Android raises it later from
            // the UI thread after layout; an out-of-range or unchanged position does nothing.
            if (adapter == null || position == this.position || position < 0 || position >= adapter.Items.Count) return;
            this.position = position;
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(position));
        }
    }

    public class ArrayAdapter : Java.Lang.Object
    {
        internal readonly List<object> Items;
        /// <summary>
        /// The context and row layout id are ignored, since nothing is drawn; Android uses that id
        /// to build each item's view.
        /// </summary>
        public ArrayAdapter(Context context, int textViewResourceId, System.Collections.IList objects) { Items = objects.Cast<object>().ToList(); }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, objects.ToList()) { }
    }

    public enum ToastLength { Long = 1 }

    public class Toast
    {
        readonly Host host;
        readonly string text;
        Toast(Context context, string text) { host = context.host; this.text = text; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new(context, text);
        public void Show() => host.Say(host.Toasts, text);
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs(IEnumerable<char> text) : EventArgs { public IEnumerable<char> Text { get; } = text; }
}

namespace Android.Support.V7.Widget
{
    public class RecyclerView : ViewGroup
    {
        Adapter adapter;
        internal readonly List<ViewHolder> Rows = new();
        public RecyclerView(Context context) : base(context) { }

        /// <summary>
        /// The layout manager is dropped and every row is bound regardless, unlike Android, where a
        /// RecyclerView without one shows no rows.
        /// </summary>
        public void SetLayoutManager(LayoutManager layout) { }
        public void SetAdapter(Adapter adapter)
        {
            this.adapter = adapter;
            if (adapter != null) adapter.Owner = this;
            Bind();
        }

        /// <summary>Creates and binds one holder per row.</summary>
        void Bind()
        {
            // Holders are made for every item at once and none are recycled, unlike Android, which
            // creates and binds only the rows on screen.
            Rows.Clear();
            for (int i = 0; adapter != null && i < adapter.ItemCount; i++)
            {
                var holder = adapter.OnCreateViewHolder(this, 0);
                holder.Position = i;
                adapter.OnBindViewHolder(holder, i);
                Rows.Add(holder);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal RecyclerView Owner;
            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            /// <summary>
            /// Rebinds at once, replacing every holder, where Android only schedules a new layout.
            /// </summary>
            public void NotifyDataSetChanged() => Owner?.Bind();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView; }
            public View ItemView { get; }
            public int Position { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object { }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Vertical = 1;
        public LinearLayoutManager(Context context) { }
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context) { }
    }
}
