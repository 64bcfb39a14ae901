// Stand-in for the Android host: Android.Content (contexts, intents and their flags), its PM and
// Res parts, as the app calls them.
using Android.App;
using Android.Views.InputMethods;

namespace Android.Content
{
    public class Context
    {
        public const string InputMethodService = "input_method";
        internal readonly Host host = Host.Current;

        public ContentResolver ContentResolver { get; } = new();
        public Res.AssetManager Assets { get; } = new();
        public void StartActivity(Intent intent) => host.Post(() => host.Launch(intent, this as Activity, -1));
        /// <summary>
        /// Only "input_method" gives a service, a new InputMethodManager on each call; any other
        /// name gives null, unlike Android, which also serves other system services.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name) => name == InputMethodService ? new InputMethodManager() : null;
    }

    public class ContentResolver { }

    public class DialogClickEventArgs : EventArgs { }

    [Flags]
    public enum ActivityFlags { ClearTask = 0x8000, ClearTop = 0x4000000, NewTask = 0x10000000 }

    public class Intent
    {
        readonly Dictionary<string, object> extras = new();
        internal readonly Type Component;
        internal ActivityFlags Flags;

        public Intent(Context packageContext, Type type) { Component = type; }
        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, bool value) { extras[name] = value; return this; }
        public string GetStringExtra(string name) => extras.GetValueOrDefault(name) as string;
        public bool HasExtra(string name) => extras.ContainsKey(name);
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Keyboard = 0x10, KeyboardHidden = 0x20, Orientation = 0x80, ScreenSize = 0x400 }
}

namespace Android.Content.Res
{
    public class AssetManager
    {
        /// <summary>The app's Assets/ folder, copied beside it in the build output.</summary>
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
    }
}
