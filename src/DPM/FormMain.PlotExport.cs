/*
 * Drives the plot chart's Y-axis range and label formats, exports the chart to the clipboard or a
 * CSV file, and runs a streaming log file that can roll over to numbered files. The rest of the
 * partial form resizes the plot area and handles factory calibration buttons. Those handlers set
 * ThmFactoryControl fields before showing a FormInput dialog, read calCancel and calInputValue
 * after it closes, exchange registers over Modbus, and report through ctrlStatus and
 * updateStatusLabel. The plot methods share the _plot_init gate and the logger fields.
 * plot_log_open must run before plot_log_close or plot_log_close_open can act.
 */
using System;
using System.Drawing;
using System.Management;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using DPM.Calib;

namespace DPM
{
	public partial class FormMain
	{
		/// <summary>
		/// Rebuilds the Y range from _plot_scale_view_y_type. Mode 0 fits the visible points, mode
		/// 1 lets the chart autoscale, and mode 2 uses the user's limits. It then picks label
		/// formats from the span and zooms. Outside mode 2 it also writes the range back into the
		/// two numeric up-down boxes.
		/// </summary>
		private void plot_scale_view_y()
		{
			double dViewMax = 0, dViewMin = 0;

			if (!_plot_init)
				return;

			switch (_plot_scale_view_y_type)
			{
				case 0: //Auto
			     	try
			     	{
			     		// The view minimum is used as a point index, and the search runs from
			     		// there to the end of the series. An empty series makes FindMaxByValue
			     		// return null, so reading YValues throws and the catch below takes over.
			     		int nViewMinIdx = (int)(plot_chart.ChartAreas[0].AxisX.ScaleView.ViewMinimum)-1;
						dViewMax = plot_chart.Series[0].Points.FindMaxByValue("Y",nViewMinIdx).YValues[0];
						dViewMin = plot_chart.Series[0].Points.FindMinByValue("Y",nViewMinIdx).YValues[0];
			     	}
			     	catch(Exception)
			     	{
			     		// Fallback: the stored limits go onto both Y axes and become the working
			     		// range.
			     		plot_chart.ChartAreas[0].AxisY.Maximum = _plot_scale_view_y_max;
			     	    plot_chart.ChartAreas[0].AxisY.Minimum = _plot_scale_view_y_min;
			     	    plot_chart.ChartAreas[0].AxisY2.Maximum = _plot_scale_view_y_max;
			     	    plot_chart.ChartAreas[0].AxisY2.Minimum = _plot_scale_view_y_min;

			     		dViewMax = _plot_scale_view_y_max;
			     		dViewMin = _plot_scale_view_y_min;
			     	}

			     	// A flat trace must still give a positive span for the zoom and formatter. If
			     	// every point reads 5.0, the range becomes 5.0 to 5.1.
			     	if (dViewMax <= dViewMin)
			     	    dViewMax = dViewMin+0.1;


			     	plot_chart.ChartAreas[0].AxisY.Maximum = dViewMax;
			     	plot_chart.ChartAreas[0].AxisY.Minimum = dViewMin;

			     	// Auto mode sets only the primary axis; AxisY2 keeps whatever limits it
			     	// already has.
			     	plot_chart.ChartAreas[0].RecalculateAxesScale();
					break;
				case 1 : //Full
					// NaN limits tell the chart to autoscale. RecalculateAxesScale then fills in
					// computed limits, which are read back as the working range.
					plot_chart.ChartAreas[0].AxisY.Maximum = double.NaN;
					plot_chart.ChartAreas[0].AxisY.Minimum = double.NaN;

					plot_chart.ChartAreas[0].AxisY2.Maximum = double.NaN;
					plot_chart.ChartAreas[0].AxisY2.Minimum = double.NaN;

					try
					{
						plot_chart.ChartAreas[0].RecalculateAxesScale();

			     		dViewMax = plot_chart.ChartAreas[0].AxisY.Maximum;
			     		dViewMin = plot_chart.ChartAreas[0].AxisY.Minimum;
					}
					catch(Exception)
					{
						plot_chart.ChartAreas[0].AxisY.Maximum = _plot_scale_view_y_max;
						plot_chart.ChartAreas[0].AxisY.Minimum = _plot_scale_view_y_min;

						plot_chart.ChartAreas[0].AxisY2.Maximum = _plot_scale_view_y_max;
						plot_chart.ChartAreas[0].AxisY2.Minimum = _plot_scale_view_y_min;

			     		dViewMax = _plot_scale_view_y_max;
			     		dViewMin = _plot_scale_view_y_min;
					}
			     	break;

		    	case 2 : //Set
		    		// An inverted or empty user range (max <= min) is replaced by the last range
		    		// that was valid.
		    		if (_plot_scale_view_y_max <= _plot_scale_view_y_min)
			     	{
			     		_plot_scale_view_y_max = _plot_scale_view_y_max_last;
			     		_plot_scale_view_y_min = _plot_scale_view_y_min_last;
			     	}
			     	try
		    		{
				     	plot_chart.ChartAreas[0].AxisY.Maximum = _plot_scale_view_y_max;
				     	plot_chart.ChartAreas[0].AxisY.Minimum = _plot_scale_view_y_min;
				     	plot_chart.ChartAreas[0].RecalculateAxesScale();
		    		}
		    		catch(Exception)
		    		{
				     	// If the chart rejects the user limits, the axis falls back to the
				     	// defaults. dViewMax and dViewMin still take the user fields below.
				     	plot_chart.ChartAreas[0].AxisY.Maximum = _plot_scale_view_y_max_default;
				     	plot_chart.ChartAreas[0].AxisY.Minimum = _plot_scale_view_y_min_default;
		    		}

			     	dViewMax = _plot_scale_view_y_max;
			     	dViewMin = _plot_scale_view_y_min;
		    		break;
		    }

	     	int nGridIdx, nGridIdx2;
		    string strFormatter;

		    nGridIdx = 0;
		    nGridIdx2 = 0;
	     	// The span chooses the label format and a grid index into the increment and decimal
	     	// tables. A span of 50 gives "{0:0}" and index 2.
	     	strFormatter = plot_get_formatter(dViewMax-dViewMin, ref nGridIdx);
	     	// With a secondary axis, the primary labels get channel 0's unit. Y2 is formatted from
	     	// its own span, and its unit is added only when there are exactly two channels.
	     	if (_plot_axis_y2)
	     	{
	     		plot_chart.ChartAreas[0].AxisY.LabelStyle.Format = strFormatter+_plot_ch_unit[0];

	     	    strFormatter = plot_get_formatter(plot_chart.ChartAreas[0].AxisY2.Maximum-plot_chart.ChartAreas[0].AxisY2.Minimum, ref nGridIdx2);

	     	    if(_plot_channel_num == 2)
	     	        plot_chart.ChartAreas[0].AxisY2.LabelStyle.Format = strFormatter+_plot_ch_unit[1];
	     	    else if(_plot_channel_num > 2)
	     	        plot_chart.ChartAreas[0].AxisY2.LabelStyle.Format = strFormatter;
	     	}
	     	else
	     	{
	     		plot_chart.ChartAreas[0].AxisY.LabelStyle.Format = strFormatter;
	     	}

	        plot_chart.ChartAreas[0].AxisY.ScaleView.Zoom(dViewMin, dViewMax);

	     	// Only a positive span is remembered; mode 2 falls back to this pair when the user
	     	// enters a bad range.
	     	if (dViewMax > dViewMin)
	     	{
	     		_plot_scale_view_y_min_last = dViewMin;
	     		_plot_scale_view_y_max_last = dViewMax;
	     	}


	     	// In mode 2 the numeric boxes are the source of the range, so nothing is written back
	     	// to them.
	     	if(_plot_scale_view_y_type != 2)
	     	{
		     	// The upper box is refreshed when the max moved or the format index changed. A
		     	// format change alters its increment and decimal places even if the value stays
		     	// the same.
		     	if (_plot_scale_view_y_max != dViewMax ||
		     	   	      _plot_scale_grid_idx != nGridIdx)
		     	{
					if(!Double.IsNaN(dViewMax)) {
				     	_plot_scale_view_y_max = dViewMax;

				     	// _plot_direct_set_text is held true only while the box is set from code
				     	// here, and is cleared right after.
				     	_plot_direct_set_text = true;

				     	plot_numericUpDownYUpper.Increment = _plot_grid_format_increment[nGridIdx];
				     	plot_numericUpDownYUpper.DecimalPlaces = _plot_grid_format_decimals[nGridIdx];

						if (!Double.IsNaN(dViewMax)) {
					     	// NumericUpDown.Value throws outside the control's Minimum..Maximum,
					     	// so the value is clamped first. Only the control is clamped;
					     	// _plot_scale_view_y_max keeps the unclamped value.
					     	if(dViewMax > Convert.ToDouble(plot_numericUpDownYUpper.Maximum))
					     		dViewMax = Convert.ToDouble(plot_numericUpDownYUpper.Maximum);
					     	else if(dViewMax < Convert.ToDouble(plot_numericUpDownYUpper.Minimum))
					     		dViewMax = Convert.ToDouble(plot_numericUpDownYUpper.Minimum);

							plot_numericUpDownYUpper.Value = Convert.ToDecimal(dViewMax);
						}

				     	_plot_direct_set_text = false;
					}
		     	}

		     	if (_plot_scale_view_y_min != dViewMin ||
		     	    _plot_scale_grid_idx != nGridIdx)
		     	{
					if(!Double.IsNaN(dViewMin)) {
				     	_plot_scale_view_y_min = dViewMin;

				     	_plot_direct_set_text = true;

				     	plot_numericUpDownYLower.Increment = _plot_grid_format_increment[nGridIdx];
				     	plot_numericUpDownYLower.DecimalPlaces = _plot_grid_format_decimals[nGridIdx];

				     	// Same clamping as for the upper box, since setting Value out of range
				     	// throws.
				     	if(dViewMin > Convert.ToDouble(plot_numericUpDownYLower.Maximum))
				     		dViewMin = Convert.ToDouble(plot_numericUpDownYLower.Maximum);
				     	else if(dViewMin < Convert.ToDouble(plot_numericUpDownYLower.Minimum))
				     		dViewMin = Convert.ToDouble(plot_numericUpDownYLower.Minimum);

				     	plot_numericUpDownYLower.Value = Convert.ToDecimal(dViewMin);

				     	_plot_direct_set_text = false;
					}
		     	}

			    // Stored so the next call can tell whether the label format changed.
			    _plot_scale_grid_idx = nGridIdx;
	    	}
	    }



