/*
 * The About box: the program's name and version, and a password box. OK with the factory
 * password sets ThmFactoryControl.factoryModeEnabled; OK with the admin password sets
 * ThmFactoryControl.adminEnabled and factory mode too. Any other entry changes nothing. The
 * caller (aaboutToolStripMenuItem_Click) reads those flags after the box closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DPM
{
    public class AboutBox : Form
    {
        private Label labelProductName;
        private Label labelVersion;
        private Label labelPassword;
        private TextBox textBoxPassword;
        private Button buttonOK;

        /// <summary>
        /// InitializeComponent must run first because it creates the labels that the next lines
        /// fill; the name and version come from the application's assembly attributes.
        /// </summary>
        public AboutBox()
        {
            this.InitializeComponent();
            this.Text = "About " + Application.ProductName;
            this.labelProductName.Text = Application.ProductName;
            this.labelVersion.Text = "Version " + Application.ProductVersion;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            string password = this.textBoxPassword.Text;
            // Admin is tested before factory, so an entry equal to the admin password gets both
            // flags. The comparison is ordinal and case-sensitive, and this code only ever sets
            // the flags, so a later wrong entry keeps access already granted.
            if (password == ThmFactoryControl.ADMIN_PASSWORD)
            {
                ThmFactoryControl.adminEnabled = true;
                ThmFactoryControl.factoryModeEnabled = true;
            }
            else if (password == ThmFactoryControl.FACTORY_PASSWORD)
            {
                ThmFactoryControl.factoryModeEnabled = true;
            }
            // Enter reaches this handler too, through AcceptButton.
            this.Close();
        }

        private void InitializeComponent()
        {
            this.labelProductName = new Label();
            this.labelVersion = new Label();
            this.labelPassword = new Label();
            this.textBoxPassword = new TextBox();
            this.buttonOK = new Button();
            this.SuspendLayout();
            // 
            // labelProductName
            // 
            this.labelProductName.AutoSize = true;
            this.labelProductName.Font = new Font("Tahoma", 14.25F, FontStyle.Bold);
            this.labelProductName.Location = new Point(20, 20);
            this.labelProductName.Name = "labelProductName";
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Font = new Font("Tahoma", 10F);
            this.labelVersion.Location = new Point(20, 55);
            this.labelVersion.Name = "labelVersion";
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Font = new Font("Tahoma", 10F);
            this.labelPassword.Location = new Point(20, 98);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Text = "Password";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Font = new Font("Tahoma", 10F);
            this.textBoxPassword.Location = new Point(110, 95);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new Size(170, 24);
            this.textBoxPassword.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Font = new Font("Tahoma", 10F);
            this.buttonOK.Location = new Point(290, 92);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(80, 30);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // AboutBox
            // 
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new Size(390, 140);
            this.Controls.Add(this.labelProductName);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
