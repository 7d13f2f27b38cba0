/*
 * Handles the main window's factory and admin unlocks, live readout polling, and the configuration
 * tab's rules for which settings are enabled. A one-second timer reads five floats from the
 * connected device over Modbus and sends four of them to the value labels and the plot. When a
 * read fails, the timer stops and a background thread polls the device's status register until it
 * answers, then restarts the timer through UI-thread invokes. Shared state lives in the static
 * ThmFactoryControl fields (port open flag, target station, factory and admin flags) and in this
 * form's flags such as bFactoryMode, bDisplayPeriod and display_timer_enable. The cfgFunc methods
 * chain so that one setting's value enables, hides or masks the controls that depend on it.
 */
namespace DPM
{
   using System;
   using System.Threading;
   using System.Windows.Forms;
   using System.Windows.Forms.DataVisualization.Charting;
   
   public partial class FormMain : Form
   {
      /// <summary>
      /// Enter factory mode UI.
      /// </summary>
      private void enable_factory_ui()
      {
         // The tab is added at runtime, and 5 is stored as its index; timerDisplay_Tick compares
         // tabControlMain.SelectedIndex against this value to tell whether the factory tab is
         // showing.
         tabControlMain.Controls.Add(this.tabPageFactory);
         this.mainTabControl_index_Factory = 5;

         // handshake with control library
         ThmFactoryControl.factoryModeEnabled = true;

         // local
         this.bFactoryMode = true;
                    
         // enable factory buttons
         this.checkBoxOut1_rh_pd.Visible = true;
         this.but_TempOffset.Visible = true;
         this.but_TempOffCler.Visible = true;
         this.buttonInterApply.Visible = true;
         this.but_RhOffset.Visible = true;
         this.but_RhOffCler.Visible = true;
         this.buttonInterApply2.Visible = true;
         this.butWriteTableRH.Visible = true;
         this.butWriteTableT.Visible = true;
         this.labTempResponse.Visible = true;
         this.labRhResponse.Visible = true;
         this.numericUpDownTempResponse.Visible = true;
         this.numericUpDownRhResponse.Visible = true;

         // activate the menu to setup the DAC calib points
         ToolStripMenuItem adjustItem = new ToolStripMenuItem();
         // Each call appends three more items to the File menu, so callers must not run this
         // twice; the About handler checks bFactoryMode before calling it.
         adjustItem.Name = "dynamicItem";
         adjustItem.Tag = "Specify DAC Calibration Points";
         adjustItem.Text = "Set DAC Calib Points";
         adjustItem.Click += new System.EventHandler(this.Menu_Set_DAC_Points_ClickHandler);
         fileToolStripMenuItem.DropDownItems.Add(adjustItem);
         ToolStripMenuItem errorTableItem = new ToolStripMenuItem();
         errorTableItem.Text = "Test Error Table";
         errorTableItem.Click += new System.EventHandler(this.Menu_Test_Error_Table_ClickHandler);
         fileToolStripMenuItem.DropDownItems.Add(errorTableItem);
         ToolStripMenuItem offsetItem = new ToolStripMenuItem();
         offsetItem.Text = "Offset Adjust";
         // Reuses the existing offset button's click handler, so the menu item and that handler do
         // the same work.
         offsetItem.Click += new System.EventHandler(this.buttonFat_Offset_Click);
         fileToolStripMenuItem.DropDownItems.Add(offsetItem);
         
         // select T normalize
         label12.Visible              = true;
         // Shows the temperature offset box and its label, which stay hidden outside factory mode.
         textBox_temperature_offset.Visible = true;
      }

      /// <summary>
      /// Clicked on the about dialog.
      /// </summary>
      private void aaboutToolStripMenuItem_Click(object sender, EventArgs e)
      {
         // The flag checks below run only after the modal dialog has closed, so any change to the
         // ThmFactoryControl flags made while it was open takes effect here.
         AboutBox ab = new AboutBox();
         ab.ShowDialog();
         ab.Dispose();

         // enable factory mode or admin mode
         if (!this.bFactoryMode && ThmFactoryControl.factoryModeEnabled)
         {
            this.enable_factory_ui();
         }
         if (!this.badminEnabled && ThmFactoryControl.adminEnabled)
         {
            // The index is recorded before the page is added, and badminEnabled stops the page
            // from being added again on a later About visit.
            this.mainTabControl_index_Eng1 = 6;
            tabControlMain.Controls.Add(this.tabPageEng1);
            this.badminEnabled = true;
         }
      }

      /// <summary>
      /// Click on the exit menu item.
      /// </summary>
      private void exitToolStripMenuItem_Click(object sender, EventArgs e)
      {
         // Closing the main form raises its normal closing events.
         this.Close();
      }

      /// <summary>
      /// Click the lock tab menu action.
      /// </summary>
      private void LockTabStripMenuItem_CheckStateChanged(object sender, EventArgs e)
      {
         // Only the Checked state locks the tab; Unchecked and Indeterminate both clear
         // plot_lock_tab.
         if (LockTabStripMenuItem.CheckState == CheckState.Checked)
         {
            plot_lock_tab = true;
         }
         else
         {
            plot_lock_tab = false;
         }
      }

      /// <summary>
      /// Click the freeze tab menu action.
      /// </summary>
      private void FreezePlotStripMenuItem_CheckStateChanged(object sender, EventArgs e)
      {
         // Only the Checked state freezes the x axis; any other state clears plot_lock_axix_x.
         if (FreezePlotStripMenuItem.CheckState == CheckState.Checked)
         {
            plot_lock_axix_x = true;
         }
         else
         {
            plot_lock_axix_x = false;
         }
      }

