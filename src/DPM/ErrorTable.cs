/*
 * Builds an editable grid of lower and upper error limits, one row for each of 14 output, input
 * and resistance ranges, and writes accepted values into the shared
 * ThmFactoryControl.factoryTestErrorLower_Default and factoryTestErrorUpper_Default arrays, and
 * through the main form into the INI file [ErrTlb]. The
 * constructor places header labels in fixed LABEL_W by LABEL_H cells and then creates 28 text
 * boxes filled from those arrays. On SAVE, every box is parsed into local arrays first, so the
 * shared arrays are overwritten only when all 28 entries parse. One bad entry leaves every limit
 * unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;



namespace DPM
{
  public class ErrorTable : Form
  {
    private const int MARGIN_X = 10;
    private const int MARGIN_Y = 10;
    private const int LABEL_W = 85;
    private const int LABEL_H = 30;
    private const int TEXTBOX_W = 60;
    private const int TEXTBOX_H = 20;
    private const int TEXTBOX_COUNT_X = 2;
    private const int TEXTBOX_COUNT_Y = 14;
    private System.ComponentModel.IContainer components;
    private Button buttonErrTlb_SAVE;
    private Button buttonErrTlb_CANCEL;
    /// <summary>
    /// Boxes are stored row by row as k = 2 * i + j, so even indices hold lower limits and odd
    /// indices hold upper limits; for example, row 3 lower is Tbx[6].
    /// </summary>
    private TextBox[] Tbx = new TextBox[TEXTBOX_COUNT_Y * TEXTBOX_COUNT_X];

    public ErrorTable()
    {

      this.InitializeComponent();
      // The size must be set before the buttons are placed, because their positions at the end of
      // the constructor are computed from ClientSize.
      this.ClientSize = new Size(530, 480 + this.buttonErrTlb_CANCEL.Size.Height);
      AddLabel(0, 1, "Quantity");
      AddLabel(0, 2, "Range");
      AddLabel(0, 3, "Connection");
      AddLabel(0, 4, "Lower(%)");
      AddLabel(0, 5, "Upper(%)");

      AddLabel(1, 0, "AO");
      AddLabel(1, 1, "Curr");
      AddLabel(2, 1, "Volt");
      AddLabel(3, 1, "Curr RB");

      AddLabel(4, 0, "AI");
      AddLabel(4, 1, "Curr");
      AddLabel(5, 1, "Volt");

      AddLabel(6, 1, "Ω");
      AddLabel(6, 2, "0..15KΩ");
      AddLabel(6, 3, "2W");
      AddLabel(7, 3, "3W");
      AddLabel(8, 3, "4W");

      AddLabel(9, 2, "0..7.5KΩ");
      AddLabel(9, 3, "2W");
      AddLabel(10, 3, "3W");
      AddLabel(11, 3, "4W");

      AddLabel(12, 2, "0..350Ω");
      AddLabel(12, 3, "2W");
      AddLabel(13, 3, "3W");
      AddLabel(14, 3, "4W");


      for (int i = 0, k = 0 ; i < TEXTBOX_COUNT_Y ; i++)
      {
        for (int j = 0 ; j < TEXTBOX_COUNT_X ; j++, k++)
        {
          // Boxes start at label column 4, under the "Lower(%)" and "Upper(%)" headers, and one
          // row down because row 0 holds the headers; for example, i = 0, j = 1 gives x = 10 + 5 *
          // 85 = 435 and y = 40.
          int x = MARGIN_X + (j + 4) * LABEL_W;
          int y = MARGIN_Y + (i + 1) * LABEL_H;
          double limit = j == 0
            ? ThmFactoryControl.factoryTestErrorLower_Default[i]
            : ThmFactoryControl.factoryTestErrorUpper_Default[i];

          Tbx[k] = new TextBox();
          Tbx[k].Location = new Point(x, y);
          Tbx[k].Size = new Size(TEXTBOX_W, TEXTBOX_H);
          // Values are shown rounded to two decimals, so saving without edits writes the rounded
          // values back.
          Tbx[k].Text = limit.ToString("F2");
          Tbx[k].TabIndex = k;
          Controls.Add(Tbx[k]);
        }
      }
      // The spare width is split into three equal gaps: left of SAVE, between the buttons, and
      // right of CANCEL; with a width of 530 and two 123-pixel buttons, gap = 94.
      int gap = (this.ClientSize.Width - this.buttonErrTlb_CANCEL.Size.Width - this.buttonErrTlb_SAVE.Size.Width ) / 3;
      int buttonY = this.ClientSize.Height - MARGIN_Y - this.buttonErrTlb_CANCEL.Size.Height;
      this.buttonErrTlb_SAVE.Location = new Point(gap, buttonY);
      this.buttonErrTlb_CANCEL.Location = new Point( 2 * gap + this.buttonErrTlb_SAVE.Size.Width, buttonY);
    }
    /// <summary>
    /// The row and column are cell indices, not pixels; for example, row 6 and column 2 land at
    /// (180, 190).
    /// </summary>
    void AddLabel(int row, int column, string text)
    {
      Label label = new Label();
      int x = MARGIN_X + column * LABEL_W;
      int y = MARGIN_Y + row * LABEL_H;
      label.Location = new Point(x, y);
      label.Size = new Size(LABEL_W, LABEL_H);
      label.Text = text;
      Controls.Add(label);
    }

    private void buttonErrTlb_CANCEL_Click(object sender, EventArgs e)
    {
      Close();
    }

    /// <summary>
    /// The first pass only validates and collects; the second pass commits, so a failure in the
    /// first pass returns before anything shared changes.
    /// </summary>
    private void buttonErrTlb_SAVE_Click(object sender, EventArgs e)
    {
      double[] lower = new double[TEXTBOX_COUNT_Y];
      double[] upper = new double[TEXTBOX_COUNT_Y];

      for (int i = 0, k = 0 ; i < TEXTBOX_COUNT_Y ; i++)
      {
        for (int j = 0 ; j < TEXTBOX_COUNT_X ; j++, k++)
        {
          double d = 0;
          // Parsing follows the current culture's number format, which is also the format the
          // boxes were filled with.
          if (double.TryParse(Tbx[k].Text, out d))
          {
            if (j == 0)
            {
              lower[i] = d;

            }
            else
            {
              upper[i] = d;
            }
          }
          else
          {
            AckBox ack = new AckBox("Error", "Invalid Number, Value Not Save");
            ack.Show();
            return;
          }
        }
      }
      // Each row writes its lower limit when j is 0 and its upper limit when j is 1, so both
      // arrays are replaced completely.
      for (int i = 0, k = 0 ; i < TEXTBOX_COUNT_Y ; i++)
      {
        for (int j = 0 ; j < TEXTBOX_COUNT_X ; j++, k++)
        {
          if (j == 0)
          {
            ThmFactoryControl.factoryTestErrorLower_Default[i] = lower[i];
          }
          else
          {
            ThmFactoryControl.factoryTestErrorUpper_Default[i] = upper[i];
          }
        }
      }
      ((FormMain)ThmFactoryControl.objectFormMain).ini_write_AutoTest_ErrTable_all();

    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The button positions and form size set here are overwritten by the constructor's layout code
    /// after this runs.
    /// </summary>
    private void InitializeComponent()
    {
      this.buttonErrTlb_SAVE = new System.Windows.Forms.Button();
      this.buttonErrTlb_CANCEL = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // buttonErrTlb_SAVE
      // 
      this.buttonErrTlb_SAVE.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.buttonErrTlb_SAVE.Location = new System.Drawing.Point(12, 183);
      this.buttonErrTlb_SAVE.Name = "buttonErrTlb_SAVE";
      this.buttonErrTlb_SAVE.Size = new System.Drawing.Size(123, 51);
      this.buttonErrTlb_SAVE.TabIndex = 0;
      this.buttonErrTlb_SAVE.Text = "SAVE";
      this.buttonErrTlb_SAVE.UseVisualStyleBackColor = true;
      this.buttonErrTlb_SAVE.Click += new System.EventHandler(this.buttonErrTlb_SAVE_Click);
      // 
      // buttonErrTlb_CANCEL
      // 
      this.buttonErrTlb_CANCEL.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.buttonErrTlb_CANCEL.Location = new System.Drawing.Point(154, 183);
      this.buttonErrTlb_CANCEL.Name = "buttonErrTlb_CANCEL";
      this.buttonErrTlb_CANCEL.Size = new System.Drawing.Size(123, 51);
      this.buttonErrTlb_CANCEL.TabIndex = 1;
      this.buttonErrTlb_CANCEL.Text = "CANCEL";
      this.buttonErrTlb_CANCEL.UseVisualStyleBackColor = true;
      this.buttonErrTlb_CANCEL.Click += new System.EventHandler(this.buttonErrTlb_CANCEL_Click);
      // 
      // ErrorTable
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 19F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(307, 246);
      this.Controls.Add(this.buttonErrTlb_CANCEL);
      this.Controls.Add(this.buttonErrTlb_SAVE);
      this.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Margin = new System.Windows.Forms.Padding(4);
      this.Name = "ErrorTable";
      this.Text = "Error Table";
      this.ResumeLayout(false);

    }
  }
}
