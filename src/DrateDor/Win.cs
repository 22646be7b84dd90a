/*
 * Finds one HID device by vendor and product ID, reads its report stream, shows a decoded serial
 * and four voltages, and posts the raw reports to the configured URI when Submit is pressed.
 * initDevice (rerun on each WM_DEVICECHANGE) opens the device and calls deviceInserted, which
 * starts reading. read collects reports until a tail report, then splitDeviceData fills serialList
 * and voltages and updates the labels and button. UI writes go through Invoke because device
 * events may arrive off the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using HidLibrary;
using Quobject.SocketIoClientDotNet.Client;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace DrateDor
{
    public partial class Win : Form
    {
        static HttpClient client = new HttpClient();

        const int VendorID = 0xAAAA;
        const int ProductID = 0xEEC2;

        const string DEVICE_DISCONNECTED = "Disconnected";
        const string DEVICE_CONNECTED = "Connected";
        const int WM_DEVICECHANGE = 0x0219;
        const int DBT_DEVICEARRIVAL = 0x8000;

        /// <summary>
        /// Read once from application settings; both the POST target and the address probed by
        /// isConnectedToInternet.
        /// </summary>
        static readonly string URI = Properties.Settings.Default.URI;
        const string EVENT_CLIENT_UP = "clientUp";
        const string EVENT_SERVERT_START = "startSending";
        const string SerialPrefix = "TP";

        private HidDevice Device = null;
        /// <summary>
        /// One entry per report, its bytes joined as decimal text, e.g. bytes 3 and 232 give
        /// "3,232,..."; the tail report is stored too.
        /// </summary>
        List<string> deviceData = new List<string>();
        
        Socket socketClient = null;

        private Label StatusLabel;

        /// <summary>
        /// Holds deviceData rows 1 through 6 after a split; getParsedSerial needs all six.
        /// </summary>
        private List<string> serialList = new List<string>();
        /// <summary>
        /// Four raw 16-bit readings from rows 9 to 12, appended by splitDeviceData and cleared in
        /// startReading.
        /// </summary>
        List<float> voltages = new List<float>();

        bool serialSent = false;
        double listeningStart = 0;
        /// <summary>
        /// True from the start command until the tail report arrives; keeps startReading from
        /// launching a second read chain.
        /// </summary>
        bool isReading = false;
        private Label serialNoLbl;
        private Label closeLbl;
        private Label v33Lbl;
        private Label v12Lbl;
        private Label vN12Lbl;
        private Label v5Lbl;
        private Label versionLbl;
        private Label modelLbl;
        private Label TopHandle;
        private Button startBtn;

        public Win()
        {

            InitializeComponent();
            // Runs while Device is still null, so the status reads Disconnected and Submit stays
            // disabled until a read succeeds.
            deviceRemoved();
            initDevice();
            // Integer math, e.g. a width of 655 gives 655 * 85 / 100 = 556.
            TopHandle.Width = this.Width  * 85 / 100;
            TopHandle.Height = this.Height / 10;
            
        }

        /// <summary>
        /// True only if a read stream to URI opens; any exception yields false.
        /// </summary>
        bool isConnectedToInternet()
        {
            try
            {
                using (WebClient wc = new WebClient())
                    using (wc.OpenRead(URI))
                        return true;
            }
            catch
            {
                return false;
            }
        }

        string getJSON(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        void setErrorLabel(string message)
        {
            Console.WriteLine(message);
        }

        void startReading()
        {
            // Expects Device to be set; the buffers below are cleared on every call, even while a
            // read is running.
            if (!Device.IsConnected)
                return;

            deviceData.Clear();
            voltages.Clear();
            serialList.Clear();
            // Start reading
            if (!isReading)
            {
                // The leading zero fills the report-ID position of the HID write.
                byte[] output = new byte[] { 0x00, 0x11 };
                isReading = true;
                listeningStart = DateTime.Now.TimeOfDay.TotalSeconds;
                Device.Write(output);

                // read re-arms this call for each following report.
                Device.ReadReport(read, 0);
            }
        }

        /// <summary>
        /// Posts one form field, data, holding deviceData as a JSON array, with the parsed serial
        /// as the Authorization scheme; getParsedSerial throws if serialList has fewer than six
        /// rows.
        /// </summary>
        async void sendDataToServer()
        {

            var values = new Dictionary<string, string>
            {
                {"data", getJSON(deviceData.ToArray())},
            };

            client.DefaultRequestHeaders.Add("Accept", "application/json");
            var content = new FormUrlEncodedContent(values);
            client.DefaultRequestHeaders.Authorization =
              new System.Net.Http.Headers.AuthenticationHeaderValue(getParsedSerial());

            try
            {

                var response = await client.PostAsync(URI, content);
                // Non-success status codes throw HttpRequestException and reach the message box
                // like transport errors; other exception types are not caught.
                response.EnsureSuccessStatusCode();
            }
            catch (HttpRequestException e)
            {
                Console.WriteLine(e.Message);
                MessageBox.Show(e.Message);
            }


        }


        private void onReadingFinish()
        {
            this.splitDeviceData();
        }
        void onDataSplitEnd()
        {
            toggleStart(true);
            showVoltages();
            showSerialNo();

        }
        /// <summary>
        /// Reports shorter than two bytes throw here.
        /// </summary>
        bool isTail(byte[] reportData)
        {
            return reportData[0] == 0xff && reportData[1] == 0xff;
        }
        void read(HidReport report)
        {

            string curData = String.Join(",", report.Data).Trim();
            // Stored before the tail check, so the tail report is the last entry.
            deviceData.Add(curData);

            if (isTail(report.Data))
            {
                isReading = false;
                onReadingFinish();
                return;
            }
            else if (Device != null && Device.IsConnected)
            {
                // Chains the next read only while the device is open, so removal stops the loop.
                Device.ReadReport(read, 0);
            }
        }

        void splitDeviceData()
        {

            // With fewer than 14 rows, tail included, the data counts as incomplete and reading
            // restarts from cleared buffers.
            if (deviceData.Count < 14)
            {
                startReading();
                return;
            }
                
            // Get serialNumber
            serialList = deviceData.GetRange(1, 6);


            // Get Votages
            deviceData.GetRange(9, 4).ForEach((string stringified) =>
            {
                byte[] bytes = new byte[]
                {
                   Convert.ToByte(stringified.Split(',')[0]),
                   Convert.ToByte(stringified.Split(',')[1])
                };
                // First two bytes read big-endian, e.g. "3,232,..." gives 3 << 8 | 232 = 1000;
                // further bytes are ignored.
                voltages.Add(Convert.ToSingle(bytes[0] << 8 | bytes[1]));
            });


            onDataSplitEnd();

        }

       
        /// <summary>
        /// Also wired to Device.Removed; nulling Device lets initDevice enumerate again on the next
        /// WM_DEVICECHANGE.
        /// </summary>
        void deviceRemoved()
        {
            StatusLabel.ForeColor = Color.DeepPink;
            if (Device != null && Device.IsConnected)
            {
                Device.MonitorDeviceEvents = false;
                Device.CloseDevice();
                Device.Dispose();
            }

            Device = null;
            SetStatusLabelText(DEVICE_DISCONNECTED);
            toggleStart(false);
        }
        void deviceInserted()
        {
            StatusLabel.ForeColor = Color.LimeGreen;
            SetStatusLabelText(DEVICE_CONNECTED);
            startReading();
        }

        void initDevice()
        {
            // Repeated device-change messages are ignored while a device is held.
            if (Device != null)
                return;



            Device = HidDevices.Enumerate(VendorID, ProductID).FirstOrDefault();

            if (Device != null)
            {
                Device.OpenDevice();
                Device.MonitorDeviceEvents = true;
                deviceInserted();

                Device.Inserted += deviceInserted;
                Device.Removed += deviceRemoved;
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // Any device-change message, arrival or not, triggers initDevice.
            if (m.Msg == WM_DEVICECHANGE)
            {
                initDevice();
            }
        }










        #region Handling UI thread contexts

        delegate void SetStatusLabelTextCallback(string text);


        void SetStatusLabelText(string text)
        {
            // Invoke runs this same method synchronously on the UI thread, where the else branch
            // sets the text.
            if (this.StatusLabel.InvokeRequired)
            {
                var d = new SetStatusLabelTextCallback(SetStatusLabelText);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                this.StatusLabel.Text = text;
            }
        }

        #endregion


        delegate void showVoltagesCallback();

        void showVoltages()
        {
            if (this.v33Lbl.InvokeRequired)
            {
                var d = new showVoltagesCallback(showVoltages);
                this.Invoke(d, new object[] { });
            }
            else
            {

                Voltages voltages = new Voltages(this.voltages);
                vN12Lbl.Text = voltages.getVN12().ToString();
                v12Lbl.Text = voltages.getV12().ToString();
                v5Lbl.Text = voltages.getV5().ToString();
                v33Lbl.Text = voltages.getV33().ToString();
            }

        }


        delegate void showSerialNoCallBack();
        void showSerialNo()
        {
            if (this.serialNoLbl.InvokeRequired)
            {
                var d = new showSerialNoCallBack(showSerialNo);
                this.Invoke(d, new object[] { });
            }
            else
            {
                this.serialNoLbl.Text = getParsedSerial()??"";
            }
        }

        /// <summary>
        /// Joins decimal and character pieces from the first two bytes of each serial row, e.g.
        /// rows "65,66", "1,2", "7,67", "0,0", "1,0", "0,9" give "AB" + "258" + "7C" + "256" + "9"
        /// = "AB2587C2569".
        /// </summary>
        string getParsedSerial()
        {
          
            string[] fw1Split = serialList[0].Split(',');
            string[] fw3Split = serialList[2].Split(',');
            string[] fw2Split = serialList[1].Split(',');
            string[] fw4Split = serialList[3].Split(',');
            string[] fw5Split = serialList[4].Split(',');
            string[] fw6Split = serialList[5].Split(',');
            // The fourth and fifth rows form one 32-bit value; a first byte of 128 or more sets
            // the sign bit, so it prints negative.
            int serialSplit = (Convert.ToByte(fw4Split[0]) << 24)
                                                            + (Convert.ToByte(fw4Split[1]) << 16)
                                                            + (Convert.ToByte(fw5Split[0]) << 8)
                                                            + Convert.ToByte(fw5Split[1]);
            // Numbers are appended unpadded, so the serial length varies with the values.
            string parsedSerial = Convert.ToChar(Convert.ToByte(fw1Split[0])).ToString()
                                                            + Convert.ToChar(Convert.ToByte(fw1Split[1])).ToString()
                                                            + ((Convert.ToByte(fw2Split[0]) << 8) | Convert.ToByte(fw2Split[1]))
                                                            + Convert.ToByte(fw3Split[0]).ToString()
                                                            + (Convert.ToChar(Convert.ToByte(fw3Split[1])).ToString())
                                                            + serialSplit
                                                            + ((Convert.ToByte(fw6Split[0]) << 8) + Convert.ToByte(fw6Split[1]));


            return parsedSerial.Trim();

        }




      


        private void label2_Click(object sender, EventArgs e)
        {

        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        private void voltageGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        } 


        private void startBtn_Click(object sender, EventArgs e)
        {

        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void serialNoLbl_Click(object sender, EventArgs e)
        {

        }

        private void closeLbl_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Starts a drag with the label as data; the drag handlers below only set the effect and
        /// log the cursor X.
        /// </summary>
        private void TopHandle_Click(object sender, EventArgs e)
        {
            DoDragDrop(sender, DragDropEffects.All);
        }

        private void TopHandle_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
            Console.WriteLine(Cursor.Position.X);

        }

        private void TopHandle_DragDrop(object sender, DragEventArgs e)
        {
            Console.WriteLine(Cursor.Position.X);
        }



        delegate void toggleStartCallback(bool state);

        void toggleStart(bool state)
        {
            // Any control on the form shares the UI thread, so v33Lbl serves for the check.
            if (this.v33Lbl.InvokeRequired)
            {
                var d = new toggleStartCallback(toggleStart);
                this.Invoke(d, new object[] { state });
            }
            else
            {

                this.startBtn.Enabled = state;
            }
        }


        private void startBtn_Click_1(object sender, EventArgs e)
        {
            this.sendDataToServer();
        }

        private void Win_Load(object sender, EventArgs e)
        {
            this.StartPosition = FormStartPosition.Manual;
            // Offsets from the primary screen's bottom-right, e.g. a 1920x1080 screen and a
            // 655x460 form give (1255, 570).
            this.Location = new Point(Screen.PrimaryScreen.Bounds.Right - this.Width - 10, Screen.PrimaryScreen.Bounds.Bottom - this.Height - 50);
        }
    }
}
