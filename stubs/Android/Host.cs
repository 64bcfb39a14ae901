// Stand-in for the Android host: the one UI thread, the activity stack, the open dialogs, toasts,
// paired printers and printed lines, and the app's resources (ids, layouts, strings) read from
// its Resource class and its Resources/ folder. The stand-in phone (stubs/Device) drives it.
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

[assembly: InternalsVisibleTo("Device")]

namespace Android;

internal sealed class Host
{
    internal static Host Current = new();

    // Counts the threads running work that started from this host's UI thread: the execution
    // context flows into ThreadPool and Task work, and each switch to or from it is reported here.
    sealed class Work { internal int Threads; }
    static readonly AsyncLocal<Work> flow = new(a =>
    {
        if (!a.ThreadContextChanged) return;
        if (a.PreviousValue != null) Interlocked.Decrement(ref a.PreviousValue.Threads);
        if (a.CurrentValue != null) Interlocked.Increment(ref a.CurrentValue.Threads);
    });

    readonly BlockingCollection<Action> queue = new();
    readonly Work work = new();
    readonly Thread ui;
    int queued;
    internal volatile bool Killed;
    internal readonly List<Activity> Stack = new();
    internal readonly List<Dialog> Dialogs = new();
    internal readonly List<string> Toasts = new(), Printed = new(), Errors = new(), Printers = new();

    internal Host()
    {
        ui = new Thread(() =>
        {
            flow.Value = work;
            foreach (var action in queue.GetConsumingEnumerable())
            {
                // A failing action is recorded in Errors and the loop goes on, unlike Android,
                // where an uncaught exception on the main thread ends the app.
                try { if (!Killed) action(); }
                catch (Exception e)
                {
                    if (e is TargetInvocationException { InnerException: { } inner }) e = inner;
                    Say(Errors, $"{e.GetType().Name}: {e.Message}");
                }
                finally { Interlocked.Decrement(ref queued); }
            }
        }) { IsBackground = true, Name = "UI" };
        ui.Start();
    }

    /// <summary>Ends this host: what is still queued is skipped.</summary>
    internal void Stop() { Killed = true; queue.CompleteAdding(); }

    internal void Post(Action action)
    {
        Interlocked.Increment(ref queued);
        try { queue.Add(action); } catch (InvalidOperationException) { Interlocked.Decrement(ref queued); }
    }

    internal void Run(Action action) { if (Thread.CurrentThread == ui) action(); else Post(action); }

    internal void Say(List<string> list, string text) { lock (list) list.Add(text); }

    /// <summary>The UI queue or the app's background work is running, or a wait dialog is open.</summary>
    internal bool Busy
    {
        get { lock (Dialogs) return queued > 0 || work.Threads > 0 || Dialogs.Any(d => d.Waits); }
    }

    internal Activity Top => Stack.Count > 0 ? Stack[^1] : null;

    internal void Launch(Intent intent, Activity caller, int request)
    {
        Res.Load(intent.Component.Assembly);
        var a = (Activity)Activator.CreateInstance(intent.Component);
        a.Intent = intent; a.Caller = caller; a.Request = request;
        if (intent.Flags.HasFlag(ActivityFlags.ClearTask)) foreach (var old in Stack.ToArray()) Close(old, false);
        else if (Top is { Attr.NoHistory: true } covered && !a.Floats) Close(covered, true);
        Stack.Add(a);
        a.OnCreate(null);
    }

    internal void Close(Activity a, bool deliver)
    {
        if (!Stack.Remove(a)) return;
        lock (Dialogs) Dialogs.RemoveAll(d => d.Owner == a);
        if (deliver && a.Request >= 0 && a.Caller != null && Stack.Contains(a.Caller))
            a.Caller.OnActivityResult(a.Request, a.ResultCode, a.ResultData);
        a.OnDestroy();
    }
}

/// <summary>The app's resources: Resource.Id and Resource.Layout by name, layouts and strings.</summary>
internal static class Res
{
    internal static readonly Dictionary<string, int> Ids = new();
    internal static readonly Dictionary<int, string> IdNames = new(), LayoutNames = new();
    static readonly Dictionary<string, string> strings = new();
    static Assembly loaded;
    static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
    static readonly string Dir = Path.Combine(AppContext.BaseDirectory, "Resources");
    static readonly Dictionary<string, Type> views = typeof(View).Assembly.GetTypes()
        .Where(t => typeof(View).IsAssignableFrom(t)).ToDictionary(t => t.Name);

    internal static void Load(Assembly app)
    {
        lock (Ids)
        {
            if (loaded == app) return;
            loaded = app;
            var resource = app.GetTypes().First(t => t.Name == "Resource" && !t.IsNested);
            void Walk(Type t)
            {
                foreach (var n in t.GetNestedTypes())
                {
                    foreach (var f in n.GetFields().Where(f => f.IsLiteral && f.FieldType == typeof(int)))
                    {
                        int value = (int)f.GetRawConstantValue();
                        if (n.Name == "Id") { Ids[f.Name] = value; IdNames.TryAdd(value, f.Name); }
                        else if (n.Name == "Layout") LayoutNames.TryAdd(value, f.Name);
                    }
                    Walk(n);
                }
            }
            Walk(resource);
            var values = Path.Combine(Dir, "values");
            foreach (var file in Directory.Exists(values) ? Directory.GetFiles(values, "*.xml") : [])
                foreach (var s in XElement.Load(file).Elements("string"))
                    strings[(string)s.Attribute("name")] = s.Value;
        }
    }

    internal static string Text(string text) =>
        text != null && text.StartsWith("@string/") ? strings.GetValueOrDefault(text[8..], text) : text ?? "";

    internal static View Inflate(Context context, int layout)
    {
        // An id with no layout name throws ArgumentException here, where Android's inflater throws
        // Resources.NotFoundException.
        if (!LayoutNames.TryGetValue(layout, out var name)) throw new ArgumentException($"no layout {layout}");
        return Build(XElement.Load(Path.Combine(Dir, "layout", name + ".xml")), context);
    }

    static View Build(XElement e, Context context)
    {
        var tag = e.Name.LocalName;
        // A tag with no matching view type becomes a plain ViewGroup or View, depending on whether
        // it has child elements, unlike Android, which fails the inflate with an InflateException.
        var type = views.GetValueOrDefault(tag[(tag.LastIndexOf('.') + 1)..]) ?? (e.HasElements ? typeof(ViewGroup) : typeof(View));
        var v = (View)Activator.CreateInstance(type, context);
        string At(string name) => (string)e.Attribute(A + name);
        if (At("id") is { } id && Ids.TryGetValue(id[(id.IndexOf('/') + 1)..], out var i)) v.Id = i;
        if (v is TextView t && At("text") is { } text) t.Text = Text(text);
        if (v is CompoundButton c) c.Checked = At("checked") == "true";
        // Only id, text, checked and enabled are read; android:visibility and every other
        // attribute are ignored, so a view marked gone in the layout starts visible here, unlike
        // on Android.
        v.Enabled = At("enabled") != "false";
        if (v is ViewGroup g) foreach (var child in e.Elements()) g.AddView(Build(child, context));
        return v;
    }
}
