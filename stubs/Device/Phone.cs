// The stand-in phone: starts the app's MainLauncher activity on the Android stand-in, runs typed
// commands (README.md) on its UI thread, waits until the app is idle and gives the screen.
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;
using Android;
using Android.App;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Device;

public class Phone
{
    static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(200), Limit = TimeSpan.FromSeconds(30);
    readonly Host host;
    bool started, quit;

    /// <summary>A fresh phone: a new host with an empty stack, no dialogs, toasts or printers.</summary>
    public Phone()
    {
        // The app keeps its files in the documents folder, which on this phone is $HOME.
        Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Environment.GetEnvironmentVariable("HOME"));
        Host.Current.Stop();
        host = Host.Current = new Host();
    }

    public bool Ended => quit || host.Killed || started && host.Stack.Count == 0;

    public string Start()
    {
        var main = Assembly.Load("ObdeVel").GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
        started = true;
        host.Post(() => host.Launch(new Intent(null, main), null, -1));
        return Settle();
    }

    public string Run(string command)
    {
        string rest = command.TrimStart(), verb = Word(ref rest), name = Word(ref rest);
        if (verb != "type") rest = rest.Trim();   // TEXT goes to the app as typed, spaces at its ends included
        if (verb == "quit") quit = true;
        else if (verb != "screen" && !Ended) host.Post(() => Do(verb, name, rest));
        return Settle();
    }

    static string Word(ref string rest)
    {
        int space = rest.IndexOf(' ');
        var word = space < 0 ? rest : rest[..space];
        rest = space < 0 ? "" : rest[(space + 1)..];
        return word;
    }

    void Do(string verb, string name, string arg)
    {
        var dialog = TopDialog;
        try
        {
            switch (verb)
            {
                case "tap":
                    var button = dialog?.Buttons.FirstOrDefault(b => b.Text == name);
                    if (button?.Text == null) { Live<View>(name).PerformClick(); break; }
                    button.Value.Click?.Invoke(dialog, new DialogClickEventArgs());
                    dialog.Dismiss();
                    break;
                case "type": Live<TextView>(name).Text = arg; break;
                case "enter": Live<TextView>(name).PerformEditorAction(); break;
                case "pick":
                    var spinner = Live<Spinner>(name);
                    int n = int.Parse(arg);
                    if (n < 0 || n >= (spinner.Adapter?.Items.Count ?? 0)) throw new Refused($"{name} has no item {n}");
                    spinner.SetSelection(n);
                    break;
                case "row":
                    var rows = Live<RecyclerView>(name).Rows;
                    int row = int.Parse(arg);
                    if (row < 0 || row >= rows.Count) throw new Refused($"{name} has no row {row}");
                    rows[row].ItemView.PerformClick();
                    break;
                case "check":
                    var box = Live<CompoundButton>(name);
                    if (!(box is RadioButton && box.Checked)) box.Checked = !box.Checked;
                    box.PerformClick();
                    break;
                case "date": Live<DatePicker>(name).DateTime = DateTime.ParseExact(arg, "yyyy-MM-dd", CultureInfo.InvariantCulture); break;
                case "pair": host.Say(host.Printers, (name + " " + arg).Trim()); break;
                case "back":
                    if (dialog == null) host.Top.OnBackPressed();
                    else if (dialog.Cancelable) dialog.Dismiss();
                    break;
                case "outside":
                    if (dialog != null) { if (dialog.Cancelable) dialog.Dismiss(); }
                    else if (host.Top.Floats) host.Top.Finish();
                    break;
                default: throw new Refused($"unknown command {verb}");
            }
        }
        catch (Refused e) { host.Say(host.Errors, e.Message); }
    }

    sealed class Refused(string message) : Exception(message);

    Dialog TopDialog
    {
        get { lock (host.Dialogs) return host.Dialogs.LastOrDefault(d => d.Owner == host.Top); }
    }

    /// <summary>The view with that id name (or number) in the top dialog or the activity, enabled and shown.</summary>
    T Live<T>(string name) where T : View
    {
        if (!int.TryParse(name, out int id) && !Res.Ids.TryGetValue(name, out id)) throw new Refused($"no id {name}");
        var view = TopDialog?.View?.Find(id) ?? host.Top?.Content?.Find(id);
        if (view is not T live) throw new Refused(view == null ? $"{name} is not on the screen" : $"{name} is a {view.GetType().Name}");
        if (!live.Enabled || !live.Shown) throw new Refused($"{name} is {(live.Enabled ? "hidden" : "off")}");
        return live;
    }

    /// <summary>
    /// Waits until the UI queue is empty, no wait dialog is open, no thread runs work the app
    /// started and no pool work is pending, for a short quiet period; then gives the screen.
    /// (ThreadPool.CompletedWorkItemCount is not watched: under a test host it moves every
    /// ~75 ms, so a quiet period never comes.)
    /// </summary>
    string Settle()
    {
        var clock = Stopwatch.StartNew();
        var quietSince = clock.Elapsed;
        while (clock.Elapsed - quietSince < Quiet)
        {
            if (clock.Elapsed > Limit) return Screen() + "** still busy\n";
            Thread.Sleep(10);
            if (host.Busy || ThreadPool.PendingWorkItemCount > 0) quietSince = clock.Elapsed;
        }
        return Screen();
    }

    string Screen()
    {
        var s = new StringBuilder();
        var top = host.Top;
        if (Ended || top == null) s.Append("== ended\n");
        else
        {
            s.Append($"== {top.GetType().Name} \"{top.Label}\"\n");
            Views(s, top.Content);
            lock (host.Dialogs)
                foreach (var d in host.Dialogs.Where(d => d.Owner == top))
                {
                    s.Append($"!! \"{d.Title}\"{(d.Message == null ? "" : " " + d.Message)}{string.Concat(d.Buttons.Select(b => $" [{b.Text}]"))}\n");
                    Views(s, d.View);
                }
        }
        Drain(s, host.Toasts, "~~ ");
        Drain(s, host.Printed, "");
        Drain(s, host.Errors, "** ");
        return s.ToString();
    }

    static void Views(StringBuilder s, View root)
    {
        foreach (var v in root?.All() ?? [])
        {
            if (v.Id == -1) continue;
            s.Append($"{Res.IdNames.GetValueOrDefault(v.Id, v.Id.ToString())} {v.GetType().Name}");
            var text = v switch
            {
                TextView t => t.Text,
                Spinner p => p.SelectedItem?.ToString() ?? "",
                DatePicker d => d.DateTime.ToString("yyyy-MM-dd"),
                _ => null,
            };
            if (text != null) s.Append($" \"{text}\"");
            if (!v.Enabled) s.Append(" [off]");
            if (!v.Shown) s.Append(" [hidden]");
            if (v is CompoundButton { Checked: true }) s.Append(" [x]");
            s.Append('\n');
            if (v is RecyclerView r)
                foreach (var h in r.Rows)
                    s.Append($"  [{h.Position}] {string.Join(" | ", h.ItemView.All().OfType<TextView>().Where(t => t.Id != -1).Select(t => t.Text))}\n");
        }
    }

    static void Drain(StringBuilder s, List<string> lines, string mark)
    {
        lock (lines)
        {
            foreach (var line in lines) s.Append(mark).Append(line).Append('\n');
            lines.Clear();
        }
    }
}
