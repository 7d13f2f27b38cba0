/*
 * Holds the serial-port setup dialog, a yes/no prompt, the program entry point and the
 * float-editing part of the main form's nested text-box helper. The setup dialog fills its
 * controls from static settings on ThmFactoryControl and reopens Modbus_Poll.modbus with the
 * chosen port and framing. Only after a successful open does it write those choices back and
 * refresh the main form's menu text, title and status. A WMI device-change watcher and a 250 ms
 * timer together rebuild the port list when COM ports appear or vanish. Worker-thread updates
 * reach the controls through Invoke wrappers.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace DPM
{
    public partial class FormMain : Form
	{
		delegate void ui_cb_timer(bool state);
		delegate void ui_cb_title(string value);
		delegate void ui_cb_display(float value);
		public delegate void CfgCallback(int value);
		public delegate void CfgCallbackDouble(double value);

		public partial class ExTextBoxFloat
		{
			/// <summary>
			/// Splits the box text at 'e' or 'E', so the text must carry an exponent or strArr[1]
			/// is out of range. The mantissa is scaled by 1e6 and stored as U32 at cfg_offset_m,
			/// and the exponent is stored as S8 at cfg_offset_e. For example, "2.5e3" stores
			/// 2500000 and 3.
			/// </summary>
			public void ValueWrite()
			{
				int mantissa;
				sbyte exponent;
				char[] delimiters = { 'e', 'E' };
				string[] strArr = box.Text.Split(delimiters);

				mantissa = Convert.ToInt32(Convert.ToDouble(strArr[0])*1e6);
				exponent = Convert.ToSByte(strArr[1]);
				CfgDataWrite(cfg_offset_m, CfgDataType.U32, mantissa);
				CfgDataWrite(cfg_offset_e, CfgDataType.S8, exponent);
			}

			/// <summary>
			/// Clamps to [min, max] before showing the value, so an out-of-range argument is stored
			/// as the nearest bound. box_func fires only when the clamped value differs from
			/// value0, which stops repeated identical sets from re-notifying.
			/// </summary>
			public void ValueSet(double  value)
			{

				if (value > max)
				{
					value = max;
				}
				else if (value < min)
				{
					value = min;
				}

				this.value = value;
				box.Text = value.ToString(cfg_dp_format);
				errorProvider.SetError(box, "");

				if (value0 != value)
				{
					value0 = value;
					if (box_func != null)
					{
						box_func(value);
					}
				}
			}


			/// <summary>
			/// Inverts ValueWrite: mantissa × 10^(exponent − 6). The stored pair 2500000 and 3
			/// gives 2500000 × 10^-3 = 2500.
			/// </summary>
			public double ValueGet()
			{
				int mantissa;
				int exponent;
				mantissa = CfgDataRead(cfg_offset_m, CfgDataType.U32);
				exponent = CfgDataRead(cfg_offset_e, CfgDataType.S8);
				return mantissa * Math.Pow(10, (exponent - 6));
			}

			public void Enable(bool enable)
			{
				label.Enabled = enable;
				box.Enabled = enable;
			}
			public void Visible(bool enable)
			{
				label.Visible = enable;
				box.Visible = enable;
			}

			/// <summary>
			/// Setting e.Cancel keeps focus in the box, so box_Validated runs only for a parsed
			/// number inside [box_min, box_max]. box_value carries the parsed number across to that
			/// handler.
			/// </summary>
			void box_Validating(object sender, CancelEventArgs e)
			{
				TextBox tb = (TextBox)sender;
				double dValue;

				if (!Double.TryParse(tb.Text, out dValue))
				{
					e.Cancel = true;
					errorProvider.SetError(tb, "Please Input a Number");
					return;
				}
				box_value = dValue;

				if (box_value < box_min)
				{
					e.Cancel = true;
					errorProvider.SetError(tb, "Please Input a Number ≥ " + box_min.ToString(cfg_dp_format));
					return;
				}
				if (box_value > box_max)
				{
					e.Cancel = true;
					errorProvider.SetError(tb, "Please Input a Number ≤ " + box_max.ToString(cfg_dp_format));
				}
				return;

			}
			/// <summary>
			/// Runs only after box_Validating passed, so box_value is in range here. Rewriting the
			/// text normalises what the user typed to cfg_dp_format.
			/// </summary>
			void box_Validated(object sender, EventArgs e)
			{
				TextBox tb = (TextBox)sender;

				tb.Text = box_value.ToString(cfg_dp_format);
				value = box_value;
				errorProvider.SetError(tb, "");

				if (value0 != value)
				{
					value0 = value;
					if (box_func != null)
					{
						box_func(value);
					}
				}
			}
		}




		/// <summary>
		/// ValueWrite and ValueGet use only U32 for the scaled mantissa and S8 for the exponent.
		/// </summary>
		public enum CfgDataType
		{
			S8,
			S16,
			S32,
			U8,
			U16,
			U32,
			FLOAT,
			CjcEnable,
			CjcTemperature
		}

		public delegate int ConvertCallback(int value);
	}
	public class FormInterface : Form
	{
		internal static int[] baudrates = new int[] { 9600, 19200, 38400, 57600, 115200 };
		/// <summary>
		/// These three arrays are parallel: comboBoxData.SelectedIndex picks the label, the parity
		/// and the stop bits from the same position. Data bits are fixed at 8 in the Open call.
		/// </summary>
		internal static string[] dataTypes = new string[] { "None-8Bit-1Stop", "None-8Bit-2Stop", "Even-8Bit-1Stop", "Even-8Bit-2Stop", "Odd-8Bit-1Stop", "Odd-8Bit-2Stop" };
		internal static System.IO.Ports.Parity[] parity = new System.IO.Ports.Parity[] { System.IO.Ports.Parity.None, System.IO.Ports.Parity.None, System.IO.Ports.Parity.Even, System.IO.Ports.Parity.Even, System.IO.Ports.Parity.Odd, System.IO.Ports.Parity.Odd };
		internal static System.IO.Ports.StopBits[] stopbits = new System.IO.Ports.StopBits[] { System.IO.Ports.StopBits.One, System.IO.Ports.StopBits.Two, System.IO.Ports.StopBits.One, System.IO.Ports.StopBits.Two, System.IO.Ports.StopBits.One, System.IO.Ports.StopBits.Two };

		/// <summary>
		/// Sorted COM numbers currently listed in comboBoxPort. TimerElapsed diffs a fresh scan
		/// against this and replaces it after a change.
		/// </summary>
		int[] port_last;
		/// <summary>
		/// Written by port_list_check and read by port_init to choose which combo entry to select
		/// after a rebuild.
		/// </summary>
		int port_prefer_index;
		System.Management.ManagementEventWatcher watcher;
		System.Timers.Timer Timer;

		private System.ComponentModel.IContainer components = null;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private TrackBar trackBarTimeout;
		private TrackBar trackBarRetry;
		private Label labelTimeout;
		private Label labelRetry;
		private Button buttonApply;
		private Button buttonCancel;
		private ComboBox comboBoxPort;
		private ComboBox comboBoxBaud;
		private ComboBox comboBoxData;
		private TextBox textBoxStationID;
		private Label label6;
		private Button buttonScanModbus;
		private DataGridView dataGridViewDevice;
		#region Initialization
		public FormInterface()
		{
			InitializeComponent();

			LoadListboxes();
			dataGridViewDevice.ColumnCount = 5;
			dataGridViewDevice.Columns[0].Name = "Station ID";
			dataGridViewDevice.Columns[1].Name = "Baud Rate";
			dataGridViewDevice.Columns[2].Name = "Data Type";
			dataGridViewDevice.Columns[3].Name = "Model Name";
			dataGridViewDevice.Columns[4].Name = "FW Version";
			dataGridViewDevice.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

			LoadScanTable();

			// Port Status Change
			string query = "SELECT * FROM Win32_DeviceChangeEvent Where EventType=1";
			watcher = new System.Management.ManagementEventWatcher(query);
			watcher.EventArrived += new System.Management.EventArrivedEventHandler(HandleEvent);
			watcher.Start();

			// Restarted on every device event, so a burst of events produces a single rescan 250
			// ms after the last one.
			Timer = new System.Timers.Timer(250);
			Timer.Elapsed += new System.Timers.ElapsedEventHandler(TimerElapsed);
		}
		#endregion
		#region Functions
		// UI Init
		private void LoadListboxes()
		{
			// Each block selects the entry matching the saved setting, or index 0 when none
			// matches. For example, a saved rate absent from baudrates selects 9600.
			int i, n;
			// Port Name
			i = n = 0;

			string[] ports = System.IO.Ports.SerialPort.GetPortNames();
			port_name_to_number(ports, out port_last);
			foreach (int port in port_last)
			{
				string strPort = "COM" + port.ToString();
				comboBoxPort.Items.Add(strPort);
				if (ThmFactoryControl.portName == strPort)
				{
					i = n;
				}
				n++;
			}
			// With no ports, apply and scan stay disabled because both read
			// comboBoxPort.SelectedItem.
			if (n > 0)
			{
				comboBoxPort.SelectedIndex = i;
				buttonApply.Enabled = true;
				buttonScanModbus.Enabled = true;
			}
			else
			{
				buttonApply.Enabled = false;
				buttonScanModbus.Enabled = false;
			}
			// Boud Rate
			i = n = 0;
			foreach (int rate in baudrates)
			{
				comboBoxBaud.Items.Add(rate.ToString());
				if (ThmFactoryControl.portRate == rate)
				{
					i = n;
				}
				n++;
			}
			comboBoxBaud.SelectedIndex = i;

			// Format - Stop Bits, Data Bits, Parity
			i = n = 0;
			foreach (string type in dataTypes)
			{
				comboBoxData.Items.Add(type);
				if (ThmFactoryControl.portDataType == type)
				{
					i = n;
				}
				n++;
			}
			comboBoxData.SelectedIndex = i;

			// Port Timeout
			trackBarTimeout.Maximum = 1000;
			trackBarTimeout.Minimum = 100;
			// Minimum and Maximum are set first because TrackBar rejects a Value outside its
			// range. The saved timeout must lie in 100..1000 and the retry count in 0..5.
			trackBarTimeout.Value = ThmFactoryControl.portReadTimeout;
			trackBarTimeout.TickFrequency = 100;
			trackBarTimeout.SmallChange = 100;
			trackBarTimeout.LargeChange = 500;

			// Port Retry
			trackBarRetry.Maximum = 5;
			trackBarRetry.Minimum = 0;
			trackBarRetry.Value = ThmFactoryControl.portMaxTrial;
			trackBarRetry.TickFrequency = 1;
			trackBarRetry.SmallChange = 1;
			trackBarRetry.LargeChange = 2;

			// The scroll handlers ignore their arguments, so calling them with nulls just fills
			// the value labels for the first time.
			trackBarTimeout_Scroll(null, null);
			trackBarRetry_Scroll(null, null);

			// Station ID
			textBoxStationID.Text = ThmFactoryControl.unitTargetStationID.ToString();

		}

		/// <summary>
		/// Stops the timer and watcher so no rescan tries to touch controls after the form is gone.
		/// </summary>
		private void FormInterface_FormClosing(object sender, FormClosingEventArgs e)
		{
			Timer.Stop();
			Timer.Dispose();
			watcher.Stop();
			watcher.Dispose();
		}

		private void trackBarTimeout_Scroll(object sender, EventArgs e)
		{
			FormMain form1 = (FormMain)ThmFactoryControl.objectFormMain;
			labelTimeout.Text = trackBarTimeout.Value.ToString() + " " + form1.get_local_string("MB_MS");
		}
		private void trackBarRetry_Scroll(object sender, EventArgs e)
		{
			FormMain form1 = (FormMain)ThmFactoryControl.objectFormMain;
			labelRetry.Text = trackBarRetry.Value.ToString() + " " + form1.get_local_string("MB_Times");
		}
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			ThmFactoryControl.GeneralFlag = true; //General
			Close();
		}

		/// <summary>
		/// Disabling the button and pumping messages shows the disabled state before the blocking
		/// close and open calls. The button is re-enabled on either failure.
		/// </summary>
		private void buttonApply_Click(object sender, EventArgs e)
		{
			buttonApply.Enabled = false;
			Application.DoEvents();
			// An empty station ID or one above 255 is refused before the port is touched.
			byte stationID;
			if (!byte.TryParse(textBoxStationID.Text, out stationID))
			{
				buttonApply.Enabled = true;
				return;
			}
			if (!Modbus_Poll.modbus.Close())
			{
				buttonApply.Enabled = true;
			}
			else
			{

				// The timeout slider feeds both the read and the write timeout.
				if (!Modbus_Poll.modbus.Open(comboBoxPort.SelectedItem.ToString(),
					baudrates[comboBoxBaud.SelectedIndex], 8,
					parity[comboBoxData.SelectedIndex],
					stopbits[comboBoxData.SelectedIndex],
					trackBarTimeout.Value,
					trackBarTimeout.Value,
					trackBarRetry.Value, true))
				{
					buttonApply.Enabled = true;
				}
				else
				{
					// Settings are written back only after Open succeeds, so a failed attempt
					// leaves the previous configuration in ThmFactoryControl.
					ThmFactoryControl.unitTargetStationID = stationID;
					ThmFactoryControl.portRateIndex = comboBoxBaud.SelectedIndex;
					ThmFactoryControl.frameTypeIndex = comboBoxData.SelectedIndex;
					Modbus_Poll.modbus.CheckStationID = true;

					// Update Serial Function Parameters
					ThmFactoryControl.portName = comboBoxPort.SelectedItem.ToString();
					ThmFactoryControl.portRate = baudrates[comboBoxBaud.SelectedIndex];
					ThmFactoryControl.portDataType = comboBoxData.SelectedItem.ToString();
					ThmFactoryControl.portParity = parity[comboBoxData.SelectedIndex];
					ThmFactoryControl.portStopBits = stopbits[comboBoxData.SelectedIndex];
					ThmFactoryControl.portReadTimeout = ThmFactoryControl.portWriteTimeout = trackBarTimeout.Value;
					ThmFactoryControl.portMaxTrial = trackBarRetry.Value;


					ThmFactoryControl.port485 = true;

					Close();
				}
			}

			// Runs whether or not the open succeeded. It syncs portOpen and the menu item held in
			// objectTemp with the real port state.
			FormMain form1 = (FormMain)ThmFactoryControl.objectFormMain;
			ThmFactoryControl.portOpen = Modbus_Poll.modbus.IsOpen();
			ToolStripMenuItem menuItem = (ToolStripMenuItem)ThmFactoryControl.objectTemp;
			if (ThmFactoryControl.portOpen)
			{
				menuItem.Text = form1.get_local_string("MB_Close");
			}
			else
			{
				menuItem.Text = form1.get_local_string("MB_Open");
			}
			form1.InitFormTitle();
			form1.updateStatusLabel();
		}

		private void textBoxStationID_KeyDown(object sender, KeyEventArgs e)
		{
			// WinForms raises KeyDown before KeyPress for the same key, so this helper runs before
			// the flag check in textBoxStationID_KeyPress.
			ThmFactoryControl.validate_textbox_keydown_unsigned_number(sender, e);
		}
		private void textBoxStationID_KeyPress(object sender, KeyPressEventArgs e)
		{
			// A keystroke is swallowed while the shared flag is true. Enter applies the settings
			// directly, as the Apply button does while it is enabled.
			if (ThmFactoryControl.nonNumberEntered_unsigned == true)
			{
				e.Handled = true;
			}
			else
			{
				if (e.KeyChar == (char)Keys.Enter && buttonApply.Enabled)
				{
					buttonApply_Click(sender, e);
				}
			}
		}

		/// <summary>
		/// Rows are added in mb_device order, and the grid forbids adding or deleting rows, so a
		/// row index is also an mb_device index. The row whose id equals the target station is
		/// highlighted, otherwise the first row.
		/// </summary>
		private void LoadScanTable()
		{
			int i;
			int target_row = -1;
			string[] row = new string[5];
			dataGridViewDevice.Rows.Clear();
			for (i = 0; i < ThmFactoryControl.mb_device_count; i++)
			{
				if (ThmFactoryControl.mb_device[i].id == ThmFactoryControl.unitTargetStationID)
				{
					target_row = i;
				}
				row[0] = ThmFactoryControl.mb_device[i].id.ToString();
				row[1] = ThmFactoryControl.mb_device[i].baud_string;
				row[2] = ThmFactoryControl.mb_device[i].data_type_string;
				row[3] = ThmFactoryControl.mb_device[i].model_name;
				row[4] = ThmFactoryControl.mb_device[i].fw_version;
				dataGridViewDevice.Rows.Add(row);
			}
			if (ThmFactoryControl.mb_device_count > 0)
			{
				if (target_row != -1)
				{
					i = target_row;
				}
				else
				{
					i = 0;
				}
				dataGridViewDevice.CurrentCell = dataGridViewDevice.Rows[i].Cells[0];
				dataGridViewDevice.Rows[i].Cells[1].Selected = true;
				dataGridViewDevice.Rows[i].Cells[2].Selected = true;
				dataGridViewDevice.Rows[i].Cells[3].Selected = true;
				dataGridViewDevice.Rows[i].Cells[4].Selected = true;
			}
		}
		/// <summary>
		/// The port is only probed with TryOpen and closed again after the modal Scan dialog.
		/// </summary>
		private void buttonScanModbus_Click(object sender, EventArgs e)
		{

			ThmFactoryControl.portName = comboBoxPort.SelectedItem.ToString();
			ThmFactoryControl.portRateIndex = comboBoxBaud.SelectedIndex;
			ThmFactoryControl.frameTypeIndex = comboBoxData.SelectedIndex;
			if (!Modbus_Poll.modbus.TryOpen(ThmFactoryControl.portName))
			{
				FormMain form1 = (FormMain)ThmFactoryControl.objectFormMain;
				string msg_title = form1.get_local_string("MB_Port_Error");
				string msg = form1.get_local_string("MB_Scan_Open_Port") + " " + ThmFactoryControl.portName + " " + form1.get_local_string("MB_Scan_Can_Not_Start");
				AckBox dlg = new AckBox(msg_title, msg);
				dlg.ShowDialog();
			}
			else
			{
				Scan dlg = new Scan();
				dlg.ShowDialog(this);

				Modbus_Poll.modbus.TryClose();

				if (ThmFactoryControl.mb_device_table_update)
				{
					LoadScanTable();
					// With exactly one device found, its station, baud and framing indexes are
					// copied into the controls, ready for Apply.
					if (ThmFactoryControl.mb_device_count == 1)
					{
						textBoxStationID.Text = ThmFactoryControl.mb_device[0].id.ToString();
						comboBoxBaud.SelectedIndex = ThmFactoryControl.mb_device[0].baud_id;
						comboBoxData.SelectedIndex = ThmFactoryControl.mb_device[0].data_type;
					}
				}
			}
		}

		private void dataGridViewDevice_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			textBoxStationID.Text = ThmFactoryControl.mb_device[e.RowIndex].id.ToString();
			comboBoxBaud.SelectedIndex = ThmFactoryControl.mb_device[e.RowIndex].baud_id;
			comboBoxData.SelectedIndex = ThmFactoryControl.mb_device[e.RowIndex].data_type;
		}

		private void dataGridViewDevice_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// Clicks on the column header report row -1, which has no mb_device entry.
			if (e.RowIndex < 0)
			{
				return;
			}
			textBoxStationID.Text = ThmFactoryControl.mb_device[e.RowIndex].id.ToString();
			comboBoxBaud.SelectedIndex = ThmFactoryControl.mb_device[e.RowIndex].baud_id;
			comboBoxData.SelectedIndex = ThmFactoryControl.mb_device[e.RowIndex].data_type;
		}
		#endregion

		#region COM & LPT Port
		void HandleEvent(object sender, System.Management.EventArrivedEventArgs e)
		{
			Timer.Stop();
			Timer.Start();
		}

		/// <summary>
		/// Runs on a thread-pool thread, so control updates go through the Invoke wrappers below.
		/// Stopping first keeps the auto-resetting timer from firing again.
		/// </summary>
		void TimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			Timer.Stop();
			int[] port_ref;
			string[] ports = System.IO.Ports.SerialPort.GetPortNames();
			port_name_to_number(ports, out port_ref);
			if (port_list_check(port_last, port_ref, out port_prefer_index))
			{
				bool exist = false;
				string ListString = "";

				// Builds a comma-joined list, for example "COM1,COM4", that port_init splits again
				// on the UI thread.
				for (int i = 0; i < port_ref.Length; i++)
				{
					if (i > 0)
					{
						ListString += ",";
					}
					ListString += "COM" + port_ref[i].ToString();
				}
				port_init(ListString);
				// XOR with false leaves the value unchanged, so exist is true exactly when at
				// least one port is present.
				exist = (port_ref.Length != 0) ^ false;
				button_apply_enable(exist);
				button_scan_enable(exist);
				port_last = port_ref;
			}
		}

		/// <summary>
		/// Drops the first three characters and keeps only digits, so "COM12" becomes 12. A name
		/// with no digit there makes Convert.ToInt16 throw. The result is sorted ascending.
		/// </summary>
		void port_name_to_number(string[] ports, out int[] list)
		{

			string[] filter = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
			list = new int[ports.Length];
			for (int i = 0; i < ports.Length; i++)
			{
				string portID = ports[i].Substring(3);
				string target = "";
				for (int j = 0; j < portID.Length; j++)
				{
					string word = portID.Substring(j, 1);
					for (int k = 0; k < filter.Length; k++)
					{
						if (word == filter[k])
						{
							target += word;
							break;
						}
					}
				}
				list[i] = Convert.ToInt16(target);
			}
			Array.Sort(list);
		}

		/// <summary>
		/// Pairs every X entry with an unused equal Y entry, so duplicates are matched one for one.
		/// It returns true when either side has leftovers. index gets the position in Y of the last
		/// unmatched Y entry, or -1. Example: X = {1,3} and Y = {1,4,5} leaves 3 unmatched in X and
		/// 4 and 5 in Y, giving true with index 2, which is COM5.
		/// </summary>
		bool port_list_check(int[] X, int[] Y, out int index)
		{
			int i, j;
			int nx = 0;
			int ny = 0;
			int pre_index = -1;
			bool diff;
			bool[] flag = new bool[Y.Length];

			int[] changeFromX = new int[X.Length];
			int[] changeToY = new int[Y.Length];

			for (j = 0; j < Y.Length; j++)
			{
				flag[j] = false;
			}

			for (i = 0; i < X.Length; i++)
			{
				bool find = false;
				for (j = 0; j < Y.Length; j++)
				{
					if (flag[j] == false && X[i] == Y[j])
					{
						flag[j] = true;
						find = true;
						break;
					}
				}

				if (!find)
				{
					pre_index = -1;
					changeFromX[nx++] = X[i];
				}
			}

			bool getIndex = false;

			for (j = 0; j < Y.Length; j++)
			{
				if (flag[j] == false)
				{
					if (!getIndex)
					{
						pre_index = j;
					}
					changeToY[ny++] = Y[j];
				}
			}

			index = pre_index;

			if (ny == 0 && nx == 0)
			{
				diff = false;
			}
			else
			{
				diff = true;
			}
			return diff;
		}

		delegate void ui_cb_comboBox_init(string items);

		/// <summary>
		/// Invoke blocks the timer thread until the UI thread has rebuilt the list.
		/// </summary>
		void port_init(string list)
		{

			if (this.InvokeRequired)
			{
				ui_cb_comboBox_init d = new ui_cb_comboBox_init(port_init);
				this.Invoke(d, new object[] { list });
			}
			else
			{
				int index = comboBoxPort.SelectedIndex;
				// An empty list string still splits into one empty entry, so the box is never left
				// without items. TimerElapsed disables the buttons in that case.
				string[] items = list.Split(new char[] { ',' });
				comboBoxPort.Items.Clear();
				foreach (string item in items)
				{
					comboBoxPort.Items.Add(item);
				}
				// With no newly added port, the previous selection position is kept. The position
				// is then clamped to the last entry when the list shrank.
				if (port_prefer_index < 0)
				{
					port_prefer_index = index;
				}
				if (port_prefer_index > items.Length - 1)
				{
					port_prefer_index = items.Length - 1;
				}
				comboBoxPort.SelectedIndex = port_prefer_index;
			}
		}

		delegate void ui_cb_button_enable(bool enable);

		void button_apply_enable(bool enable)
		{
			if (this.InvokeRequired)
			{
				ui_cb_button_enable d = new ui_cb_button_enable(button_apply_enable);
				this.Invoke(d, new object[] { enable });
			}
			else
			{
				buttonApply.Enabled = enable;
			}
		}
		void button_scan_enable(bool enable)
		{
			if (this.InvokeRequired)
			{
				ui_cb_button_enable d = new ui_cb_button_enable(button_scan_enable);
				this.Invoke(d, new object[] { enable });
			}
			else
			{
				buttonScanModbus.Enabled = enable;
			}
		}
		#endregion

		public class ComNumberComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				string nameX = (string)x;
				string nameY = (string)y;
				string numberX = nameX.Substring(3);
				nameY = nameY.Substring(3);
				ushort portX = Convert.ToUInt16(numberX);
				ushort portY = Convert.ToUInt16(nameY);
				return portX <= portY ? 1 : 0;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout, text and sizes come from the form's resources. This method also wires every
		/// event handler used above, so a renamed handler must be renamed here too.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormInterface));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.trackBarTimeout = new System.Windows.Forms.TrackBar();
			this.trackBarRetry = new System.Windows.Forms.TrackBar();
			this.labelTimeout = new System.Windows.Forms.Label();
			this.labelRetry = new System.Windows.Forms.Label();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.comboBoxPort = new System.Windows.Forms.ComboBox();
			this.comboBoxBaud = new System.Windows.Forms.ComboBox();
			this.comboBoxData = new System.Windows.Forms.ComboBox();
			this.textBoxStationID = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.buttonScanModbus = new System.Windows.Forms.Button();
			this.dataGridViewDevice = new System.Windows.Forms.DataGridView();
			((System.ComponentModel.ISupportInitialize)(this.trackBarTimeout)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarRetry)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewDevice)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// trackBarTimeout
			// 
			resources.ApplyResources(this.trackBarTimeout, "trackBarTimeout");
			this.trackBarTimeout.Name = "trackBarTimeout";
			this.trackBarTimeout.Scroll += new System.EventHandler(this.trackBarTimeout_Scroll);
			// 
			// trackBarRetry
			// 
			resources.ApplyResources(this.trackBarRetry, "trackBarRetry");
			this.trackBarRetry.Name = "trackBarRetry";
			this.trackBarRetry.Scroll += new System.EventHandler(this.trackBarRetry_Scroll);
			// 
			// labelTimeout
			// 
			resources.ApplyResources(this.labelTimeout, "labelTimeout");
			this.labelTimeout.Name = "labelTimeout";
			// 
			// labelRetry
			// 
			resources.ApplyResources(this.labelRetry, "labelRetry");
			this.labelRetry.Name = "labelRetry";
			// 
			// buttonApply
			// 
			resources.ApplyResources(this.buttonApply, "buttonApply");
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.UseVisualStyleBackColor = true;
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// comboBoxPort
			// 
			this.comboBoxPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxPort, "comboBoxPort");
			this.comboBoxPort.FormattingEnabled = true;
			this.comboBoxPort.Name = "comboBoxPort";
			// 
			// comboBoxBaud
			// 
			this.comboBoxBaud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxBaud, "comboBoxBaud");
			this.comboBoxBaud.FormattingEnabled = true;
			this.comboBoxBaud.Name = "comboBoxBaud";
			// 
			// comboBoxData
			// 
			this.comboBoxData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxData, "comboBoxData");
			this.comboBoxData.FormattingEnabled = true;
			this.comboBoxData.Name = "comboBoxData";
			// 
			// textBoxStationID
			// 
			resources.ApplyResources(this.textBoxStationID, "textBoxStationID");
			this.textBoxStationID.Name = "textBoxStationID";
			this.textBoxStationID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxStationID_KeyDown);
			this.textBoxStationID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxStationID_KeyPress);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// buttonScanModbus
			// 
			resources.ApplyResources(this.buttonScanModbus, "buttonScanModbus");
			this.buttonScanModbus.Name = "buttonScanModbus";
			this.buttonScanModbus.UseVisualStyleBackColor = true;
			this.buttonScanModbus.Click += new System.EventHandler(this.buttonScanModbus_Click);
			// 
			// dataGridViewDevice
			// 
			this.dataGridViewDevice.AllowUserToAddRows = false;
			this.dataGridViewDevice.AllowUserToDeleteRows = false;
			this.dataGridViewDevice.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			resources.ApplyResources(this.dataGridViewDevice, "dataGridViewDevice");
			this.dataGridViewDevice.Name = "dataGridViewDevice";
			this.dataGridViewDevice.ReadOnly = true;
			this.dataGridViewDevice.RowTemplate.Height = 24;
			this.dataGridViewDevice.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewDevice_CellClick);
			this.dataGridViewDevice.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewDevice_RowHeaderMouseClick);
			// 
			// FormInterface
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dataGridViewDevice);
			this.Controls.Add(this.buttonScanModbus);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.textBoxStationID);
			this.Controls.Add(this.comboBoxData);
			this.Controls.Add(this.comboBoxBaud);
			this.Controls.Add(this.comboBoxPort);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.labelRetry);
			this.Controls.Add(this.labelTimeout);
			this.Controls.Add(this.trackBarRetry);
			this.Controls.Add(this.trackBarTimeout);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormInterface";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormInterface_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.trackBarTimeout)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarRetry)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewDevice)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
	public class QueryBox : Form
	{
		private System.ComponentModel.IContainer components = null;
		private Button buttonYES;
		private Button buttonNO;
		private TextBox textBoxMsg;
		public QueryBox()
		{
			InitializeComponent();
		}
		/// <summary>
		/// ReturnValue starts at 0, so closing the window from the title bar reads the same as No.
		/// Callers read it after ShowDialog returns.
		/// </summary>
		public QueryBox(string Title, string Message)
		{
			InitializeComponent();
			Text = Title;
			textBoxMsg.Text = Message;
			ReturnValue = 0;

		}
		public int ReturnValue { get; set; }
		void buttonYES_Click(object sender, EventArgs e)
		{
			ReturnValue = 1;
			Close();
		}
		void buttonNO_Click(object sender, EventArgs e)
		{
			ReturnValue = 0;
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QueryBox));
			this.buttonYES = new System.Windows.Forms.Button();
			this.buttonNO = new System.Windows.Forms.Button();
			this.textBoxMsg = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// buttonYES
			// 
			resources.ApplyResources(this.buttonYES, "buttonYES");
			this.buttonYES.Name = "buttonYES";
			this.buttonYES.UseVisualStyleBackColor = true;
			this.buttonYES.Click += new System.EventHandler(this.buttonYES_Click);
			// 
			// buttonNO
			// 
			resources.ApplyResources(this.buttonNO, "buttonNO");
			this.buttonNO.Name = "buttonNO";
			this.buttonNO.UseVisualStyleBackColor = true;
			this.buttonNO.Click += new System.EventHandler(this.buttonNO_Click);
			// 
			// textBoxMsg
			// 
			resources.ApplyResources(this.textBoxMsg, "textBoxMsg");
			this.textBoxMsg.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxMsg.Name = "textBoxMsg";
			this.textBoxMsg.ReadOnly = true;
			// 
			// QueryBox
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textBoxMsg);
			this.Controls.Add(this.buttonNO);
			this.Controls.Add(this.buttonYES);
			this.Name = "QueryBox";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
	static class Program
	{
		/// <summary>
		/// Windows Forms needs a single-threaded apartment for common dialogs and other COM-based
		/// controls.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			// Must run before any window is created, otherwise the call throws.
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new FormMain());
		}
	}
}