      /// <summary>
      /// Switches the device into DAC calibration mode first. If that Modbus call fails, an error
      /// is shown and the points are neither loaded nor displayed.
      /// </summary>
      private void Menu_Set_DAC_Points_ClickHandler(Object sender, EventArgs e)
      {
         ToolStripMenuItem adjustItem = (ToolStripMenuItem)sender;

         if (!ThmFactoryControl.gth_factory_dac(1))
         {
            AckAction("Modbus Error", "Enable Factory Mode Failed");
            return;
         }

         // The points are loaded before the dialog opens. The dialog runs modally and is disposed
         // when it closes.
         ThmFactoryControl.LoadDACPoints();
         DPM.Calib.SetDAC setdac = new DPM.Calib.SetDAC();
         setdac.ShowDialog();
         setdac.Dispose();
      }

      private void Menu_Test_Error_Table_ClickHandler(Object sender, EventArgs e)
      {
         // Shows the error table modally and disposes it once it closes.
         ErrorTable errorTable = new ErrorTable();
         errorTable.ShowDialog();
         errorTable.Dispose();
      }

      /// <summary>
      /// Turn on the display provess.
      /// </summary>
      private void timerDisplay_Enable()
      {
         // Does nothing while the port is closed. A station ID of -1 in unitTargetStationID_Last
         // means no earlier station is known. In that case, and whenever the last station equals
         // the current one, the else branch runs. Example: Last=1 and current=3 take the restart
         // branch, which also sets Last to 3. Last=-1 leaves Last at -1.
         if (ThmFactoryControl.portOpen == true)
         {
            bool reStart = false;

            if (ThmFactoryControl.unitTargetStationID_Last != -1)
            {
               if (ThmFactoryControl.unitTargetStationID_Last != ThmFactoryControl.unitTargetStationID)
               {
                  reStart = true;
               }
            }

            if (reStart)
            {
               // Both branches start the timer and refresh the title; only the restart branch
               // differs, by updating the last station ID.
               this.timerDisplay.Start();
               this.InitFormTitle();
               ThmFactoryControl.unitTargetStationID_Last = ThmFactoryControl.unitTargetStationID;
            }
            else
            {
               this.timerDisplay.Start();
               this.InitFormTitle();
            }
         }
      }

      /// <summary>
      /// Clock tick over at onece per second.
      /// </summary>
      private void timerDisplay_Tick(object sender, EventArgs e)
      {
         // Skips the whole tick, including the failure handling, while the Modbus layer has
         // TryOpenNow set.
         if (Modbus_Poll.modbus.TryOpenNow) return;

         // Five floats starting at Regs.Out: indexes 0 to 3 feed the four displays and index 4 is
         // the period. The requested count comes from the array length, so the two stay in step.
         const ushort READ_BEGIN = Regs.Out;
         float[] values = new float[5];

         // try reading a big block of registers.
         ushort regCount = (ushort)values.Length;
         if (Modbus_Poll.modbus.ReadFloat(ThmFactoryControl.unitTargetStationID, READ_BEGIN, regCount, ref values))
         {
            // grab the period out for temperature cycle readout
            this.currentPeriod = values[4];
            // The period is rounded to whole numbers (F0) and written to both period labels at
            // once.
            this.labelFat_pd.Text = this.labNowPd.Text = "Period " + values[4].ToString("F0");

            // Display current temperature normalizing value.
            label10.Text = values[0].ToString("F2")+"°C";
                  
            // Continue to update UI with latest readings.
            if (this._plot_init)
            {
               // Outside factory mode the period flag is forced off, so a checkbox left checked
               // cannot swap channel 1. Example: factory mode, box checked, values[4]=1234.5.
               // Channel 1 then shows 1234.5 instead of values[0], printed as "1234.500".
               float[] displayValues = new float[4];
               if (this.bFactoryMode)
               {
                  this.bDisplayPeriod[0] = this.checkBoxOut1_rh_pd.Checked;
               }
               else
               {
                  this.bDisplayPeriod[0] = false;
               }
               displayValues[0] = this.bDisplayPeriod[0] ? values[4] : values[0];
               displayValues[1] = values[1];
               displayValues[2] = values[2];
               displayValues[3] = values[3];

               // Each display method marshals to the UI thread itself if called from another
               // thread, so the labels are always set on the UI thread.
               this.display_1(displayValues[0]);
               this.display_2(displayValues[1]);
               this.display_3(displayValues[2]);
               this.display_4(displayValues[3]);
               // The plot receives the same four values as the labels, including the period when
               // it replaces channel 1.
               this.plot_add(displayValues);
            }
         }
         else
         {
            // cease timer operation, wait for communication to re-assume
            this.timerDisplay.Stop();

            // Set FormTitle
            this.InitFormTitle();

            // SW1 disable layer 2 emulation
            if (tabControlMain.SelectedIndex == this.mainTabControl_index_Factory
               && ThmFactoryControl.FatCalibModeID != -1)
            {
               // Fat emulation is switched off only when the factory tab is selected and a Fat
               // calibration mode is active (FatCalibModeID is not -1).
               this.FatCalib_Disable();  // Disable Fat test emulation mode.
            }

            // SW2 hold up other theard progress
            if (!this.display_timer_enable)
            {
               // The flag is set before the thread starts, so later failing ticks do not start a
               // second link-check thread while one is running.
               this.display_timer_enable = true;
               // The thread runs display_timer_link_check, which clears display_timer_enable when
               // it exits.
               this.display_timer_thread = new Thread(this.display_timer_link_check);
               this.display_timer_thread.Start();
            }
         }
      }

