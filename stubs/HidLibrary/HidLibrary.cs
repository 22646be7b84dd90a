// Stand-in for the HidLibrary package and for the USB HID device it talks to; neither can be had here.
// A device is a text file in the folder named by HID_DEVICES, named by its ids (e.g. AAAA-EEC2), and is
// plugged in while the file exists. Each non-empty line is one input report: its bytes in decimal,
// comma-separated. Windows sends WM_DEVICECHANGE to top-level windows when a device comes or goes;
// Mono does not, so HidDevices sends it to the open forms when a device file appears or disappears.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace HidLibrary
{
    public static class HidDevices
    {
        const int WM_DEVICECHANGE = 0x0219;
        static readonly MethodInfo WndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

        // Runs at the first Enumerate call.
        static HidDevices()
        {
            Task.Run(Watch);
        }

        public static HidDevice[] Enumerate(int vendorId, int productId)
        {
            string path = Path.Combine(Folder ?? "", string.Format("{0:X4}-{1:X4}", vendorId, productId));
            return Folder != null && File.Exists(path) ? new[] { new HidDevice(path) } : new HidDevice[0];
        }

        static string Folder
        {
            get { return Environment.GetEnvironmentVariable("HID_DEVICES"); }
        }

        static string DeviceFiles()
        {
            try
            {
                return Directory.Exists(Folder) ? string.Join("|", Directory.GetFiles(Folder).OrderBy(f => f)) : "";
            }
            catch (IOException)
            {
                // the folder was removed meanwhile
                return "";
            }
        }

        static void Watch()
        {
            string seen = DeviceFiles();
            while (true)
            {
                Thread.Sleep(250);
                string now = DeviceFiles();
                if (now == seen)
                    continue;
                seen = now;
                try
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                        form.BeginInvoke((Action)(() => WndProc.Invoke(form, new object[] { Message.Create(form.Handle, WM_DEVICECHANGE, IntPtr.Zero, IntPtr.Zero) })));
                }
                catch (InvalidOperationException)
                {
                    // a form closed meanwhile: it has no window left to send the message to
                }
            }
        }
    }

    public class HidReport
    {
        public HidReport(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; private set; }
    }

    public class HidDevice : IDisposable
    {
        readonly string path;
        readonly BlockingCollection<HidReport> answers = new BlockingCollection<HidReport>();
        volatile bool monitoring;

        public event Action Inserted;
        public event Action Removed;

        internal HidDevice(string path)
        {
            this.path = path;
        }

        public bool IsConnected
        {
            get { return File.Exists(path); }
        }

        public bool MonitorDeviceEvents
        {
            get { return monitoring; }
            set
            {
                bool start = value && !monitoring;
                monitoring = value;
                if (start)
                    Task.Run(Monitor);
            }
        }

        // The file is read at each Write, so there is no handle to open.
        public void OpenDevice()
        {
        }

        public void CloseDevice()
        {
            HidReport dropped;
            while (answers.TryTake(out dropped))
            {
            }
        }

        public void Dispose()
        {
            MonitorDeviceEvents = false;
            CloseDevice();
        }

        // Any output report makes the device answer with the input reports in its file.
        public void Write(byte[] data)
        {
            foreach (string line in File.ReadAllLines(path).Where(l => l.Trim().Length > 0))
                answers.Add(new HidReport(line.Split(',').Select(b => byte.Parse(b.Trim())).ToArray()));
        }

        public void ReadReport(Action<HidReport> callback, int timeout)
        {
            Task.Run(() =>
            {
                HidReport report;
                var waited = Stopwatch.StartNew();
                while (!answers.TryTake(out report, 50))
                {
                    if (!IsConnected || (timeout > 0 && waited.ElapsedMilliseconds >= timeout))
                        return;
                }
                callback(report);
            });
        }

        void Monitor()
        {
            bool connected = IsConnected;
            while (monitoring)
            {
                Thread.Sleep(500);
                if (connected == IsConnected)
                    continue;
                connected = !connected;
                var handler = connected ? Inserted : Removed;
                if (handler != null)
                    handler();
            }
        }
    }
}
