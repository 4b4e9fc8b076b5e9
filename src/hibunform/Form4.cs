/*
 * Registers a license key by starting hibun.exe from the app's cmd folder and writing a command
 * and the key to its stdin. It reports success or failure based on stderr and the exit code.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace hibunform
{
	public class Form4 : Form
	{
		System.Windows.Forms.Label label1;
		System.Windows.Forms.TextBox textBoxKey;
		System.Windows.Forms.Button buttonWrite;
		System.Windows.Forms.Button buttonCancel;

		string hibunExe = Application.StartupPath + @"\cmd\hibun.exe";

		//----------------------------------------------------------------

		public Form4()
		{
			InitializeComponent();
		}

		//----------------------------------------------------------------

		void buttonWrite_Click(object sender, EventArgs e)
		{
			ProcessStartInfo psInfo = new ProcessStartInfo();
			psInfo.FileName = hibunExe;
			psInfo.CreateNoWindow = true;
			psInfo.UseShellExecute = false;
			psInfo.RedirectStandardInput = true;
			psInfo.RedirectStandardError = true;

			Process p;
			p = Process.Start(psInfo);
			// The command goes first and the key second, each ending with a newline.
			p.StandardInput.Write("license_write\n");
			p.StandardInput.Write(textBoxKey.Text + "\n");
			string result = p.StandardError.ReadToEnd();
			p.WaitForExit();

			// Any stderr text counts as failure even when the exit code is 0. On failure the form
			// stays open so the user can retry.
			if (result.Length > 0 || p.ExitCode != 0)
			{
				MessageBox.Show("ライセンスの登録に失敗しました。\r\n\r\n" + result, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				MessageBox.Show("ライセンスを登録しました。", "ライセンス入力", MessageBoxButtons.OK, MessageBoxIcon.Information);
				Close();
			}
		}

		//----------------------------------------------------------------

		void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxKey = new System.Windows.Forms.TextBox();
			this.buttonWrite = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 12);
			this.label1.Name = "label1";
			this.label1.TabIndex = 3;
			this.label1.Text = "ライセンスキーを入力してください。";
			//
			// textBoxKey
			//
			this.textBoxKey.Location = new System.Drawing.Point(12, 32);
			this.textBoxKey.Name = "textBoxKey";
			this.textBoxKey.Size = new System.Drawing.Size(360, 19);
			this.textBoxKey.TabIndex = 0;
			//
			// buttonWrite
			//
			this.buttonWrite.Location = new System.Drawing.Point(216, 64);
			this.buttonWrite.Name = "buttonWrite";
			this.buttonWrite.Size = new System.Drawing.Size(75, 23);
			this.buttonWrite.TabIndex = 1;
			this.buttonWrite.Text = "登録";
			this.buttonWrite.UseVisualStyleBackColor = true;
			this.buttonWrite.Click += new System.EventHandler(this.buttonWrite_Click);
			//
			// buttonCancel
			//
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(297, 64);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			//
			// Form4
			//
			this.AcceptButton = this.buttonWrite;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(384, 99);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBoxKey);
			this.Controls.Add(this.buttonWrite);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form4";
			this.ShowInTaskbar = false;
			this.Text = "ライセンス入力";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