      /// <summary>
      /// Update the UI to the values read back from the hardware device.
      /// </summary>
      private void display_1(float value)
      {
         // interaction protection
         if (this.InvokeRequired)
         {
            // Invoke blocks until the UI thread has run this same method with the value; the
            // return stops the caller's thread from also touching the label.
            ui_cb_display func = this.display_1;
            this.Invoke(func, new object[] { value });
            return;
         }

         if (!float.IsNaN(value))
         {
            // Channel 1 shows three decimals when it carries the period and two otherwise. NaN
            // shows as "N/A". Example: 21.456 in normal mode becomes "21.46".
            this.labelValue1.Text = this.bDisplayPeriod[0] ? value.ToString("F3") : value.ToString("F2");
         }
         else
         {
            this.labelValue1.Text = "N/A";
         }
      }
      /// <summary>
      /// Works like display_1 but always uses two decimals, for channel 2. display_3 and display_4
      /// do the same for channels 3 and 4.
      /// </summary>
      private void display_2(float value)
      {
         // interaction protection
         if (this.InvokeRequired)
         {
            ui_cb_display func = this.display_2;
            this.Invoke(func, new object[] { value });
            return;
         }

         if (!float.IsNaN(value))
         {
            this.labelValue2.Text = value.ToString("F2");
         }
         else
         {
            this.labelValue2.Text = "N/A";
         }
      }
      private void display_3(float value)
      {
         // interaction protection
         if (this.InvokeRequired)
         {
            ui_cb_display func = this.display_3;
            this.Invoke(func, new object[] { value });
            return;
         }

         if (!float.IsNaN(value))
         {
            this.labelValue3.Text = value.ToString("F2");
         }
         else
         {
            this.labelValue3.Text = "N/A";
         }
      }
      private void display_4(float value)
      {
         // interaction protection
         if (this.InvokeRequired)
         {
            ui_cb_display func = this.display_4;
            this.Invoke(func, new object[] { value });
            return;
         }

         if (!float.IsNaN(value))
         {
            this.labelValue4.Text = value.ToString("F2");
         }
         else
         {
            this.labelValue4.Text = "N/A";
         }
      }

      /// <summary>
      /// User checked/unchecked the RH period check box on the Display tab.
      /// </summary>
      private void checkBoxOut1_rh_pd_CheckedChanged(object sender, EventArgs e)
      {
         // Sets the period flag directly, so the label, plot names and axis update before the next
         // tick. The quantity label becomes blank spaces while the period is shown.
         this.bDisplayPeriod[0] = this.checkBoxOut1_rh_pd.Checked;

         this.labelQuantity1.Text = this.bDisplayPeriod[0] ? "  " : this.strMeasures[0];

         // hide units?
         if (this.checkBoxOut1_rh_pd.Checked)
         {
            this._plot_ch_name[0] = " ";
            this._plot_ch_unit[0] = " ";
         }
         else
         {
            // With the box cleared, the channel name and unit are looked up again from the lists
            // by meas_ch1_index. A blank unit then drops the bracketed unit from the series name.
            this._plot_ch_name[0] = output_quantity_list[this.meas_ch1_index];
            this._plot_ch_unit[0] = output_unit_list[this.meas_ch1_index];
         }

         // update chart labels
         this.plot_chart.Series[0].Name =
            get_local_string("Fat_OUT") + 1.ToString() + " " + this._plot_ch_name[0] + (this._plot_ch_unit[0] == "" ? "" : " [" + this._plot_ch_unit[0] + "]");

         // remove measurement units if the period is shown
         this.plot_axis_y2(this._plot_axis_y2);

         // Runs one poll at once with null arguments, so the display refreshes without waiting up
         // to a second. This performs a Modbus read on the UI thread, and a failed read follows
         // the same stop and link-check path as a timer tick.
         this.timerDisplay_Tick(null, null);

      }

      /// <summary>
      /// Make the form text bar say something.
      /// </summary>
      private void display_title(string value)
      {
         // interaction protection
         if (this.InvokeRequired)
         {
            // The title can be set from the link-check thread, so the call is marshalled to the UI
            // thread first.
            ui_cb_title func = this.display_title;
            this.Invoke(func, new object[] { value });
            return;
         }
                    
         // update UI
         this.Text = value;
      }

      /// <summary>
      /// Turn the display timer on or off
      /// </summary>
      /// <param name="state"></param>
      private void display_timer(bool state)
      {
         // interaction protection
         if (this.InvokeRequired)
         {
            // Called from the link-check thread to restart polling; Timer.Enabled must be set on
            // the UI thread that owns the timer, hence the Invoke.
            ui_cb_timer func = this.display_timer;
            this.Invoke(func, new object[] { state });
            return;
         }

         // update UI
         this.timerDisplay.Enabled = state;
      }

      /// <summary>
      /// Start this link health monitoring thread.
      /// Calling this with an object that has thread already running is not allowed.
      /// </summary>
      private void display_timer_link_check()
      {
         // With reset_tick equal to 1, tick becomes 0 after every increment, so the status
         // register is read on each pass, about once a second.
         int tick = 0;
         const int reset_tick = 1;
         // The loop ends on a successful read, on a closed port, or when display_timer_enable is
         // cleared elsewhere, which stops it within one sleep period.
         while (this.display_timer_enable == true)
         {
            tick++;
            tick %= reset_tick;

            if (tick == 0)
            {
               // read the status register to check the link
               ushort[] statusReg = new ushort[1];
               // A one-register function-code-3 read of the status register is the link test.
               // Success unlocks the device, re-enables the timer through the UI thread, refreshes
               // the title and leaves the loop.
               if (Modbus_Poll.modbus.SendFc3(ThmFactoryControl.unitTargetStationID, Regs.System_status, 1, ref statusReg))
               {
                  // auto unlock if needed in case the MTP was in protect configuration
                  ThmFactoryControl.gth_factory_unlock();

                  // restart UI update
                  this.display_timer(true);
                  this.InitFormTitle();
                  break;
               }
            }
            else if (ThmFactoryControl.portOpen == false)
            {
               break;
            }

            // wait a moment within this exiting event
            Thread.Sleep(1000);
         }

         // we had a successful read, allow the system to re-open link safely
         this.display_timer_enable = false;
      }

