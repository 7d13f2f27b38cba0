/*
 * The value-entry dialog of the calibration buttons. The caller fills ThmFactoryControl's
 * calInputTitle, calInputQuantity[] (the labels), calInputQuantityUnit[] (the units) and
 * calInputx2 (two values instead of one) and then shows it modal. OK parses each entry into
 * ThmFactoryControl.calInputValue[] and clears calCancel; an entry that is not a number is
 * refused and the dialog stays. Cancel, Escape or closing the window leave calCancel true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DPM.Calib
{
    public class FormInput : Form
    {
        private Label labelTitle;
        private Label[] labelQuantity;
        private TextBox[] textBoxValue;
        private Label[] labelUnit;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// One value, or two when calInputx2 is set.
        /// </summary>
        private int valueCount;

        public FormInput()
        {
            // Must be set before InitializeComponent, which sizes the control arrays and lays out
            // the rows from it; set later, no entry rows would be built.
            this.valueCount = ThmFactoryControl.calInputx2 ? 2 : 1;
            this.InitializeComponent();

            // Until OK succeeds the input counts as cancelled, so closing the window any other
            // way leaves the caller with calCancel true.
            ThmFactoryControl.calCancel = true;

            this.Text = ThmFactoryControl.calInputTitle;
            this.labelTitle.Text = ThmFactoryControl.calInputTitle;
            // Reads the first valueCount entries of calInputQuantity and calInputQuantityUnit, so
            // with calInputx2 set both arrays need at least two elements.
            for (int i = 0; i < this.valueCount; i++)
            {
                this.labelQuantity[i].Text = ThmFactoryControl.calInputQuantity[i];
                this.labelUnit[i].Text = ThmFactoryControl.calInputQuantityUnit[i];
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Every entry is parsed into a local array before any is stored, so a bad second value
            // leaves calInputValue exactly as it was.
            double[] values = new double[this.valueCount];
            for (int i = 0; i < this.valueCount; i++)
            {
                // Parsing follows the current culture's number format, as the other entry
                // boxes of the program do.
                if (!double.TryParse(this.textBoxValue[i].Text, out values[i]))
                {
                    MessageBox.Show("INVALID VALUE");
                    // Focus and select the refused entry so that typing replaces it; returning
                    // keeps the dialog open with calCancel still true.
                    this.textBoxValue[i].Focus();
                    this.textBoxValue[i].SelectAll();
                    return;
                }
            }
            for (int i = 0; i < this.valueCount; i++)
            {
                ThmFactoryControl.calInputValue[i] = values[i];
            }
            ThmFactoryControl.calCancel = false;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            ThmFactoryControl.calCancel = true;
            this.Close();
        }

        /// <summary>
        /// Row i sits at y = 60 + 45·i, and the buttons sit 15 pixels below the last row: one value
        /// puts them at y = 120 in a client area 180 high, two put them at 165 in one 225 high. Tab
        /// order runs through the entry boxes, then OK, then Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            Font font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.labelTitle = new Label();
            this.labelQuantity = new Label[this.valueCount];
            this.textBoxValue = new TextBox[this.valueCount];
            this.labelUnit = new Label[this.valueCount];
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new Font("Tahoma", 14.25F, FontStyle.Bold);
            this.labelTitle.Location = new Point(20, 15);
            this.labelTitle.Name = "labelTitle";
            this.Controls.Add(this.labelTitle);
            // 
            // one row per value: label, entry box, unit
            // 
            for (int i = 0; i < this.valueCount; i++)
            {
                int y = 60 + i * 45;

                this.labelQuantity[i] = new Label();
                this.labelQuantity[i].Font = font;
                this.labelQuantity[i].Location = new Point(20, y + 4);
                this.labelQuantity[i].Name = "labelQuantity" + (i + 1);
                this.labelQuantity[i].Size = new Size(230, 25);
                this.labelQuantity[i].TextAlign = ContentAlignment.MiddleLeft;

                this.textBoxValue[i] = new TextBox();
                this.textBoxValue[i].Font = font;
                this.textBoxValue[i].Location = new Point(255, y);
                this.textBoxValue[i].Name = "textBoxValue" + (i + 1);
                this.textBoxValue[i].Size = new Size(130, 27);
                this.textBoxValue[i].TabIndex = i;

                this.labelUnit[i] = new Label();
                this.labelUnit[i].AutoSize = true;
                this.labelUnit[i].Font = font;
                this.labelUnit[i].Location = new Point(395, y + 4);
                this.labelUnit[i].Name = "labelUnit" + (i + 1);

                this.Controls.Add(this.labelQuantity[i]);
                this.Controls.Add(this.textBoxValue[i]);
                this.Controls.Add(this.labelUnit[i]);
            }
            int buttonY = 60 + this.valueCount * 45 + 15;
            // 
            // buttonOK
            // 
            this.buttonOK.Font = font;
            this.buttonOK.Location = new Point(90, buttonY);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(130, 40);
            this.buttonOK.TabIndex = this.valueCount;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Font = font;
            this.buttonCancel.Location = new Point(250, buttonY);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(130, 40);
            this.buttonCancel.TabIndex = this.valueCount + 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // FormInput
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(470, buttonY + 60);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormInput";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
