/*
 * Drives a live multi-channel line chart. plot_init builds one series per channel, configures the
 * axes, cursors and zoom controls, and must run first, because most other methods return early
 * until _plot_init is set. plot_add appends one timestamped sample per channel and keeps at most
 * PLOT_DATA_POINTS_MAXIMUM points by dropping the oldest. It can also average samples into a
 * comma-separated log before it refreshes the X and Y views. plot_clear returns the chart to an
 * empty state, marked by _plot_empty and a hidden NaN placeholder point per series, which plot_add
 * removes on the first real sample. The other methods change the secondary axis, titles, legend,
 * colors, names and chart type, and several rerun plot_axis_y2 so axis titles and series-to-axis
 * assignments stay consistent.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Ports;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace DPM
{
    public partial class FormMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns false without touching the chart when plot_chart is missing, the name and unit
        /// arrays differ in length, or ScaleViewX_ID is past the last index of
        /// PLOT_ZOOM_AXISX_SCALE. ChannelColor must hold at least as many entries as ChannelName,
        /// and ChartType_ID and ScaleViewY_ID must be valid indexes, since they are used unchecked.
        /// On success it returns true.
        /// </summary>
        private bool plot_init(String[] ChannelName, String[] ChannelUnit, Color[] ChannelColor, int ChartType_ID, int ScaleViewX_ID, int ScaleViewY_ID, double ScaleViewY_Min, double ScaleViewY_Max)
        {
            if (plot_chart == null)
            {
                return false;
            }

            if(ChannelName.Length!= ChannelUnit.Length || ScaleViewX_ID > PLOT_ZOOM_AXISX_SCALE.Length-1)
            {
                return false;
            }

            int i;
            _plot_channel_num = ChannelName.Length;
            // The X window count is the table entry plus one: an entry of 10 gives 11, which
            // plot_scale_view_x turns into a 10-point span once enough data exists.
            _plot_scale_view_x_count = PLOT_ZOOM_AXISX_SCALE[ScaleViewX_ID] + 1;
            _plot_scale_view_y_type = ScaleViewY_ID;
            // Default, last and current bounds start equal. plot_clear restores the current bounds
            // from the defaults, and the Y trackbar handler falls back to the last bounds when the
            // maximum is not above the minimum.
            _plot_scale_view_y_min_default = _plot_scale_view_y_min_last = _plot_scale_view_y_min = ScaleViewY_Min;
            _plot_scale_view_y_max_default = _plot_scale_view_y_max_last = _plot_scale_view_y_max = ScaleViewY_Max;

            plot_chart.Legends[0].Position.Auto = true;
            plot_chart.Legends[0].Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Bottom;

            plot_chart.BackColor = tabPageDisplay.BackColor;
            plot_chart.Legends[0].BackColor = tabPageDisplay.BackColor;

            // Series are rebuilt from scratch, so a repeat init with another channel count leaves
            // no stale series, and the counters restart at zero to match.
            plot_chart.Series.Clear();
            _plot_data_time.Clear();
            _plot_data_counter = 0;
            _plot_data_view_counter = 0;
            _plot_chart_type_id = ChartType_ID;

            for (i = 0; i < _plot_channel_num; i++)
            {
                _plot_ch_name[i] = ChannelName[i];
                _plot_ch_unit[i] = ChannelUnit[i];
                // The series name is the localized prefix, the 1-based channel number and the
                // name, plus the unit in brackets only when it is non-empty; channel 0 named Volt
                // with unit V becomes prefix + "1 Volt [V]".
                plot_chart.Series.Add(get_local_string("Fat_OUT") + (i + 1).ToString() + " " + ChannelName[i] + (ChannelUnit[i] == "" ? "" : " [" + ChannelUnit[i] + "]"));
                plot_chart.Series[i].Color = ChannelColor[i];
                plot_chart.Series[i].ChartType = PLOT_CHART_TYPE[ChartType_ID];
                plot_chart.Series[i].BorderWidth = 2;
            }
            // The third and fourth series are created but hidden, so only the first two draw at
            // first.
            if (_plot_channel_num > 2) plot_chart.Series[2].Enabled = false;
            if (_plot_channel_num > 3) plot_chart.Series[3].Enabled = false;
           

            plot_chart.ChartAreas[0].AxisX.Minimum = 1;
            // plot_add adds points with string X values, so the chart places them by position
            // 1..n; the axis therefore spans point positions up to PLOT_DATA_POINTS_MAXIMUM, and
            // the HH:mm:ss strings only label them.
            plot_chart.ChartAreas[0].AxisX.Maximum = PLOT_DATA_POINTS_MAXIMUM;
            plot_chart.ChartAreas[0].AxisX.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            plot_chart.ChartAreas[0].AxisX.Title = get_local_string("Plot_Time");

            plot_chart.ChartAreas[0].AxisY.Title = ChannelName[0];
            plot_chart.ChartAreas[0].AxisY.LabelStyle.ForeColor = ChannelColor[0];
            plot_chart.ChartAreas[0].AxisY.MajorGrid.LineColor = ChannelColor[0];

            // A second channel gets its own right-hand axis colored like its series; plot_axis_y2
            // later decides this again from the button state.
            if (_plot_channel_num > 1)
            {
                plot_chart.Series[1].YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
                plot_chart.ChartAreas[0].AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
                plot_chart.ChartAreas[0].AxisY2.Title = ChannelName[1];
                plot_chart.ChartAreas[0].AxisY2.LabelStyle.ForeColor = ChannelColor[1];
                plot_chart.ChartAreas[0].AxisY2.MajorGrid.LineColor = ChannelColor[1];
            }

            plot_chart.ChartAreas[0].AxisY.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.FixedCount;

            // Both cursors let the user drag-select a range to zoom, moving in 0.01 steps.
            plot_chart.ChartAreas[0].CursorX.IsUserEnabled = true;
            plot_chart.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;
            plot_chart.ChartAreas[0].AxisX.ScaleView.Zoomable = true;
            plot_chart.ChartAreas[0].AxisX.ScrollBar.IsPositionedInside = true;
            plot_chart.ChartAreas[0].CursorX.Interval = 0.01;

            plot_chart.ChartAreas[0].CursorY.IsUserEnabled = true;
            plot_chart.ChartAreas[0].CursorY.IsUserSelectionEnabled = true;
            plot_chart.ChartAreas[0].AxisY.ScaleView.Zoomable = true;
            plot_chart.ChartAreas[0].AxisY.ScrollBar.IsPositionedInside = true;
            plot_chart.ChartAreas[0].CursorY.Interval = 0.01;

            plot_chart.ChartAreas[0].RecalculateAxesScale();

            plot_trackBarXZoom.Maximum = PLOT_ZOOM_AXISX_SCALE.Length - 1;
            plot_trackBarXZoom.Minimum = 0;
            plot_trackBarXZoom.Value = ScaleViewX_ID;
            // Y scale type 2 is the manual range whose bounds are typed into the two numeric
            // boxes, so the boxes are editable only in that mode.
            if (ScaleViewY_ID == 2)
            {
                plot_numericUpDownYLower.Enabled = true;
                plot_numericUpDownYUpper.Enabled = true;
            }
            else
            {
                plot_numericUpDownYLower.Enabled = false;
                plot_numericUpDownYUpper.Enabled = false;
            }
            plot_trackBarYZoom.Maximum = 2;
            plot_trackBarYZoom.Minimum = 0;
            plot_trackBarYZoom.Value = ScaleViewY_ID;
            plot_labelYZoom.Text = PLOT_ZOOM_AXISY_LABEL[ScaleViewY_ID];
            // The ±1e10 limits are set before Value because NumericUpDown throws when Value lies
            // outside Minimum..Maximum; bounds beyond ±1e10 would throw here.
            plot_numericUpDownYUpper.Maximum = 10000000000;
            plot_numericUpDownYUpper.Minimum = -10000000000;
            plot_numericUpDownYUpper.Value = (decimal)ScaleViewY_Max;
            plot_numericUpDownYLower.Maximum = 10000000000;
            plot_numericUpDownYLower.Minimum = -10000000000;
            plot_numericUpDownYLower.Value = (decimal)ScaleViewY_Min;

            // _plot_init must be true before these calls because plot_axis_y2 and plot_clear do
            // nothing without it. The axis setup runs first so the Y rescale in plot_clear sees
            // the final axis assignment.
            _plot_init = true;
            plot_axis_y2(true);
            plot_clear();


            plot_app_ch_name_idx = 0;
            plot_buttonChName.Text = get_local_string("Fat_OUT") + "1";

            // Each click handler below flips its flag, so the flags are preset to the opposite of
            // the wanted state. With two or more channels the secondary axis ends on; with one it
            // ends off and its button stays disabled. The X title, Y title and legend end on.
            if (_plot_channel_num < 2)
            {
                plot_app_secondary_axis = true;
                plot_buttonAxis2.Enabled = false;
            }
            else
            {
                plot_app_secondary_axis = false;
                plot_buttonAxis2.Enabled = true;
            }
            plot_app_y_title = false;
            plot_app_x_title = false;
            plot_app_legend = false;
            plot_buttonAxis2_Click(null, null);
            plot_buttonXTitle_Click(null, null);
            plot_buttonLegend_Click(null, null);

            return _plot_init;
        }

        /// <summary>
        /// Empties each series and adds one NaN point with a blank label, drawn in the background
        /// color, so the axes still render with no data. When the Y type is not manual, the Y2
        /// bounds and numeric boxes go back to the defaults and the Y view is applied as type 2.
        /// The saved type is then restored so the user's choice survives.
        /// </summary>
        private void plot_clear()
        {
            if (_plot_init)
            {
                int i;
                int saved_scale_type = _plot_scale_view_y_type;

                for (i = 0; i < _plot_channel_num; i++)
                {
                    plot_chart.Series[i].Points.Clear();
                    plot_chart.Series[i].Points.AddXY("00:00:00", Double.NaN);
                    plot_chart.Series[i].Points[0].AxisLabel = " ";
                    plot_chart.Series[i].Points[0].Color = plot_chart.BackColor;
                }
                _plot_data_time.Clear();
                _plot_data_counter = 0;
                _plot_data_view_counter = 0;

                plot_scale_view_x();

                if (_plot_scale_view_y_type != 2)
                {
                    plot_chart.ChartAreas[0].AxisY2.Maximum = _plot_scale_view_y_max_default;
                    plot_chart.ChartAreas[0].AxisY2.Minimum = _plot_scale_view_y_min_default;

                    // _plot_direct_set_text marks these writes as coming from code, so any Y
                    // trackbar handler run they trigger returns at once instead of validating
                    // again.
                    _plot_direct_set_text = true;
                    plot_numericUpDownYUpper.Text = _plot_scale_view_y_max_default.ToString("F0");
                    plot_numericUpDownYLower.Text = _plot_scale_view_y_min_default.ToString("F0");
                    _plot_direct_set_text = false;

                    _plot_scale_view_y_max = _plot_scale_view_y_max_default;
                    _plot_scale_view_y_min = _plot_scale_view_y_min_default;

                    _plot_scale_view_y_type = 2;
                    plot_scale_view_y();
                    plot_numericUpDownYUpper.DecimalPlaces = 0;
                    plot_numericUpDownYLower.DecimalPlaces = 0;
                    _plot_scale_view_y_type = saved_scale_type;
                }

                _plot_empty = true;
            }
        }

        /// <summary>
        /// Renames only when both arrays match the initialized channel count. Rerunning
        /// plot_axis_y2 with its current state refreshes the Y titles, which are copied from
        /// _plot_ch_name.
        /// </summary>
        private void plot_change_channel_name(String[] ChannelName, String[] ChannelUnit)
        {
            if (_plot_init && ChannelName.Length == _plot_channel_num && ChannelName.Length == ChannelUnit.Length)
            {
                for (int i = 0; i < _plot_channel_num; i++)
                {
                    _plot_ch_name[i] = ChannelName[i];
                    _plot_ch_unit[i] = ChannelUnit[i];
                    plot_chart.Series[i].Name = get_local_string("Fat_OUT") + (i + 1).ToString() + " " + ChannelName[i] + (ChannelUnit[i] == "" ? "" : " [" + ChannelUnit[i] + "]");
                }
                plot_axis_y2(_plot_axis_y2);
            }
        }

        /// <summary>
        /// An index below the channel count recolors its series. Indexes 0 and 1 also recolor the
        /// labels and grid of the primary or secondary Y axis, which follow those two channels.
        /// </summary>
        private void plot_change_channel_color(int ChannelIndex, Color ChannelColor)
        {
            if (!_plot_init)
            {
                return;
            }

            if (ChannelIndex < _plot_channel_num)
            {
                plot_chart.Series[ChannelIndex].Color = ChannelColor;
            }
            if (ChannelIndex == 0)
            {
                plot_chart.ChartAreas[0].AxisY.LabelStyle.ForeColor = ChannelColor;
                plot_chart.ChartAreas[0].AxisY.MajorGrid.LineColor = ChannelColor;
            }
            else if (ChannelIndex == 1)
            {
                plot_chart.ChartAreas[0].AxisY2.LabelStyle.ForeColor = ChannelColor;
                plot_chart.ChartAreas[0].AxisY2.MajorGrid.LineColor = ChannelColor;
            }
        }

        private void plot_change_channel1_color(Color ChannelColor)
        {
            if (!_plot_init)
            {
                return;
            }

            plot_chart.Series[0].Color = ChannelColor;
            plot_chart.ChartAreas[0].AxisY.LabelStyle.ForeColor = ChannelColor;
            plot_chart.ChartAreas[0].AxisY.MajorGrid.LineColor = ChannelColor;
        }

        /// <summary>
        /// Acts only with exactly two channels, the case where the secondary axis belongs to
        /// channel 1 alone.
        /// </summary>
        private void plot_change_channel2_color(Color ChannelColor)
        {
            if (!_plot_init)
            {
                return;
            }
            if (_plot_channel_num != 2)
            {
                return;
            }

            plot_chart.Series[1].Color = ChannelColor;
            plot_chart.ChartAreas[0].AxisY2.LabelStyle.ForeColor = ChannelColor;
            plot_chart.ChartAreas[0].AxisY2.MajorGrid.LineColor = ChannelColor;
        }

        /// <summary>
        /// When on, channel 0 stays on the primary axis and every other series moves to the
        /// secondary one. Y2 is then disabled for one channel, titled after channel 1 for two, and
        /// left untitled when three or more channels share it. When off, all series go to the
        /// primary axis, Y2 is disabled, and the primary title is kept only for a single channel.
        /// Titles show only while _plot_axis_y_title is set.
        /// </summary>
        private void plot_axis_y2(bool on)
        {
            int i;
            if (!_plot_init)
            {
                return;
            }
            _plot_axis_y2 = on;
            if (on)
            {
                plot_chart.ChartAreas[0].AxisY.Title = _plot_axis_y_title ? _plot_ch_name[0] : "";
                plot_chart.Series[0].YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Primary;
                if (_plot_channel_num == 1)
                {
                    plot_chart.ChartAreas[0].AxisY2.Title = _plot_axis_y_title ? _plot_ch_name[1] : "";
                    plot_chart.ChartAreas[0].AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
                }
                else if (_plot_channel_num == 2)
                {
                    plot_chart.ChartAreas[0].AxisY2.Title = _plot_axis_y_title ? _plot_ch_name[1] : "";
                    plot_chart.ChartAreas[0].AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
                    plot_chart.Series[1].YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
                }
                else
                {
                    plot_chart.ChartAreas[0].AxisY2.Title = "";
                    plot_chart.ChartAreas[0].AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
                    for (i = 1; i < _plot_channel_num; i++)
                    {
                        plot_chart.Series[i].YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
                    }
                }
            }
            else
            {
                if (_plot_channel_num == 1)
                {
                    plot_chart.ChartAreas[0].AxisY.Title = _plot_axis_y_title ? _plot_ch_name[0] : "";
                }
                else
                {
                    plot_chart.ChartAreas[0].AxisY.Title = "";
                }
                plot_chart.ChartAreas[0].AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
                plot_chart.Series[0].YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Primary;
                for (i = 1; i < _plot_channel_num; i++)
                {
                    plot_chart.Series[i].YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Primary;
                }
            }
            plot_adjust_area();


            // An empty chart is scaled as type 2 so the placeholder uses the stored bounds; the
            // user's type is put back right after.
            if (_plot_empty)
            {
                int saved_scale_type = _plot_scale_view_y_type;
                _plot_scale_view_y_type = 2;
                plot_scale_view_y();
                _plot_scale_view_y_type = saved_scale_type;
            }
            else
            {
                plot_scale_view_y();
            }
        }

        /// <summary>
        /// Stores the flag and rebuilds the titles through plot_axis_y2; before init only the flag
        /// is kept.
        /// </summary>
        private void plot_axis_y_title(bool on)
        {
            _plot_axis_y_title = on;
            plot_adjust_area();
            plot_axis_y2(_plot_axis_y2);
        }

        /// <summary>
        /// The flag is kept even before init, but the title text is written only once the chart
        /// exists.
        /// </summary>
        private void plot_axis_x_title(bool on)
        {
            _plot_axis_x_title = on;
            plot_adjust_area();

            if (_plot_init)
            {
                if (on)
                {
                    plot_chart.ChartAreas[0].AxisX.Title = get_local_string("Plot_Time");
                }
                else
                {
                    plot_chart.ChartAreas[0].AxisX.Title = "";
                }
            }
        }

        /// <summary>
        /// Same pattern: the flag is kept before init, and the legend itself is switched only
        /// afterwards.
        /// </summary>
        private void plot_legend(bool on)
        {
            _plot_legend = on;
            if (_plot_init)
            {
                plot_chart.Legends[0].Enabled = on;
            }
        }
        private void plot_adjust_area()
        {
        }

        /// <summary>
        /// Appends one sample per channel; datas must hold at least _plot_channel_num values. One
        /// timestamp labels the points, is kept in _plot_data_time and stamps any log line.
        /// </summary>
        private void plot_add(float[] datas)
        {
            int i;
            if (!_plot_init)
            {
                return;
            }

            DateTime dt = DateTime.Now;
            String label_datetime = dt.ToString("HH:mm:ss");
            // The first sample after plot_clear removes the NaN placeholder and sets the Y2 bounds
            // to NaN, which hands them back to automatic scaling.
            if (_plot_empty)
            {
                for (i = 0; i < _plot_channel_num; i++)
                {
                    plot_chart.Series[i].Points.RemoveAt(0);
                }
                plot_chart.ChartAreas[0].AxisY2.Maximum = Double.NaN;
                plot_chart.ChartAreas[0].AxisY2.Minimum = Double.NaN;

                _plot_empty = false;
            }

            // Once the series are full, each new sample evicts the oldest point and time, so the
            // count stays at PLOT_DATA_POINTS_MAXIMUM; until then the counter grows by one per
            // sample.
            if (_plot_data_counter >= PLOT_DATA_POINTS_MAXIMUM)
            {
                for (i = 0; i < _plot_channel_num; i++)
                {
                    plot_chart.Series[i].Points.RemoveAt(0);
                }
                _plot_data_time.RemoveAt(0);
            }
            else
            {
                _plot_data_counter++;
            }
            // Unless the X axis is locked, the view counter follows the data counter.
            if (plot_lock_axix_x)
            {
                if (_plot_data_counter < 1)
                {
                    _plot_data_view_counter = _plot_data_counter;
                }
            }
            else
            {
                _plot_data_view_counter = _plot_data_counter;
            }

            _plot_data_time.Add(dt);

            for (i = 0; i < _plot_channel_num; i++)
            {
                plot_chart.Series[i].Points.AddXY(label_datetime, datas[i]);
            }

            // Logging averages _plot_logger_interval samples into one line. After
            // PLOT_LOGGER_DATA_MAXIMUM lines, plot_log_close_open runs first, and this sample is
            // logged only if it returns true.
            if (_plot_logger_enable)
            {
                bool write_file = true;

                if (_plot_logger_data_counter >= PLOT_LOGGER_DATA_MAXIMUM)
                {
                    write_file = plot_log_close_open();
                }
                if (write_file)
                {
                    for (int j = 0; j < _plot_channel_num; j++)
                    {
                        // A NaN sample is replaced by the channel's last real value so it does not
                        // spoil the average. With an interval of 4 and samples 1, 2, NaN, 3, the
                        // sum is 1+2+2+3 = 8 and the logged average is 2.
                        if (Single.IsNaN(datas[j]))
                        {
                            _plot_logger_buffer[j] += _plot_logger_last_data[j];
                        }
                        else
                        {
                            _plot_logger_buffer[j] += datas[j];
                            _plot_logger_last_data[j] = datas[j];
                        }
                    }
                    _plot_logger_buffer_index++;

                    if (_plot_logger_buffer_index >= _plot_logger_interval)
                    {
                        // Each line starts with a newline rather than ending with one. The line
                        // holds the date and time of the block's last sample and one
                        // comma-separated average per channel.
                        _plot_logger_sw.WriteLine();
                        _plot_logger_sw.Write(String.Format("{0:yyyy/MM/dd HH:mm:ss}", dt));
                        for (int j = 0; j < _plot_channel_num; j++)
                        {
                            _plot_logger_sw.Write(',');
                            double average = _plot_logger_buffer[j] / _plot_logger_interval;
                            if (Double.IsNaN(average))
                            {
                                _plot_logger_sw.Write("NaN");
                            }
                            else
                            {
                                _plot_logger_sw.Write(average);
                            }
                            // Buffers and index restart for the next block. The line counter feeds
                            // the rotation check above, and Flush pushes each line out of the
                            // writer's buffer at once.
                            _plot_logger_buffer[j] = 0;
                        }
                        _plot_logger_buffer_index = 0;
                        _plot_logger_data_counter++;
                        _plot_logger_sw.Flush();
                    }
                }
            }
            plot_scale_view_x();
            plot_scale_view_y();
        }


        /// <summary>
        /// Cycles through PLOT_CHART_TYPE and wraps to 0 after the last entry, so the index stays
        /// valid for plot_chart_type.
        /// </summary>
        private void plot_chart_type_sw()
        {
            _plot_chart_type_id++;
            if (_plot_chart_type_id >= PLOT_CHART_TYPE.Length)
            {
                _plot_chart_type_id = 0;
            }
            plot_chart_type(_plot_chart_type_id);
        }
        private void plot_chart_type(int type_id)
        {
            if (!_plot_init)
            {
                return;
            }

            for (int i = 0; i < _plot_channel_num; i++)
            {
                plot_chart.Series[i].ChartType = PLOT_CHART_TYPE[type_id];
                plot_chart.Series[i].BorderWidth = 2;
            }
        }

        /// <summary>
        /// Uses the same plus-one rule as plot_init; scale_view_id is not range-checked.
        /// </summary>
        private void plot_scale_view_x_id(int scale_view_id)
        {
            _plot_scale_view_x_count = PLOT_ZOOM_AXISX_SCALE[scale_view_id] + 1;
            plot_scale_view_x();
        }

        /// <summary>
        /// Shows the newest points. With more points than the window count, the view ends at the
        /// last point and starts count - 2 before it: count 11 with 50 points gives 41..50.
        /// Otherwise it shows 1..count. AxisX.Maximum always moves, but the zoom applies only when
        /// the X axis is unlocked or the X trackbar has raised plot_lock_axix_x_mask, so a locked
        /// view stays put while data arrives.
        /// </summary>
        private void plot_scale_view_x()
        {
            if (!_plot_init)
            {
                return;
            }

            double Maximum, Minimum;
            if (_plot_data_counter > _plot_scale_view_x_count)
            {
                Maximum = _plot_data_counter;
                Minimum = Maximum - _plot_scale_view_x_count + 2;
            }
            else
            {
                Maximum = _plot_scale_view_x_count;
                Minimum = 1;
            }
            plot_chart.ChartAreas[0].AxisX.Maximum = Maximum;
 
            if (!plot_lock_axix_x || plot_lock_axix_x_mask)
            {
                plot_chart.ChartAreas[0].AxisX.ScaleView.Zoom(Minimum, Maximum);
            }
            plot_scale_view_y();


        }

        /// <summary>
        /// Stores the Y scale type (2 is the manual range) and reapplies the Y view.
        /// </summary>
        private void plot_scale_view_y_id(int scale_view_id)
        {
            _plot_scale_view_y_type = scale_view_id;
            plot_scale_view_y();
        }
    }
}