      /// <summary>
      /// Maps a row number to a position 30 units apart starting at 10. Example: row 0 gives 10 and
      /// row 3 gives 100.
      /// </summary>
      private int row2pos(int row)
      {
         return 10 + row * 30;
      }

      /// <summary>
      /// cfgConvPVAL reverses 0..3 into 3..0 (1 becomes 2) and cfgConvMULTI computes 4 minus the
      /// value. The index pair shifts by one between a zero-based UI index and a one-based firmware
      /// index, so firmware 1 is UI 0.
      /// </summary>
      private int cfgConvPVAL(int value) { return 3 - value; }
      private int cfgConvMULTI(int value) { return 4 - value; }
      private int cfgConvIndexFw2Ui(int value) { return value - 1; }
      private int cfgConvIndexUi2Fw(int value) { return value + 1; }

      /// <summary>
      /// The operator has requested to switch the instrumnt layout.
      /// This involves a configuration UI update only.
      /// </summary>
      private void cfgFuncIN(int value)
      {
         // Input functions 0 to 2 get mask 3+4 (7); function 3 and higher get mask 3. The -1
         // passes the second SetMask argument unchanged for every function.
         this.cfgLINE.SetMask((value < 3) ? 3 + 4 : 3, -1);

         // LOWC and RESP are disabled only for function 3 and enabled for every other function.
         if (value == 3)
         {
            this.cfgLOWC.Enable(false);
            this.cfgRESP.Enable(false);
         }
         else
         {
            this.cfgLOWC.Enable(true);
            this.cfgRESP.Enable(true);
         }

         // Each input function enables its own subset of range and scaling fields and disables the
         // rest; values above 4 match no branch and leave these fields as they were.
         if (value == 0) // Rh + T
         {
            this.cfgDILO.Enable(true); // Rh 0%
            this.cfgDIHI.Enable(true); // Rh 100%
            this.cfgRANG_IA.Enable(true);
            this.cfgRANG_IV.Enable(false);
            this.cfgFRLO.Enable(false);
            this.cfgFRHI.Enable(false);
            this.cfgPVAL.Enable(false);
            this.cfgUNIT_P.Enable(false);
         }
         else if (value == 1) // T + T
         {
            this.cfgDILO.Enable(true); // T 0°C
            this.cfgDIHI.Enable(true); // T 100°C
            this.cfgRANG_IA.Enable(false);
            this.cfgRANG_IV.Enable(true);
            this.cfgFRLO.Enable(false);
            this.cfgFRHI.Enable(false);
            this.cfgPVAL.Enable(false);
            this.cfgUNIT_P.Enable(false);
         }
         else if (value == 2) // Rh + Td(Tdf)
         {
            this.cfgDILO.Enable(true);
            this.cfgDIHI.Enable(true);
            this.cfgRANG_IA.Enable(false);
            this.cfgRANG_IV.Enable(false);
            this.cfgFRLO.Enable(true); // 0%
            this.cfgFRHI.Enable(true); // 100%
            this.cfgPVAL.Enable(false);
            this.cfgUNIT_P.Enable(false);
         }
         else if (value == 3) // Rh
         {
            this.cfgDILO.Enable(false);
            this.cfgDIHI.Enable(false);
            this.cfgRANG_IA.Enable(false);
            this.cfgRANG_IV.Enable(false);
            this.cfgFRLO.Enable(false);
            this.cfgFRHI.Enable(false);
            this.cfgPVAL.Enable(true);
            this.cfgUNIT_P.Enable(true);
         }
         else if (value == 4) // RTU Mode
         {
            this.cfgDILO.Enable(false);
            this.cfgDIHI.Enable(false);
            this.cfgRANG_IA.Enable(false);
            this.cfgRANG_IV.Enable(false);
            this.cfgFRLO.Enable(false);
            this.cfgFRHI.Enable(false);
            this.cfgPVAL.Enable(false);
            this.cfgUNIT_P.Enable(false);

            // Function 4 enables the communication fields. It then reapplies the MODE and RTYP
            // rules with their current values, so master or slave fields and the swap option match
            // what is already selected.
            this.cfgMODE.Enable(true);
            this.cfgADDR_MA.Enable(true);
            this.cfgRTYP.Enable(true);
            this.cfgSWAP.Enable(true);
            this.cfgFACT.Enable(true);

            this.cfgFuncMODE(this.cfgMODE.ValueGet());
            this.cfgFuncRTYP(this.cfgRTYP.ValueGet());
         }

         // specially disable crely MTP supporting objects
         if (value != 4)
         {
            // Every function other than 4 disables all communication fields, including the ones
            // cfgFuncMODE may have enabled earlier.
            this.cfgMODE.Enable(false);
            this.cfgADDR_MA.Enable(false);
            this.cfgRTYP.Enable(false);
            this.cfgSWAP.Enable(false);
            this.cfgFACT.Enable(false);
            this.cfgID_MA.Enable(false);
            this.cfgBAUD_MA.Enable(false);
            this.cfgPCHK_MA.Enable(false);
            this.cfgSTOP_MA.Enable(false);
            this.cfgID.Enable(false);
            this.cfgBAUD.Enable(false);
            this.cfgPCHK.Enable(false);
            this.cfgSTOP.Enable(false);
         }

         // no temperature unit set under Rh mode
         this.cfgUNIT_R.Enable(value == 3 ? false : true);
         // Reapplies the UNIT_R rule with its current value, so AREA and PF follow it even when
         // UNIT_R has just been disabled for function 3.
         this.cfgFuncUNIT_R(this.cfgUNIT_R.ValueGet());
      }

