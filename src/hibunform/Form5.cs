/*
 * Shows license.txt from the startup folder read-only. The file is read in the constructor, so a
 * missing file throws before the form appears.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace hibunform
{
	public class Form5 : Form
	{
		System.Windows.Forms.TextBox textBox1;
		System.Windows.Forms.Button buttonClose;

		//----------------------------------------------------------------

		public Form5()
		{
			InitializeComponent();
			textBox1.Text = File.ReadAllText(Application.StartupPath + @"\license.txt");
		}

		//----------------------------------------------------------------

		void InitializeComponent()
		{
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// textBox1
			//
			this.textBox1.Location = new System.Drawing.Point(12, 12);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox1.Size = new System.Drawing.Size(560, 360);
			this.textBox1.TabIndex = 1;
			//
			// buttonClose
			//
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point(497, 382);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 0;
			this.buttonClose.Text = "閉じる";
			this.buttonClose.UseVisualStyleBackColor = true;
			//
			// Form5
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(584, 417);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.buttonClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form5";
			this.ShowInTaskbar = false;
			this.Text = "使用許諾契約書";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
