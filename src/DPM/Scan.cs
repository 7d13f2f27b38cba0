/*
 * The device scan of the serial setup dialog. FormInterface.buttonScanModbus_Click opens the port
 * with Modbus_Poll.modbus.TryOpen, shows this dialog modal and closes the port again afterwards.
 * A worker thread asks each station ID from 1 to 247 for its model name; a station that answers
 * goes into ThmFactoryControl.mb_device[] with the baud and frame chosen in the setup dialog
 * (portRateIndex, frameTypeIndex), its model name and its firmware version. The controls are
 * updated through Invoke. Stop (or closing the window) ends the scan; when the scan ends the
 * dialog sets mb_device_table_update and closes itself, and the caller reloads its table.
 */
using System;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DPM
{
    public class Scan : Form
    {
        const int STATION_ID_FIRST = 1;
        const int STATION_ID_LAST = 247;
        /// <summary>
        /// The model name fills the bytes from Regs.modelName (0x0644) up to Regs.TypeM (0x0654).
        /// </summary>
        const ushort MODEL_NAME_WORDS = 8;
        /// <summary>
        /// The firmware version fills the bytes from Regs.firmwareVersion (16) up to
        /// Regs.firmwareChecksum (26).
        /// </summary>
        const ushort FW_VERSION_WORDS = 5;

        delegate void ui_cb_station(int id);
        delegate void ui_cb_found(string text);

        Thread scanThread;
        /// <summary>
        /// Set on the UI thread by Stop or by closing the window; the worker checks it before
        /// each station.
        /// </summary>
        volatile bool stopRequested;
        /// <summary>
        /// True from the start of the worker until scan_done runs on the UI thread. While it is
        /// true the window does not close, so the port is not closed under a running probe.
        /// </summary>
        bool scanRunning;

        private Label labelStation;
        private ProgressBar progressBarStation;
        private ListBox listBoxFound;
        private Button buttonStop;

        public Scan()
        {
            this.InitializeComponent();
            this.Text = "Scan " + ThmFactoryControl.portName + " "
                + FormInterface.baudrates[ThmFactoryControl.portRateIndex].ToString() + " "
                + FormInterface.dataTypes[ThmFactoryControl.frameTypeIndex];
        }

        private void Scan_Shown(object sender, EventArgs e)
        {
            ThmFactoryControl.mb_device_count = 0;
            ThmFactoryControl.mb_device_table_update = false;

            this.stopRequested = false;
            this.scanRunning = true;
            this.scanThread = new Thread(new ThreadStart(this.scan_stations));
            this.scanThread.IsBackground = true;
            this.scanThread.Start();
        }

        /// <summary>
        /// Worker thread: probes every station ID while the port stays try-opened and no stop
        /// was asked for, then hands over to scan_done on the UI thread.
        /// </summary>
        private void scan_stations()
        {
            // A reply counts only when it comes from the station that was asked.
            Modbus_Poll.modbus.CheckStationID = true;

            // The probe runs at the baud and frame chosen in the setup dialog, with the saved
            // timeout and retries (each silent station costs timeout x (retries + 1)); TryClose
            // puts the earlier session back.
            bool opened = Modbus_Poll.modbus.Open(ThmFactoryControl.portName,
                FormInterface.baudrates[ThmFactoryControl.portRateIndex], 8,
                FormInterface.parity[ThmFactoryControl.frameTypeIndex], FormInterface.stopbits[ThmFactoryControl.frameTypeIndex],
                ThmFactoryControl.portReadTimeout, ThmFactoryControl.portWriteTimeout, ThmFactoryControl.portMaxTrial, true);

            for (int id = STATION_ID_FIRST; id <= STATION_ID_LAST; id++)
            {
                if (!opened || this.stopRequested || !Modbus_Poll.modbus.TryOpenNow)
                {
                    break;
                }
                this.Invoke(new ui_cb_station(this.show_station), id);

                ushort[] name = new ushort[MODEL_NAME_WORDS];
                if (!Modbus_Poll.modbus.ReadUInt16((byte)id, Regs.modelName, MODEL_NAME_WORDS, ref name))
                {
                    continue;
                }
                ushort[] fw = new ushort[FW_VERSION_WORDS];
                string fw_version = "";
                if (Modbus_Poll.modbus.ReadUInt16((byte)id, Regs.firmwareVersion, FW_VERSION_WORDS, ref fw))
                {
                    fw_version = registers_to_string(fw);
                }

                int n = ThmFactoryControl.mb_device_count;
                if (n >= ThmFactoryControl.mb_device.Length)
                {
                    break;
                }
                ThmFactoryControl.mb_device[n].id = (byte)id;
                ThmFactoryControl.mb_device[n].baud_id = ThmFactoryControl.portRateIndex;
                ThmFactoryControl.mb_device[n].data_type = ThmFactoryControl.frameTypeIndex;
                ThmFactoryControl.mb_device[n].baud_string = FormInterface.baudrates[ThmFactoryControl.portRateIndex].ToString();
                ThmFactoryControl.mb_device[n].data_type_string = FormInterface.dataTypes[ThmFactoryControl.frameTypeIndex];
                ThmFactoryControl.mb_device[n].model_name = registers_to_string(name);
                ThmFactoryControl.mb_device[n].fw_version = fw_version;
                ThmFactoryControl.mb_device_count = n + 1;

                this.Invoke(new ui_cb_found(this.show_found),
                    "ID " + id.ToString() + "  " + ThmFactoryControl.mb_device[n].model_name + "  " + fw_version);
            }
            this.BeginInvoke(new MethodInvoker(this.scan_done));
        }

        /// <summary>
        /// ASCII text held in registers, low byte first, up to the first zero byte. For example
        /// the words 0x5044, 0x004D read "DPM".
        /// </summary>
        internal static string registers_to_string(ushort[] regs)
        {
            byte[] bytes = new byte[regs.Length * 2];
            int length = 0;
            for (int i = 0; i < regs.Length; i++)
            {
                bytes[2 * i] = (byte)(regs[i] & 0xFF);
                bytes[2 * i + 1] = (byte)(regs[i] >> 8);
            }
            while (length < bytes.Length && bytes[length] != 0)
            {
                length++;
            }
            return Encoding.ASCII.GetString(bytes, 0, length).Trim();
        }

        private void show_station(int id)
        {
            this.progressBarStation.Value = id;
            this.labelStation.Text = "Station ID " + id.ToString() + " / " + STATION_ID_LAST.ToString()
                + ", found " + ThmFactoryControl.mb_device_count.ToString();
        }

        private void show_found(string text)
        {
            this.listBoxFound.Items.Add(text);
            this.labelStation.Text = "Station ID " + this.progressBarStation.Value.ToString() + " / " + STATION_ID_LAST.ToString()
                + ", found " + ThmFactoryControl.mb_device_count.ToString();
        }

        private void scan_done()
        {
            this.scanRunning = false;
            ThmFactoryControl.mb_device_table_update = true;
            this.Close();
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            this.stopRequested = true;
            this.buttonStop.Enabled = false;
        }

        private void Scan_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The window closes once the worker has finished its current probe.
            if (this.scanRunning)
            {
                this.stopRequested = true;
                this.buttonStop.Enabled = false;
                e.Cancel = true;
            }
        }

        private void InitializeComponent()
        {
            this.labelStation = new Label();
            this.progressBarStation = new ProgressBar();
            this.listBoxFound = new ListBox();
            this.buttonStop = new Button();
            this.SuspendLayout();
            // 
            // labelStation
            // 
            this.labelStation.AutoSize = true;
            this.labelStation.Font = new Font("Tahoma", 10F);
            this.labelStation.Location = new Point(15, 15);
            this.labelStation.Name = "labelStation";
            this.labelStation.Text = "Station ID";
            // 
            // progressBarStation
            // 
            this.progressBarStation.Location = new Point(15, 42);
            this.progressBarStation.Maximum = STATION_ID_LAST;
            this.progressBarStation.Minimum = STATION_ID_FIRST;
            this.progressBarStation.Name = "progressBarStation";
            this.progressBarStation.Size = new Size(390, 22);
            // 
            // listBoxFound
            // 
            this.listBoxFound.Font = new Font("Tahoma", 10F);
            this.listBoxFound.Location = new Point(15, 75);
            this.listBoxFound.Name = "listBoxFound";
            this.listBoxFound.Size = new Size(390, 120);
            this.listBoxFound.TabStop = false;
            // 
            // buttonStop
            // 
            this.buttonStop.Font = new Font("Tahoma", 10F);
            this.buttonStop.Location = new Point(160, 205);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new Size(100, 32);
            this.buttonStop.TabIndex = 0;
            this.buttonStop.Text = "Stop";
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new EventHandler(this.buttonStop_Click);
            // 
            // Scan
            // 
            this.ClientSize = new Size(420, 250);
            this.Controls.Add(this.labelStation);
            this.Controls.Add(this.progressBarStation);
            this.Controls.Add(this.listBoxFound);
            this.Controls.Add(this.buttonStop);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Scan";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Shown += new EventHandler(this.Scan_Shown);
            this.FormClosing += new FormClosingEventHandler(this.Scan_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