      private void cfgFuncDECP_R(int value)
      {
         // One decimal-place setting drives every R-related display and limit field, so they all
         // format with the same precision.
         this.cfgDILO.SetDP(value);
         this.cfgDIHI.SetDP(value);
         this.cfgAOLO.SetDP(value);
         this.cfgAOHI.SetDP(value);
         this.cfgLOWC.SetDP(value);
         this.cfgSP_R1.SetDP(value);
         this.cfgHYS_R1.SetDP(value);
      }

      private void cfgFuncDECP_T(int value)
      {
         // The T decimal setting affects only the T setpoint and its hysteresis.
         this.cfgSP_T1.SetDP(value);
         this.cfgHYS_T1.SetDP(value);
      }

      private void cfgFuncMODE(int value)
      {
         // Mode 0 shows and enables the master-side fields and ADDR_MA. Any other value shows and
         // enables the plain serial fields instead, so only one set is usable at a time.
         if (value == 0) // MODBUS-RTU Master
         {
            this.cfgID_MA.Visible(true);
            this.cfgBAUD_MA.Visible(true);
            this.cfgPCHK_MA.Visible(true);
            this.cfgSTOP_MA.Visible(true);
            this.cfgID.Visible(false);
            this.cfgBAUD.Visible(false);
            this.cfgPCHK.Visible(false);
            this.cfgSTOP.Visible(false);

            this.cfgID_MA.Enable(true);
            this.cfgBAUD_MA.Enable(true);
            this.cfgPCHK_MA.Enable(true);
            this.cfgSTOP_MA.Enable(true);
            this.cfgADDR_MA.Enable(true);
            this.cfgID.Enable(false);
            this.cfgBAUD.Enable(false);
            this.cfgPCHK.Enable(false);
            this.cfgSTOP.Enable(false);
         }
         else
         {
            this.cfgID_MA.Visible(false);
            this.cfgBAUD_MA.Visible(false);
            this.cfgPCHK_MA.Visible(false);
            this.cfgSTOP_MA.Visible(false);
            this.cfgID.Visible(true);
            this.cfgBAUD.Visible(true);
            this.cfgPCHK.Visible(true);
            this.cfgSTOP.Visible(true);

            this.cfgID_MA.Enable(false);
            this.cfgBAUD_MA.Enable(false);
            this.cfgPCHK_MA.Enable(false);
            this.cfgSTOP_MA.Enable(false);
            this.cfgADDR_MA.Enable(false);
            this.cfgID.Enable(true);
            this.cfgBAUD.Enable(true);
            this.cfgPCHK.Enable(true);
            this.cfgSTOP.Enable(true);
         }
      }

      private void cfgFuncRTYP(int value)
      {
         // zeroize swap order when PVAL
         this.cfgSWAP.Enable(value >= 2 ? true : false);
      }

      private void cfgFuncUNIT_R(int value)
      {
         bool enableFlag;
         // UNIT_R values 0 and 1 enable AREA and PF; 2 and above disable them.
         if (value < 2)
         {
            enableFlag = true;
         }
         else // this is Td / Tdf and EnoTd / EnoTdf
         {
            enableFlag = false;
         }
         this.cfgAREA.Enable(enableFlag);
         this.cfgPF.Enable(enableFlag);
      }

      private void cfgFuncDILO(int value)
      {
         // Copies the input low value into the analog output low, so the output range follows the
         // input range whenever DILO changes.
         this.cfgAOLO.ValueSet(value);
      }

      private void cfgFuncDIHI(int value)
      {
         // Copies the input high value into the analog output high, mirroring cfgFuncDILO.
         this.cfgAOHI.ValueSet(value);
      }

      private void cfgFuncFUN_R1(int value)
      {
         // Value 0 shows and enables the R setpoint and hysteresis; any other value swaps in the T
         // pair, so only one pair is editable.
         if (value == 0) // Normaly open
         {
            this.cfgSP_R1.Visible(true);
            this.cfgHYS_R1.Visible(true);
            this.cfgSP_T1.Visible(false);
            this.cfgHYS_T1.Visible(false);

            this.cfgSP_R1.Enable(true);
            this.cfgHYS_R1.Enable(true);
            this.cfgSP_T1.Enable(false);
            this.cfgHYS_T1.Enable(false);
         }
         else
         {
            this.cfgSP_R1.Visible(false);
            this.cfgHYS_R1.Visible(false);
            this.cfgSP_T1.Visible(true);
            this.cfgHYS_T1.Visible(true);

            this.cfgSP_R1.Enable(false);
            this.cfgHYS_R1.Enable(false);
            this.cfgSP_T1.Enable(true);
            this.cfgHYS_T1.Enable(true);
         }
      }

      private void cfgFuncTYPE_AO(int value)
      {
         // Type 0 enables the current range and error fields and reapplies the error mask for the
         // current range. Other types enable only the voltage range.
         if (value == 0) // A.OUT
         {
            this.cfgRANG_OA.Enable(true);
            this.cfgERR_AO.Enable(true);
            this.cfgRANG_OV.Enable(false);
            this.cfgFuncRANG_OA(this.cfgRANG_OA.ValueGet());
         }
         else
         {
            this.cfgRANG_OA.Enable(false);
            this.cfgERR_AO.Enable(false);
            this.cfgRANG_OV.Enable(true);
         }
      }

      private void cfgFuncRANG_OA(int value)
      {
         // Range 0 gives error mask 1+4+8 (13); any other range gives 1+2+8 (11).
         this.cfgERR_AO.SetMask(value == 0 ? (1 + 4 + 8) : (1 + 2 + 8), -1);
      }

      private void cfgFuncPASS_EN(int value)
      {
         // The password field is editable for any nonzero enable value.
         this.cfgPASS.Enable(value != 0);
      }

      private void cfgFuncTYPE(int value)
      {
      }

      // Decimal points of the instrument.
      private int cfgUtilGetDP()
      {
         this.cfgIN.ValueGet();
         // Returns two decimal places whatever cfgIN holds.
         return 2;
      }

