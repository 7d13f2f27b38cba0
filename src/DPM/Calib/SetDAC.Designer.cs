namespace DPM.Calib
{
    partial class SetDAC
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numericUpDownVolt5 = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.numericUpDownVolt4 = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.numericUpDownVolt3 = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numericUpDownVolt2 = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDownVolt1 = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.numericUpDownCurr5 = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.numericUpDownCurr4 = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.numericUpDownCurr3 = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.numericUpDownCurr2 = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.numericUpDownCurr1 = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.buttonSetDAC_Save = new System.Windows.Forms.Button();
            this.buttonSetDAC_Cancel = new System.Windows.Forms.Button();
            this.buttonSetDAC_Reset = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer( this.components );
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownVolt5 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownVolt4 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownVolt3 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownVolt2 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownVolt1 ) ).BeginInit();
            this.groupBox2.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownCurr5 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownCurr4 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownCurr3 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownCurr2 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownCurr1 ) ).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add( this.numericUpDownVolt5 );
            this.groupBox1.Controls.Add( this.label5 );
            this.groupBox1.Controls.Add( this.numericUpDownVolt4 );
            this.groupBox1.Controls.Add( this.label4 );
            this.groupBox1.Controls.Add( this.numericUpDownVolt3 );
            this.groupBox1.Controls.Add( this.label3 );
            this.groupBox1.Controls.Add( this.numericUpDownVolt2 );
            this.groupBox1.Controls.Add( this.label1 );
            this.groupBox1.Controls.Add( this.numericUpDownVolt1 );
            this.groupBox1.Controls.Add( this.label2 );
            this.groupBox1.Location = new System.Drawing.Point(12, 52);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(240, 270);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Voltage";
            // 
            // numericUpDownVolt5
            // 
            this.numericUpDownVolt5.Location = new System.Drawing.Point(135, 214);
            this.numericUpDownVolt5.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownVolt5.Name = "numericUpDownVolt5";
            this.numericUpDownVolt5.Size = new System.Drawing.Size(79, 31);
            this.numericUpDownVolt5.TabIndex = 9;
            this.numericUpDownVolt5.Value = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownVolt5.ValueChanged += new System.EventHandler(this.numericUpDownVolt5_ValueChanged);
            this.numericUpDownVolt5.Click += new System.EventHandler(this.numericUpDownVolt5_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(65, 222);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 23);
            this.label5.TabIndex = 8;
            this.label5.Text = "Point 5";
            // 
            // numericUpDownVolt4
            // 
            this.numericUpDownVolt4.Location = new System.Drawing.Point(135, 169);
            this.numericUpDownVolt4.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownVolt4.Name = "numericUpDownVolt4";
            this.numericUpDownVolt4.Size = new System.Drawing.Size(79, 31);
            this.numericUpDownVolt4.TabIndex = 7;
            this.numericUpDownVolt4.Value = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownVolt4.ValueChanged += new System.EventHandler(this.numericUpDownVolt4_ValueChanged);
            this.numericUpDownVolt4.Click += new System.EventHandler(this.numericUpDownVolt4_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(65, 177);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 23);
            this.label4.TabIndex = 6;
            this.label4.Text = "Point 4";
            // 
            // numericUpDownVolt3
            // 
            this.numericUpDownVolt3.Location = new System.Drawing.Point(135, 125);
            this.numericUpDownVolt3.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownVolt3.Name = "numericUpDownVolt3";
            this.numericUpDownVolt3.Size = new System.Drawing.Size(79, 31);
            this.numericUpDownVolt3.TabIndex = 5;
            this.numericUpDownVolt3.Value = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownVolt3.ValueChanged += new System.EventHandler(this.numericUpDownVolt3_ValueChanged);
            this.numericUpDownVolt3.Click += new System.EventHandler(this.numericUpDownVolt3_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(65, 133);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 23);
            this.label3.TabIndex = 4;
            this.label3.Text = "Point 3";
            // 
            // numericUpDownVolt2
            // 
            this.numericUpDownVolt2.Location = new System.Drawing.Point(135, 80);
            this.numericUpDownVolt2.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownVolt2.Name = "numericUpDownVolt2";
            this.numericUpDownVolt2.Size = new System.Drawing.Size(79, 31);
            this.numericUpDownVolt2.TabIndex = 3;
            this.numericUpDownVolt2.Value = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownVolt2.ValueChanged += new System.EventHandler(this.numericUpDownVolt2_ValueChanged);
            this.numericUpDownVolt2.Click += new System.EventHandler(this.numericUpDownVolt2_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(65, 88);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 23);
            this.label1.TabIndex = 2;
            this.label1.Text = "Point 2";
            // 
            // numericUpDownVolt1
            // 
            this.numericUpDownVolt1.Location = new System.Drawing.Point(135, 34);
            this.numericUpDownVolt1.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownVolt1.Name = "numericUpDownVolt1";
            this.numericUpDownVolt1.Size = new System.Drawing.Size(79, 31);
            this.numericUpDownVolt1.TabIndex = 1;
            this.numericUpDownVolt1.Value = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownVolt1.ValueChanged += new System.EventHandler(this.numericUpDownVolt1_ValueChanged);
            this.numericUpDownVolt1.Click += new System.EventHandler(this.numericUpDownVolt1_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(65, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 23);
            this.label2.TabIndex = 0;
            this.label2.Text = "Point 1";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add( this.numericUpDownCurr5 );
            this.groupBox2.Controls.Add( this.label8 );
            this.groupBox2.Controls.Add( this.numericUpDownCurr4 );
            this.groupBox2.Controls.Add( this.label9 );
            this.groupBox2.Controls.Add( this.numericUpDownCurr3 );
            this.groupBox2.Controls.Add( this.label10 );
            this.groupBox2.Controls.Add( this.numericUpDownCurr2 );
            this.groupBox2.Controls.Add( this.label11 );
            this.groupBox2.Controls.Add( this.numericUpDownCurr1 );
            this.groupBox2.Controls.Add( this.label12 );
            this.groupBox2.Location = new System.Drawing.Point(260, 52);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(240, 270);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Current";
            // 
            // numericUpDownCurr5
            // 
            this.numericUpDownCurr5.Location = new System.Drawing.Point(135, 214);
            this.numericUpDownCurr5.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownCurr5.Name = "numericUpDownCurr5";
            this.numericUpDownCurr5.Size = new System.Drawing.Size(79, 31);
            this.numericUpDownCurr5.TabIndex = 9;
            this.numericUpDownCurr5.Value = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownCurr5.ValueChanged += new System.EventHandler(this.numericUpDownCurr5_ValueChanged);
            this.numericUpDownCurr5.Click += new System.EventHandler(this.numericUpDownCurr5_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(65, 222);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 23);
            this.label8.TabIndex = 8;
            this.label8.Text = "Point 5";
            // 
            // numericUpDownCurr4
            // 
            this.numericUpDownCurr4.Location = new System.Drawing.Point(135, 169);
            this.numericUpDownCurr4.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownCurr4.Name = "numericUpDownCurr4";
            this.numericUpDownCurr4.Size = new System.Drawing.Size(79, 31);
            this.numericUpDownCurr4.TabIndex = 7;
            this.numericUpDownCurr4.Value = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownCurr4.ValueChanged += new System.EventHandler(this.numericUpDownCurr4_ValueChanged);
            this.numericUpDownCurr4.Click += new System.EventHandler(this.numericUpDownCurr4_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(65, 177);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(64, 23);
            this.label9.TabIndex = 6;
            this.label9.Text = "Point 4";
            // 
            // numericUpDownCurr3
            // 
            this.numericUpDownCurr3.Location = new System.Drawing.Point(135, 125);
            this.numericUpDownCurr3.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownCurr3.Name = "numericUpDownCurr3";
            this.numericUpDownCurr3.Size = new System.Drawing.Size(79, 31);
            this.numericUpDownCurr3.TabIndex = 5;
            this.numericUpDownCurr3.Value = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownCurr3.ValueChanged += new System.EventHandler(this.numericUpDownCurr3_ValueChanged);
            this.numericUpDownCurr3.Click += new System.EventHandler(this.numericUpDownCurr3_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(65, 133);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(64, 23);
            this.label10.TabIndex = 4;
            this.label10.Text = "Point 3";
            // 
            // numericUpDownCurr2
            // 
            this.numericUpDownCurr2.Location = new System.Drawing.Point(135, 80);
            this.numericUpDownCurr2.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownCurr2.Name = "numericUpDownCurr2";
            this.numericUpDownCurr2.Size = new System.Drawing.Size(79, 31);
            this.numericUpDownCurr2.TabIndex = 3;
            this.numericUpDownCurr2.Value = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownCurr2.ValueChanged += new System.EventHandler(this.numericUpDownCurr2_ValueChanged);
            this.numericUpDownCurr2.Click += new System.EventHandler(this.numericUpDownCurr2_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(65, 88);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(64, 23);
            this.label11.TabIndex = 2;
            this.label11.Text = "Point 2";
            // 
            // numericUpDownCurr1
            // 
            this.numericUpDownCurr1.Location = new System.Drawing.Point(135, 34);
            this.numericUpDownCurr1.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownCurr1.Name = "numericUpDownCurr1";
            this.numericUpDownCurr1.Size = new System.Drawing.Size(79, 31);
            this.numericUpDownCurr1.TabIndex = 1;
            this.numericUpDownCurr1.Value = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownCurr1.ValueChanged += new System.EventHandler(this.numericUpDownCurr1_ValueChanged);
            this.numericUpDownCurr1.Click += new System.EventHandler(this.numericUpDownCurr1_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(65, 42);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(64, 23);
            this.label12.TabIndex = 0;
            this.label12.Text = "Point 1";
            // 
            // buttonSetDAC_Save
            // 
            this.buttonSetDAC_Save.Location = new System.Drawing.Point(12, 337);
            this.buttonSetDAC_Save.Name = "buttonSetDAC_Save";
            this.buttonSetDAC_Save.Size = new System.Drawing.Size(192, 66);
            this.buttonSetDAC_Save.TabIndex = 13;
            this.buttonSetDAC_Save.Text = "SAVE";
            this.buttonSetDAC_Save.UseVisualStyleBackColor = true;
            this.buttonSetDAC_Save.Click += new System.EventHandler(this.buttonSetDAC_Save_Click);
            // 
            // buttonSetDAC_Cancel
            // 
            this.buttonSetDAC_Cancel.Location = new System.Drawing.Point(308, 337);
            this.buttonSetDAC_Cancel.Name = "buttonSetDAC_Cancel";
            this.buttonSetDAC_Cancel.Size = new System.Drawing.Size(192, 66);
            this.buttonSetDAC_Cancel.TabIndex = 14;
            this.buttonSetDAC_Cancel.Text = "CANCEL";
            this.buttonSetDAC_Cancel.UseVisualStyleBackColor = true;
            this.buttonSetDAC_Cancel.Click += new System.EventHandler(this.buttonSetDAC_Cancel_Click);
            // 
            // buttonSetDAC_Reset
            // 
            this.buttonSetDAC_Reset.Location = new System.Drawing.Point(210, 337);
            this.buttonSetDAC_Reset.Name = "buttonSetDAC_Reset";
            this.buttonSetDAC_Reset.Size = new System.Drawing.Size(92, 66);
            this.buttonSetDAC_Reset.TabIndex = 15;
            this.buttonSetDAC_Reset.Text = "RESET";
            this.buttonSetDAC_Reset.UseVisualStyleBackColor = true;
            this.buttonSetDAC_Reset.Click += new System.EventHandler(this.buttonSetDAC_Reset_Click);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(30, 19);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(97, 27);
            this.radioButton1.TabIndex = 16;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Output 1";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.Click += new System.EventHandler(this.numericUpDownVolt1_Click);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(278, 19);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(97, 27);
            this.radioButton2.TabIndex = 17;
            this.radioButton2.Text = "Output 2";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.Click += new System.EventHandler(this.numericUpDownVolt12_Click);
            // 
            // SetDAC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 23F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(515, 416);
            this.Controls.Add( this.radioButton2 );
            this.Controls.Add( this.radioButton1 );
            this.Controls.Add( this.buttonSetDAC_Reset );
            this.Controls.Add( this.buttonSetDAC_Cancel );
            this.Controls.Add( this.buttonSetDAC_Save );
            this.Controls.Add( this.groupBox2 );
            this.Controls.Add( this.groupBox1 );
            this.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.Name = "SetDAC";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SetDAC";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SetDAC_FormClosed);
            this.groupBox1.ResumeLayout( false );
            this.groupBox1.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownVolt5 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownVolt4 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownVolt3 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownVolt2 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownVolt1 ) ).EndInit();
            this.groupBox2.ResumeLayout( false );
            this.groupBox2.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownCurr5 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownCurr4 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownCurr3 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownCurr2 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownCurr1 ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown numericUpDownVolt5;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numericUpDownVolt4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numericUpDownVolt3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numericUpDownVolt2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDownVolt1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.NumericUpDown numericUpDownCurr5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown numericUpDownCurr4;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown numericUpDownCurr3;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown numericUpDownCurr2;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown numericUpDownCurr1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button buttonSetDAC_Save;
        private System.Windows.Forms.Button buttonSetDAC_Cancel;
        private System.Windows.Forms.Button buttonSetDAC_Reset;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
    }
}
