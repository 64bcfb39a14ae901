// Stand-in for the Android host: Android.App (activities, their attribute, dialogs, the
// application context) as the app calls it; the host behind it is in Host.cs.
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App;

[AttributeUsage(AttributeTargets.Class)]
public sealed class ActivityAttribute : Attribute
{
    public string Label { get; set; }
    public bool MainLauncher { get; set; }
    public string Theme { get; set; }
    public bool NoHistory { get; set; }
    public ConfigChanges ConfigurationChanges { get; set; }
}

public enum Result { Canceled = 0, Ok = -1 }

public static class Application
{
    /// <summary>
    /// Each read gives a new Context here, while Android's application context is one shared
    /// object.
    /// </summary>
    public static Context Context => new();
}

public class ActionBar
{
    /// <summary>
    /// Both calls do nothing here; on Android they change the action bar's home button.
    /// </summary>
    public void SetHomeButtonEnabled(bool enabled) { }
    public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }
}

public class Activity : Context
{
    internal Activity Caller;
    internal int Request = -1;
    internal Result ResultCode = Result.Canceled;
    internal Intent ResultData;
    internal View Content;
    internal ActivityAttribute Attr => GetType().GetCustomAttribute<ActivityAttribute>();
    internal bool Floats => Attr?.Theme?.Contains("Dialog") == true;
    internal string Label => Res.Text(Attr?.Label);

    public Intent Intent { get; set; }
    public Window Window { get; } = new();
    public ActionBar ActionBar { get; } = new();

    protected internal virtual void OnCreate(Bundle savedInstanceState) { }
    protected internal virtual void OnDestroy() { }
    protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
    public virtual void OnBackPressed() => Finish();
    public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

    public void SetContentView(int layoutResID) => Content = Res.Inflate(this, layoutResID);
    public T FindViewById<T>(int id) where T : View => (T)Content?.Find(id);
    public void StartActivityForResult(Intent intent, int requestCode) => host.Post(() => host.Launch(intent, this, requestCode));
    public void SetResult(Result resultCode, Intent data = null) { ResultCode = resultCode; ResultData = data; }
    public void Finish() => host.Run(() => host.Close(this, true));
    public void RunOnUiThread(Action action) => host.Run(action);
}

public class Dialog
{
    internal readonly Host host;
    internal Activity Owner;
    internal bool Cancelable = true, Showing;
    internal View View;
    internal string Title, Message;
    /// <summary>The buttons in the order they were set.</summary>
    internal readonly List<(string Text, EventHandler<DialogClickEventArgs> Click)> Buttons = new();
    /// <summary>A wait dialog: not cancelable, showing a layout.</summary>
    internal bool Waits => !Cancelable && View != null;

    internal Dialog(Context context) { host = context.host; Owner = context as Activity; }

    public event EventHandler DismissEvent;

    public void Show() => host.Run(() =>
    {
        Owner ??= host.Top;
        Showing = true;
        lock (host.Dialogs) host.Dialogs.Add(this);
    });

    public void Dismiss() => host.Run(() =>
    {
        if (!Showing) return;
        Showing = false;
        lock (host.Dialogs) host.Dialogs.Remove(this);
        DismissEvent?.Invoke(this, EventArgs.Empty);
    });
}

public class AlertDialog : Dialog
{
    internal AlertDialog(Context context) : base(context) { }

    public class Builder
    {
        readonly AlertDialog d;
        public Builder(Context context) { d = new AlertDialog(context); }
        public Builder SetTitle(string title) { d.Title = title; return this; }
        public Builder SetMessage(string message) { d.Message = message; return this; }
        /// <summary>
        /// Each call adds a button here, in the order set, while on Android a second positive
        /// button replaces the first.
        /// </summary>
        public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { d.Buttons.Add((text, handler)); return this; }
        /// <summary>
        /// Here a negative button is just another added button, unlike Android, which keeps it in
        /// its own slot.
        /// </summary>
        public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(text, handler);
        public Builder SetView(int layoutResId) { d.View = Res.Inflate(d.Owner, layoutResId); return this; }
        public Builder SetCancelable(bool cancelable) { d.Cancelable = cancelable; return this; }
        public AlertDialog Create() => d;
        public AlertDialog Show() { d.Show(); return d; }
    }
}