      // Sync up every UI piece in the configuration tab
      // to the program internal data buffers.
      // The InSwitch.ItemSelectedIndex must write before need accesses the 
      // formula cfgUtilGetDP() which is called more frequently.
      private void cfgUtil_ui_to_buffer()
      {
         this.cfgIN.ValueWrite();

         // The input and range group is written next, after cfgIN.
         this.cfgDECP_R.ValueWrite();
         this.cfgDILO.ValueWrite();
         this.cfgDIHI.ValueWrite();
         this.cfgUNIT_R.ValueWrite();
         this.cfgTIME_R.ValueWrite();
         this.cfgRANG_IA.ValueWrite();
         this.cfgRANG_IV.ValueWrite();
         this.cfgFRLO.ValueWrite();
         this.cfgFRHI.ValueWrite();
         this.cfgPVAL.ValueWrite();
         this.cfgUNIT_P.ValueWrite();

         // Communication settings for both master and slave modes are written whether or not they
         // are enabled.
         this.cfgMODE.ValueWrite();
         this.cfgID_MA.ValueWrite();
         this.cfgBAUD_MA.ValueWrite();
         this.cfgPCHK_MA.ValueWrite();
         this.cfgSTOP_MA.ValueWrite();
         this.cfgADDR_MA.ValueWrite();
         this.cfgID.ValueWrite();
         this.cfgBAUD.ValueWrite();
         this.cfgPCHK.ValueWrite();
         this.cfgSTOP.ValueWrite();
         this.cfgRTYP.ValueWrite();
         this.cfgSWAP.ValueWrite();
         this.cfgFACT.ValueWrite();
         this.cfgID_MA.ValueWrite();
         this.cfgBAUD_MA.ValueWrite();
         this.cfgPCHK_MA.ValueWrite();
         this.cfgSTOP_MA.ValueWrite();

         // Then the T decimals and unit, area and PF, analog output, response and line fields,
         // relay fields, light, and password settings, in that order.
         this.cfgDECP_T.ValueWrite();
         this.cfgUNIT_T.ValueWrite();

         this.cfgAREA.ValueWrite();
         this.cfgPF.ValueWrite();

         this.cfgTYPE_AO.ValueWrite();
         this.cfgAOLO.ValueWrite();
         this.cfgAOHI.ValueWrite();
         this.cfgRANG_OA.ValueWrite();
         this.cfgERR_AO.ValueWrite();
         this.cfgRANG_OV.ValueWrite();

         this.cfgRESP.ValueWrite();
         this.cfgLINE.ValueWrite();
         this.cfgLOWC.ValueWrite();

         this.cfgFUN_R1.ValueWrite();
         this.cfgSP_R1.ValueWrite();
         this.cfgSP_T1.ValueWrite();
         this.cfgALM_R1.ValueWrite();
         this.cfgHYS_R1.ValueWrite();
         this.cfgHYS_T1.ValueWrite();
         this.cfgERR_R1.ValueWrite();
         this.cfgON_R1.ValueWrite();
         this.cfgOFF_R1.ValueWrite();

         this.cfgLIGHT.ValueWrite();

         this.cfgPASS_EN.ValueWrite();
         this.cfgPASS.ValueWrite();
         this.cfgPAUSE.ValueWrite();
      }

      private void CfgUI_Read()
      {
      }

      private void CfgUI_Write()
      {
      }

