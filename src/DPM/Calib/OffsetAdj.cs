/*
 * Takes a reference value typed by the user and writes an offset command to register 0x0300 of the
 * station in ThmFactoryControl.unitTargetStationID over Modbus. The sign of calInputValue[0]
 * chooses the frame. A negative value sends code 517 and the entry times 1000 as one unsigned
 * word; otherwise code 518 and the entry times calInputValue[0] go out as a 32-bit float in two
 * words. The form stays open on a parse error and closes after any write attempt.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace DPM.Calib
{
  public class OffsetAdj : Form
  {
    private System.ComponentModel.IContainer components;
    private TextBox textBoxTitle;
    private TextBox textBoxValue;
    private Label labelUnit;
    private Button buttonSet;
    private Button buttonClose;

    public OffsetAdj()
    {
      this.InitializeComponent();
    }

    private void Offset_Load(object sender, EventArgs e)
    {
      this.labelUnit.Text = ThmFactoryControl.calInputQuantityUnit[0];
    }


    private void buttonSet_Click(object sender, EventArgs e)
    {
      double entered = 0;
      // case of string format problem
      if (!double.TryParse(this.textBoxValue.Text, out entered))
      {
        MessageBox.Show("INVALID VALUE");
        return;
      }
      if (ThmFactoryControl.calInputValue[0] < 0)
      {
        ushort[] command = new ushort[2];
        command[0] = 517; // 0x0205

        try
        {
          // Convert.ToUInt16 rounds and throws below 0 or above 65535, so 12.3456 is sent as
          // 12346, while -1 or 70 are rejected.
          command[1] = Convert.ToUInt16(entered * 1000);
        }
        catch (Exception)
        {
          MessageBox.Show("INVALID VALUE");
          return;
        }

        if (!Modbus_Poll.modbus.WriteUInt16(ThmFactoryControl.unitTargetStationID, Regs.Main_Function, 2, command))
        {
          MessageBox.Show("SET OFFSET ERROR");
        }
      }
      else
      {
        Single offset;
        try
        {
          offset = Convert.ToSingle(entered * ThmFactoryControl.calInputValue[0]);
        }
        catch (Exception)
        {
          MessageBox.Show("INVALID VALUE");
          return;
        }
        byte[] offsetBytes = BitConverter.GetBytes(offset);
        ushort[] command = new ushort[3];
        
        command[0] = 518; // 0x0206
        // Word 1 takes bytes 0 and 1 of the float and word 2 takes bytes 2 and 3; for example,
        // 1.0f (0x3F800000) gives 0x0000 and then 0x3F80.
        command[1] = (ushort)((offsetBytes[1] << 8) | offsetBytes[0]);
        command[2] = (ushort)((offsetBytes[3] << 8) | offsetBytes[2]);

        if (!Modbus_Poll.modbus.WriteUInt16(ThmFactoryControl.unitTargetStationID, Regs.Main_Function, 3, command))
        {
          MessageBox.Show("SET OFFSET ERROR");
        }
      }
      // This is reached after a failed write too, once its message has been dismissed.
      this.Close();
    }

    private void buttonClose_Click(object sender, EventArgs e)
    {
      this.Close();
    }
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.textBoxTitle = new System.Windows.Forms.TextBox();
      this.textBoxValue = new System.Windows.Forms.TextBox();
      this.labelUnit = new System.Windows.Forms.Label();
      this.buttonSet = new System.Windows.Forms.Button();
      this.buttonClose = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // textBoxTitle
      // 
      this.textBoxTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textBoxTitle.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold);
      this.textBoxTitle.Location = new System.Drawing.Point(25, 32);
      this.textBoxTitle.Multiline = true;
      this.textBoxTitle.Name = "textBoxTitle";
      this.textBoxTitle.ReadOnly = true;
      this.textBoxTitle.Size = new System.Drawing.Size(278, 39);
      this.textBoxTitle.TabIndex = 1;
      this.textBoxTitle.TabStop = false;
      this.textBoxTitle.Text = "Please input standard value";
      // 
      // textBoxValue
      // 
      this.textBoxValue.Font = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Bold);
      this.textBoxValue.Location = new System.Drawing.Point(309, 21);
      this.textBoxValue.Name = "textBoxValue";
      this.textBoxValue.Size = new System.Drawing.Size(126, 40);
      this.textBoxValue.TabIndex = 2;
      this.textBoxValue.Text = "0";
      // 
      // labelUnit
      // 
      this.labelUnit.AutoSize = true;
      this.labelUnit.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold);
      this.labelUnit.Location = new System.Drawing.Point(452, 32);
      this.labelUnit.Name = "labelUnit";
      this.labelUnit.Size = new System.Drawing.Size(33, 23);
      this.labelUnit.TabIndex = 3;
      this.labelUnit.Text = "%";
      // 
      // buttonSet
      // 
      this.buttonSet.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold);
      this.buttonSet.Location = new System.Drawing.Point(25, 100);
      this.buttonSet.Name = "buttonSet";
      this.buttonSet.Size = new System.Drawing.Size(208, 70);
      this.buttonSet.TabIndex = 4;
      this.buttonSet.Text = "SET";
      this.buttonSet.UseVisualStyleBackColor = true;
      this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);
      // 
      // buttonClose
      // 
      this.buttonClose.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold);
      this.buttonClose.Location = new System.Drawing.Point(293, 100);
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.Size = new System.Drawing.Size(208, 70);
      this.buttonClose.TabIndex = 5;
      this.buttonClose.Text = "CLOSE";
      this.buttonClose.UseVisualStyleBackColor = true;
      this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
      // 
      // OffsetAdj
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(543, 194);
      this.ControlBox = false;
      this.Controls.Add(this.buttonClose);
      this.Controls.Add(this.buttonSet);
      this.Controls.Add(this.labelUnit);
      this.Controls.Add(this.textBoxValue);
      this.Controls.Add(this.textBoxTitle);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "OffsetAdj";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Offset";
      this.Load += new System.EventHandler(this.Offset_Load);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
