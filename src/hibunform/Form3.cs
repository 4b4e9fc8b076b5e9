/*
 * Result dialog that shows the caller's text read-only, with a warning icon and red message when
 * isWarn is true, and otherwise an information icon and success message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace hibunform
{
	public class Form3 : Form
	{
		System.Windows.Forms.PictureBox pictureBox1;
		System.Windows.Forms.Label label1;
		System.Windows.Forms.TextBox textBox1;
		System.Windows.Forms.Button buttonOK;

		//----------------------------------------------------------------

		public Form3(string displayText, bool isWarn)
		{
			InitializeComponent();
			textBox1.Text = displayText;
			// InitializeComponent gives label1 no text, so each branch must set it or the label
			// stays blank.
			if (isWarn)
			{
				pictureBox1.Image = SystemIcons.Warning.ToBitmap();
				label1.Text = "処理は終了しましたが、エラーのあったファイルがあります。";
				label1.ForeColor = Color.Red;
			}
			else
			{
				pictureBox1.Image = SystemIcons.Information.ToBitmap();
				label1.Text = "処理が正常に終了しました。";
			}
		}

		//----------------------------------------------------------------

		void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// pictureBox1
			//
			this.pictureBox1.Location = new System.Drawing.Point(12, 9);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.TabStop = false;
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(52, 19);
			this.label1.Name = "label1";
			this.label1.TabIndex = 2;
			//
			// textBox1
			//
			this.textBox1.Location = new System.Drawing.Point(12, 49);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox1.Size = new System.Drawing.Size(460, 260);
			this.textBox1.TabIndex = 1;
			this.textBox1.WordWrap = false;
			//
			// buttonOK
			//
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(397, 319);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			//
			// Form3
			//
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(484, 354);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form3";
			this.ShowInTaskbar = false;
			this.Text = "処理結果";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