		/// <summary>
		/// Maps a span to a label format and a grid index from 0 to 9, with strict &gt; thresholds.
		/// A span of exactly 100 lands in index 2, not 1. NaN also gives index 2. Zero, negative or
		/// tiny spans fall through to index 9 with eight decimals.
		/// </summary>
		private string plot_get_formatter(double ViewZoom, ref int nGridIdx)
		{
			string strFormatter;
			if (Double.IsNaN(ViewZoom)) {
				strFormatter = "{0:0}";
				nGridIdx = 2;
			} else if (ViewZoom > 10000.0) {
				// The comma before the closing brace scales the value by 1000, so 25000 is
				// labelled "25K ".
				strFormatter = "{0:0,}K ";
				nGridIdx = 0;
			} else if (ViewZoom > 100.0) {
				strFormatter = "{0:0}";
				nGridIdx = 1;
			} else if (ViewZoom > 10.0)  {
				strFormatter = "{0:0}";
				nGridIdx = 2;
			} else if (ViewZoom > 1.0)  {
				strFormatter = "{0:0.0}";
				nGridIdx = 3;
			} else if (ViewZoom > 0.1)  {
				strFormatter = "{0:0.00}";
				nGridIdx = 4;
			} else if (ViewZoom > 0.01)  {
				strFormatter = "{0:0.000}";
				nGridIdx = 5;
			} else if (ViewZoom > 0.001)  {
				strFormatter = "{0:0.0000}";
				nGridIdx = 6;
			} else if (ViewZoom > 0.0001)  {
				strFormatter = "{0:0.00000}";
				nGridIdx = 7;
			} else if (ViewZoom > 0.00001)  {
				strFormatter = "{0:0.000000}";
				nGridIdx = 8;
		     }
		     else {
		     	strFormatter = "{0:0.00000000}";
				nGridIdx = 9;
		     }

		     return strFormatter;
		}

/********************************************
   Plot Chart Function Area Start
********************************************/
		private void plot_export_to_clipboard()
		{
			if (!_plot_init)
				return;

			// The image is rendered on white and then the tab page colour is restored. Invalidate
			// forces a repaint with the temporary colours before SaveImage.
			plot_chart.BackColor = Color.White;
			plot_chart.Legends[0].BackColor = Color.White;

			plot_chart.Invalidate();

			using (var ms = new System.IO.MemoryStream())
			{
			    // The chart is rendered as a BMP into memory, and a Bitmap decoded from that
			    // stream is put on the clipboard.
			    plot_chart.SaveImage(ms, ChartImageFormat.Bmp);
			    System.Windows.Forms.Clipboard.SetImage(new System.Drawing.Bitmap(ms));
			}

			plot_chart.BackColor = tabPageDisplay.BackColor;
			plot_chart.Legends[0].BackColor = tabPageDisplay.BackColor;
		}

