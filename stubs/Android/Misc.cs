// Stand-in for the Android host: the smaller namespaces the app calls (Android.OS, Graphics, Util,
// Provider, Bluetooth, Runtime, Android.Resource, Java.*) and ZXing.Mobile.Resource, which the
// app's Resource.designer.cs fills.
using System.Text;
using System.Text.RegularExpressions;
using Android.Content;

namespace Android
{
    public sealed class Resource
    {
        public sealed class Layout { public const int SimpleSpinnerItem = 17367048, SimpleSpinnerDropDownItem = 17367049; }
        public sealed class Id { public const int Home = 16908332; }
    }
}

namespace Android.OS
{
    public class Bundle { }

    public class Handler { }

    public static class Process
    {
        public static int MyPid() => Environment.ProcessId;
        /// <summary>Ends the phone, not the process that hosts it.</summary>
        public static void KillProcess(int pid) => Host.Current.Killed = true;
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public static Color Black, White, Gray, Red, ForestGreen, DarkGreen;
    }

    public class Bitmap
    {
        public int Width { get; }
        public int Height { get; }
        public int GetPixel(int x, int y) => 0;
    }
}

namespace Android.Util
{
    public enum ComplexUnitType { Pt = 3 }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";
            /// <summary>The stand-in phone's one fixed id.</summary>
            public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? "5a1e0b7c93d4f268" : null;
        }
    }
}

namespace Android.Bluetooth
{
    /// <summary>No Bluetooth on this machine: the bonded devices are the printers the phone was given.</summary>
    public class BluetoothAdapter
    {
        public static BluetoothAdapter DefaultAdapter => new();
        public ICollection<BluetoothDevice> BondedDevices
        {
            get { lock (Host.Current.Printers) return Host.Current.Printers.Select(n => new BluetoothDevice(n)).ToList(); }
        }
    }

    public class BluetoothDevice
    {
        internal BluetoothDevice(string name) { Name = name; }
        public string Name { get; }
        public BluetoothClass BluetoothClass { get; } = new();
        public BluetoothSocket CreateRfcommSocketToServiceRecord(Java.Util.UUID uuid) => new(Name);
    }

    public class BluetoothClass
    {
        /// <summary>0x0680, an imaging printer.</summary>
        public int DeviceClass => 0x0680;
    }

    public class BluetoothSocket : IDisposable
    {
        readonly string name;
        Printout output;
        internal BluetoothSocket(string name) { this.name = name; }
        public bool IsConnected { get; private set; }
        public Stream OutputStream => output ??= new Printout(Host.Current, name);
        public void Connect() => IsConnected = true;
        public void Close() { output?.Dispose(); IsConnected = false; }
        public void Dispose() => Close();
    }

    /// <summary>
    /// Prints each whole line written as ">> PRINTERNAME: text" on flush, and the rest on close;
    /// printer commands (ESC or GS with two bytes, ESC @) and other control bytes are left out.
    /// </summary>
    sealed class Printout(Host host, string name) : MemoryStream
    {
        int done;
        public override void Flush() => Emit(false);
        protected override void Dispose(bool disposing) { if (disposing) Emit(true); base.Dispose(disposing); }

        void Emit(bool all)
        {
            var bytes = ToArray();
            int end = all ? bytes.Length : Array.LastIndexOf(bytes, (byte)'\n') + 1;
            if (end <= done) return;
            var text = Encoding.UTF8.GetString(bytes, done, end - done);
            done = end;
            foreach (var line in text.TrimEnd('\n').Split('\n'))
                host.Say(host.Printed, $">> {name}: " + string.Concat(Regex.Replace(line, "\u001b@|[\u001b\u001d][\\s\\S]{2}", "").Where(c => c >= ' ' || c == '\t')));
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager { public static void UpdateIdValues() { } }

    /// <summary>A managed object held by a Java-side adapter; Instance gives it back.</summary>
    internal sealed class Wrapped(object instance) : Java.Lang.Object
    {
        public object Instance { get; } = instance;
        public override string ToString() => Instance?.ToString();
    }
}

namespace Java.Lang
{
    public class Object { }

    public class String : Object
    {
        readonly string text;
        /// <summary>Decodes with the platform's default charset, UTF-8.</summary>
        public String(byte[] bytes) { text = System.Text.Encoding.UTF8.GetString(bytes); }
        public override string ToString() => text;
        public static string ValueOf(Object obj) => obj?.ToString() ?? "null";
    }
}

namespace Java.Util
{
    public class UUID { public static UUID FromString(string uuid) => new(); }
    public class BitSet { public void Set(int bitIndex) { } }
}

namespace Java.IO
{
    public class InputStream { }
}

namespace ZXing.Mobile
{
    public static class Resource
    {
        public static class Id { public static int contentFrame; }
        public static class Layout { public static int zxingscanneractivitylayout, zxingscannerfragmentlayout; }
    }
}