      /// <summary>
      /// Loads one of four presets by index, each setting cfgIN to that same index. Presets differ
      /// mainly in input high, output type, scaling high, time and PVAL settings. Any other index
      /// changes nothing and just writes the current UI values.
      /// </summary>
      private void CfgUI_Makeup(int index)
      {
         if (index == 0)
         {
            this.cfgIN.ValueSet(0); 
            this.cfgDECP_R.ValueSet(3);
            this.cfgDILO.ValueSet(0);
            this.cfgDIHI.ValueSet(20000);
            this.cfgUNIT_R.ValueSet(2);
            this.cfgTIME_R.ValueSet(1);
            this.cfgUNIT_T.ValueSet(1);
            this.cfgRANG_IA.ValueSet(0);
            this.cfgRANG_IV.ValueSet(1);
            this.cfgFRLO.ValueSet(0);
            this.cfgFRHI.ValueSet(10000);
            this.cfgPVAL.ValueSet(1);
            this.cfgUNIT_P.ValueSet(1);
            this.cfgTYPE_AO.ValueSet(0);
            this.cfgAOLO.ValueSet(0);
            this.cfgAOHI.ValueSet(20000);
            this.cfgRANG_OA.ValueSet(0);
            this.cfgERR_AO.ValueSet(3);
            this.cfgRANG_OV.ValueSet(1);
            this.cfgRESP.ValueSet(10);
            this.cfgLINE.ValueSet(0);
            this.cfgLOWC.ValueSet(0);
            this.cfgFUN_R1.ValueSet(0);
            this.cfgSP_R1.ValueSet(8000);
            this.cfgALM_R1.ValueSet(0);
            this.cfgHYS_R1.ValueSet(1000);
            this.cfgERR_R1.ValueSet(3);
            this.cfgON_R1.ValueSet(0);
            this.cfgOFF_R1.ValueSet(0);
            this.cfgLIGHT.ValueSet(9);
            // Preset 0 sets input and output highs to 20000, where the other presets use 10000.
            this.CfgBlockWriteTriggerMenuInit = false;
            this.cfgUtil_ui_to_buffer();
            this.CfgBlockWrite();
         }
         else if (index == 1)
         {
            this.cfgIN.ValueSet(1); 
            this.cfgDECP_R.ValueSet(3);
            this.cfgDILO.ValueSet(0);
            this.cfgDIHI.ValueSet(10000);
            this.cfgUNIT_R.ValueSet(2);
            this.cfgTIME_R.ValueSet(1);
            this.cfgUNIT_T.ValueSet(1);
            this.cfgRANG_IA.ValueSet(0);
            this.cfgRANG_IV.ValueSet(1);
            this.cfgFRLO.ValueSet(0);
            this.cfgFRHI.ValueSet(10000);
            this.cfgPVAL.ValueSet(1);
            this.cfgUNIT_P.ValueSet(1);
            // Preset 1 is the only preset that selects output type 1.
            this.cfgTYPE_AO.ValueSet(1);
            this.cfgAOLO.ValueSet(0);
            this.cfgAOHI.ValueSet(10000);
            this.cfgRANG_OA.ValueSet(0);
            this.cfgERR_AO.ValueSet(3);
            this.cfgRANG_OV.ValueSet(1);
            this.cfgRESP.ValueSet(10);
            this.cfgLINE.ValueSet(0);
            this.cfgLOWC.ValueSet(0);
            this.cfgFUN_R1.ValueSet(0);
            this.cfgSP_R1.ValueSet(8000);
            this.cfgALM_R1.ValueSet(0);
            this.cfgHYS_R1.ValueSet(1000);
            this.cfgERR_R1.ValueSet(3);
            this.cfgON_R1.ValueSet(0);
            this.cfgOFF_R1.ValueSet(0);
            this.cfgLIGHT.ValueSet(9);
            this.CfgBlockWriteTriggerMenuInit = false;
            this.cfgUtil_ui_to_buffer();
            this.CfgBlockWrite();
         }
         else if (index == 2)
         {
            this.cfgIN.ValueSet(2);
            this.cfgDECP_R.ValueSet(2);
            this.cfgDILO.ValueSet(0);
            this.cfgDIHI.ValueSet(10000);
            this.cfgUNIT_R.ValueSet(2);
            this.cfgTIME_R.ValueSet(1);
            this.cfgUNIT_T.ValueSet(1);
            this.cfgRANG_IA.ValueSet(0);
            this.cfgRANG_IV.ValueSet(1);
            this.cfgFRLO.ValueSet(0);
            this.cfgFRHI.ValueSet(100);
            this.cfgPVAL.ValueSet(1);
            this.cfgUNIT_P.ValueSet(1);
            this.cfgTYPE_AO.ValueSet(0);
            this.cfgAOLO.ValueSet(0);
            this.cfgAOHI.ValueSet(10000);
            this.cfgRANG_OA.ValueSet(0);
            this.cfgERR_AO.ValueSet(3);
            this.cfgRANG_OV.ValueSet(1);
            this.cfgRESP.ValueSet(10);
            this.cfgLINE.ValueSet(0);
            this.cfgLOWC.ValueSet(0);
            this.cfgFUN_R1.ValueSet(0);
            this.cfgSP_R1.ValueSet(8000);
            this.cfgALM_R1.ValueSet(0);
            this.cfgHYS_R1.ValueSet(1000);
            this.cfgERR_R1.ValueSet(3);
            this.cfgON_R1.ValueSet(0);
            this.cfgOFF_R1.ValueSet(0);
            this.cfgLIGHT.ValueSet(9);
         }
         else if (index == 3)
         {
            this.cfgIN.ValueSet(3);
            this.cfgDECP_R.ValueSet(2);
            this.cfgDILO.ValueSet(0);
            this.cfgDIHI.ValueSet(10000);
            this.cfgUNIT_R.ValueSet(2);
            // Preset 3 differs from preset 2 in TIME_R 0, PVAL 3 and UNIT_P 0.
            this.cfgTIME_R.ValueSet(0);
            this.cfgUNIT_T.ValueSet(1);
            this.cfgRANG_IA.ValueSet(0);
            this.cfgRANG_IV.ValueSet(1);
            this.cfgFRLO.ValueSet(0);
            this.cfgFRHI.ValueSet(100);
            this.cfgPVAL.ValueSet(3);
            this.cfgUNIT_P.ValueSet(0);
            this.cfgTYPE_AO.ValueSet(0);
            this.cfgAOLO.ValueSet(0);
            this.cfgAOHI.ValueSet(10000);
            this.cfgRANG_OA.ValueSet(0);
            this.cfgERR_AO.ValueSet(3);
            this.cfgRANG_OV.ValueSet(1);
            this.cfgRESP.ValueSet(10);
            this.cfgLINE.ValueSet(0);
            this.cfgLOWC.ValueSet(0);
            this.cfgFUN_R1.ValueSet(0);
            this.cfgSP_R1.ValueSet(8000);
            this.cfgALM_R1.ValueSet(0);
            this.cfgHYS_R1.ValueSet(1000);
            this.cfgERR_R1.ValueSet(3);
            this.cfgON_R1.ValueSet(0);
            this.cfgOFF_R1.ValueSet(0);
            this.cfgLIGHT.ValueSet(9);
         }

         // The trigger flag is cleared before the UI values are copied into the buffers and
         // block-written to the device.
         this.CfgBlockWriteTriggerMenuInit = false;
         this.cfgUtil_ui_to_buffer();
         this.CfgBlockWrite();
      }

      // Configuration close handshake with UI.
      private bool menu_selection_rdecp_applicable()
      {
         // These fixed answers decide which decimal choices the menu offers: R decimals are never
         // applicable and fixed at 2, while T decimals are applicable with -1 returned.
         return false;
      }

      private bool menu_selection_tdecp_applicable()
      {
         return true;
      }

      private int menu_selection_get_rdecp()
      {
         return 2;
      }

      private int menu_selection_get_tdecp()
      {
         return -1;
      }

      /// <summary>
      /// Always returns 0 with an empty text and a 0 to 99999 range.
      /// </summary>
      private int menu_selection_get_cdecp(out int min, out int max, out string text)
      {
         int ret = 0;
         text = "";
         min = 0;
         max = 99999;
         return ret;
      }