		/// <summary>
		/// Writes the chart data as CSV: a header of the time label plus each series name, then one
		/// row per sample. It returns false and shows an error dialog with the exception text if
		/// anything throws.
		/// </summary>
		private bool plot_export_to_file(string filename)
		{
			if (!_plot_init)
				return false;

			StreamWriter sw = null;
			try
			{
				sw = new StreamWriter(filename);

				sw.Write(get_local_string("Plot_Time"));

				for (int i = 0; i < _plot_channel_num; i++)
				{
					sw.Write("," + plot_chart.Series[i].Name);
				}

				// n starts at 2 and stops before _plot_data_counter + 2, so exactly
				// _plot_data_counter rows are written. m indexes points and times from 0.
				int nGo = _plot_data_counter + 2;

				for (int n = 2, m = 0; n < nGo; n++, m++)
				{
					sw.WriteLine();

					// The "/" in this custom format is the current culture's date separator, so
					// the output can differ between machines.
					sw.Write(String.Format("{0:yyyy/MM/dd HH:mm:ss}", _plot_data_time[m]));

					for (int i = 0; i < _plot_channel_num; i++)
					{
						sw.Write(',');

						// Gaps in a series are written as "NaN" so every row keeps one column per
						// channel.
						if (plot_chart.Series[i].Points[m].IsEmpty)
							sw.Write("NaN");
						else
							sw.Write(plot_chart.Series[i].Points[m].YValues[0]);
					}
				}

				sw.Close();

				return true;
			}
			catch (Exception ex)
			{
				// The writer is closed on failure too. Whatever was written before the exception
				// stays in the file.
				if (sw != null)
					sw.Close();
				AckAction(get_local_string("Plot_Error_Log"), get_local_string("Plot_Error_Create_File") +
				          "\r\n" + get_local_string("Plot_Description") + ":" + ex.ToString());
				return false;
			}
		}

