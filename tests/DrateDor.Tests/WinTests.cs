/*
 * Tests here run the Win form end to end against the stubbed HID device and diagnostics server.
 * Each test gets its own temp folder, named in HID_DEVICES, and plugs or unplugs the device by
 * writing or deleting the AAAA-EEC2 file in it. The stub's watcher turns those file changes into
 * WM_DEVICECHANGE messages to the open forms. Tests pump the form's message loop with WaitFor and
 * then check controls found by name. Parallel runs are off because the tests share the HID_DEVICES
 * variable, the console and port 18427.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DrateDor;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DrateDor.Tests
{
    // Each test runs the form against a simulated device: a file named AAAA-EEC2 in the folder HID_DEVICES names.
    public class WinTests : IDisposable
    {
        // Report 0 answers the command; 1 to 6 hold the serial, 9 to 12 the voltages (-12 V, 12 V, 5 V, 3.3 V); 255,255 ends it.
        static readonly string[] Reading =
        {
            "0,17", "84,80", "0,19", "21,65", "0,1", "226,64", "0,7", "0,0", "0,0",
            "0,128", "3,236", "3,224", "3,255", "255,255",
        };

        /// <summary>
        /// Each test instance gets a random folder, so device files left by one test never reach
        /// another.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        // Mono's settings provider reads the entry assembly's config, which a test host does not have:
        // the program's server address is pointed here at 127.0.0.1:18427, where Submit's test starts the stand-in server.
        static WinTests()
        {
            // The Settings class is looked up by name through reflection. Writing URI through the
            // SettingsBase indexer changes it in memory for the whole process.
            var settings = (SettingsBase)typeof(Win).Assembly.GetType("DrateDor.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["URI"] = "http://127.0.0.1:18427/wp-json/diagnosis/v1/record";
        }

        public WinTests()
        {
            Directory.CreateDirectory(folder);
            // This is set before any Win exists. HidDevices reads the variable anew on each call,
            // so each test's folder takes effect.
            Environment.SetEnvironmentVariable("HID_DEVICES", folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes any .next file left behind by WriteDevice.
            Directory.Delete(folder, true);
        }

        string DeviceFile
        {
            get { return Path.Combine(folder, "AAAA-EEC2"); }
        }

        // Replaces the device's file at once, as a device that is plugged in would not vanish meanwhile.
        void WriteDevice(params string[] reports)
        {
            // Reports are written to a sibling file first. File.Replace needs an existing
            // destination, so the first write moves the file into place instead.
            string next = DeviceFile + ".next";
            File.WriteAllLines(next, reports);
            if (File.Exists(DeviceFile))
                File.Replace(next, DeviceFile, null);
            else
                File.Move(next, DeviceFile);
        }

        static Win Open()
        {
            var win = new Win();
            win.Show();
            return win;
        }

        static Control Find(Win win, string name)
        {
            // Single throws when zero or several controls share the name, so a renamed control
            // fails the test at once.
            return win.Controls.Find(name, true).Single();
        }

        // The serial is the last thing a reading shows.
        static void WaitForReading(Win win)
        {
            // The wait ends once the serial label no longer reads "Serial".
            WaitFor(() => Find(win, "serialNoLbl").Text != "Serial");
        }

        /// <summary>
        /// WaitFor returns quietly on timeout, so callers assert afterwards. With a condition that
        /// is never true, it simply pumps for the full time.
        /// </summary>
        static void WaitFor(Func<bool> done, int milliseconds = 10000)
        {
            var waited = Stopwatch.StartNew();
            while (!done() && waited.ElapsedMilliseconds < milliseconds)
            {
                // DoEvents runs the messages the watcher sends with BeginInvoke, and the form's
                // own callbacks, on this thread.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void WithoutDeviceShowsDisconnectedAndDisablesSubmit()
        {
            using (var win = Open())
            {
                // 600 ms is longer than the watcher's 250 ms poll and the monitor's 500 ms poll,
                // so the form has settled by the time of the checks.
                WaitFor(() => false, 600);
                Assert.Equal("Disconnected", Find(win, "StatusLabel").Text);
                Assert.Equal(Color.DeepPink, Find(win, "StatusLabel").ForeColor);
                Assert.False(Find(win, "startBtn").Enabled);
            }
        }

        [Fact]
        public void DevicePluggedInAtStartIsReadAndShown()
        {
            WriteDevice(Reading);
            using (var win = Open())
            {
                WaitForReading(win);
                Assert.True(Find(win, "startBtn").Enabled);
                Assert.Equal("Connected", Find(win, "StatusLabel").Text);
                Assert.Equal(Color.LimeGreen, Find(win, "StatusLabel").ForeColor);
                Assert.Equal("-12.01171", Find(win, "vN12Lbl").Text);
                Assert.Equal("11.99522", Find(win, "v12Lbl").Text);
                Assert.Equal("5", Find(win, "v5Lbl").Text);
                Assert.Equal("3.3", Find(win, "v33Lbl").Text);
                Assert.Equal("TP1921A1234567", Find(win, "serialNoLbl").Text);
            }
        }

        [Fact]
        public void ShortReadingIsReadAgainUntilComplete()
        {
            // This keeps reports 0 to 5 and the end marker "255,255". The reading stops before the
            // voltages, so the device is connected but Submit must stay off.
            WriteDevice(Reading.Take(6).Concat(Reading.Skip(13)).ToArray());
            using (var win = Open())
            {
                WaitFor(() => false, 600);
                Assert.Equal("Connected", Find(win, "StatusLabel").Text);
                Assert.False(Find(win, "startBtn").Enabled);

                // The full reading is written in place without unplugging. The form must pick it
                // up on a later read.
                WriteDevice(Reading);
                WaitForReading(win);
                Assert.True(Find(win, "startBtn").Enabled);
                Assert.Equal("3.3", Find(win, "v33Lbl").Text);
                Assert.Equal("TP1921A1234567", Find(win, "serialNoLbl").Text);
            }
        }

        [Fact]
        public void UnplugShowsDisconnectedAndDisablesSubmit()
        {
            WriteDevice(Reading);
            using (var win = Open())
            {
                WaitForReading(win);
                // Deleting the file makes IsConnected false. The watcher, the device's Monitor
                // loop and any pending ReadReport all see this.
                File.Delete(DeviceFile);
                WaitFor(() => !Find(win, "startBtn").Enabled);
                Assert.Equal("Disconnected", Find(win, "StatusLabel").Text);
                Assert.Equal(Color.DeepPink, Find(win, "StatusLabel").ForeColor);
            }
        }

        [Fact]
        public void DevicePluggedInAfterStartIsReadAndShown()
        {
            using (var win = Open())
            {
                WaitFor(() => false, 600);
                WriteDevice(Reading);
                WaitForReading(win);
                Assert.Equal("Connected", Find(win, "StatusLabel").Text);
                Assert.True(Find(win, "startBtn").Enabled);
                Assert.Equal("3.3", Find(win, "v33Lbl").Text);
                Assert.Equal("TP1921A1234567", Find(win, "serialNoLbl").Text);
            }
        }

        [Fact]
        public void CloseLabelClosesTheWindow()
        {
            using (var win = Open())
            {
                // Label has no PerformClick, so the protected OnClick is called through
                // reflection.
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(Find(win, "closeLbl"), new object[] { EventArgs.Empty });
                WaitFor(() => win.IsDisposed);
                Assert.True(win.IsDisposed);
            }
        }

        [Fact]
        public void SubmitDeliversTheReadingAndSerialToTheServer()
        {
            var server = Process.Start(new ProcessStartInfo("mono", "DiagnosticsServer.exe 18427")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            try
            {
                // The first line is printed after listener.Start, so reading it waits until the
                // server accepts connections.
                server.StandardOutput.ReadLine();
                WriteDevice(Reading);
                using (var win = Open())
                {
                    WaitForReading(win);
                    ((Button)Find(win, "startBtn")).PerformClick();
                    // The next line is the record the server prints. It holds the Authorization
                    // header as serial and the decoded "data" array.
                    var record = server.StandardOutput.ReadLineAsync();
                    WaitFor(() => record.IsCompleted);
                    Assert.True(record.IsCompleted);
                    var json = JObject.Parse(record.Result);
                    Assert.Equal("TP1921A1234567", (string)json["serial"]);
                    // The form must send each report exactly as the text line in the device file.
                    Assert.Equal(Reading, json["data"].ToObject<string[]>());
                }
            }
            finally
            {
                // The server loops forever, so it has to be killed.
                server.Kill();
            }
        }

        [Fact]
        public void SubmitFailureIsShownAndLeavesTheProgramRunning()
        {
            WriteDevice(Reading);
            var stdout = Console.Out;
            // The program's console output is captured so that what it writes on failure can be
            // checked.
            var console = new StringWriter();
            Console.SetOut(console);
            var listener = new HttpListener();
            try
            {
                using (var win = Open())
                using (var closer = new System.Windows.Forms.Timer { Interval = 100, Enabled = true })
                {
                    // Closes each message box the program shows, keeping its count.
                    int boxes = 0;
                    // The timer ticks on the UI thread while WaitFor pumps. Any open form other
                    // than win counts as a message box. ToList runs before any form is closed,
                    // because closing changes OpenForms.
                    closer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().Where(form => form != win).ToList()
                        .ForEach(form => { boxes++; form.Close(); });
                    WaitForReading(win);

                    // Nothing listening on the server's port.
                    ((Button)Find(win, "startBtn")).PerformClick();
                    WaitFor(() => boxes == 1);
                    Assert.Equal(1, boxes);
                    // ListDictionaryInternal is the type name an Exception.Data dictionary prints
                    // as. Its absence shows that the printed text is not that object.
                    Assert.DoesNotContain("ListDictionaryInternal", console.ToString());

                    // A server that answers with an error.
                    listener.Prefixes.Add("http://127.0.0.1:18427/");
                    listener.Start();
                    // Only one request is accepted. It gets status 500 and an empty body.
                    listener.BeginGetContext(result =>
                    {
                        var context = listener.EndGetContext(result);
                        context.Response.StatusCode = 500;
                        context.Response.Close();
                    }, null);
                    ((Button)Find(win, "startBtn")).PerformClick();
                    WaitFor(() => boxes == 2);
                    Assert.Equal(2, boxes);
                    // The program's console output must name the status code.
                    Assert.Contains("500", console.ToString());

                    Assert.False(win.IsDisposed);
                    Assert.Equal("Connected", Find(win, "StatusLabel").Text);
                }
            }
            finally
            {
                // Closing the listener frees port 18427 for later tests. Restoring Console.Out
                // sends their output back to the real stdout.
                listener.Close();
                Console.SetOut(stdout);
            }
        }
    }
}