      private void CfgFunc_Reset_Factory(Object sender, EventArgs e)
      {
      }
      
      /// <summary>
      /// Applies serial settings from the menu. The frame type index is SBIT + PCHK*2. Example:
      /// PCHK=1 and SBIT=1 give index 3, "Even-8Bit-2Stop". In mnf_mode the current station is
      /// kept, so only a rate or frame change counts.
      /// </summary>
      private void menu_reset_serial_protocol(int ID, int RATE, int PCHK, int SBIT, bool mnf_mode)
      {
         // button select
         this.numericUpDownDeviceID.Value = ID;
         this.comboBoxDeviceBaudRate.SelectedIndex = RATE;

         // combo map type
         int procType;
         procType = SBIT;
         procType += PCHK * 2;

         // local
         this.comboBoxDeviceFrameType.SelectedIndex = procType;
         if (mnf_mode)
         {
            ID = ThmFactoryControl.unitTargetStationID;
         }

         // The frame type is compared by the combo's text after its index is set, so the combo
         // entries must match the typeMap strings stored in portDataType.
         if (ThmFactoryControl.unitTargetStationID != ID
            || ThmFactoryControl.portRate != baudrates[RATE]
            || ThmFactoryControl.portDataType != this.comboBoxDeviceFrameType.Text)
         {
            if (ThmFactoryControl.portRate != baudrates[RATE]
               || ThmFactoryControl.portDataType != this.comboBoxDeviceFrameType.Text)
            {
               // Disable timer. Unlock expires.
               this.timerDisplay.Stop();

               // Force to reopen a new port.
               Modbus_Poll.modbus.Close();
               // portOpen is refreshed from the driver right after closing, so other code sees the
               // port as closed during the switch.
               ThmFactoryControl.portOpen = Modbus_Poll.modbus.IsOpen();

               // Switcher: Factory configuration loaction does not need apply
               if (!mnf_mode)
               {
                  ThmFactoryControl.unitTargetStationID = (byte)ID;
               }

               // Open new device.
               System.IO.Ports.Parity[] parityMap = new System.IO.Ports.Parity[]
               {
                  System.IO.Ports.Parity.None, System.IO.Ports.Parity.Even, System.IO.Ports.Parity.Odd
               };
               System.IO.Ports.StopBits[] stopMap = new System.IO.Ports.StopBits[]
               {
                  System.IO.Ports.StopBits.One, System.IO.Ports.StopBits.Two
               };
               string[] typeMap = new string[]
               {
                  "None-8Bit-1Stop", 
                  "None-8Bit-2Stop",
                  "Even-8Bit-1Stop",
                  "Even-8Bit-2Stop",
                  "Odd-8Bit-1Stop",
                  "Odd-8Bit-2Stop"
               };

               // In mnf_mode ID already equals the current station, so this assignment leaves the
               // station unchanged there. Setting Last to the same value keeps timerDisplay_Enable
               // from treating the reopen as a station change.
               ThmFactoryControl.unitTargetStationID = (byte)ID;
               ThmFactoryControl.unitTargetStationID_Last = ThmFactoryControl.unitTargetStationID;
               ThmFactoryControl.portRate = FormMain.baudrates[RATE];
               ThmFactoryControl.portDataType = typeMap[procType];
               // PCHK indexes None, Even, Odd and SBIT indexes One, Two; values outside 0..2 or
               // 0..1 would throw an index exception here.
               ThmFactoryControl.portParity = parityMap[PCHK];
               ThmFactoryControl.portStopBits = stopMap[SBIT];

               // delay for device switching
               Thread.Sleep(50);

               // open menu and refresh
               this.openToolStripMenuItem_Click(null, null);
            }
            else if (ThmFactoryControl.unitTargetStationID != ID)
            {
               // Disable timer. Unlock expires.
               this.timerDisplay.Stop();

               // Don't force reopen device.
               ThmFactoryControl.unitTargetStationID_Last = ThmFactoryControl.unitTargetStationID = (byte)ID;
               // Only the station changed, so the port stays open and polling restarts. Every
               // Modbus setting is then written to the device at the new station.
               timerDisplay_Enable(); // Start poll i to STM32

               // Write all
               this.ini_write_modbus_all(ThmFactoryControl.portOpen);
            }

            // The status label refreshes whenever any setting differed; when nothing changed, the
            // method ends without touching the port or the label.
            this.updateStatusLabel();
         }
      }

      private void buttonSettingRead_Click(object sender, EventArgs e)
      {
         // Temporal.
         ushort ID = 0x01;
         // The ref values start as ID 1, baud index 0 and type 0 and are overwritten by the read
         // on success.
         ushort BAUD = 0;
         ushort TYPE = 0;

         // if port is not open, don't even try
         if (ThmFactoryControl.portOpen == false) return;

         // get the message and print out
         bool ret = ThmFactoryControl.gth_read_setting(ref ID, ref BAUD, ref TYPE); // local ini update done.

         // On success the values fill the device ID, baud and frame controls. On failure those
         // controls are cleared and the status reports the error.
         if (ret == true)
         {
            this.numericUpDownDeviceID.Value = ID;
            this.comboBoxDeviceBaudRate.SelectedIndex = BAUD;
            this.comboBoxDeviceFrameType.SelectedIndex = TYPE;

            ThmFactoryControl.ctrlStatus = "Read Setting";
         }
         else
         {
            this.numericUpDownDeviceID.ResetText();
            this.comboBoxDeviceBaudRate.SelectedIndex = -1;
            this.comboBoxDeviceFrameType.SelectedIndex = -1;

            ThmFactoryControl.ctrlStatus = "Read Setting Error";
         }
         
         // The status label is refreshed only when a read was attempted; a closed port returns
         // before this point.
         this.updateStatusLabel();
      }

   }
}