		/// <summary>
		/// Starts a log file. It refuses when the chart isn't initialised or a log is already
		/// running. It writes and flushes the header, prepares the base name for later rolled
		/// files, and zeroes the per-channel logger state.
		/// </summary>
		private bool plot_log_open(string filename)
		{
			if (!_plot_init)
				return false;

			if (_plot_logger_enable)
				return false;

			try
			{
				_plot_logger_sw = new StreamWriter(filename);

				// AutoFlush is off, so data rows are buffered by the writer; the header alone is
				// flushed right away.
				_plot_logger_sw.AutoFlush = false;

				_plot_logger_sw.Write(get_local_string("Plot_Time"));

				for (int i = 0; i < _plot_channel_num; i++)
				{
					_plot_logger_sw.Write("," + plot_chart.Series[i].Name);
				}

				_plot_logger_sw.Flush();

				// Only the first file of a session splits the name at its last dot. For example,
				// "log.csv" becomes "log" and ".csv", and a name with no dot keeps an empty
				// extension. plot_log_close_open builds numbered names from these parts.
				if (_plot_logger_file_counter == 0)
				{
					int idx = filename.LastIndexOf(".");

					if (idx < 0)
					{
						_plot_logger_file_name = filename;
						_plot_logger_file_extname = "";
					}
					else
					{
						_plot_logger_file_name = filename.Substring(0, idx);
						_plot_logger_file_extname = filename.Substring(idx);
					}
				}

				_plot_logger_file_counter++;

				_plot_logger_enable = true;

				_plot_logger_buffer_index = 0;

				// The logger buffers must hold at least _plot_channel_num entries.
				for (int i = 0; i < _plot_channel_num; i++)
				{
					_plot_logger_buffer[i] = 0;
					_plot_logger_last_data[i] = 0;
				}
			}
			catch (Exception ex)
			{
				if (_plot_logger_sw != null)
					_plot_logger_sw.Close();
				AckAction(get_local_string("Plot_Error_Log"), get_local_string("Plot_Error_Create_File") +
				          "\r\n" + get_local_string("Plot_Description") + ":" + ex.ToString());
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns true only when an open log closes without error. It then resets the file and
		/// data counters so the next plot_log_open starts a new base name. If closing throws, an
		/// error is shown and _plot_logger_enable stays set.
		/// </summary>
		private bool plot_log_close()
		{
			if (!_plot_init)
				return false;

			if (_plot_logger_enable)
			{
				try
				{
					_plot_logger_sw.Close();

					_plot_logger_enable = false;
					_plot_logger_file_counter = 0;

					_plot_logger_data_counter = 0;

					return true;
				}
				catch (Exception ex)
				{
					AckAction(get_local_string("Plot_Error_Log"), get_local_string("Plot_Error_Reopen_File") +
					          "\r\n" + get_local_string("Plot_Description") + ":" + ex.ToString());
				}
			}
			return false;
		}

		/// <summary>
		/// Rolls logging to the next numbered file. It returns the enable flag: true after a
		/// successful switch, false when no log was open or the new file failed.
		/// </summary>
		private bool plot_log_close_open()
		{
			if (!_plot_init)
				return false;

			if (_plot_logger_enable) {
				try {
					_plot_logger_sw.Close();

					_plot_logger_enable = false;

					_plot_logger_data_counter = 0;

					// The number is counter+1 with three digits. With base "log", extension ".csv"
					// and counter 1, the next file is "log_002.csv".
					string filename = _plot_logger_file_name + "_" +(_plot_logger_file_counter+1).ToString("D3") + _plot_logger_file_extname;

					_plot_logger_sw = new StreamWriter(filename);

					_plot_logger_sw.AutoFlush = false;

					_plot_logger_sw.Write(get_local_string("Plot_Time"));

					for (int i = 0; i < _plot_channel_num; i++) {
						_plot_logger_sw.Write("," + plot_chart.Series[i].Name);
					}

					_plot_logger_sw.Flush();

					_plot_logger_file_counter++;

					_plot_logger_enable = true;

					return true;
				} catch (Exception ex) {
					// After a failed switch, logging is turned off in both flags and the button
					// text shows OFF. The tab-lock menu state is restored before the error dialog
					// appears.
					plot_app_log = false;
					_plot_logger_enable = false;
					plot_buttonLog.Text = get_local_string("Plot_Log") + " (" + (plot_app_log ? get_local_string("ON") : get_local_string("OFF")) + ")";
					LockTabStripMenuItem.CheckState = plot_logger_lock_tab_state;
					AckAction(get_local_string("Plot_Error_Log"), get_local_string("Plot_Error_Reopen_File") +
					          "\r\n" + get_local_string("Plot_Description") + ":" + ex.ToString());
				}
			}

			return _plot_logger_enable;
		}

		private void plot_ctrl_Visible(bool state)
		{
			plot_chart.Visible = state;
		}

/********************************************
   Plot Chart Function Area End
********************************************/
		void FormMain_Resize(object sender, EventArgs e)
		{
	       	// Keeps the form at least at its minimum size. It then sizes the tab control and chart
	       	// from fixed margins and records matching sizes for the interpolation panel.
	       	if (_plot_init)
	       	{
		    	Control f = (Control)sender;
	       		int w = PLOT_RESIZE_FORM_WIDTH_MIN;
	       		int h = PLOT_RESIZE_FORM_HEIGHT_MIN;

	       		if (f.Size.Height > PLOT_RESIZE_FORM_HEIGHT_MIN)
	       		    h = f.Size.Height;
	       		if (f.Size.Width > PLOT_RESIZE_FORM_WIDTH_MIN)
	       		    w = f.Size.Width;

			    this.Size = new Size(w, h);
			    tabControlMain.Size = new Size(w-10, h-PLOT_RESIZE_TAB_HEIGHT_MARGIN);
			    plot_chart.Size = new Size(w-PLOT_RESIZE_FORM_WIDTH_MARGIN, h-PLOT_RESIZE_FORM_HEIGHT_MARGIN);

			    _interpol_panel_w = (w-10)+_interpol_size_delta_w;
			    _interpol_panel_h = (h-PLOT_RESIZE_TAB_HEIGHT_MARGIN)+_interpol_size_delta_h;
	       	}
		}


		private void textBox_total1_volume_unit_DoubleClick(object sender, EventArgs e)
		{
			// Each double-click moves to the next unit and wraps to 0 after the last label. The
			// factors array is indexed the same way, so it needs at least as many entries as the
			// labels.
			ThmFactoryControl.totalizerCurrentRateIndex++;
			ThmFactoryControl.totalizerCurrentRateIndex %= (ushort)totalizer_instant_unit_labels.Length;
			totalizer_instant_unit_factor = totalizer_instant_unit_factors[ThmFactoryControl.totalizerCurrentRateIndex];
		}

		/// <summary>
		/// Asks for the upper RH reference and writes it scaled by 100 as an unsigned register;
		/// 75.5 % becomes 7550. Only after that write succeeds is today's date written to the
		/// calibration-date register.
		/// </summary>
		void pressButRH_Up_Click(object sender, EventArgs e)
		{
			if (!ThmFactoryControl.portOpen)
				return;

			ThmFactoryControl.calInputx2 = false;
			ThmFactoryControl.calInputTitle = "RH Calibration";
			ThmFactoryControl.calInputQuantity[0] = "RH UPPER POINT ";
			ThmFactoryControl.calInputQuantityUnit[0] = "%";
			FormInput calInputRef = new FormInput();
			calInputRef.ShowDialog();
			calInputRef.Dispose();

			if (!ThmFactoryControl.calCancel) {
				ushort writeValue=(ushort)((float)ThmFactoryControl.calInputValue[0]*100f);

				if(Modbus_Poll.modbus.WriteSingleUInt16(ThmFactoryControl.unitTargetStationID,Regs.CalibDataRhUp,writeValue))
				{
					DateTime now = DateTime.Now;

					// Packs the date into 16 bits: year minus 2000 from bit 9 up, month in bits 5
					// to 8, day in bits 0 to 4.
					ushort packedDate = (ushort)now.Year;
					packedDate -= 2000;
					packedDate<<=4;
					packedDate += (ushort)now.Month;
					packedDate<<=5;
					packedDate +=(ushort)now.Day;

					if(Modbus_Poll.modbus.WriteSingleUInt16(ThmFactoryControl.unitTargetStationID,Regs.calibrationDate,packedDate))
					{
						// The status text changes only if the date write succeeds. The label is
						// refreshed either way, and a failed value write leaves everything
						// unreported.
						ThmFactoryControl.ctrlStatus="Up Calib point ";
					}

					updateStatusLabel();
				}
			}
		}//end pressButRH_Up_Click()

		/// <summary>
		/// Same flow as the upper point, but the scaled value goes to the lower RH register.
		/// </summary>
		void pressButRH_Low_Click(object sender, EventArgs e)
		{
			if (!ThmFactoryControl.portOpen)
				return;

			ThmFactoryControl.calInputx2 = false;
			ThmFactoryControl.calInputTitle = "RH Calibration";
			ThmFactoryControl.calInputQuantity[0] = "RH LOWER POINT ";
			ThmFactoryControl.calInputQuantityUnit[0] = "%";
			FormInput calInputRef = new FormInput();
			calInputRef.ShowDialog();
			calInputRef.Dispose();

			if (!ThmFactoryControl.calCancel) {
				ushort writeValue=(ushort)((float)ThmFactoryControl.calInputValue[0]*100f);

				if(Modbus_Poll.modbus.WriteSingleUInt16(ThmFactoryControl.unitTargetStationID,Regs.CalibDataRhLow,writeValue))
				{
					DateTime now = DateTime.Now;

					ushort packedDate = (ushort)now.Year;
					packedDate -= 2000;
					packedDate<<=4;
					packedDate += (ushort)now.Month;
					packedDate<<=5;
					packedDate +=(ushort)now.Day;

					if(Modbus_Poll.modbus.WriteSingleUInt16(ThmFactoryControl.unitTargetStationID,Regs.calibrationDate,packedDate))
					{
						ThmFactoryControl.ctrlStatus="Low Calib point ";
					}

					updateStatusLabel();
				}
			}
		}//end pressButRH_Low_Click()

		/// <summary>
		/// Unlike the RH handlers, this gate checks the Modbus connection itself rather than
		/// ThmFactoryControl.portOpen.
		/// </summary>
		void pressButTemp_Up_Click(object sender, EventArgs e)
		{
			if (!Modbus_Poll.modbus.IsOpen())
				return;

			ThmFactoryControl.calInputx2 = false;
			ThmFactoryControl.calInputTitle = "Temp. Calibration";
			ThmFactoryControl.calInputQuantity[0] = "Temp. UPPER POINT";
			ThmFactoryControl.calInputQuantityUnit[0] = "°C";
			FormInput calInputRef = new FormInput();
			calInputRef.ShowDialog();
			calInputRef.Dispose();
			if (!ThmFactoryControl.calCancel) {
				double localTempValue = Convert.ToDouble(ThmFactoryControl.calInputValue[0]);

				// The ±327 limit keeps value×100 inside Int16 (±32767). Convert.ToInt16 rounds to
				// nearest, so 25.374 becomes 2537.
				if(localTempValue>327)
				{
					ThmFactoryControl.ctrlStatus="The upper temperature limit has been exceeded";
					updateStatusLabel();
					return;
				}
				if(localTempValue<-327)
				{
					ThmFactoryControl.ctrlStatus="The lower temperature limit has been exceeded";
					updateStatusLabel();
					return;
				}
				Int16 writeValue=Convert.ToInt16(localTempValue*100.0);

				if(Modbus_Poll.modbus.WriteSingleInt16(ThmFactoryControl.unitTargetStationID,Regs.CalibDataTUp,writeValue))
				{
					ThmFactoryControl.ctrlStatus="Set Up Temperature Calibration";
				}
				else
				{
					ThmFactoryControl.ctrlStatus="Set Up Temperature Calibration FAIL";
				}
				updateStatusLabel();


			}

		}//end pressButTemp_Up_Click()



		/// <summary>
		/// Writes three consecutive registers: the enable flag taken from radioButton1, the
		/// temperature ×100, and the count. The cast truncates, so 23.456 becomes 2345. Unparseable
		/// input stops the write with an error dialog.
		/// </summary>
		void buttRH0CalibWrite_Click(object sender, EventArgs e)
		{
			if (!Modbus_Poll.modbus.IsOpen())
				return;

			Int16[] writeValues;
			double upTemp;
			Int16 upCount;
			if(!double.TryParse(textuptemp.Text, out upTemp) || !Int16.TryParse(textupRH_Count.Text, out upCount))
			{
				AckAction("Error", "The Input is an invalid number.");
				return;
			}

			if(radioButton1.Checked)
			{
				writeValues = new Int16[3] {1,(Int16)(upTemp*100),upCount};
			}
			else
			{
				writeValues = new Int16[3] {0,(Int16)(upTemp*100),upCount};
			}

			if(Modbus_Poll.modbus.WriteInt16(ThmFactoryControl.unitTargetStationID,Regs.Rh0CalibEnable,3,writeValues))
			{
				ThmFactoryControl.ctrlStatus="Write RH 0% Calib succesful ";
			}
			else
			{
				ThmFactoryControl.ctrlStatus="Write RH 0% Calib FAIL";
			}
			updateStatusLabel();
		} // end buttRH0CalibWrite_Click

		/// <summary>
		/// Reads the same three registers back into the controls; a stored 2345 is shown as
		/// "23.45". A second float read from register 518 fills the period label. Either read
		/// failing reports FAIL.
		/// </summary>
		void buttRH0CalibRead_Click(object sender, EventArgs e)
		{
			if (!Modbus_Poll.modbus.IsOpen())
				return;

			Int16[] readValue = new Int16[3];

			if(Modbus_Poll.modbus.ReadInt16(ThmFactoryControl.unitTargetStationID,Regs.Rh0CalibEnable,3,ref readValue))
			{
				if(readValue[0]==0)
				{
					rh0calibEnable = radioButton1.Checked = false;
				}
				else
				{
					rh0calibEnable = radioButton1.Checked = true;
				}
				float[] floatReadValue = new float[2] {readValue[1],readValue[2]};

				textuptemp.Text = (floatReadValue[0]/100).ToString("F2");
				textupRH_Count.Text = readValue[2].ToString();
				float[] readFvalue = new float[3];
				if(Modbus_Poll.modbus.ReadFloat(ThmFactoryControl.unitTargetStationID,518,3,ref readFvalue))
				{
					labRH_Feq0Point.Text = readFvalue[0].ToString("F2") + " Period";
					ThmFactoryControl.ctrlStatus="Read RH 0% Calib succesful ";
				}
				else
				{
					ThmFactoryControl.ctrlStatus="Read RH 0% Calib FAIL";
				}
			}
			else
			{
				ThmFactoryControl.ctrlStatus="Read RH 0% Calib FAIL";
			}
			updateStatusLabel();
		}// end buttRH0CalibRead_Click

		/// <summary>
		/// The radio button is toggled by hand so it can be switched off again. rh0calibEnable
		/// stays in step with what the read and write handlers set.
		/// </summary>
		void radioButton1_Click(object sender, EventArgs e)
		{
			rh0calibEnable = !rh0calibEnable;
			radioButton1.Checked = rh0calibEnable;
		}

		void buttonInterApply2_Click(object sender, EventArgs e)
        {
        	if (ThmFactoryControl.portOpen) {
				ushort systemRegStart;
        		float[] interPointsInput_A;
        		float[] interPointsOutput_A;

				ThmFactoryControl.ctrlStatus="Write Linear2 Table";
				float[] ReadF_LnrTable = new float[10*2];

	            // One read of 20 floats from LINEAR2_input; the first 10 are treated as inputs and
	            // the next 10 as outputs.
	            if(Modbus_Poll.modbus.ReadFloat(ThmFactoryControl.unitTargetStationID,Regs.LINEAR2_input,10*2,ref ReadF_LnrTable)){
				    interPointsInput_A = new float [10];
				    interPointsOutput_A = new float [10];
		            int enptyP=-1;
			        for (int x=0; x < 10; x++)
			        {
			        	interPointsInput_A[x] = ReadF_LnrTable[x];
			        	interPointsOutput_A[x] = ReadF_LnrTable[x+10];
			        	// The target slot is the first output that is NaN. If no slot is NaN, slot
			        	// 0 is overwritten.
			        	if ((float.IsNaN(ReadF_LnrTable[x+10])) && (enptyP==-1))
			        		enptyP=x;
			        }
			        if (enptyP==-1)
			        	enptyP=0;


	                ThmFactoryControl.calInputx2 = false;
	                ThmFactoryControl.calInputTitle = "RH extrapolation point";
	                ThmFactoryControl.calInputQuantity[0] = "reference Point";
	                ThmFactoryControl.calInputQuantityUnit[0] = "%";
	                FormInput calInputRef = new FormInput();
			        calInputRef.ShowDialog();
			        calInputRef.Dispose();


			        if( !ThmFactoryControl.calCancel)
				    {

						// Each slot moves the register address by 4, so slot 3 starts at
						// LINEAR2_output + 12. The float is split into two 16-bit words in
						// BitConverter's byte order, low half first.
						systemRegStart =(ushort) (Regs.LINEAR2_output+ (enptyP*4));
						byte[] pData = BitConverter.GetBytes((float)ThmFactoryControl.calInputValue[0]);
						ushort[] writeValues = new ushort[2]{BitConverter.ToUInt16(pData, 0), BitConverter.ToUInt16(pData, 2)};
					    if(Modbus_Poll.modbus.WriteUInt16(ThmFactoryControl.unitTargetStationID,systemRegStart,2,writeValues))
					    {
					    	// After a successful write the table is read back so the grid shows
					    	// what the device now holds.
					    	buttonInterRead2_Click(null, null);
					    }
				    }
				}
				else
				{
					AckAction("ERROR", "Write Linear2 Point Failed");
				}
				updateStatusLabel();
			}
		}

		/// <summary>
		/// Reads 10 inputs and 10 outputs into the shared buffers and counts the pairs where
		/// neither value is NaN. The pairs need not be contiguous. BufferToTable2 then renders the
		/// buffers.
		/// </summary>
		void buttonInterRead2_Click(object sender, EventArgs e)
		{
			if(ThmFactoryControl.portOpen)
			{
				ThmFactoryControl.ctrlStatus="Read Linear2 Table";
	           if(Modbus_Poll.modbus.ReadFloat(ThmFactoryControl.unitTargetStationID, Regs.LINEAR2_input, 10, ref InterPointsInput2) &&
				Modbus_Poll.modbus.ReadFloat(ThmFactoryControl.unitTargetStationID,Regs.LINEAR2_output, 10, ref InterPointsOutput2)) {
				    int x;
		            int cnt;
			        for (x=0, cnt=0; x < 10; x++)
			        {
			        	if ((!float.IsNaN(InterPointsInput2[x])) && (!float.IsNaN(InterPointsOutput2[x])))
			        		cnt++;
			        }
			        InterPointsCount2 = cnt;
					BufferToTable2();
			        updateStatusLabel();
			    }
				else
				{
			        updateStatusLabel();
			        AckAction("ERROR", "Read Linear2 Point Failed");
		        }
			}
		}

		/// <summary>
		/// Reads four floats starting at Calib_DataRhUp. Odd entries are shown as RH with two
		/// decimals and even ones as whole numbers. A failed read leaves the boxes unchanged with
		/// no message.
		/// </summary>
		void ReadSim()
		{
			if (!Modbus_Poll.modbus.IsOpen())
            	return;

			float[] sim = new float[4];
			if (Modbus_Poll.modbus.ReadFloat(ThmFactoryControl.unitTargetStationID, Regs.Calib_DataRhUp, 4, ref sim)) {
				textSimUP_RH.Text = sim[1].ToString("F2");
				textSimLO_RH.Text = sim[3].ToString("F2");
				textSimUP_pd.Text = sim[0].ToString("F0");
				textSimLO_pd.Text = sim[2].ToString("F0");
			}
		}

		void butTbOffset_Click(object sender, EventArgs e)
		{
			if (!Modbus_Poll.modbus.IsOpen()) {
				return;
			}

			ThmFactoryControl.calInputx2 = false;
			ThmFactoryControl.calInputTitle = "Temp. board offset";
			ThmFactoryControl.calInputQuantity[0] = "Tb offset value";
			ThmFactoryControl.calInputQuantityUnit[0] = "°C";

			FormInput calInputRef = new FormInput();
			calInputRef.ShowDialog();
			calInputRef.Dispose();

			if (!ThmFactoryControl.calCancel) { // 若按下確認鈕
				float tempValue = (float)ThmFactoryControl.calInputValue[0]*100f;
				// Two registers go to Main_Function: the fixed word 1282, then the offset ×100 as
				// a signed value carried in a ushort, so -1.5 becomes -150, sent as 65386.
				ushort[] writeTOffsetData = new ushort[2]{1282,(ushort)(short)tempValue};

				if(Modbus_Poll.modbus.WriteUInt16(ThmFactoryControl.unitTargetStationID,Regs.Main_Function,2,writeTOffsetData)) {
					ThmFactoryControl.ctrlStatus="Tb offset  Successful";
					// On success the offset is read back so the display matches the device.
					ReadTbOffset();
				}else {
					ThmFactoryControl.ctrlStatus="Tb offset  Fail";
				}

		        updateStatusLabel();
			}
		}

		void butWTk_Click(object sender, EventArgs e)
		{
			if (!Modbus_Poll.modbus.IsOpen()) {
				return;
			}
			// Six text boxes become floats in pair order C1, C1_1, C2, C2_1, C3, C3_1, matching
			// the six registers written at TbCompe.
			float[] values = new float[] {
				(float)Convert.ToDouble(textC1.Text), (float)Convert.ToDouble(textC1_1.Text) ,
				(float)Convert.ToDouble(textC2.Text), (float)Convert.ToDouble(textC2_1.Text) ,
				(float)Convert.ToDouble(textC3.Text), (float)Convert.ToDouble(textC3_1.Text)
			};

			ushort uk = 0;
			if (radio_k_En.Checked)
				uk = 1;
			else
				uk = 0;

			// The enable flag is written to register 1464 only if the six floats were written
			// first, because && short-circuits. The status reports both writes as one result.
			if(Modbus_Poll.modbus.WriteFloat(ThmFactoryControl.unitTargetStationID,Regs.TbCompe,6,values) &&
				Modbus_Poll.modbus.WriteSingleUInt16(ThmFactoryControl.unitTargetStationID,1464,uk) ) {
				ThmFactoryControl.ctrlStatus = "Write Tb compe Successful";
				updateStatusLabel();
			} else {
				ThmFactoryControl.ctrlStatus = "Write Tb compe Fail";
				updateStatusLabel();
			}
		}
	}//...end class
}//...end namespace
