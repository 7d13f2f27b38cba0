/*
 * Holds form helpers used by the plot page and the rest of the form. They cover INI storage of the
 * error table and port settings, key filtering for numeric entry, and localized strings with a
 * built-in English table. They also cover language switching with an optional restart, modal query
 * and message boxes, and typed access to a shared configuration block exchanged with
 * ThmFactoryControl. Numeric entry is filtered in two steps: a KeyDown handler judges the key and
 * stores the verdict in validation_textbox_NonNumberEntered, and the following KeyPress handler
 * swallows the character when that flag is set. The plot buttons mostly flip a flag, call the
 * matching plot_ routine and rewrite their caption with ON or OFF. Both Y-bound boxes send their
 * changes through the Y zoom trackbar handler, which is the one place a manual Y range is checked.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Ini;

namespace DPM
{
	public partial class FormMain : Form
	{
		/// <summary>
		/// Writes one value under section ErrTlb, formatted by Value.ToString() in the current
		/// culture; ini_read_AutoTest_ErrTable_all reads these keys back.
		/// </summary>
		private void ini_write_AutoTest_ErrTable(string Item, double Value)
		{
			IniFile iniFile = new IniFile(ThmFactoryControl.FileNameIni);
			iniFile.IniWriteValue("ErrTlb", Item, Value.ToString());
		}

		/// <summary>
		/// unitConnect is set first so the stored flag matches Connect; every other value is
		/// written as ThmFactoryControl currently holds it.
		/// </summary>
		private void ini_write_modbus_all(bool Connect)
		{
			ThmFactoryControl.unitConnect = Connect;
			ini_write_modbus("portName", ThmFactoryControl.portName);
			ini_write_modbus("portRate", ThmFactoryControl.portRate);
			ini_write_modbus("portDataType", ThmFactoryControl.portDataType);
			ini_write_modbus("portReadTimeout", ThmFactoryControl.portReadTimeout);
			ini_write_modbus("portMaxTrial", ThmFactoryControl.portMaxTrial);
			ini_write_modbus("port485", ThmFactoryControl.port485);
			ini_write_modbus("unitTargetStationID", ThmFactoryControl.unitTargetStationID);
			ini_write_modbus("unitConnect", ThmFactoryControl.unitConnect);
		}

		public void ini_read_AutoTest_ErrTable_all()
		{
			IniFile iniFile = new IniFile(ThmFactoryControl.FileNameIni);
			string text = iniFile.IniReadValue("ErrTlb", "Rwire");
			if (text != "")
			{
				ThmFactoryControl.toolRwire = Convert.ToDouble(text);
			}
			if (ini_read_AutoTest_ErrTable("AO.C.L", out var Value))
			{
				ThmFactoryControl.factoryTestErrorLower_Default[0] = Value;
				ini_read_AutoTest_ErrTable("AO.V.L", out ThmFactoryControl.factoryTestErrorLower_Default[1]);
				ini_read_AutoTest_ErrTable("AO.CRB.L", out ThmFactoryControl.factoryTestErrorLower_Default[2]);
				ini_read_AutoTest_ErrTable("AI.C.L", out ThmFactoryControl.factoryTestErrorLower_Default[3]);
				ini_read_AutoTest_ErrTable("AI.V.L", out ThmFactoryControl.factoryTestErrorLower_Default[4]);
				ini_read_AutoTest_ErrTable("AI.15K.2W.L", out ThmFactoryControl.factoryTestErrorLower_Default[5]);
				ini_read_AutoTest_ErrTable("AI.15K.3W.L", out ThmFactoryControl.factoryTestErrorLower_Default[6]);
				ini_read_AutoTest_ErrTable("AI.15K.4W.L", out ThmFactoryControl.factoryTestErrorLower_Default[7]);
				ini_read_AutoTest_ErrTable("AI.7K.2W.L", out ThmFactoryControl.factoryTestErrorLower_Default[8]);
				ini_read_AutoTest_ErrTable("AI.7K.3W.L", out ThmFactoryControl.factoryTestErrorLower_Default[9]);
				ini_read_AutoTest_ErrTable("AI.7K.4W.L", out ThmFactoryControl.factoryTestErrorLower_Default[10]);
				ini_read_AutoTest_ErrTable("AI.350R.2W.L", out ThmFactoryControl.factoryTestErrorLower_Default[11]);
				ini_read_AutoTest_ErrTable("AI.350R.3W.L", out ThmFactoryControl.factoryTestErrorLower_Default[12]);
				ini_read_AutoTest_ErrTable("AI.350R.4W.L", out ThmFactoryControl.factoryTestErrorLower_Default[13]);
				ini_read_AutoTest_ErrTable("AO.C.H", out ThmFactoryControl.factoryTestErrorUpper_Default[0]);
				ini_read_AutoTest_ErrTable("AO.V.H", out ThmFactoryControl.factoryTestErrorUpper_Default[1]);
				ini_read_AutoTest_ErrTable("AO.CRB.H", out ThmFactoryControl.factoryTestErrorUpper_Default[2]);
				ini_read_AutoTest_ErrTable("AI.C.H", out ThmFactoryControl.factoryTestErrorUpper_Default[3]);
				ini_read_AutoTest_ErrTable("AI.V.H", out ThmFactoryControl.factoryTestErrorUpper_Default[4]);
				ini_read_AutoTest_ErrTable("AI.15K.2W.H", out ThmFactoryControl.factoryTestErrorUpper_Default[5]);
				ini_read_AutoTest_ErrTable("AI.15K.3W.H", out ThmFactoryControl.factoryTestErrorUpper_Default[6]);
				ini_read_AutoTest_ErrTable("AI.15K.4W.H", out ThmFactoryControl.factoryTestErrorUpper_Default[7]);
				ini_read_AutoTest_ErrTable("AI.7K.2W.H", out ThmFactoryControl.factoryTestErrorUpper_Default[8]);
				ini_read_AutoTest_ErrTable("AI.7K.3W.H", out ThmFactoryControl.factoryTestErrorUpper_Default[9]);
				ini_read_AutoTest_ErrTable("AI.7K.4W.H", out ThmFactoryControl.factoryTestErrorUpper_Default[10]);
				ini_read_AutoTest_ErrTable("AI.350R.2W.H", out ThmFactoryControl.factoryTestErrorUpper_Default[11]);
				ini_read_AutoTest_ErrTable("AI.350R.3W.H", out ThmFactoryControl.factoryTestErrorUpper_Default[12]);
				ini_read_AutoTest_ErrTable("AI.350R.4W.H", out ThmFactoryControl.factoryTestErrorUpper_Default[13]);
			}
		}

		/// <summary>
		/// Writes Rwire and all 28 limits with the same keys and indexes the reader uses.
		/// </summary>
		public void ini_write_AutoTest_ErrTable_all()
		{
			ini_write_AutoTest_ErrTable("Rwire", ThmFactoryControl.toolRwire);
			ini_write_AutoTest_ErrTable("AO.C.L", ThmFactoryControl.factoryTestErrorLower_Default[0]);
			ini_write_AutoTest_ErrTable("AO.V.L", ThmFactoryControl.factoryTestErrorLower_Default[1]);
			ini_write_AutoTest_ErrTable("AO.CRB.L", ThmFactoryControl.factoryTestErrorLower_Default[2]);
			ini_write_AutoTest_ErrTable("AI.C.L", ThmFactoryControl.factoryTestErrorLower_Default[3]);
			ini_write_AutoTest_ErrTable("AI.V.L", ThmFactoryControl.factoryTestErrorLower_Default[4]);
			ini_write_AutoTest_ErrTable("AI.15K.2W.L", ThmFactoryControl.factoryTestErrorLower_Default[5]);
			ini_write_AutoTest_ErrTable("AI.15K.3W.L", ThmFactoryControl.factoryTestErrorLower_Default[6]);
			ini_write_AutoTest_ErrTable("AI.15K.4W.L", ThmFactoryControl.factoryTestErrorLower_Default[7]);
			ini_write_AutoTest_ErrTable("AI.7K.2W.L", ThmFactoryControl.factoryTestErrorLower_Default[8]);
			ini_write_AutoTest_ErrTable("AI.7K.3W.L", ThmFactoryControl.factoryTestErrorLower_Default[9]);
			ini_write_AutoTest_ErrTable("AI.7K.4W.L", ThmFactoryControl.factoryTestErrorLower_Default[10]);
			ini_write_AutoTest_ErrTable("AI.350R.2W.L", ThmFactoryControl.factoryTestErrorLower_Default[11]);
			ini_write_AutoTest_ErrTable("AI.350R.3W.L", ThmFactoryControl.factoryTestErrorLower_Default[12]);
			ini_write_AutoTest_ErrTable("AI.350R.4W.L", ThmFactoryControl.factoryTestErrorLower_Default[13]);
			ini_write_AutoTest_ErrTable("AO.C.H", ThmFactoryControl.factoryTestErrorUpper_Default[0]);
			ini_write_AutoTest_ErrTable("AO.V.H", ThmFactoryControl.factoryTestErrorUpper_Default[1]);
			ini_write_AutoTest_ErrTable("AO.CRB.H", ThmFactoryControl.factoryTestErrorUpper_Default[2]);
			ini_write_AutoTest_ErrTable("AI.C.H", ThmFactoryControl.factoryTestErrorUpper_Default[3]);
			ini_write_AutoTest_ErrTable("AI.V.H", ThmFactoryControl.factoryTestErrorUpper_Default[4]);
			ini_write_AutoTest_ErrTable("AI.15K.2W.H", ThmFactoryControl.factoryTestErrorUpper_Default[5]);
			ini_write_AutoTest_ErrTable("AI.15K.3W.H", ThmFactoryControl.factoryTestErrorUpper_Default[6]);
			ini_write_AutoTest_ErrTable("AI.15K.4W.H", ThmFactoryControl.factoryTestErrorUpper_Default[7]);
			ini_write_AutoTest_ErrTable("AI.7K.2W.H", ThmFactoryControl.factoryTestErrorUpper_Default[8]);
			ini_write_AutoTest_ErrTable("AI.7K.3W.H", ThmFactoryControl.factoryTestErrorUpper_Default[9]);
			ini_write_AutoTest_ErrTable("AI.7K.4W.H", ThmFactoryControl.factoryTestErrorUpper_Default[10]);
			ini_write_AutoTest_ErrTable("AI.350R.2W.H", ThmFactoryControl.factoryTestErrorUpper_Default[11]);
			ini_write_AutoTest_ErrTable("AI.350R.3W.H", ThmFactoryControl.factoryTestErrorUpper_Default[12]);
			ini_write_AutoTest_ErrTable("AI.350R.4W.H", ThmFactoryControl.factoryTestErrorUpper_Default[13]);
		}

		/// <summary>
		/// Runs on KeyDown, before KeyPress, and only sets the flag; digits from the main row or
		/// keypad always pass. Enter and Backspace are refused on empty text. A sign passes only at
		/// the start of text that has no sign yet, a decimal point only when none is present, and
		/// every other key is refused. Keys that raise no KeyPress, such as arrows or Delete, are
		/// unaffected because only KeyPress reads the flag.
		/// </summary>
		public void validation_textbox_float_keydown(object sender, KeyEventArgs e)
		{
			validation_textbox_NonNumberEntered = false;
			if ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9))
			{
				return;
			}
			int selectionStart = 0;
			string text = "";
			if (sender is TextBox)
			{
				TextBox textBox = (TextBox)sender;
				selectionStart = textBox.SelectionStart;
				text = textBox.Text;
			}
			else if (sender is NumericUpDown)
			{
				NumericUpDown numericUpDown = (NumericUpDown)sender;
				// For a NumericUpDown the caret position comes from its inner edit control, taken
				// as Controls[1].
				selectionStart = ((TextBox)numericUpDown.Controls[1]).SelectionStart;
				text = numericUpDown.Text;
			}
			if (e.KeyCode == Keys.Return)
			{
				if (text == "")
				{
					validation_textbox_NonNumberEntered = true;
				}
			}
			else if (e.KeyCode == Keys.Subtract || e.KeyCode == Keys.OemMinus || e.KeyCode == Keys.Add || e.KeyCode == Keys.Oemplus)
			{
				if (text.IndexOf('-') >= 0 || text.IndexOf('+') >= 0 || selectionStart != 0)
				{
					validation_textbox_NonNumberEntered = true;
				}
			}
			else if (e.KeyCode == Keys.Back)
			{
				if (text == "")
				{
					validation_textbox_NonNumberEntered = true;
				}
			}
			else if (e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Decimal)
			{
				if (text.IndexOf('.') != -1)
				{
					validation_textbox_NonNumberEntered = true;
				}
			}
			else
			{
				validation_textbox_NonNumberEntered = true;
			}
		}

		/// <summary>
		/// Swallows the character when KeyDown refused the key. On Enter it parses the control's
		/// text with float.TryParse: done reports success, and on failure TryParse sets value to 0.
		/// </summary>
		public void validation_textbox_float_KeyPress(object sender, KeyPressEventArgs e, ref bool done, ref float value)
		{
			_ = e.KeyChar;
			done = false;
			if (validation_textbox_NonNumberEntered)
			{
				e.Handled = true;
				return;
			}
			if (e.KeyChar == '\r')
			{
				string text = "";
				if (sender is TextBox)
				{
					text = ((TextBox)sender).Text;
				}
				else if (sender is NumericUpDown)
				{
					text = ((NumericUpDown)sender).Text;
				}
				done = float.TryParse(text, out value);
			}
		}

		/// <summary>
		/// Same rules as the float version, except that a decimal point is always refused.
		/// </summary>
		public void validation_textbox_int_keydown(object sender, KeyEventArgs e)
		{
			validation_textbox_NonNumberEntered = false;
			if ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9))
			{
				return;
			}
			int selectionStart = 0;
			string text = "";
			if (sender is TextBox)
			{
				TextBox textBox = (TextBox)sender;
				selectionStart = textBox.SelectionStart;
				text = textBox.Text;
			}
			else if (sender is NumericUpDown)
			{
				NumericUpDown numericUpDown = (NumericUpDown)sender;
				selectionStart = ((TextBox)numericUpDown.Controls[1]).SelectionStart;
				text = numericUpDown.Text;
			}
			if (e.KeyCode == Keys.Return)
			{
				if (text == "")
				{
					validation_textbox_NonNumberEntered = true;
				}
			}
			else if (e.KeyCode == Keys.Subtract || e.KeyCode == Keys.OemMinus || e.KeyCode == Keys.Add || e.KeyCode == Keys.Oemplus)
			{
				if (text.IndexOf('-') >= 0 || text.IndexOf('+') >= 0 || selectionStart != 0)
				{
					validation_textbox_NonNumberEntered = true;
				}
			}
			else if (e.KeyCode == Keys.Back)
			{
				if (text == "")
				{
					validation_textbox_NonNumberEntered = true;
				}
			}
			else if (e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Decimal)
			{
				validation_textbox_NonNumberEntered = true;
			}
			else
			{
				validation_textbox_NonNumberEntered = true;
			}
		}

		/// <summary>
		/// Integer counterpart of the float KeyPress: on Enter, int.TryParse sets done and value.
		/// </summary>
		public void validation_textbox_int_KeyPress(object sender, KeyPressEventArgs e, ref bool done, ref int value)
		{
			_ = e.KeyChar;
			done = false;
			if (validation_textbox_NonNumberEntered)
			{
				e.Handled = true;
				return;
			}
			if (e.KeyChar == '\r')
			{
				string text = "";
				if (sender is TextBox)
				{
					text = ((TextBox)sender).Text;
				}
				else if (sender is NumericUpDown)
				{
					text = ((NumericUpDown)sender).Text;
				}
				done = int.TryParse(text, out value);
			}
		}

		/// <summary>
		/// Searches the two-column _string_table, whose row count is Length / 2, row by row. An
		/// unknown name yields a readable message instead of null: Foo gives "Foo" is not found!
		/// </summary>
		private string get_default_string(string name)
		{
			for (int i = 0; i < _string_table.Length / 2; i++)
			{
				if (_string_table[i, 0] == name)
				{
					return _string_table[i, 1];
				}
			}
			return "\"" + name + "\" is not found!";
		}

		/// <summary>
		/// English uses the built-in table directly. Other languages ask the resource manager, and
		/// only an exception from that lookup falls back to the built-in table.
		/// </summary>
		public string get_local_string(string name)
		{
			if (_Lang == "en")
			{
				return get_default_string(name);
			}
			try
			{
				return _LangRm.GetString(name);
			}
			catch (Exception)
			{
				return get_default_string(name);
			}
		}

		/// <summary>
		/// The checkmarks change at once, but the setting is written and a restart offered only
		/// when the stored language differs. Declining keeps the new language stored for the next
		/// start; the two other language items work the same way.
		/// </summary>
		private void englishToolStripMenuItem_Click(object sender, EventArgs e)
		{
			englishToolStripMenuItem.CheckState = CheckState.Checked;
			chineseToolStripMenuItem.CheckState = CheckState.Unchecked;
			simplifiedChineseToolStripMenuItem.CheckState = CheckState.Unchecked;
			if (ini_read_lang() != "en")
			{
				ini_write_lang("en");
				RestartQuery();
			}
		}

		private void chineseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			englishToolStripMenuItem.CheckState = CheckState.Unchecked;
			chineseToolStripMenuItem.CheckState = CheckState.Checked;
			simplifiedChineseToolStripMenuItem.CheckState = CheckState.Unchecked;
			if (ini_read_lang() != "zh-TW")
			{
				ini_write_lang("zh-TW");
				RestartQuery();
			}
		}

		private void simplifiedChineseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			englishToolStripMenuItem.CheckState = CheckState.Unchecked;
			chineseToolStripMenuItem.CheckState = CheckState.Unchecked;
			simplifiedChineseToolStripMenuItem.CheckState = CheckState.Checked;
			if (ini_read_lang() != "zh-CN")
			{
				ini_write_lang("zh-CN");
				RestartQuery();
			}
		}

		/// <summary>
		/// Application.Restart runs only if the user confirms.
		/// </summary>
		private void RestartQuery()
		{
			if (QueryAction(get_local_string("Confirmation"), get_local_string("Restart")))
			{
				Application.Restart();
			}
		}

		/// <summary>
		/// Returns true only when the dialog reports ReturnValue 1.
		/// </summary>
		public bool QueryAction(string Title, string Message)
		{
			QueryBox queryBox = new QueryBox(Title, Message);
			queryBox.ShowDialog();
			if (queryBox.ReturnValue == 1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Shows the message modally, above other windows.
		/// </summary>
		public void AckAction(string Title, string Message)
		{
			new AckBox(Title, Message){ TopMost = true }.ShowDialog();
		}

		/// <summary>
		/// &amp;&amp; skips the block read unless gth_factory_unlock succeeds. Element i of the
		/// backup array goes to byte offset i * 2 of menu_config_block, so element 3 lands at
		/// offset 6. If either step fails, the block is left untouched.
		/// </summary>
		public bool CfgBlockRead()
		{
			if (ThmFactoryControl.gth_factory_unlock() && ThmFactoryControl.dpm_menu_config_block_read(ref dpm_menu_config_block_backup))
			{
				for (int i = 0; i < dpm_menu_config_block_backup.Length; i++)
				{
					menu_config_block.Set(i * 2, dpm_menu_config_block_backup[i]);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Pulls the values back from menu_config_block at the same offsets, so edits made through
		/// CfgDataWrite reach the backup array, then writes that array. After a successful write
		/// the factory command is sent only if CfgBlockWriteTriggerMenuInit was already set, and
		/// then the flag is set. A write made while the flag is false therefore skips the command,
		/// and later writes send it. Returns false if unlocking or writing fails.
		/// </summary>
		public bool CfgBlockWrite()
		{
			if (ThmFactoryControl.gth_factory_unlock())
			{
				for (int i = 0; i < dpm_menu_config_block_backup.Length; i++)
				{
					menu_config_block.Get(i * 2, out dpm_menu_config_block_backup[i]);
				}
				if (ThmFactoryControl.dpm_menu_config_block_write(dpm_menu_config_block_backup))
				{
					if (CfgBlockWriteTriggerMenuInit)
					{
						ThmFactoryControl.fts_factory_command(49155, 0);
					}
					CfgBlockWriteTriggerMenuInit = true;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Reads a value of the given width at Offset and widens it to int. In the default
		/// unchecked context a U32 above int.MaxValue wraps negative, so 0xFFFFFFFF reads as -1; an
		/// unlisted type returns 0.
		/// </summary>
		public static int CfgDataRead(int Offset, CfgDataType Type)
		{
			switch (Type)
			{
			case CfgDataType.S8:
			{
				menu_config_block.Get(Offset, out sbyte value);
				return value;
			}
			case CfgDataType.S16:
			{
				menu_config_block.Get(Offset, out short value);
				return value;
			}
			case CfgDataType.S32:
			{
				menu_config_block.Get(Offset, out int value);
				return value;
			}
			case CfgDataType.U8:
			{
				menu_config_block.Get(Offset, out byte value);
				return value;
			}
			case CfgDataType.U16:
			{
				menu_config_block.Get(Offset, out ushort value);
				return value;
			}
			case CfgDataType.U32:
			{
				menu_config_block.Get(Offset, out uint value);
				return (int)value;
			}
			default:
			{
				return 0;
			}
			}
		}

		/// <summary>
		/// Narrows value to the given width before storing, so out-of-range values are cut to their
		/// low bits: 300 as U8 becomes 44 and -1 as U16 becomes 65535. An unlisted type writes
		/// nothing.
		/// </summary>
		public static void CfgDataWrite(int Offset, CfgDataType Type, int value)
		{
			switch (Type)
			{
			case CfgDataType.S8:
				menu_config_block.Set(Offset, (sbyte)value);
				break;
			case CfgDataType.S16:
				menu_config_block.Set(Offset, (short)value);
				break;
			case CfgDataType.S32:
				menu_config_block.Set(Offset, value);
				break;
			case CfgDataType.U8:
				menu_config_block.Set(Offset, (byte)value);
				break;
			case CfgDataType.U16:
				menu_config_block.Set(Offset, (ushort)value);
				break;
			case CfgDataType.U32:
				menu_config_block.Set(Offset, (uint)value);
				break;
			}
		}

		/// <summary>
		/// Creates a button, places it in Ctrl and hands it back through button. Its name is Butt
		/// plus the label, so two buttons with the same label share a name.
		/// </summary>
		private void AddButton(ref Button button, Control.ControlCollection Ctrl, int x, int y, int w, int h, string label, EventHandler ClickCallback)
		{
			button = new Button();
			button.Name = "Butt" + label;
			button.Text = label;
			button.Location = new System.Drawing.Point(x, y);
			button.Size = new Size(w, h);
			button.Click += ClickCallback.Invoke;
			Ctrl.Add(button);
		}

		/// <summary>
		/// Same as the overload above, but the caller does not get the button back.
		/// </summary>
		private void AddButton(Control.ControlCollection Ctrl, int x, int y, int w, int h, string label, EventHandler ClickCallback)
		{
			Button button = new Button();
			button.Name = "Butt" + label;
			button.Text = label;
			button.Location = new System.Drawing.Point(x, y);
			button.Size = new Size(w, h);
			button.Click += ClickCallback.Invoke;
			Ctrl.Add(button);
		}

		private void plot_buttonClear_Click(object sender, EventArgs e)
		{
			plot_clear();
		}

		private void plot_buttonLineType_Click(object sender, EventArgs e)
		{
			plot_chart_type_sw();
		}

		/// <summary>
		/// Cycles the selected channel through 0..count-1; the color button applies its chosen
		/// color to this channel.
		/// </summary>
		private void plot_buttonChName_Click(object sender, EventArgs e)
		{
			plot_app_ch_name_idx++;
			if (plot_app_ch_name_idx >= _plot_channel_num)
			{
				plot_app_ch_name_idx = 0;
			}
			plot_buttonChName.Text = get_local_string("Fat_OUT") + (plot_app_ch_name_idx + 1);
		}

		private void plot_buttonChColor_Click(object sender, EventArgs e)
		{
			if (plot_colorDialogLine.ShowDialog() == DialogResult.OK)
			{
				plot_change_channel_color(plot_app_ch_name_idx, plot_colorDialogLine.Color);
			}
		}

		/// <summary>
		/// Toggles the secondary axis. plot_buttonYTitle_Click flips the Y title flag, so the flag
		/// is preset to the opposite of the wanted value. The title ends on with its button enabled
		/// when the axis turns on or with one channel. It ends off with the button disabled when
		/// several channels share the primary axis, where plot_axis_y2 leaves the title blank.
		/// </summary>
		private void plot_buttonAxis2_Click(object sender, EventArgs e)
		{
			plot_app_secondary_axis = !plot_app_secondary_axis;
			if (plot_app_secondary_axis)
			{
				plot_app_y_title = false;
				plot_buttonYTitle_Click(null, null);
				plot_buttonYTitle.Enabled = true;
			}
			else if (_plot_channel_num > 1)
			{
				plot_app_y_title = true;
				plot_buttonYTitle_Click(null, null);
				plot_buttonYTitle.Enabled = false;
			}
			else
			{
				plot_app_y_title = false;
				plot_buttonYTitle_Click(null, null);
				plot_buttonYTitle.Enabled = true;
			}
			plot_axis_y2(plot_app_secondary_axis);
			plot_buttonAxis2.Text = get_local_string("Plot_Axis2") + " (" + (plot_app_secondary_axis ? get_local_string("ON") : get_local_string("OFF")) + ")";
		}

		private void plot_buttonYTitle_Click(object sender, EventArgs e)
		{
			plot_app_y_title = !plot_app_y_title;
			plot_axis_y_title(plot_app_y_title);
			plot_buttonYTitle.Text = "Y " + get_local_string("Plot_Title") + " (" + (plot_app_y_title ? get_local_string("ON") : get_local_string("OFF")) + ")";
		}

		private void plot_buttonXTitle_Click(object sender, EventArgs e)
		{
			plot_app_x_title = !plot_app_x_title;
			plot_axis_x_title(plot_app_x_title);
			plot_buttonXTitle.Text = "X " + get_local_string("Plot_Title") + " (" + (plot_app_x_title ? get_local_string("ON") : get_local_string("OFF")) + ")";
		}

		private void plot_buttonLegend_Click(object sender, EventArgs e)
		{
			plot_app_legend = !plot_app_legend;
			plot_legend(plot_app_legend);
			plot_buttonLegend.Text = get_local_string("Plot_Legend") + " (" + (plot_app_legend ? get_local_string("ON") : get_local_string("OFF")) + ")";
		}

		private void plot_buttonSnapshot_Click(object sender, EventArgs e)
		{
			plot_export_to_clipboard();
		}

		private void plot_buttonExport_Click(object sender, EventArgs e)
		{
			// Opens in the application data folder with CSV as the default filter; CheckFileExists
			// is off so a new file name is accepted, and the chosen path is kept in ExcelFilePath.
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			saveFileDialog.Filter = "csv files (*.csv)|*.csv|txt files (*.txt)|*.txt|All files (*.*)|*.*";
			saveFileDialog.FilterIndex = 1;
			saveFileDialog.RestoreDirectory = true;
			saveFileDialog.CheckFileExists = false;
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				ExcelFilePath = saveFileDialog.FileName;
				plot_export_to_file(ExcelFilePath);
			}
		}

		/// <summary>
		/// Turning logging on asks for a file, and the flag stays on only if plot_log_open
		/// succeeds; a cancelled dialog resets it. While logging, the Lock tab item is forced
		/// checked and its previous state saved. Turning logging off closes the log and restores
		/// that state. The caption shows the final flag.
		/// </summary>
		private void plot_buttonLog_Click(object sender, EventArgs e)
		{
			plot_app_log = !plot_app_log;
			if (plot_app_log)
			{
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				saveFileDialog.Filter = "csv files (*.csv)|*.csv|txt files (*.txt)|*.txt|All files (*.*)|*.*";
				saveFileDialog.FilterIndex = 1;
				saveFileDialog.RestoreDirectory = true;
				saveFileDialog.CheckFileExists = false;
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					ExcelFilePath = saveFileDialog.FileName;
					plot_app_log = plot_log_open(ExcelFilePath);
					if (plot_app_log)
					{
						plot_logger_lock_tab_state = LockTabStripMenuItem.CheckState;
						LockTabStripMenuItem.CheckState = CheckState.Checked;
					}
				}
				else
				{
					plot_app_log = false;
				}
			}
			else
			{
				plot_log_close();
				LockTabStripMenuItem.CheckState = plot_logger_lock_tab_state;
			}
			plot_buttonLog.Text = get_local_string("Plot_Log") + " (" + (plot_app_log ? get_local_string("ON") : get_local_string("OFF")) + ")";
		}

		/// <summary>
		/// plot_lock_axix_x_mask is raised only for this call, so plot_scale_view_x applies the new
		/// X zoom even while the X axis is locked.
		/// </summary>
		private void plot_trackBarXZoom_ValueChanged(object sender, EventArgs e)
		{
			plot_lock_axix_x_mask = true;
			plot_scale_view_x_id(plot_trackBarXZoom.Value);
			plot_labelXZoom.Text = PLOT_ZOOM_AXISX_LABEL[plot_trackBarXZoom.Value];
			plot_lock_axix_x_mask = false;
		}

		/// <summary>
		/// Checks and applies the Y scale mode. It returns at once before init, and also while
		/// _plot_direct_set_text marks a change made by code, so its own writes to the numeric
		/// boxes do not re-enter it.
		/// </summary>
		private void plot_trackBarYZoom_ValueChanged(object sender, EventArgs e)
		{
			if (!_plot_init || _plot_direct_set_text)
			{
				return;
			}
			if (plot_trackBarYZoom.Value == 2)
			{
				plot_numericUpDownYLower.Enabled = true;
				plot_numericUpDownYUpper.Enabled = true;
				// An empty bound box is refused. After the message the trackbar goes back to 1,
				// which raises this handler again with that value.
				if (plot_numericUpDownYUpper.Text == "")
				{
					AckAction(get_local_string("Plot_Error"), get_local_string("Plot_AxisY_Max_Can_Not_Empty"));
					plot_trackBarYZoom.Value = 1;
					return;
				}
				if (plot_numericUpDownYLower.Text == "")
				{
					AckAction(get_local_string("Plot_Error"), get_local_string("Plot_AxisY_Min_Can_Not_Empty"));
					plot_trackBarYZoom.Value = 1;
					return;
				}
				// A maximum not above the minimum restores the last accepted bounds into the
				// fields and boxes and leaves the view as it was. The message runs on a background
				// thread so the handler does not wait for it, and _plot_scale_view_y_range_error
				// keeps a second message from opening while one is up.
				if (_plot_scale_view_y_max <= _plot_scale_view_y_min)
				{
					_plot_scale_view_y_max = _plot_scale_view_y_max_last;
					_plot_scale_view_y_min = _plot_scale_view_y_min_last;
					_plot_direct_set_text = true;
					plot_numericUpDownYLower.Value = (decimal)_plot_scale_view_y_min;
					plot_numericUpDownYUpper.Value = (decimal)_plot_scale_view_y_max;
					_plot_direct_set_text = false;
					if (!_plot_scale_view_y_range_error)
					{
						_plot_scale_view_y_range_error = true;
						new Thread((ThreadStart)delegate
						{
							AckAction(get_local_string("Plot_Error"), get_local_string("Plot_AxisY_Max_Can_Not_Below_Min"));
							_plot_scale_view_y_range_error = false;
						})
						{
							IsBackground = true
						}.Start();
					}
					return;
				}
				// plot_get_formatter picks a grid-format index from the range width. Only when
				// that index changes are the boxes' increment and decimal places rewritten, again
				// under the direct-set guard.
				int idx = 0;
				plot_get_formatter(_plot_scale_view_y_max - _plot_scale_view_y_min, ref idx);
				if (_plot_scale_grid_idx != idx)
				{
					_plot_direct_set_text = true;
					plot_numericUpDownYUpper.Increment = _plot_grid_format_increment[idx];
					plot_numericUpDownYUpper.DecimalPlaces = _plot_grid_format_decimals[idx];
					plot_numericUpDownYLower.Increment = _plot_grid_format_increment[idx];
					plot_numericUpDownYLower.DecimalPlaces = _plot_grid_format_decimals[idx];
					_plot_direct_set_text = false;
				}
				_plot_scale_grid_idx = idx;
			}
			else
			{
				plot_numericUpDownYLower.Enabled = false;
				plot_numericUpDownYUpper.Enabled = false;
			}
			// While the chart is empty only the type is stored. plot_clear and plot_axis_y2 scale
			// the empty chart as type 2 anyway, and the stored type takes effect with the first
			// sample, when plot_add rescales Y.
			if (!_plot_empty)
			{
				plot_scale_view_y_id(plot_trackBarYZoom.Value);
			}
			else
			{
				_plot_scale_view_y_type = plot_trackBarYZoom.Value;
			}
			plot_labelYZoom.Text = PLOT_ZOOM_AXISY_LABEL[plot_trackBarYZoom.Value];
		}

		/// <summary>
		/// Both bound boxes filter typing with the float rules.
		/// </summary>
		private void plot_numericUpDownYLower_KeyDown(object sender, KeyEventArgs e)
		{
			validation_textbox_float_keydown(sender, e);
		}

		private void plot_numericUpDownYLower_KeyPress(object sender, KeyPressEventArgs e)
		{
			bool done = false;
			float value = 0f;
			validation_textbox_float_KeyPress(sender, e, ref done, ref value);
		}

		/// <summary>
		/// Stores the new lower bound and reruns the trackbar handler, which checks it against the
		/// upper bound and rescales.
		/// </summary>
		private void plot_numericUpDownYLower_ValueChanged(object sender, EventArgs e)
		{
			NumericUpDown numericUpDown = (NumericUpDown)sender;
			_plot_scale_view_y_min = (double)numericUpDown.Value;
			plot_trackBarYZoom_ValueChanged(null, null);
		}

		private void plot_numericUpDownYUpper_KeyDown(object sender, KeyEventArgs e)
		{
			validation_textbox_float_keydown(sender, e);
		}

		private void plot_numericUpDownYUpper_KeyPress(object sender, KeyPressEventArgs e)
		{
			bool done = false;
			float value = 0f;
			validation_textbox_float_KeyPress(sender, e, ref done, ref value);
		}

		/// <summary>
		/// Upper-bound counterpart: stores the value and lets the trackbar handler check and apply
		/// it.
		/// </summary>
		private void plot_numericUpDownYUpper_ValueChanged(object sender, EventArgs e)
		{
			NumericUpDown numericUpDown = (NumericUpDown)sender;
			_plot_scale_view_y_max = (double)numericUpDown.Value;
			plot_trackBarYZoom_ValueChanged(null, null);
		}
	}
}
