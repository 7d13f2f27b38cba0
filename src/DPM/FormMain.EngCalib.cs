/*
 * Lets the form run engineering calibration of a Modbus target from WinForms controls: Tb
 * compensation, the RH and temperature offsets and calibration points, simulation values, heater
 * power, flag bits and the interpolation tables. Nearly every handler first checks
 * Modbus_Poll.modbus.IsOpen(), then addresses ThmFactoryControl.unitTargetStationID. After a read
 * or write it puts the outcome in ThmFactoryControl.ctrlStatus and shows it with
 * updateStatusLabel(). Dialog input goes through shared ThmFactoryControl fields: the caller sets
 * calInputTitle, calInputQuantity and calInputQuantityUnit before FormInput is shown, then reads
 * calCancel and calInputValue after it closes. The calc_point_redefine helpers pack a 12-bit
 * voltage and a 20-bit flow into one ushort buffer split into two halves.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Drawing;                // Font and Color
using System.Management;
using System.Runtime.InteropServices; // for Structure Layout
using System.Security.Cryptography;
using System.Windows.Forms.DataVisualization.Charting; // Chart
using DPM.Calib;

namespace DPM
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Reads the six Tb compensation floats plus the enable word, then fills the text boxes and
        /// the enable radio. The second read runs only if the first succeeds, because &amp;&amp;
        /// short-circuits.
        /// </summary>
        private void ReadTbComp()
        {
            if (!Modbus_Poll.modbus.IsOpen())
            {
                return;
            }
            // readbuffer stays 0 unless the read succeeds, so the enable flag can't come from a
            // stale value.
            float[] farr = new float[6];
            ushort readbuffer = 0;
            // textC1 is cleared first, so a failed read leaves it blank while the other five boxes
            // keep their old text.
            textC1.Text = "";
            if (Modbus_Poll.modbus.ReadFloat(ThmFactoryControl.unitTargetStationID, Regs.TbCompe, 6, ref farr)

             && Modbus_Poll.modbus.ReadSingleUInt16(ThmFactoryControl.unitTargetStationID, 1464, ref readbuffer))
            {
                // The device returns pairs: even indices 0, 2 and 4 go to textC1..textC3, and the
                // odd partner of each goes to the matching "_1" box.
                textC1.Text = farr[0].ToString();
                textC2.Text = farr[2].ToString();
                textC3.Text = farr[4].ToString();

                textC1_1.Text = farr[1].ToString();
                textC2_1.Text = farr[3].ToString();
                textC3_1.Text = farr[5].ToString();
                // Only a word of exactly 1 counts as enabled; 0, 2 or any other value leaves the
                // radio unchecked. Tb_k_Enable is synced so the toggle handler below starts from
                // the device state.
                radio_k_En.Checked = (readbuffer == 1);
                Tb_k_Enable = radio_k_En.Checked;
                ThmFactoryControl.ctrlStatus = "Read Tb compe Successful";
                updateStatusLabel();
            }
            else
            {
                ThmFactoryControl.ctrlStatus = "Read Tb k Fail";
                updateStatusLabel();
            }
        }
        /// <summary>
        /// Asks for confirmation, then writes the pair (1546, TB_COMPE_OFFSET) to
        /// Regs.Main_Function. On success it re-reads the offset through ReadTbOffset so the
        /// display matches the device.
        /// </summary>
        private void butTbReset_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
            {
                return;
            }
            QueryBox q = new QueryBox("Reset", "Reset Tb Offset ?");
            q.ShowDialog();
            // A ReturnValue of 0 means the user declined, so nothing is written and the status
            // label is left as it was.
            if (q.ReturnValue == 0) { return; }
            ushort[] idata = new ushort[2];
            idata[0] = 1546;
            idata[1] = (ushort)eCALIBRATION_RESET.TB_COMPE_OFFSET;
            if (Modbus_Poll.modbus.WriteUInt16(ThmFactoryControl.unitTargetStationID, Regs.Main_Function, 2, idata))
            {
                ThmFactoryControl.ctrlStatus = "Tb Reset  Successful";
                ReadTbOffset();
            }
            else
            {
                ThmFactoryControl.ctrlStatus = "Tb Reset  Fail";
            }
            updateStatusLabel();
        }
        /// <summary>
        /// A RadioButton can't be unchecked by clicking it, so this handler flips the backing flag
        /// and sets Checked from it, which turns the radio into an on/off toggle.
        /// </summary>
        private void radio_k_En_Click(object sender, EventArgs e)
        {
            Tb_k_Enable = !Tb_k_Enable;
            radio_k_En.Checked = Tb_k_Enable;
        }


        /// <summary>
        /// Loads the shared word RH100Limite_Tb_T_State from 1888 and derives both switches from
        /// it: bit 0 (0x0001) drives switchButRH100Limite and bit 8 (0x0100) drives switchButTb_T.
        /// The two click handlers below edit this same field, so it should be loaded here first;
        /// otherwise a write can overwrite the other switch's bit with a stale value.
        /// </summary>
        private void readRH100LimiteTbToT()
        {
            if (!Modbus_Poll.modbus.IsOpen())
            {
                return;
            }
            if (Modbus_Poll.modbus.ReadSingleUInt16(ThmFactoryControl.unitTargetStationID, 1888, ref RH100Limite_Tb_T_State))
            {
                // Example: a word of 0x0101 turns both switches on, and 0x0100 turns on only
                // switchButTb_T.
                switchButRH100Limite.ActiveState = ((RH100Limite_Tb_T_State & 0x0001) == 0x0001);
                switchButTb_T.ActiveState = ((RH100Limite_Tb_T_State & 0x0100) == 0x0100);
            }
            else
            {
                switchButRH100Limite.ActiveState = false;
                switchButTb_T.ActiveState = false;
            }
        }

        /// <summary>
        /// Writes the shared word back to 1888 with bit 0 set or cleared, depending on the switch
        /// state the click left.
        /// </summary>
        private void switchButRH100Limite_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
            {
                return;
            }
            // Setting uses OR with 0x0001, so the high byte that holds the Tb_T bit stays
            // unchanged.
            if (switchButRH100Limite.ActiveState)
            {
                RH100Limite_Tb_T_State |= 0x0001;
                if (Modbus_Poll.modbus.WriteSingleUInt16(ThmFactoryControl.unitTargetStationID, 1888, RH100Limite_Tb_T_State))
                {
                    switchButRH100Limite.ActiveState = true;
                    ThmFactoryControl.ctrlStatus = "write Rh  Limite OFF Successful";
                }
                else
                {
                    ThmFactoryControl.ctrlStatus = "write Rh  Limite OFF Fail";
                }
            }
            else
            {
                // Clearing masks with 0xFF00, which clears the whole low byte, not just bit 0, and
                // keeps the high byte. Example: 0x0101 becomes 0x0100.
                RH100Limite_Tb_T_State &= 0xFF00;
                if (Modbus_Poll.modbus.WriteSingleUInt16(ThmFactoryControl.unitTargetStationID, 1888, RH100Limite_Tb_T_State))
                {
                    switchButRH100Limite.ActiveState = false;
                    ThmFactoryControl.ctrlStatus = "write Rh  Limite ON Successful";
                }
                else
                {
                    ThmFactoryControl.ctrlStatus = "write Rh  Limite ON Fail";
                }
            }
            updateStatusLabel();
        }

        /// <summary>
        /// Mirror of the RH handler for bit 8 of the same shared word at 1888.
        /// </summary>
        private void switchButTb_T_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
            {
                return;
            }
            if (switchButTb_T.ActiveState)
            {
                RH100Limite_Tb_T_State |= 0x0100;
                if (Modbus_Poll.modbus.WriteSingleUInt16(ThmFactoryControl.unitTargetStationID, 1888, RH100Limite_Tb_T_State))
                {
                    switchButTb_T.ActiveState = true;
                    ThmFactoryControl.ctrlStatus = "write Tb to T OFF Successful";
                }
                else
                {
                    ThmFactoryControl.ctrlStatus = "write Tb to T OFF Fail";
                }
            }
            else
            {
                // Masking with 0x00FF clears the whole high byte and keeps the low byte with the
                // RH bit. Example: 0x0101 becomes 0x0001.
                RH100Limite_Tb_T_State &= 0x00FF;
                if (Modbus_Poll.modbus.WriteSingleUInt16(ThmFactoryControl.unitTargetStationID, 1888, RH100Limite_Tb_T_State))
                {
                    switchButTb_T.ActiveState = false;
                    ThmFactoryControl.ctrlStatus = "write Tb to T ON Successful";
                }
                else
                {
                    ThmFactoryControl.ctrlStatus = "write Tb to T ON Fail";
                }
            }
            updateStatusLabel();
        }

        #region '========[ FOUNDATION CALIBRATION ]========'
        /// <summary>
        /// Asks for an RH offset and writes it as the pair (1281, offset × 100) to
        /// Regs.Main_Function. If the dialog is cancelled nothing is written, but the status label
        /// is still refreshed.
        /// </summary>
        private void but_RhOffset_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
            {
                return;
            }
            ThmFactoryControl.calInputx2 = false;
            ThmFactoryControl.calInputTitle = "RH offset";
            ThmFactoryControl.calInputQuantity[0] = "RH offset value";
            ThmFactoryControl.calInputQuantityUnit[0] = "%";
            FormInput f = new FormInput();
            f.ShowDialog();
            f.Dispose();
            if (!ThmFactoryControl.calCancel)
            {
                // The offset is sent in hundredths. Example: 1.25 % becomes 125.
                float temp = (float)ThmFactoryControl.calInputValue[0] * 100;
                ushort[] idata = new ushort[2];
                idata[0] = 1281;
                // Casting through short and then ushort keeps the two's-complement bit pattern for
                // negative offsets. Example: -0.5 → -50 → 0xFFCE (65486). The fraction is
                // truncated, and the value must stay within ±327.67 for the hundredths to fit 16
                // bits.
                idata[1] = (ushort)(short)temp;  // Offset* 100
                if (Modbus_Poll.modbus.WriteUInt16(ThmFactoryControl.unitTargetStationID, Regs.Main_Function, 2, idata))
                {
                    ThmFactoryControl.ctrlStatus = "RH offset  Successful";
                }
                else
                {
                    ThmFactoryControl.ctrlStatus = "RH offset  Fail";
                }
            }
            updateStatusLabel();
        }

        /// <summary>
        /// Same flow as the RH offset, but with function 1280 and a value in °C; the result is
        /// again hundredths as a 16-bit two's-complement word.
        /// </summary>
        private void but_TempOffset_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
            {
                return;
            }

            ThmFactoryControl.calInputx2 = false;
            ThmFactoryControl.calInputTitle = "Temp. offset";
            ThmFactoryControl.calInputQuantity[0] = "Temp. offset value";
            ThmFactoryControl.calInputQuantityUnit[0] = "°C";
            FormInput f = new FormInput();
            f.ShowDialog();
            f.Dispose();
            if (!ThmFactoryControl.calCancel)
            {
                float temp = (float)ThmFactoryControl.calInputValue[0] * 100;
                ushort[] idata = new ushort[2];
                idata[0] = 1280;
                idata[1] = (ushort)(short)temp;
                if (Modbus_Poll.modbus.WriteUInt16(ThmFactoryControl.unitTargetStationID, Regs.Main_Function, 2, idata))
                {
                    ThmFactoryControl.ctrlStatus = "Temp offset  Successful";
                }
                else
                {
                    ThmFactoryControl.ctrlStatus = "Temp offset  Fail";
                }
            }
            updateStatusLabel();
        }

        /// <summary>
        /// Writes the simulation enable word to Regs.SimulationFeq, then the simulated value as a
        /// float to 162. The text is parsed before anything is sent, so invalid input writes
        /// nothing.
        /// </summary>
        private void butSimulation_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
            {
                return;
            }
            // The enable state comes from the radio's Checked value, which
            // radioButSimulation_Click keeps equal to SimulationEnable.
            ushort simEnable = (ushort)(radioButSimulation.Checked ? 1 : 0);
            float cond;
            if (!float.TryParse(textSimulation.Text, out cond))
            {
                AckAction("Error", "The Input is an invalid number.");
                return;
            }
            if (Modbus_Poll.modbus.WriteSingleUInt16(ThmFactoryControl.unitTargetStationID, Regs.SimulationFeq, simEnable))
            {
                // The short pause separates the two transactions. If the first write succeeds and
                // the second fails, the enable word is already written even though the status
                // reports failure.
                System.Threading.Thread.Sleep(5);
                if (Modbus_Poll.modbus.WriteSingleFloat(ThmFactoryControl.unitTargetStationID, 162, cond))
                {
                    ThmFactoryControl.ctrlStatus = "Simulation Feq. Successful";
                    updateStatusLabel();
                    return;
                }
            }
            ThmFactoryControl.ctrlStatus = "Simulation Feq. Fail";
            updateStatusLabel();
        }
        #endregion

        #region '========[ Common CALIBRATION ]========'
        /// <summary>
        /// Delegates to output_write_config3.
        /// </summary>
        private void buttonRelayApply3_Click(object sender, EventArgs e)
        {
            output_write_config3();
        }

        /// <summary>
        /// Confirms, then writes the pair (1284, 0) to Regs.Main_Function to clear the RH offset.
        /// </summary>
        private void but_RhOffCler_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
            {
                return;
            }

            QueryBox q = new QueryBox("Reset", "Reset RH Offset ?");
            q.ShowDialog();
            if (q.ReturnValue == 0) { return; }
            // temp is always 0 here, so the second word sent is 0.
            float temp = 0.0f;
            ushort[] idata = new ushort[2];
            idata[0] = 1284;
            idata[1] = (ushort)temp;  // Offset* 100
            if (Modbus_Poll.modbus.WriteUInt16(ThmFactoryControl.unitTargetStationID, Regs.Main_Function, 2, idata))
            {
                ThmFactoryControl.ctrlStatus = "RH offset Cler Successful";
            }
            else
            {
                ThmFactoryControl.ctrlStatus = "RH offset Cler Fail";
            }
            updateStatusLabel();
        }

        /// <summary>
        /// Clears the temperature offset by writing (1546, TEMP_OFFSET). It uses the same function
        /// word as the Tb reset, but selects a different eCALIBRATION_RESET member.
        /// </summary>
        private void but_TempOffCler_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
            {
                return;
            }
            QueryBox q = new QueryBox("Reset", "Reset TEMP. Offset ?");
            q.ShowDialog();
            if (q.ReturnValue == 0) { return; }

            ushort[] idata = new ushort[2];
            idata[0] = 1546;
            idata[1] = (ushort)eCALIBRATION_RESET.TEMP_OFFSET;
            if (Modbus_Poll.modbus.WriteUInt16(ThmFactoryControl.unitTargetStationID, Regs.Main_Function, 2, idata))
            {
                ThmFactoryControl.ctrlStatus = "Temp. offset Cler Successful";
            }
            else
            {
                ThmFactoryControl.ctrlStatus = "Temp. offset Cler Fail";
            }
            updateStatusLabel();
        }
        #endregion

        //---------------------------------------------
        private void butSimLO_per_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
            {
                return;
            }
            float[] cond = new float[2];
            cond[0] = (float)Convert.ToDouble(textSimLO_pd.Text);
            cond[1] = (float)Convert.ToDouble(textSimLO_RH.Text);
            if (Modbus_Poll.modbus.WriteFloat(ThmFactoryControl.unitTargetStationID, Regs.Calib_DataRhLow, 2, cond))
            {
                System.Threading.Thread.Sleep(5);

                // The date is packed into 16 bits as (year − 2000) << 9 | month << 5 | day. The
                // two shifts leave 4 bits for the month (1–12), 5 bits for the day (1–31) and 7
                // bits for the year offset (0–127).
                DateTime cdt = DateTime.Now;
                ushort wtemp = (ushort)(cdt.Year - 2000);
                wtemp <<= 4;
                wtemp += (ushort)cdt.Month;
                wtemp <<= 5;
                wtemp += (ushort)cdt.Day;
                // Only a successful date write changes the status text. If it fails, the label is
                // refreshed but still shows the previous status.
                if (Modbus_Poll.modbus.WriteSingleUInt16(ThmFactoryControl.unitTargetStationID, Regs.calibrationDate, wtemp))
                {
                    ThmFactoryControl.ctrlStatus = "Low point ";
                }
                updateStatusLabel();
            }
        }
        //---------------------------------------------
        private void butTb_50temp_Click(object sender, EventArgs e)
        {
            // Computes the Tb coefficient k from four floats read at Regs.Calib_DataRhUp, the
            // standard humidity and temperature text boxes, and the board temperature the user
            // types in. It shows k in textC2 and then calls butWTk_Click.
            if (!Modbus_Poll.modbus.IsOpen())
            {
                return;
            }

            float[] rhPoints = new float[4];

            float X1 = 0;
            float k;
            float invalue = 0;

            float humValue = 0;

            if (Modbus_Poll.modbus.ReadFloat(ThmFactoryControl.unitTargetStationID, Regs.Calib_DataRhUp, 4, ref rhPoints))
            {
                ThmFactoryControl.calInputx2 = false;
                ThmFactoryControl.calInputTitle = "溫補計算高點50℃ 低點" + textBStandardTemp.Text + "℃";
                ThmFactoryControl.calInputQuantity[0] = "目前板溫度(Tb)顯示值";
                // StandardTemp is parsed before the dialog opens, so non-numeric text in
                // textBStandardTemp throws before anything is asked.
                StandardTemp = (float)Convert.ToDouble(textBStandardTemp.Text);

                ThmFactoryControl.calInputQuantity[1] = ThmFactoryControl.calInputValue[1].ToString("F2");
                ThmFactoryControl.calInputQuantityUnit[0] = "℃";
                FormInput f = new FormInput();
                f.ShowDialog();
                f.Dispose();
                if (!ThmFactoryControl.calCancel)
                {
                    invalue = (float)ThmFactoryControl.calInputValue[0];

                    humValue = (float)Convert.ToDouble(textBstdHum.Text);

                    // X1 is the period interpolated at the standard humidity and rounded to a
                    // whole number. Example: rhPoints {100, 20, 200, 80} at 50 % gives 150.
                    X1 = (float)Math.Round(CalculateInterpolation(humValue, rhPoints), 0);

                    // Example: currentPeriod 5200, X1 5000, input 50 °C and StandardTemp 25 °C
                    // give k = 200 / 25 = 8.00. If the input equals StandardTemp, the float
                    // division gives infinity or NaN instead of throwing.
                    k = (currentPeriod - X1) / (invalue - StandardTemp);

                    textC2.Text = k.ToString("F2");

                    ThmFactoryControl.ctrlStatus = "Tb calculate succ";

                    butWTk_Click(null, null);
                }
                else
                {

                    ThmFactoryControl.ctrlStatus = "Tb calculate fail";
                }
            }
            updateStatusLabel();
        }


        /// <summary>
        /// Linear interpolation through the points (fa[1], fa[0]) and (fa[3], fa[2]): x values are
        /// at odd indices and y values at even ones. fa needs at least four elements. If fa[3]
        /// equals fa[1], the slope becomes infinity or NaN.
        /// </summary>
        private float CalculateInterpolation(float invalue, float[] fa)
        {
            float rvalue = 0;
            float CalculateSlope;

            CalculateSlope = (fa[2] - fa[0]) / (fa[3] - fa[1]);
            rvalue = (invalue - fa[1]) * CalculateSlope + fa[0];

            return rvalue;
        }

        //------------------------------------------------------------


        private void butWriteTableRH_Click(object sender, EventArgs e)
        {
            // Collects the RH interpolation grid into one float block and writes it to
            // Regs.LINEAR2_2_input. The grid must have at least CALIB_POINT rows.
            if (!Modbus_Poll.modbus.IsOpen())
            {
                return;
            }
            ThmFactoryControl.ctrlStatus = "Write RH Calib  Table";
            // The layout holds all inputs first, then all outputs. Row i goes to cond[i] and
            // cond[i + CALIB_POINT], so with 10 points row 2 fills slots 2 and 12.
            float[] cond = new float[ThmFactoryControl.CALIB_POINT * 2];

            for (var i = 0; i < ThmFactoryControl.CALIB_POINT; i++)
            {
                if ((ObjectToString(dataGridViewInter2.Rows[i].Cells[0].Value) == "") && (ObjectToString(dataGridViewInter2.Rows[i].Cells[1].Value) == ""))
                {
                    // A row with both cells empty is sent as NaN, which marks an unused point. The
                    // local InterPointsInput2/Output2 buffers are updated too, whether or not the
                    // write later succeeds.
                    cond[i] = InterPointsInput2[i] = float.NaN;
                    cond[i + ThmFactoryControl.CALIB_POINT] = InterPointsOutput2[i] = float.NaN;
                }
                else
                {
                    cond[i] = InterPointsInput2[i] = (float)Convert.ToDouble(dataGridViewInter2.Rows[i].Cells[0].Value);
                    cond[i + ThmFactoryControl.CALIB_POINT] = InterPointsOutput2[i] = (float)Convert.ToDouble(dataGridViewInter2.Rows[i].Cells[1].Value);
                }
            }
            if (Modbus_Poll.modbus.WriteFloat(ThmFactoryControl.unitTargetStationID, Regs.LINEAR2_2_input, ThmFactoryControl.CALIB_POINT * 2, cond))
            {
                ThmFactoryControl.ctrlStatus = "Write RH Calib  Table Succ";
            }
            else
            {
                AckAction("ERROR", "RH Calib  Point Failed");
            }
            updateStatusLabel();
        }

        /// <summary>
        /// Same as the RH table writer, but for dataGridViewInter, the InterPoints*1 buffers and
        /// Regs.LINEAR1_2_input.
        /// </summary>
        private void butWriteTableT_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
            {
                return;
            }
            ThmFactoryControl.ctrlStatus = "Write Temp. Calib  Table";
            float[] cond = new float[ThmFactoryControl.CALIB_POINT * 2];
            for (var i = 0; i < ThmFactoryControl.CALIB_POINT; i++)
            {
                if ((ObjectToString(dataGridViewInter.Rows[i].Cells[0].Value) == "") && (ObjectToString(dataGridViewInter.Rows[i].Cells[1].Value) == ""))
                {
                    cond[i] = InterPointsInput1[i] = float.NaN;
                    cond[i + ThmFactoryControl.CALIB_POINT] = InterPointsOutput1[i] = float.NaN;
                }
                else
                {
                    cond[i] = InterPointsInput1[i] = (float)Convert.ToDouble(dataGridViewInter.Rows[i].Cells[0].Value);
                    cond[i + ThmFactoryControl.CALIB_POINT] = InterPointsOutput1[i] = (float)Convert.ToDouble(dataGridViewInter.Rows[i].Cells[1].Value);
                }
            }
            if (Modbus_Poll.modbus.WriteFloat(ThmFactoryControl.unitTargetStationID, Regs.LINEAR1_2_input, ThmFactoryControl.CALIB_POINT * 2, cond))
            {
                ThmFactoryControl.ctrlStatus = "Write Temp. Calib  Table Succ";
            }
            else
            {
                AckAction("ERROR", "Temp. Calib  Point Failed");
            }
            updateStatusLabel();
        }


        /// <summary>
        /// Upper-point counterpart of butSimLO_per_Click. It writes (textSimUP_pd, textSimUP_RH) to
        /// Regs.Calib_DataRhUp, which fills the first two of the four floats butTb_50temp_Click
        /// reads from there, and then stamps the same packed date.
        /// </summary>
        private void butSimUP_per_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
            {
                return;
            }
            float[] cond = new float[2];
            cond[0] = (float)Convert.ToDouble(textSimUP_pd.Text);
            cond[1] = (float)Convert.ToDouble(textSimUP_RH.Text);
            if (Modbus_Poll.modbus.WriteFloat(ThmFactoryControl.unitTargetStationID, Regs.Calib_DataRhUp, 2, cond))
            {
                System.Threading.Thread.Sleep(5);

                DateTime cdt = DateTime.Now;
                ushort wtemp = (ushort)(cdt.Year - 2000);
                wtemp <<= 4;
                wtemp += (ushort)cdt.Month;
                wtemp <<= 5;
                wtemp += (ushort)cdt.Day;
                if (Modbus_Poll.modbus.WriteSingleUInt16(ThmFactoryControl.unitTargetStationID, Regs.calibrationDate, wtemp))
                {
                    ThmFactoryControl.ctrlStatus = "Up point ";
                }
                updateStatusLabel();
            }
        }


        /// <summary>
        /// Sends the heater power through fts_factory_command(0xAA00, level). When the switch is
        /// active it sends the level from textBox_Tcomp_C1; otherwise it sends 0. If the port is
        /// closed, it returns without any status.
        /// </summary>
        private void switchButtonHeatOnOff_Click(object sender, EventArgs e)
        {
            if (Modbus_Poll.modbus.IsOpen())
            {
                float C1 = 0;
                if (float.TryParse(textBox_Tcomp_C1.Text, out C1))
                {
                    // Convert.ToUInt16 rounds a float to the nearest integer, with ties going to
                    // even (2.5 → 2), and throws OverflowException for values below 0 or above
                    // 65535.
                    ushort PowerLevel = Convert.ToUInt16(C1);

                    if (switchButtonHeatOnOff.ActiveState)
                    {
                        if (ThmFactoryControl.fts_factory_command(0xAA00, PowerLevel))
                        {
                            switchButtonHeatOnOff.ActiveState = true;
                            ThmFactoryControl.ctrlStatus = "Set Heater ON";
                        }
                        else
                        {
                            ThmFactoryControl.ctrlStatus = "Set Heater FAIL";
                        }
                    }
                    else
                    {
                        PowerLevel = 0;
                        if (ThmFactoryControl.fts_factory_command(0xAA00, PowerLevel))
                        {
                            switchButtonHeatOnOff.ActiveState = false;
                            ThmFactoryControl.ctrlStatus = "Set Heater OFF";
                        }
                        else
                        {
                            ThmFactoryControl.ctrlStatus = "Set Heater FAIL";
                        }
                    }
                    updateStatusLabel();
                }
                else
                {
                    MessageBox.Show("The Input is an invalid number.", "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }


        /// <summary>
        /// Same toggle pattern as radio_k_En_Click, so the simulation radio can be switched off by
        /// clicking it again.
        /// </summary>
        private void radioButSimulation_Click(object sender, EventArgs e)
        {
            SimulationEnable = !SimulationEnable;
            radioButSimulation.Checked = SimulationEnable;
        }



        /// <summary>
        /// Read-modify-write of bit 10 (0x0400) of Regs.outputMask. If the read fails, nothing is
        /// written, so the other mask bits are never overwritten with a guessed value.
        /// </summary>
        private void switchButTempCompensation_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
            {
                return;
            }
            ushort writeData = 0;
            if (!Modbus_Poll.modbus.ReadSingleUInt16(ThmFactoryControl.unitTargetStationID, Regs.outputMask, ref writeData))
            {
                ThmFactoryControl.ctrlStatus = "Write Temp. Compensation Fail";
                updateStatusLabel();
                return;
            }
            if (switchButTempCompensation.ActiveState)
            {
                // An active switch clears bit 10 and an inactive one sets it. Example: 0x0C00
                // becomes 0x0800 when cleared. unchecked is needed because ~(1 << 10) is the
                // negative int -1025, which doesn't fit a ushort in a constant expression
                // otherwise.
                writeData &= unchecked((ushort)~(1 << 10));
                if (Modbus_Poll.modbus.WriteSingleUInt16(ThmFactoryControl.unitTargetStationID, Regs.outputMask, writeData))
                {
                    switchButTempCompensation.ActiveState = true;
                    ThmFactoryControl.ctrlStatus = "Write Temp. Compensation Successful";
                }
                else
                {
                    ThmFactoryControl.ctrlStatus = "Write Temp. Compensation Fail";
                }
            }
            else
            {
                writeData |= (1 << 10);
                if (Modbus_Poll.modbus.WriteSingleUInt16(ThmFactoryControl.unitTargetStationID, Regs.outputMask, writeData))
                {
                    switchButTempCompensation.ActiveState = false;
                    ThmFactoryControl.ctrlStatus = "Write Temp. Compensation Successful";
                }
                else
                {
                    ThmFactoryControl.ctrlStatus = "Write Temp. Compensation Fail";
                }
            }
            updateStatusLabel();
        }

        /// <summary>
        /// Confirms, sends fts_factory_command(0x0402, 0xBC) to reset the RH table, clears the
        /// local table, redraws it and re-reads from the device. There is no IsOpen check before
        /// the command.
        /// </summary>
        private void buttonInterResetChart2_Click(object sender, EventArgs e)
        {
            QueryBox q = new QueryBox("Reset", "Reset RH Calib Tab?");
            q.ShowDialog();
            if (q.ReturnValue == 0) { return; }
            if (ThmFactoryControl.fts_factory_command(0x0402, 0xBC))
            {
                ThmFactoryControl.ctrlStatus = "RH. Calib Reset Tab OK";
            }
            else
            {
                ThmFactoryControl.ctrlStatus = "RH. Calib Reset Tab Fail";
            }
            // Clear All Item
            for (var i = 0; i < ThmFactoryControl.CALIB_POINT; i++)
            {
                // The local points are set to NaN and the count to zero whether or not the reset
                // command succeeded, so BufferToTable2 shows an empty grid until
                // buttonInterRead2_Click reloads it.
                InterPointsInput2[i] = InterPointsOutput2[i] = float.NaN;
            }
            InterPointsCount2 = 0;
            BufferToTable2();
            updateStatusLabel();
            buttonInterRead2_Click(null, null);
        }

        /// <summary>
        /// Checks the edited RH grid row and re-sorts the table. A row with exactly one empty cell
        /// gets an error such as "Input can not empty" and is not sorted. A row that is fully
        /// empty, or complete, clears any error and is sorted.
        /// </summary>
        private void dataGridViewInter2_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // _dgv_sorting2 is true only while TableSort2 runs, so any CellEndEdit raised during
            // sorting returns at once instead of sorting again.
            if (_dgv_sorting2) return;
            String Tx1 = ObjectToString(dataGridViewInter2.Rows[e.RowIndex].Cells[0].Value);
            String Tx2 = ObjectToString(dataGridViewInter2.Rows[e.RowIndex].Cells[1].Value);
            if (Tx1 == "" && Tx2 == "")
            {
                dataGridViewInter2.Rows[e.RowIndex].ErrorText = null;
                _dgv_sorting2 = true;
                this.TableSort2();
                _dgv_sorting2 = false;
                return;
            }
            string Except = "";
            int e_count = 0;
            if (Tx1 == "")
            {
                Except = "Input ";
                e_count++;
            }
            if (Tx2 == "")
            {
                Except += "Output ";
                e_count++;
            }
            if (e_count > 0)
            {
                Except += "can not empty";
                dataGridViewInter2.Rows[e.RowIndex].ErrorText = Except;
                return;
            }
            else
            {
                dataGridViewInter2.Rows[e.RowIndex].ErrorText = null;
            }
            _dgv_sorting2 = true;
            this.TableSort2();
            _dgv_sorting2 = false;
        }
        //---------------------------------------------------------------
        private void pressButTemp_Low_Click(object sender, EventArgs e)
        {
            // Asks for the lower temperature calibration point and writes it as signed hundredths
            // of a degree to Regs.CalibDataTLow.
            if (!Modbus_Poll.modbus.IsOpen())
            {
                return;
            }

            ThmFactoryControl.calInputx2 = false;
            ThmFactoryControl.calInputTitle = "Temp. Calibration";
            ThmFactoryControl.calInputQuantity[0] = "Temp. LOWER POINT";
            ThmFactoryControl.calInputQuantityUnit[0] = "°C";
            FormInput f = new FormInput();
            f.ShowDialog();
            f.Dispose();
            if (!ThmFactoryControl.calCancel)
            {
                // The ±327 bound keeps lowTemp × 100 within ±32700, which fits Int16. Values
                // outside it are rejected before any write.
                double lowTemp = Convert.ToDouble(ThmFactoryControl.calInputValue[0]);
                if (lowTemp > 327)
                {
                    ThmFactoryControl.ctrlStatus = "The upper temperature limit has been exceeded";
                    updateStatusLabel();
                    return;
                }
                if (lowTemp < -327)
                {
                    ThmFactoryControl.ctrlStatus = "The lower temperature limit has been exceeded";
                    updateStatusLabel();
                    return;
                }
                // Convert.ToInt16 rounds to the nearest integer, with ties to even. Example: 25.37
                // °C becomes 2537 and -12.34 °C becomes -1234.
                short writeValue = Convert.ToInt16(lowTemp * 100);

                if (Modbus_Poll.modbus.WriteSingleInt16(ThmFactoryControl.unitTargetStationID, Regs.CalibDataTLow, writeValue))
                {
                    ThmFactoryControl.ctrlStatus = "Set Low Temperature Calibration ";
                }
                else
                {
                    ThmFactoryControl.ctrlStatus = "Set Low Temperature Calibration FAIL";
                }
                updateStatusLabel();
            }
        }

        //---------------------------------------------------------------
        public bool ReadCalbiRH_Point(ref short[] farr)
        {
            // Reads the RH upper and lower calibration words as raw shorts, with no scaling, into
            // farr[0] and farr[1]. farr needs at least two elements, and it is left unchanged
            // unless both reads succeed. The 3 ms pause separates the two requests.
            bool rvalue = false;
            if (!Modbus_Poll.modbus.IsOpen()) { return rvalue; }

            short humUp = 0;
            short humLow = 0;
            if (Modbus_Poll.modbus.ReadSingleInt16(ThmFactoryControl.unitTargetStationID, Regs.CalibDataRhUp, ref humUp))
            {
                System.Threading.Thread.Sleep(3);
                if (Modbus_Poll.modbus.ReadSingleInt16(ThmFactoryControl.unitTargetStationID, Regs.CalibDataRhLow, ref humLow))
                {
                    farr[0] = humUp;
                    farr[1] = humLow;
                    rvalue = true;
                }
            }
            return rvalue;
        }

        /// <summary>
        /// Reads the upper and lower temperature points as signed hundredths and divides by 100,
        /// the inverse of pressButTemp_Low_Click. Example: a stored -1234 becomes -12.34. farr is
        /// written only when both reads succeed.
        /// </summary>
        public bool ReadCalbiTemp_Point(ref float[] farr)
        {
            bool rvalue = false;
            if (!Modbus_Poll.modbus.IsOpen()) { return rvalue; }

            short tempUp = 0;
            short tempLow = 0;
            if (Modbus_Poll.modbus.ReadSingleInt16(ThmFactoryControl.unitTargetStationID, Regs.CalibDataTUp, ref tempUp))
            {
                System.Threading.Thread.Sleep(3);
                if (Modbus_Poll.modbus.ReadSingleInt16(ThmFactoryControl.unitTargetStationID, Regs.CalibDataTLow, ref tempLow))
                {
                    // The short is stored in the float before dividing, so the division is done in
                    // float and the fraction is kept. Integer division would drop it.
                    farr[0] = tempUp;
                    farr[0] /= 100;
                    farr[1] = tempLow;
                    farr[1] /= 100;
                    rvalue = true;
                }
            }
            return rvalue;
        }


        /// <summary>
        /// When voltage is chosen, the range list is refilled with voltage_ranges. The selection is
        /// set again from OutputCfg2's stored limits, because clearing Items drops the previous
        /// selection.
        /// </summary>
        private void radioButtonVolt2_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonVolt2.Checked)
            {
                comboBoxAnalogRange2.Items.Clear();
                foreach (string s in voltage_ranges)
                {
                    comboBoxAnalogRange2.Items.Add(s);
                }
                comboBoxAnalogRange2.SelectedIndex = output_analogOutRange_to_idx(OutputCfg2.lowerOutRange, OutputCfg2.upperOutRange, 2);
            }
        }

        /// <summary>
        /// Current-mode counterpart: it refills the list with current_ranges and restores the
        /// selection from OutputCfg2 for channel 2.
        /// </summary>
        private void radioButtonCurr2_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonCurr2.Checked)
            {
                comboBoxAnalogRange2.Items.Clear();
                foreach (string s in current_ranges)
                {
                    comboBoxAnalogRange2.Items.Add(s);
                }
                comboBoxAnalogRange2.SelectedIndex = output_analogOutRange_to_idx(OutputCfg2.lowerOutRange, OutputCfg2.upperOutRange, 2);
            }
        }

        /// <summary>
        /// Puts a 12-bit voltage into bits 0–11 of buffer[idx] and keeps bits 12–15, which hold the
        /// top of the flow value. Example: 0xA123 with volt 0x1456 becomes 0xA456, since the volt
        /// is first masked to 0x456.
        /// </summary>
        private void calc_point_redefine_set_volt(ref ushort[] buffer, int idx, ushort volt)
        {
            ushort temp = buffer[idx];
            volt &= 0x0FFF;
            temp &= 0xF000;
            temp |= volt;
            buffer[idx] = temp;
        }

        /// <summary>
        /// Splits a 20-bit flow in two: bits 16–19 go into bits 12–15 of buffer[idx], and bits 0–15
        /// go into buffer[idx + half]. idx must be below half. Example: flow 0x5ABCD gives a top
        /// nibble of 0x5000 merged with the voltage bits, and 0xABCD in the second half. Flow bits
        /// above bit 19 are dropped.
        /// </summary>
        private void calc_point_redefine_set_flow(ref ushort[] buffer, int idx, uint flow)
        {
            int half = buffer.Length >> 1;
            ushort i = buffer[idx];
            ushort j = (ushort)(flow >> 0x04);
            j = (ushort)(j & 0xF000);
            i = (ushort)(i & 0x0FFF);
            i = (ushort)(i | j);
            buffer[idx] = i;
            buffer[idx + half] = (ushort)flow;
        }

        /// <summary>
        /// Inverse of calc_point_redefine_set_volt: it returns only the low 12 bits.
        /// </summary>
        private ushort calc_point_redefine_get_volt(ushort[] buffer, int idx)
        {
            return (ushort)(buffer[idx] & 0x0FFF);
        }

        /// <summary>
        /// Rebuilds the 20-bit flow: (0x5000 &lt;&lt; 4) = 0x50000, OR 0xABCD, gives back 0x5ABCD
        /// from the example above.
        /// </summary>
        private uint calc_point_redefine_get_flow(ushort[] buffer, int idx)
        {
            int half = buffer.Length >> 1;
            return (uint)((buffer[idx] & 0xF000) << 4) | buffer[idx + half];
        }

        // Get Configure Discription
        private void ReadInfoOriginalData()
        {
            ushort[] buffer1 = new ushort[22];
            ushort[] buffer2 = new ushort[42];
            Modbus_Poll.modbus.ReadUInt16(ThmFactoryControl.unitTargetStationID, Regs.OriginalVoltage, 22, ref buffer1);
            // Only the result of the second read decides whether buffer2 is walked. buffer2 is
            // indexed in two halves, so OriginalDataGroup2 must be at most 21 to stay within its
            // 42 words.
            bool rvalue = Modbus_Poll.modbus.ReadUInt16(ThmFactoryControl.unitTargetStationID, Regs.OriginalVoltageEx, 42, ref buffer2);
            int i = 0;
            int LoopCount = OriginalDataGroup;
            if (rvalue)
            {
                for (i = 0; i < OriginalDataGroup2; i++)
                {
                    LoopCount += 1;
                    if (buffer2[i] != 0 && (buffer2[i] == 0xFFFF))
                    {
                        ushort regAdr = buffer2[i + OriginalDataGroup2];
                    }
                }
            }
        }

        private bool CheckInfoOriginalData()
        {
            return true;
        }

        /**
         * ----------------------------------------------------------
         * Action on the measurement interface ( Output & Analog out)
         * ----------------------------------------------------------
         */
        private void output_quantity_init(ushort mask)
        {
            // Fills the three output-group combo boxes from output_unit_list, leaving out its last
            // entry, and sets the UI-to-firmware index maps. Here j always equals i, so both maps
            // are identity for 0..count_items−2, and their final slot stays at the default 0.
            int count_items = output_unit_list.Length;
            output_quantity_mask = mask;
            output_quantity_index_fw_to_ui = new int[count_items];
            output_quantity_index_ui_to_fw = new int[count_items];
            comboBoxOutGroup1.Items.Clear();
            comboBoxOutGroup2.Items.Clear();
            comboBoxOutGroup3.Items.Clear();
            for (int i = 0, j = 0; i < (count_items - 1); i++)
            {
                output_quantity_index_ui_to_fw[j] = i;
                output_quantity_index_fw_to_ui[i] = j;
                comboBoxOutGroup1.Items.Add(output_unit_list[i]);
                comboBoxOutGroup2.Items.Add(output_unit_list[i]);
                comboBoxOutGroup3.Items.Add(output_unit_list[i]);
                j++;
                mask >>= 1;
            }

            // Channel 1 analog-range and alarm controls are shown only when unitEnableOutput1 is
            // set. Channel 2 below follows unitEnableOutput2, and both alarm checkboxes start
            // unchecked.
            radioButtonVolt1.Visible = radioButtonCurr1.Visible =
            labelAnalogRange1.Visible = comboBoxAnalogRange1.Visible =
            checkBoxAlarmEnable1.Visible = ThmFactoryControl.unitEnableOutput1;

            labelUpperPoint1.Visible = numericUpDownSwitchUpper1.Visible =
            labelLowerPoint1.Visible = numericUpDownSwitchLower1.Visible =
            labelUpperLevel1.Visible = numericUpDownLevelUpper1.Visible =
            labelLowerLevel1.Visible = numericUpDownLevelLower1.Visible = ThmFactoryControl.unitEnableOutput1;
            checkBoxAlarmEnable1.Checked = false;

            radioButtonVolt2.Visible = radioButtonCurr2.Visible =
            labelAnalogRange2.Visible = comboBoxAnalogRange2.Visible =
            checkBoxAlarmEnable2.Visible = ThmFactoryControl.unitEnableOutput2;

            labelUpperPoint2.Visible = numericUpDownSwitchUpper2.Visible =
            labelLowerPoint2.Visible = numericUpDownSwitchLower2.Visible =
            labelUpperLevel2.Visible = numericUpDownLevelUpper2.Visible =
            labelLowerLevel2.Visible = numericUpDownLevelLower2.Visible = ThmFactoryControl.unitEnableOutput2;
            checkBoxAlarmEnable2.Checked = false;
        }

        /// <summary>
        /// Returns the raw lower or upper analog-output limit for channel 1 or 2. It takes the
        /// value from the voltage or current range table chosen by that channel's Volt radio, at
        /// the combo's selected index. Any other channel returns 0. The combo must have a
        /// selection, because an index of -1 is out of range for these arrays.
        /// </summary>
        private ushort output_ui_to_analogOutRange(bool UpperLimit, int Channel)
        {
            ushort rvalue = 0;
            if (Channel == 1)
            {
                if (radioButtonVolt1.Checked)
                {
                    if (UpperLimit)
                    {
                        rvalue = voltage_ranges_max[comboBoxAnalogRange1.SelectedIndex];
                    }
                    else
                    {
                        rvalue = voltage_ranges_min[comboBoxAnalogRange1.SelectedIndex];
                    }
                }
                else
                {
                    if (UpperLimit)
                    {
                        rvalue = current_ranges_max[comboBoxAnalogRange1.SelectedIndex];
                    }
                    else
                    {
                        rvalue = current_ranges_min[comboBoxAnalogRange1.SelectedIndex];
                    }
                }
            }
            else if (Channel == 2)
            {
                if (radioButtonVolt2.Checked)
                {
                    if (UpperLimit)
                    {
                        rvalue = voltage_ranges_max[comboBoxAnalogRange2.SelectedIndex];
                    }
                    else
                    {
                        rvalue = voltage_ranges_min[comboBoxAnalogRange2.SelectedIndex];
                    }
                }
                else
                {
                    if (UpperLimit)
                    {
                        rvalue = current_ranges_max[comboBoxAnalogRange2.SelectedIndex];
                    }
                    else
                    {
                        rvalue = current_ranges_min[comboBoxAnalogRange2.SelectedIndex];
                    }
                }
            }
            return rvalue;
        }
    }
}
