/*
 * A small acknowledge box: a title, a message and an OK button. Callers show it modal
 * (ShowDialog) or modeless (Show); OK or Enter or Escape closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DPM
{
    public class AckBox : Form
    {
        private Label labelMessage;
        private Button buttonOK;

        public AckBox(string title, string message)
        {
            this.InitializeComponent();
            this.Text = title;
            this.labelMessage.Text = message;

            // The label wraps at its maximum width; the form is sized around it.
            Size textSize = this.labelMessage.PreferredSize;
            // The width is the wider of label and button plus 40, 20 on each side. With
            // MaximumSize capping the label at 400, the form is at most 440 wide; a 300-pixel
            // message gives 340 and puts the 90-pixel button at x = 125.
            int width = Math.Max(textSize.Width, this.buttonOK.Width) + 40;
            this.buttonOK.Location = new Point((width - this.buttonOK.Width) / 2, 20 + textSize.Height + 20);
            // The client area ends 15 pixels below the button, which sits 20 pixels below the
            // text.
            this.ClientSize = new Size(width, this.buttonOK.Bottom + 15);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.labelMessage = new Label();
            this.buttonOK = new Button();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Font = new Font("Tahoma", 10F);
            this.labelMessage.Location = new Point(20, 20);
            this.labelMessage.MaximumSize = new Size(400, 0);
            this.labelMessage.Name = "labelMessage";
            // 
            // buttonOK
            // 
            this.buttonOK.Font = new Font("Tahoma", 10F);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(90, 30);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // AckBox
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonOK;
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AckBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
