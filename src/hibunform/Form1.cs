/*
 * Runs the main window of a file encryption tool that hands every cryptographic step to a bundled
 * command-line program, fed one command and its values per line on standard input. Users collect
 * files and folders in a list, pick a mode, cipher, share count, base64 and output folders, and
 * press the run button. buttonDo_Click checks the license and every input, builds an InputValues
 * snapshot and starts doEncDec on a worker thread through a delegate. A half-second UI timer polls
 * that call and closes the form after showing the summary. The doingEncNow flag keeps the window
 * open while work runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;

namespace hibunform
{
	/// <summary>
	/// Holds all UI state plus the static delegate, async handle and timer that link the run button
	/// to the polling handler. Only one run is in flight at a time, because the controls stay
	/// disabled until it ends.
	/// </summary>
	public class Form1 : Form
	{
		/// <summary>
		/// Upper bound on list entries; addInputFiles needs the current count plus the new batch to
		/// be strictly below this, so at most 255 entries fit.
		/// </summary>
		const int infileCtMax = 256;
		/// <summary>
		/// True from doEncDecStart1 until doEncDecCancel or doEncDecDone; Form1_Closing refuses to
		/// close the window while it is set.
		/// </summary>
		bool doingEncNow;
		/// <summary>
		/// Set in buttonDo_Click and read in ckEncDecFinish to call EndInvoke on the same delegate
		/// instance that started the work.
		/// </summary>
		static DoEncDecDelegate doEncDecCaller;
		/// <summary>
		/// Handle of the running doEncDec call; the timer handler polls its IsCompleted.
		/// </summary>
		static IAsyncResult ar;
		/// <summary>
		/// A Windows Forms timer, so its Tick handler runs on the UI thread and may touch controls
		/// directly.
		/// </summary>
		static Timer timer;

		System.ComponentModel.IContainer components = null;
		System.Windows.Forms.Label label1;
		System.Windows.Forms.ListView listView1;
		System.Windows.Forms.Button buttonDo;
		System.Windows.Forms.TextBox textBoxPW;
		System.Windows.Forms.Label label2;
		System.Windows.Forms.GroupBox groupBox3;
		System.Windows.Forms.RadioButton radioButtonSS23;
		System.Windows.Forms.RadioButton radioButtonSS22;
		System.Windows.Forms.RadioButton radioButtonSSNo;
		System.Windows.Forms.GroupBox groupBox2;
		System.Windows.Forms.RadioButton radioButtonDEC;
		System.Windows.Forms.RadioButton radioButtonENC;
		System.Windows.Forms.GroupBox groupBox4;
		System.Windows.Forms.RadioButton radioButtonBase64Yes;
		System.Windows.Forms.RadioButton radioButtonBase64No;
		System.Windows.Forms.TextBox textBoxOutDir1;
		System.Windows.Forms.Button buttonOutDir1;
		System.Windows.Forms.TextBox textBoxOutDir2;
		System.Windows.Forms.TextBox textBoxOutDir3;
		System.Windows.Forms.Label label4;
		System.Windows.Forms.Label label5;
		System.Windows.Forms.Label label6;
		System.Windows.Forms.Button buttonOutDir1Clear;
		System.Windows.Forms.Button buttonOutDir2;
		System.Windows.Forms.Button buttonOutDir2Clear;
		System.Windows.Forms.Button buttonOutDir3;
		System.Windows.Forms.Button buttonOutDir3Clear;
		System.Windows.Forms.ProgressBar progressBar1;
		System.Windows.Forms.Label labelProgress;
		System.Windows.Forms.GroupBox groupBox5;
		System.Windows.Forms.MenuStrip menuStrip1;
		System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemExit;
		System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemLicense;
		System.Windows.Forms.Label label3;
		System.Windows.Forms.TextBox textBoxPW2;
		System.Windows.Forms.GroupBox groupBox1;
		System.Windows.Forms.CheckBox checkBoxNoMagic;
		System.Windows.Forms.RadioButton radioButtonAES128;
		System.Windows.Forms.RadioButton radioButtonCAM128;
		System.Windows.Forms.RadioButton radioButtonAES192;
		System.Windows.Forms.RadioButton radioButtonCAM192;
		System.Windows.Forms.RadioButton radioButtonAES256;
		System.Windows.Forms.RadioButton radioButtonCAM256;
		System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemLicenseRead;
		System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemLicenseWrite;
		System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemLicenseReadAgreement;
		System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemHelp;
		System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemWebsite;
		System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemManual;
		System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemVersion;

		/// <summary>
		/// Every license, cipher, split, restore and delete request is sent to this program through
		/// standard input.
		/// </summary>
		string hibunExe = Application.StartupPath + @"\cmd\hibun.exe";
		/// <summary>
		/// zip is run on folders before encryption, and unzip on decrypted .zip output when the
		/// user asks for extraction.
		/// </summary>
		string zipExe = Application.StartupPath + @"\cmd\zip.exe";
		string unzipExe = Application.StartupPath + @"\cmd\unzip.exe";

		//----------------------------------------------------------------

		public Form1()
		{
			InitializeComponent();
		}

		void Form1_Load(object sender, EventArgs e)
		{
			// Rebuilds the list with two columns, file name and directory; addInputFiles and
			// buttonDo_Click read the directory back from SubItems[1].
			listView1.Clear();
			listView1.View = View.Details;
			listView1.Columns.Add("fname","ファイル名");
			listView1.Columns.Add("dname","ディレクトリ");
			// Icons are appended to this list in step with new rows, so a row's image index is the
			// list's last index when it is added.
			listView1.SmallImageList = new ImageList();
			listView1.ContextMenu = new ContextMenu(new MenuItem[] { 
				new MenuItem("削除", new System.EventHandler(listView1_DeleteFromMenu))
			});

			// Element 0 of the command-line args is the program itself, so it is skipped and the
			// rest are loaded as input files. With no extra arguments an empty array is passed and
			// only the column widths change.
			string[] cmdLineArgs = Environment.GetCommandLineArgs();
			string[] cmdLineArgs2 = new string[cmdLineArgs.Length - 1];
			for (int i = 1; i < cmdLineArgs.Length; i++)
			{
				cmdLineArgs2[i - 1] = cmdLineArgs[i];
			}
			addInputFiles(cmdLineArgs2);

			// Drag and drop, the Delete key and Ctrl+A are wired only after the command-line files
			// are added.
			listView1.AllowDrop = true;
			listView1.DragDrop += new DragEventHandler(listView1_DragDrop);
			listView1.DragEnter += new DragEventHandler(listView1_DragEnter);
			listView1.KeyDown += new KeyEventHandler(listView1_KeyDown);

			textBoxPW.Focus();
			textBoxPW.Select();
			textBoxPW.KeyDown += new KeyEventHandler(textBoxPW_KeyDown);
			textBoxPW2.KeyDown += new KeyEventHandler(textBoxPW2_KeyDown);
			// Brings the share and output-folder controls in line with the default radio choices
			// before the user does anything.
			adjustSsRadiosAndDOutDir();

			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
		}

		void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			// Closing is cancelled only while a run is active; ckEncDecFinish clears the flag
			// through doEncDecDone before it calls Close.
			if (doingEncNow)
			{
				e.Cancel = true;
			}
			else
			{
				e.Cancel = false;
			}
		}

		void ToolStripMenuItemExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		void ToolStripMenuItemLicenseRead_Click(object sender, EventArgs e)
		{
			string licInf = getLicenseInfo();
			// A limit of 6 keeps any colons in the last field, the holder name, inside sep[5]. The
			// record needs six fields, which the fallback string in getLicenseInfo also has.
			string[] sep = licInf.Split(new Char[] {':'}, 6);

			string licMsg = "本製品は下記のようにライセンスされています。\r\n\r\n";

			// Field 0 equal to "b" is shown as the full product; any other value is shown as an
			// evaluation copy with an expiry.
			if (sep[0] == "b")
			{
				licMsg = licMsg + "製品版\r\n\r\n";
			}
			else
			{
				// Field 1 is a count of seconds added to a base moment nine hours after the Unix
				// epoch; buttonDo_Click uses the same conversion for its expiry check.
				DateTime yuuko = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(long.Parse(sep[1]));
				licMsg = licMsg + "評価版\r\n";
				licMsg = licMsg + yuuko.ToString() + " まで有効\r\n\r\n";
			}

			licMsg = licMsg + "シリアル番号：" + sep[3] + "\r\n";
			licMsg = licMsg + "ライセンス数：" + sep[4] + "\r\n";
			licMsg = licMsg + "お名前：" + sep[5] + "\r\n";

			MessageBox.Show(licMsg, "ライセンス情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		void ToolStripMenuItemLicenseWrite_Click(object sender, EventArgs e)
		{
			// Modal dialog owned by this form and centred on it; the same pattern is used for the
			// agreement and result dialogs.
			Form form = new Form4();
			form.Owner = this;
			form.StartPosition = FormStartPosition.CenterParent;
			form.ShowDialog();
		}

		void ToolStripMenuItemLicenseReadAgreement_Click(object sender, EventArgs e)
		{
			Form form = new Form5();
			form.Owner = this;
			form.StartPosition = FormStartPosition.CenterParent;
			form.ShowDialog();
		}

		void ToolStripMenuItemWebsite_Click(object sender, EventArgs e)
		{
			// Opens the product web page through the shell's default handler.
			Process.Start("http://www.vendor.example/product/hibun/");
		}

		void ToolStripMenuItemManual_Click(object sender, EventArgs e)
		{
			// Relies on the shell's file association to open the PDF manual in the install folder.
			string manualFile = Application.StartupPath + @"\manual\manual.pdf";
			Process.Start(manualFile);
		}

		void ToolStripMenuItemVersion_Click(object sender, EventArgs e)
		{
			MessageBox.Show("本ソフトウェアのバージョンは 1.0.0 です。", "バージョン情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}


		//----------------------------------------------------------------

		string getLicenseInfo()
		{
			// Runs the tool hidden with redirected streams so the license_read command can be
			// written to it and its answer captured.
			ProcessStartInfo psInfo = new ProcessStartInfo();
			psInfo.FileName = hibunExe;
			psInfo.CreateNoWindow = true;
			psInfo.UseShellExecute = false;
			psInfo.RedirectStandardInput = true;
			psInfo.RedirectStandardOutput = true;
			psInfo.RedirectStandardError = true;

			Process p;
			p = Process.Start(psInfo);
			p.StandardInput.Write("license_read\n");

			// Standard output is read to the end before WaitForExit, so a full output pipe cannot
			// block the child while this method waits.
			string result = p.StandardOutput.ReadToEnd();
			p.WaitForExit();

			// On a nonzero exit a fixed record with the same six-field layout is returned. Callers
			// can then index sep[1] to sep[5] without a bounds error, and field 0 not being "b"
			// sends them down the evaluation path.
			if (p.ExitCode != 0)
			{
				result = "t:0:c:000000000000:1:ライセンス情報が壊れています";
			}

			return result;
		}

		//----------------------------------------------------------------

		long getDirectorySize(DirectoryInfo dirInfo)
		{
			// Recursively sums the byte lengths of all files below dirInfo. Any access error
			// propagates to the caller; buttonDo_Click catches it and reports that input as
			// unprocessable.
			long ret = 0;

			foreach (FileInfo fi in dirInfo.GetFiles())
			{
				ret += fi.Length;
			}
			foreach (DirectoryInfo dir in dirInfo.GetDirectories())
			{
				ret += getDirectorySize(dir);
			}

			return ret;
		}

		//----------------------------------------------------------------

		Icon getIconFromFilepath(string fullpath)
		{
			// Asks the shell for the small icon shown for this path, so folders and files get the
			// icons Explorer would use.
			SHFILEINFO shfi = new SHFILEINFO();
			// SHGFI_ICON | SHGFI_SMALLICON
			uint flags = 0x100 | 0x1;

			Win32.SHGetFileInfo(fullpath, 0, ref shfi,
			                    (uint)Marshal.SizeOf(shfi),
			                    flags);

			// The Icon is cloned before the native handle from SHGetFileInfo is released with
			// DestroyIcon.
			Icon icon = (Icon)Icon.FromHandle(shfi.hIcon).Clone();
			Win32.DestroyIcon(shfi.hIcon);
			return icon;
		}

		//----------------------------------------------------------------

		void addInputFiles(string[] args)
		{
			// The whole batch is accepted or rejected. With 250 rows, adding 6 gives 256, which is
			// not below 256, so none of the 6 are added and an error box is shown.
			if (listView1.Items.Count + args.Length < infileCtMax)
			{
				listView1.BeginUpdate();
				for (int i = 0; i < args.Length; i++)
				{
					// GetFullPath resolves relative command-line arguments against the current
					// directory. A drive root has an empty file name and fails the check below, so
					// it is skipped.
					string fullpath = Path.GetFullPath(args[i]);
					string filename = Path.GetFileName(fullpath);
					string dirname = Path.GetDirectoryName(fullpath);
					if (fullpath != "" && filename != "" && dirname != "")
					{
						Icon si = getIconFromFilepath(fullpath);

						bool found = false;
						// A row counts as a duplicate only if both the name and directory columns
						// match; the icon has already been fetched but is not stored for
						// duplicates.
						for (int j = 0; j < listView1.Items.Count; j++)
						{
							if (listView1.Items[j].Text == filename &&
							    listView1.Items[j].SubItems[1].Text == dirname)
							{
								found = true;
							}
						}
						if (!found)
						{
							// The icon is added first so Images.Count - 1 is its index when the
							// row is created.
							listView1.SmallImageList.Images.Add(si);
							System.Windows.Forms.ListViewItem lv = listView1.Items.Add(filename, listView1.SmallImageList.Images.Count - 1);
							lv.SubItems.Add(dirname);

							// An encrypted-looking extension switches the mode to decrypt. .enc1,
							// .enc2 and .enc3 also select the two-share restore option; each
							// change fires CheckedChanged and so adjustSsRadiosAndDOutDir.
							if (filename.EndsWith(".enc")  ||
							    filename.EndsWith(".enc1") ||
							    filename.EndsWith(".enc2") ||
							    filename.EndsWith(".enc3"))
							{
								radioButtonDEC.Checked = true;
							}
							if (filename.EndsWith(".enc1") ||
							    filename.EndsWith(".enc2") ||
							    filename.EndsWith(".enc3"))
							{
								radioButtonSS22.Checked = true;
							}
						}
					}
				}

				foreach (ColumnHeader ch in listView1.Columns)
				{
					// A width of -2 sizes each column to fit both its header and its contents.
					ch.Width = -2;
				}
				listView1.EndUpdate();
			}
			else
			{
				MessageBox.Show("入力ファイル数が多すぎます。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		//----------------------------------------------------------------

		void listView1_DragEnter(object sender, DragEventArgs e)
		{
			// Only file drops are accepted; other data formats show the no-drop cursor.
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.All;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		//----------------------------------------------------------------

		void listView1_DragDrop(object sender, DragEventArgs e)
		{
			// Dropped files and folders go through the same limit and duplicate checks as
			// command-line arguments.
			string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
			addInputFiles(files);
		}

		//----------------------------------------------------------------

		void listView1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				// Removing from the end keeps the lower indexes of SelectedItems valid as rows
				// disappear.
				for (int i = listView1.SelectedItems.Count - 1; i >= 0 ; i--)
				{
					listView1.SelectedItems[i].Remove();
				}
			}
			else if (e.Control==true && e.KeyCode == Keys.A) {
				//ちょっと変だけど、ヨシとする
				for (int i = 0; i < listView1.Items.Count; i++) {
					listView1.Items[i].Selected = true;
				}
			}
		}

		//----------------------------------------------------------------

		void listView1_DeleteFromMenu(object sender, EventArgs e)
		{
			// Same backward removal as the Delete key, invoked from the list's context menu.
			for (int i = listView1.SelectedItems.Count - 1; i >= 0 ; i--)
			{
				listView1.SelectedItems[i].Remove();
			}
		}

		//----------------------------------------------------------------

		void adjustSsRadiosAndDOutDir()
		{
			// In encrypt mode outputs 2 and 3 are enabled first and then switched off to match the
			// share count: none keeps only folder 1, two shares keep folders 1 and 2, three shares
			// keep all three. Disabled boxes are also cleared, because doEncDec reads their Text
			// even when disabled.
			if (radioButtonENC.Checked)
			{
				radioButtonSS22.Text = "2/2分割";
				radioButtonSS23.Show();
				
				textBoxOutDir2.Enabled = true;
				buttonOutDir2.Enabled = true;
				buttonOutDir2Clear.Enabled = true;
				textBoxOutDir3.Enabled = true;
				buttonOutDir3.Enabled = true;
				buttonOutDir3Clear.Enabled = true;

				if (radioButtonSSNo.Checked || radioButtonSS22.Checked)
				{
					if (radioButtonSSNo.Checked)
					{
						textBoxOutDir2.Text = "";
						textBoxOutDir2.Enabled = false;
						buttonOutDir2.Enabled = false;
						buttonOutDir2Clear.Enabled = false;
					}
					textBoxOutDir3.Text = "";
					textBoxOutDir3.Enabled = false;
					buttonOutDir3.Enabled = false;
					buttonOutDir3Clear.Enabled = false;
				}

				textBoxPW2.Enabled = true;
			}
			else
			{
				// In decrypt mode the two-share button is relabelled as restoring from two shares
				// and the three-share option is hidden. Only one output folder applies, and the
				// password confirmation is turned off because it is checked only for encryption.
				radioButtonSS22.Text = "閾値2で復元";
				radioButtonSS23.Hide();

				textBoxOutDir2.Text = "";
				textBoxOutDir2.Enabled = false;
				buttonOutDir2.Enabled = false;
				buttonOutDir2Clear.Enabled = false;
				textBoxOutDir3.Text = "";
				textBoxOutDir3.Enabled = false;
				buttonOutDir3.Enabled = false;
				buttonOutDir3Clear.Enabled = false;

				textBoxPW2.Enabled = false;
			}
		}

		//----------------------------------------------------------------

		void radioButtonENC_CheckedChanged(object sender, EventArgs e)
		{
			// CheckedChanged fires for both the button being turned off and the one being turned
			// on, so this runs twice per switch; the method only sets state from the current
			// checks, so repeating it gives the same result.
			adjustSsRadiosAndDOutDir();
		}

		//----------------------------------------------------------------

		void radioButtonDEC_CheckedChanged(object sender, EventArgs e)
		{
			adjustSsRadiosAndDOutDir();
		}

		//----------------------------------------------------------------

		void radioButtonSSNo_CheckedChanged(object sender, EventArgs e)
		{
			adjustSsRadiosAndDOutDir();
		}

		//----------------------------------------------------------------

		void radioButtonSS22_CheckedChanged(object sender, EventArgs e)
		{
			adjustSsRadiosAndDOutDir();
		}

		//----------------------------------------------------------------

		void radioButtonSS23_CheckedChanged(object sender, EventArgs e)
		{
			adjustSsRadiosAndDOutDir();
		}

		//----------------------------------------------------------------

		void buttonOutDir1_Click(object sender, EventArgs e)
		{
			// A cancelled dialog leaves the current text as it was; an empty box means doEncDec
			// writes next to each input file.
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.Description = "出力ディレクトリを指定してください。";
			
			if (fbd.ShowDialog() == DialogResult.OK)
			{
				textBoxOutDir1.Text = fbd.SelectedPath;
			}
		}

		//----------------------------------------------------------------

		void buttonOutDir1Clear_Click(object sender, EventArgs e)
		{
			// Clearing restores the default of writing output into each input file's own folder.
			textBoxOutDir1.Text = "";
		}
		
		//----------------------------------------------------------------

		void buttonOutDir2_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.Description = "出力ディレクトリを指定してください。";
			
			if (fbd.ShowDialog() == DialogResult.OK)
			{
				textBoxOutDir2.Text = fbd.SelectedPath;
			}
		}

		//----------------------------------------------------------------

		void buttonOutDir2Clear_Click(object sender, EventArgs e)
		{
			textBoxOutDir2.Text = "";
		}

		//----------------------------------------------------------------

		void buttonOutDir3_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.Description = "出力ディレクトリを指定してください。";
			
			if (fbd.ShowDialog() == DialogResult.OK)
			{
				textBoxOutDir3.Text = fbd.SelectedPath;
			}
		}

		//----------------------------------------------------------------

		void buttonOutDir3Clear_Click(object sender, EventArgs e)
		{
			textBoxOutDir3.Text = "";
		}

		//----------------------------------------------------------------

		void textBoxPW_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter moves to the confirmation box when encrypting; when decrypting that box is
			// disabled, so focus goes straight to the run button.
			if (e.KeyCode == Keys.Return)
			{
				if (radioButtonENC.Checked)
				{
					textBoxPW2.Focus();
					textBoxPW2.Select();
				}
				else
				{
					buttonDo.Focus();
				}
			}
		}

		//----------------------------------------------------------------

		void textBoxPW2_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				buttonDo.Focus();
			}
		}

		//----------------------------------------------------------------

		void doEncDecStart1()
		{
			// Disabling each top-level control also greys out the controls inside group boxes, and
			// the menu strip too. Update forces a repaint now, because the click handler still
			// holds the UI thread.
			buttonDo.Enabled = false;
			buttonDo.Update();
			foreach(Control cnt in Controls)
			{
				cnt.Enabled = false;
				cnt.Update();
			}
			
			// Set before validation starts, so every early return from buttonDo_Click must go
			// through doEncDecCancel to clear it.
			doingEncNow = true;
		}

		//----------------------------------------------------------------

		void doEncDecStart2()
		{
			// Marquee style animates without a Value; the 0 to 30 range only matters when
			// doEncDecDone later fills the bar to Maximum.
			progressBar1.Style = ProgressBarStyle.Marquee;
			progressBar1.Minimum = 0;
			progressBar1.Maximum = 30;
			progressBar1.Update();
		}

		//----------------------------------------------------------------

		void doEncDecCancel()
		{
			// Undoes doEncDecStart1 and resets the bar; used on validation failure, user
			// cancellation and error results, so the form can be used again.
			buttonDo.Enabled = true;
			buttonDo.Update();
			progressBar1.Style = ProgressBarStyle.Blocks;
			progressBar1.Value = 0;
			progressBar1.Update();
			foreach(Control cnt in Controls)
			{
				cnt.Enabled = true;
				cnt.Update();
			}
			
			doingEncNow = false;
		}
		
		/// <summary>
		/// Leaves the controls disabled, because the success path in ckEncDecFinish closes the form
		/// right after the result dialog.
		/// </summary>
		void doEncDecDone()
		{
			progressBar1.Style = ProgressBarStyle.Blocks;
			progressBar1.Value = progressBar1.Maximum;
			progressBar1.Update();
			doingEncNow = false;
		}

		//----------------------------------------------------------------

		void ckEncDecFinish(object sender, EventArgs e)
		{
			// Runs every 500 ms. The timer is stopped before EndInvoke and the modal dialog, so
			// later ticks cannot handle the same result again.
			if (ar.IsCompleted)
			{
				timer.Enabled = false;
				string methodResult = doEncDecCaller.EndInvoke(ar);

				// The result text is a status prefix followed by a summary. For "WARN◆..." the
				// first four characters are removed and the dialog is flagged as a warning; for
				// "OK◆..." two characters are removed.
				if (methodResult.StartsWith("OK") || methodResult.StartsWith("WARN"))
				{
					doEncDecDone();

					bool isWarn = methodResult.StartsWith("WARN");
					string displayText = methodResult.StartsWith("WARN") ? methodResult.Substring(4) : methodResult.Substring(2);

					Form form = new Form3(displayText, isWarn);
					form.Owner = this;
					form.StartPosition = FormStartPosition.CenterParent;
					form.ShowDialog();

					// The flag was already cleared in doEncDecDone, so Form1_Closing lets this
					// close go through.
					Close();
				}
				else
				{
					// Any other result re-enables the form, and a non-empty text is shown as an
					// error message.
					doEncDecCancel();

					if (methodResult.Length > 0)
					{
						MessageBox.Show(methodResult, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		//----------------------------------------------------------------

		void buttonDo_Click(object sender, EventArgs e)
		{
			//---------------------------
			// ライセンスチェック
			//---------------------------


			string licInf = getLicenseInfo();
			// The license check runs before doEncDecStart1, so an expired evaluation returns with
			// the form still usable and no cleanup is needed.
			string[] sep = licInf.Split(new Char[] {':'}, 6);

			if (sep[0] != "b")
			{
				DateTime yuuko = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(long.Parse(sep[1]));
				// An expired evaluation stops the run; a valid one shows its end time as
				// information and then continues.
				if (yuuko < DateTime.Now)
				{
					string tmpmsg = "評価版の使用期限が切れたため、処理を中断します。\r\n\r\nご利用可能期限は " + yuuko.ToString() + " までとなっておりました。";
					MessageBox.Show(tmpmsg, "評価版情報", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				else
				{
					string tmpmsg = "現在、評価版をお使いです。\r\n\r\nご利用可能期限は " + yuuko.ToString() + " までとなっております。";
					MessageBox.Show(tmpmsg, "評価版情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}


			//---------------------------
			// 様々な入力値チェック
			//---------------------------

			doEncDecStart1();


			string[] infile = new string[listView1.Items.Count];
			for (int i = 0; i < listView1.Items.Count; i++)
			{
				// Full paths are rebuilt from the directory column and the name column, in list
				// order; the pairing step below depends on this order.
				infile[i] = listView1.Items[i].SubItems[1].Text + @"\" + listView1.Items[i].Text;
			}

			// Each group's choice is turned into the string doEncDec expects; an empty string
			// means nothing was checked and is reported below.
			string encdec = "";
			if (radioButtonENC.Checked)
			{
				encdec = "enc";
			}
			else if (radioButtonDEC.Checked)
			{
				encdec = "dec";
			}

			string algo = "";
			if (radioButtonAES256.Checked)
			{
				algo = "aes-256-cbc";
			}
			else if (radioButtonAES192.Checked)
			{
				algo = "aes-192-cbc";
			}
			else if (radioButtonAES128.Checked)
			{
				algo = "aes-128-cbc";
			}
			else if (radioButtonCAM256.Checked)
			{
				algo = "camellia-256-cbc";
			}
			else if (radioButtonCAM192.Checked)
			{
				algo = "camellia-192-cbc";
			}
			else if (radioButtonCAM128.Checked)
			{
				algo = "camellia-128-cbc";
			}

			string nomagic = "";
			if (checkBoxNoMagic.Checked)
			{
				nomagic = "yes";
			}

			string ss = "";
			if (radioButtonSSNo.Checked)
			{
				ss = "no";
			}
			else if (radioButtonSS22.Checked)
			{
				ss = "22";
			}
			else if (radioButtonSS23.Checked)
			{
				ss = "23";
			}

			string base64 = "";
			if (radioButtonBase64Yes.Checked)
			{
				base64 = "yes";
			}
			else if (radioButtonBase64No.Checked)
			{
				base64 = "no";
			}

			string outdir1 = textBoxOutDir1.Text;
			string outdir2 = textBoxOutDir2.Text;
			string outdir3 = textBoxOutDir3.Text;

			string passwd = textBoxPW.Text;
			string passwd2 = textBoxPW2.Text;


			// Problems are collected rather than returned one by one, so the user sees all of them
			// in a single message.
			List<string> errorList = new List<string>();


			if (encdec == "")
			{
				errorList.Add("暗号/復号の種別が選択されていません。");
			}
			if (algo == "")
			{
				errorList.Add("暗号アルゴリズムが選択されていません。");
			}
			if (ss == "")
			{
				errorList.Add("秘密分散が選択されていません。");
			}
			if (base64 == "")
			{
				errorList.Add("base64が選択されていません。");
			}
			if (passwd == "")
			{
				errorList.Add("パスワードが入力されていません。");
			}
			// The confirmation field is compared only for encryption, since it is disabled in
			// decrypt mode.
			if (encdec == "enc")
			{
				if (passwd != passwd2)
				{
					errorList.Add("パスワードとパスワード（確認）が一致しません。");
				}
			}
			// An empty folder box is allowed and means "next to the input"; only a non-empty path
			// must exist.
			if (outdir1 != "")
			{
				if (!Directory.Exists(outdir1))
				{
					errorList.Add("出力フォルダ1 が存在しません。");
				}
			}
			if (outdir2 != "")
			{
				if (!Directory.Exists(outdir2))
				{
					errorList.Add("出力フォルダ2 が存在しません。");
				}
			}
			if (outdir3 != "")
			{
				if (!Directory.Exists(outdir3))
				{
					errorList.Add("出力フォルダ3 が存在しません。");
				}
			}


			long totalsize = 0;
			bool includesFolder = false;
			bool includesEncryptedZip = false;
			if (infile.Length == 0)
			{
				errorList.Add("入力ファイルが指定されていません。");
			}
			// Folders are sized recursively and flagged for zipping. Files must exist, and in
			// decrypt mode must have an extension, because the output name drops the last one.
			// "a.txt.enc" becomes "a.txt", while for "readme" both name forms are equal, so it is
			// rejected.
			for (int i = 0; i < infile.Length; i++)
			{
				try {
					if (Directory.Exists(infile[i]))
					{
						includesFolder = true;
						totalsize = totalsize + getDirectorySize(new DirectoryInfo(infile[i]));
					}
					else if (!File.Exists(infile[i]))
					{
						errorList.Add("入力ファイル（" + infile[i] + "）が存在していません。");
					}
					else if (encdec == "dec" && Path.GetFileName(infile[i]) == Path.GetFileNameWithoutExtension(infile[i]))
					{
						errorList.Add("入力ファイル（" + infile[i] + "）に拡張子がありません（復号化時は拡張子が必須です）。");
					}
					else
					{
						if (infile[i].EndsWith(".zip.enc") ||
						    infile[i].EndsWith(".zip.enc1") ||
						    infile[i].EndsWith(".zip.enc2") ||
						    infile[i].EndsWith(".zip.enc3"))
						{
							includesEncryptedZip = true;
						}
						FileInfo fileInf = new FileInfo(infile[i]);
						totalsize = totalsize + fileInf.Length;
					}
				}
				catch {
					errorList.Add("入力ファイル（" + infile[i] + "）は処理することができません。");
				}
			}


			// Integer division truncates to whole MiB, so the prompt appears only from 101 MiB.
			// For example, 105,000,000 bytes gives 100 and no prompt, while 105,906,176 bytes
			// gives 101.
			if (totalsize / 1024 / 1024 > 100)
			{
				string comss = "";
				if (ss != "no")
				{
					comss = "特に、秘密分散処理を行う場合には、";
				}
				if (MessageBox.Show("指定ファイルが100Mを超えています。\r\n" + comss + "大きなファイルの処理には時間がかかる場合もありますがよろしいですか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					doEncDecCancel();
					return;
				}
			}

			// Folders can only be encrypted; after the user confirms zipping, each folder's
			// sibling "name.zip" must not already exist, because doEncDec creates it and deletes
			// it afterwards.
			if (includesFolder)
			{
				if (encdec == "dec")
				{
					errorList.Add("フォルダを復号化することはできません。");
				}
				else
				{
					if (MessageBox.Show("フォルダはzip圧縮後に暗号化されますが、よろしいですか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						doEncDecCancel();
						return;
					}
					for (int i = 0; i < infile.Length; i++)
					{
						if (Directory.Exists(infile[i]))
						{
							string tmpstr = infile[i] + ".zip";
							if (File.Exists(tmpstr) || Directory.Exists(tmpstr))
							{
								errorList.Add(tmpstr + "が既に存在するため、中断しました。");
							}
						}
					}
				}
			}

			bool toUnZip = false;
			// Extraction is offered only when decrypting and at least one input ends in a
			// .zip.enc-style extension.
			if (includesEncryptedZip && encdec == "dec" && MessageBox.Show("暗号化されたzipファイルの復号化後に、zip解凍しますか（PW保護されたzipファイルは解凍できません）？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				toUnZip = true;
			}

			// Decrypting shares needs two files per output: infile keeps the first share and
			// infilePair the partner at the same index. With exactly two inputs they are paired in
			// list order without a name check.
			string[] infilePair = null;
			if (encdec == "dec" && ss != "no")
			{
				if (infile.Length < 2)
				{
					errorList.Add("秘密分散で処理するにはファイル数が足りません");
				}
				else if (infile.Length == 2)
				{
					infilePair = new string[1];
					infilePair[0] = infile[1];
					string tmpstr = infile[0];
					infile = new string[1];
					infile[0] = tmpstr;
				}
				else
				{
					// With three or more inputs, files are paired greedily by name without the
					// last extension. For "a.txt.enc1", "b.doc.enc1", "a.txt.enc2", "a.txt"
					// matches indexes 0 and 2 and forms pair 1. "b.doc.enc1" finds no partner and
					// is dropped without an error.
					int numout = 0;
					string msgout = "";
					List<string> inf1 = new List<string>();
					List<string> inf2 = new List<string>();
					for (int i = 0; i < infile.Length; i++)
					{
						if (infile[i] != "")
						{
							string fi = infile[i];
							string fi_n = Path.GetFileNameWithoutExtension(fi);
							for (int j = i + 1; j < infile.Length; j++)
							{
								string fj = infile[j];
								string fj_n = Path.GetFileNameWithoutExtension(fj);

								if (fi_n == fj_n)
								{
									numout = numout + 1;
									msgout = msgout + "◆ペア" + numout + "\r\n";
									msgout = msgout + infile[i] + "\r\n";
									msgout = msgout + infile[j] + "\r\n\r\n";
									inf1.Add(infile[i]);
									inf2.Add(infile[j]);
									// The partner is blanked so a later i cannot pair it again;
									// index i is blanked whether or not it found a partner.
									infile[j] = "";
									break;
								}
							}
							infile[i] = "";
						}
					}
					infile = inf1.ToArray();
					infilePair = inf2.ToArray();

					if (infile.Length < 1)
					{
						errorList.Add("秘密分散で復元可能なペアが見つかりませんでした。");
					}
					else
					{
						// The found pairs are listed for confirmation; any result other than OK
						// cancels the run.
						Form form = new Form2(msgout);
						form.Owner = this;
						form.StartPosition = FormStartPosition.CenterParent;
						if (form.ShowDialog() != DialogResult.OK)
						{
							doEncDecCancel();
							return;
						}
					}
				}
			}

			// Every collected problem is shown as one bullet list, and the form is re-enabled.
			if (errorList.Count > 0)
			{
				string tmpstr = "";
				for (int i = 0; i < errorList.Count; i++)
				{
					tmpstr = tmpstr + "・" + errorList[i] + "\r\n";
				}
				MessageBox.Show("下記のエラーが確認されました。\r\n\r\n" + tmpstr, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				
				doEncDecCancel();
				return;
			}

			// All settings are copied into a plain object because doEncDec runs off the UI thread
			// and must not read controls.
			InputValues inputValues = new InputValues();
			inputValues.infile = infile;
			inputValues.infilePair = infilePair;
			inputValues.encdec = encdec;
			inputValues.algo = algo;
			inputValues.nomagic = nomagic;
			inputValues.ss = ss;
			inputValues.base64 = base64;
			inputValues.outdir1 = outdir1;
			inputValues.outdir2 = outdir2;
			inputValues.outdir3 = outdir3;
			inputValues.passwd = passwd;
			inputValues.toUnZip = toUnZip;


			//---------------------------
			// 暗号処理
			//---------------------------

			doEncDecCaller = new DoEncDecDelegate(doEncDec);
			// Delegate BeginInvoke runs doEncDec on a thread-pool thread; ckEncDecFinish collects
			// the result through the same delegate and handle.
			ar = doEncDecCaller.BeginInvoke(inputValues, null, null);
			timer = new Timer();
			timer.Interval = 500;
			timer.Tick += new EventHandler(ckEncDecFinish);
			timer.Enabled = true;

			// The progress bar starts animating only after the worker has been started.
			doEncDecStart2();
		}

		//----------------------------------------------------------------

		string doEncDec(InputValues iv)
		{
			string[] infile = iv.infile;
			string[] infilePair = iv.infilePair;
			string encdec = iv.encdec;
			string algo = iv.algo;
			string nomagic = iv.nomagic;
			string ss = iv.ss;
			string base64 = iv.base64;
			string outdir1 = iv.outdir1;
			string outdir2 = iv.outdir2;
			string outdir3 = iv.outdir3;
			string passwd = iv.passwd;
			bool toUnZip = iv.toUnZip;

			//hibun.exe に渡す処理の種類
			string encdecMode = encdec;
			string ssMode = "";
			if (ss != "no" && encdec == "enc")
			{
				ssMode = "ss";
			}
			else if (ss != "no" && encdec == "dec")
			{
				ssMode = "sr";
			}
			if (ss == "no" && base64 == "yes")
			{
				encdecMode = encdecMode + "_b64";
			}
			if (ss != "no" && base64 == "yes")
			{
				ssMode = ssMode + "_b64";
			}
			if (nomagic == "yes")
			{
				encdecMode = encdecMode + "_nomagic";
			}

			List<string> failList = new List<string>();
			List<string> tmpfiles = new List<string>();

			//フォルダzip圧縮
			for (int i = 0; i < infile.Length; i++)
			{
				if (Directory.Exists(infile[i]))
				{
					string tmpstr = infile[i] + ".zip";
					
					ProcessStartInfo psInfo = new ProcessStartInfo();
					psInfo.FileName = zipExe;
					psInfo.CreateNoWindow = true;
					psInfo.UseShellExecute = false;
					psInfo.WorkingDirectory = Path.GetDirectoryName(infile[i]);
					psInfo.Arguments = "-rS \"" + Path.GetFileName(tmpstr) + "\" \"" + Path.GetFileName(infile[i]) + "\"";

					Process p;
					p = Process.Start(psInfo);
					p.WaitForExit();

					if (p.ExitCode != 0)
					{
						failList.Add(infile[i]);
						infile[i] = "";
					}
					else
					{
						infile[i] = tmpstr;
						tmpfiles.Add(tmpstr);
					}
				}
			}

			//出力ファイル作成、処理実行
			List<string> successList = new List<string>();
			List<string> outfileExistsError = new List<string>();
			List<string> otherError = new List<string>();
			List<string> ssfail = new List<string>();
			List<string> encdecfail = new List<string>();

			// Blank entries from failed zips are skipped but still count toward infile.Length in
			// the summary's failure count.
			for (int i = 0; i < infile.Length; i++)
			{
				if (infile[i] != null && infile[i] != "")
				{
					bool proc = false;

					// Encryption with shares writes two or three share files; decryption always
					// produces one restored file.
					int outfileCnt = 1;
					if (encdec == "enc" && ss == "22")
					{
						outfileCnt = 2;
					}
					else if (encdec == "enc" && ss == "23")
					{
						outfileCnt = 3;
					}
					string[] outfile = new string[outfileCnt];
					
					// GetTempFileName creates an empty temp file. It carries the data between the
					// cipher step and the split or restore step, and is deleted on every path that
					// uses it.
					string ssTmpFile = "";
					if (ss != "no")
					{
						ssTmpFile = Path.GetTempFileName();
					}

					string infile_d = Path.GetDirectoryName(infile[i]);
					// Empty output boxes fall back to the input file's directory, separately for
					// each share slot.
					string outdir1_ = outdir1 == "" ? infile_d : outdir1;
					string outdir2_ = outdir2 == "" ? infile_d : outdir2;
					string outdir3_ = outdir3 == "" ? infile_d : outdir3;
					string infile_f = Path.GetFileName(infile[i]);
					string infile_n = Path.GetFileNameWithoutExtension(infile[i]);

					// Encryption appends .enc, or .enc1, .enc2 and .enc3 for shares in folders 1
					// to 3, so "x.txt" becomes "x.txt.enc2" in folder 2. Decryption drops the last
					// extension, so "x.txt.enc1" becomes "x.txt" in folder 1.
					if (encdec == "enc")
					{
						if (ss == "22" || ss == "23")
						{
							outfile[0] = outdir1_ + @"\" + infile_f + ".enc1";
							outfile[1] = outdir2_ + @"\" + infile_f + ".enc2";
							if (ss == "23")
							{
								outfile[2] = outdir3_ + @"\" + infile_f + ".enc3";
							}
						}
						else
						{
							outfile[0] = outdir1_ + @"\" + infile_f + ".enc";
						}
					}
					else if (encdec == "dec")
					{
						outfile[0] = outdir1_ + @"\" + infile_n;
					}

					//出力ファイル既存エラー
					for (int j = 0; j < outfile.Length; j++)
					{
						if (File.Exists(outfile[j]))
						{
							outfileExistsError.Add(infile[i]);
							proc = true;
						}
					}	

					//不正指定
					for (int j = 0; j < infile.Length; j++)
					{
						for (int k = 0; k < outfile.Length; k++)
						{
							if (infile[j] == outfile[k])
							{
								otherError.Add(infile[i]);
								proc = true;
							}
						}
					}
					
					//スキップするファイルの一時ファイルを削除
					if (proc && File.Exists(ssTmpFile))
					{
						hibunDeleteFile(ssTmpFile);
					}

					//----------------
					//実行
					//----------------
					if (!proc)
					{
						// The same start info is reused, but each Process.Start launches a fresh
						// tool process for one stage.
						ProcessStartInfo psInfo = new ProcessStartInfo();
						psInfo.FileName = hibunExe;
						psInfo.CreateNoWindow = true;
						psInfo.UseShellExecute = false;
						psInfo.RedirectStandardInput = true;
						psInfo.RedirectStandardError = true;

						//秘密分散リカバリ
						if (!proc && encdec == "dec" && ss != "no")
						{
							Process p;
							p = Process.Start(psInfo);
							p.StandardInput.Write(ssMode + "\n");
							p.StandardInput.Write("2\n");
							p.StandardInput.Write(ssTmpFile + "\n");
							p.StandardInput.Write(infile[i] + "\n");
							p.StandardInput.Write(infilePair[i] + "\n");
							string result = p.StandardError.ReadToEnd();
							p.WaitForExit();
							if (result.Length > 0 || p.ExitCode != 0)
							{
								if (File.Exists(ssTmpFile))
								{
									hibunDeleteFile(ssTmpFile);
								}
								ssfail.Add(infile[i]);
								proc = true;
							}
						}
						
						//暗復号処理
						if (!proc)
						{
							// The data flows as a pipeline. For encryption with shares it goes
							// file, encrypt, temp, split, shares; for decryption with shares it
							// goes shares, restore, temp, decrypt, file. Without shares the cipher
							// step reads the input and writes outfile[0] directly.
							Process p;
							p = Process.Start(psInfo);
							p.StandardInput.Write(encdecMode + "\n");
							p.StandardInput.Write(algo + "\n");
							p.StandardInput.Write(passwd + "\n");
							if (ss != "no" && encdec == "dec")
							{
								p.StandardInput.Write(ssTmpFile + "\n");
							}
							else
							{
								p.StandardInput.Write(infile[i] + "\n");
							}
							if (ss != "no" && encdec == "enc")
							{
								p.StandardInput.Write(ssTmpFile + "\n");
							}
							else
							{
								p.StandardInput.Write(outfile[0] + "\n");
							}
							string result = p.StandardError.ReadToEnd();
							p.WaitForExit();
							// After decryption the restored temp file is no longer needed and is
							// removed, whether the step succeeded or not.
							if (ssTmpFile != "" && encdec == "dec" && File.Exists(ssTmpFile))
							{
								hibunDeleteFile(ssTmpFile);
							}
							// A failed cipher step removes any partial output and the temp file so
							// no half-written result is left.
							if (result.Length > 0 || p.ExitCode != 0)
							{
								if (File.Exists(outfile[0]))
								{
									hibunDeleteFile(outfile[0]);
								}
								if (File.Exists(ssTmpFile))
								{
									hibunDeleteFile(ssTmpFile);
								}
								encdecfail.Add(infile[i]);
								proc = true;
							}
						}
						
						//秘密分散処理
						if (!proc && encdec == "enc" && ss != "no")
						{
							Process p;
							p = Process.Start(psInfo);
							// After the command come the value "2", matching the value sent for
							// restore, then the share count, 2 or 3, which matches the number of
							// output paths written after the temp file.
							p.StandardInput.Write(ssMode + "\n");
							p.StandardInput.Write("2\n");
							if (ss == "22")
							{
								p.StandardInput.Write("2\n");
							}
							else
							{
								p.StandardInput.Write("3\n");
							}
							p.StandardInput.Write(ssTmpFile + "\n");
							p.StandardInput.Write(outfile[0] + "\n");
							p.StandardInput.Write(outfile[1] + "\n");
							if (ss == "23")
							{
								p.StandardInput.Write(outfile[2] + "\n");
							}
							string result = p.StandardError.ReadToEnd();
							p.WaitForExit();
							// The encrypted temp file is removed after the split whether it
							// succeeded or not; on failure any written shares are removed too.
							if (File.Exists(ssTmpFile))
							{
								hibunDeleteFile(ssTmpFile);
							}
							if (result.Length > 0 || p.ExitCode != 0)
							{
								for (int j = 0; j < outfile.Length; j++)
								{
									if (File.Exists(outfile[j]))
									{
										hibunDeleteFile(outfile[j]);
									}
								}
								ssfail.Add(infile[i]);
								proc = true;
							}
						}
						//---------
						// zip解凍
						//---------
						if (!proc && encdec == "dec")
						{
							// Extraction goes into a new folder named after the .zip without its
							// extension, plus a yyyyMMddHHmmss stamp and zero-padded milliseconds.
							// Millisecond 5 becomes "005" and 45 becomes "045", so repeated runs
							// get distinct folders.
							if (toUnZip && outfile[0].EndsWith(".zip"))
							{
								string datestr = string.Format("{0:yyyyMMddHHmmss}", DateTime.Now);
								int millisec = DateTime.Now.Millisecond;
								string millisecstr = millisec.ToString();
								if (millisecstr.Length == 1)
								{
									millisecstr = "00" + millisecstr;
								}
								if (millisecstr.Length == 2)
								{
									millisecstr = "0" + millisecstr;
								}
								string folderName = Path.GetDirectoryName(outfile[0]) + @"\" + Path.GetFileNameWithoutExtension(outfile[0]) + "." + datestr + "." + millisecstr;
								Directory.CreateDirectory(folderName);

								ProcessStartInfo unzipPsInfo = new ProcessStartInfo();
								unzipPsInfo.FileName = unzipExe;
								unzipPsInfo.CreateNoWindow = true;
								unzipPsInfo.UseShellExecute = false;
								unzipPsInfo.WorkingDirectory = folderName;
								// An empty -P password is passed; on success the decrypted .zip is
								// queued for deletion, and on failure it stays and the input is
								// listed under zip errors.
								unzipPsInfo.Arguments = "-P \"\" \"" + outfile[0] + "\"";
								Process p2 = Process.Start(unzipPsInfo);
								p2.WaitForExit();
								if (p2.ExitCode != 0)
								{
									failList.Add(infile[i]);
									proc = true;
								}
								else
								{
									tmpfiles.Add(outfile[0]);
								}
							}
						}
						
						//----------------
						//実行後の状況計算
						//----------------

						if (!proc)
						{
							// Only inputs that passed every stage they entered count as
							// successful.
							successList.Add(infile[i]);
						}
					}
				}
			}
			
			//後始末(zipファイル・zipファイルの復号が、前からあったデータの上書きになったならばそのままほっとくしかない・・・暗号はできているので許して)
			for (int i = 0; i < tmpfiles.Count; i++)
			{
				// Deletes folder archives made for encryption and decrypted archives that were
				// extracted.
				hibunDeleteFile(tmpfiles[i]);
			}

			//----------------
			//リザルト作成、終了
			//----------------
			
			bool warn = false;
			// The failure count is the input total minus successes. For example, 3 inputs with one
			// skipped because its output exists gives 2 succeeded and 1 failed.
			string summary = "";
			summary = summary + "◆サマリー\r\n";
			summary = summary + "正常終了：" + successList.Count + "\r\n";
			summary = summary + "異常終了：" + (infile.Length - successList.Count) + "\r\n";
			if (successList.Count > 0)
			{
				summary = summary + "\r\n◆正常に処理されたファイル\r\n";
				for (int i = 0; i < successList.Count; i++)
				{
					summary = summary + successList[i] + "\r\n";
				}
			}
			else
			{
				summary = summary + "\r\n◆正常に処理されたファイル\r\n";
				summary = summary + "(なし)\r\n";
			}
			if (outfileExistsError.Count > 0)
			{
				warn = true;
				summary = summary + "\r\n◆出力ファイルが既に存在するためスキップされたファイル\r\n";
				for (int i = 0; i < outfileExistsError.Count; i++)
				{
					summary = summary + outfileExistsError[i] + "\r\n";
				}
			}
			if (otherError.Count > 0)
			{
				warn = true;
				summary = summary + "\r\n◆その他の理由でスキップされたファイル\r\n";
				for (int i = 0; i < otherError.Count; i++)
				{
					summary = summary + otherError[i] + "\r\n";
				}
			}
			if (ssfail.Count > 0)
			{
				warn = true;
				summary = summary + "\r\n◆秘密分散処理にてエラーが発生したファイル\r\n";
				for (int i = 0; i < ssfail.Count; i++)
				{
					summary = summary + ssfail[i] + "\r\n";
				}
			}
			if (encdecfail.Count > 0)
			{
				warn = true;
				summary = summary + "\r\n◆暗復号処理にてエラーが発生したファイル\r\n";
				for (int i = 0; i < encdecfail.Count; i++)
				{
					summary = summary + encdecfail[i] + "\r\n";
				}
			}
			if (failList.Count > 0)
			{
				warn = true;
				summary = summary + "\r\n◆zip関連処理にてエラーが発生したファイル\r\n";
				for (int i = 0; i < failList.Count; i++)
				{
					summary = summary + failList[i] + "\r\n";
				}
			}
			// Any non-empty failure list makes the result a warning. ckEncDecFinish strips the
			// prefix and passes the flag to the result dialog.
			if (warn)
			{
				return "WARN" + summary;
			}
			if (summary.Length > 0)
			{
				return "OK" + summary;
			}
			return "OK";
		}
		
		//----------------------------------------------------------------

		void hibunDeleteFile(string filename)
		{
			// Missing paths and directories are ignored, so only existing regular files are handed
			// to the tool.
			if (!File.Exists(filename))
			{
				return;
			}
			if (Directory.Exists(filename))
			{
				return;
			}
				
			ProcessStartInfo psInfo = new ProcessStartInfo();
			psInfo.FileName = hibunExe;
			psInfo.CreateNoWindow = true;
			psInfo.UseShellExecute = false;
			psInfo.RedirectStandardInput = true;
			psInfo.RedirectStandardError = true;
			
			Process p;
			p = Process.Start(psInfo);
			// The tool's delfile command gets the path. Reading standard error to the end waits
			// until the tool closes that stream, and if the file still exists afterwards it is
			// deleted directly.
			p.StandardInput.Write("delfile\n");
			p.StandardInput.Write(filename + "\n");
			p.StandardError.ReadToEnd();
			if (File.Exists(filename))
			{
				File.Delete(filename);
			}
		}

		//----------------------------------------------------------------

		protected override void Dispose(bool disposing)
		{
			// Standard designer disposal of the component container before the base form.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//----------------------------------------------------------------

		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.label1 = new System.Windows.Forms.Label();
			this.listView1 = new System.Windows.Forms.ListView();
			this.buttonDo = new System.Windows.Forms.Button();
			this.textBoxPW = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.radioButtonSS23 = new System.Windows.Forms.RadioButton();
			this.radioButtonSS22 = new System.Windows.Forms.RadioButton();
			this.radioButtonSSNo = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.radioButtonDEC = new System.Windows.Forms.RadioButton();
			this.radioButtonENC = new System.Windows.Forms.RadioButton();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.radioButtonBase64Yes = new System.Windows.Forms.RadioButton();
			this.radioButtonBase64No = new System.Windows.Forms.RadioButton();
			this.textBoxOutDir1 = new System.Windows.Forms.TextBox();
			this.buttonOutDir1 = new System.Windows.Forms.Button();
			this.textBoxOutDir2 = new System.Windows.Forms.TextBox();
			this.textBoxOutDir3 = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.buttonOutDir1Clear = new System.Windows.Forms.Button();
			this.buttonOutDir2 = new System.Windows.Forms.Button();
			this.buttonOutDir2Clear = new System.Windows.Forms.Button();
			this.buttonOutDir3 = new System.Windows.Forms.Button();
			this.buttonOutDir3Clear = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.labelProgress = new System.Windows.Forms.Label();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.ToolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemLicense = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemLicenseRead = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemLicenseWrite = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemLicenseReadAgreement = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemWebsite = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemManual = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemVersion = new System.Windows.Forms.ToolStripMenuItem();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxPW2 = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBoxNoMagic = new System.Windows.Forms.CheckBox();
			this.radioButtonAES128 = new System.Windows.Forms.RadioButton();
			this.radioButtonCAM128 = new System.Windows.Forms.RadioButton();
			this.radioButtonAES192 = new System.Windows.Forms.RadioButton();
			this.radioButtonCAM192 = new System.Windows.Forms.RadioButton();
			this.radioButtonAES256 = new System.Windows.Forms.RadioButton();
			this.radioButtonCAM256 = new System.Windows.Forms.RadioButton();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(17, 39);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(63, 12);
			this.label1.TabIndex = 5;
			this.label1.Text = "対象ファイル";
			//
			// listView1
			//
			this.listView1.Location = new System.Drawing.Point(17, 54);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(498, 105);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			//
			// buttonDo
			//
			this.buttonDo.Location = new System.Drawing.Point(316, 497);
			this.buttonDo.Name = "buttonDo";
			this.buttonDo.Size = new System.Drawing.Size(73, 23);
			this.buttonDo.TabIndex = 3;
			this.buttonDo.Text = "実行";
			this.buttonDo.UseVisualStyleBackColor = true;
			this.buttonDo.Click += new System.EventHandler(this.buttonDo_Click);
			//
			// textBoxPW
			//
			this.textBoxPW.Location = new System.Drawing.Point(104, 481);
			this.textBoxPW.Name = "textBoxPW";
			this.textBoxPW.PasswordChar = '*';
			this.textBoxPW.Size = new System.Drawing.Size(193, 19);
			this.textBoxPW.TabIndex = 1;
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(46, 485);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(52, 12);
			this.label2.TabIndex = 6;
			this.label2.Text = "パスワード";
			//
			// groupBox3
			//
			this.groupBox3.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox3.Controls.Add(this.radioButtonSS23);
			this.groupBox3.Controls.Add(this.radioButtonSS22);
			this.groupBox3.Controls.Add(this.radioButtonSSNo);
			this.groupBox3.Location = new System.Drawing.Point(24, 234);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(292, 44);
			this.groupBox3.TabIndex = 5;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "秘密分散";
			//
			// radioButtonSS23
			//
			this.radioButtonSS23.AutoSize = true;
			this.radioButtonSS23.Location = new System.Drawing.Point(191, 18);
			this.radioButtonSS23.Name = "radioButtonSS23";
			this.radioButtonSS23.Size = new System.Drawing.Size(65, 16);
			this.radioButtonSS23.TabIndex = 2;
			this.radioButtonSS23.Text = "2/3分散";
			this.radioButtonSS23.UseVisualStyleBackColor = true;
			this.radioButtonSS23.CheckedChanged += new System.EventHandler(this.radioButtonSS23_CheckedChanged);
			//
			// radioButtonSS22
			//
			this.radioButtonSS22.AutoSize = true;
			this.radioButtonSS22.Location = new System.Drawing.Point(101, 18);
			this.radioButtonSS22.Name = "radioButtonSS22";
			this.radioButtonSS22.Size = new System.Drawing.Size(65, 16);
			this.radioButtonSS22.TabIndex = 1;
			this.radioButtonSS22.Text = "2/2分散";
			this.radioButtonSS22.UseVisualStyleBackColor = true;
			this.radioButtonSS22.CheckedChanged += new System.EventHandler(this.radioButtonSS22_CheckedChanged);
			//
			// radioButtonSSNo
			//
			this.radioButtonSSNo.AutoSize = true;
			this.radioButtonSSNo.Checked = true;
			this.radioButtonSSNo.Location = new System.Drawing.Point(11, 18);
			this.radioButtonSSNo.Name = "radioButtonSSNo";
			this.radioButtonSSNo.Size = new System.Drawing.Size(42, 16);
			this.radioButtonSSNo.TabIndex = 0;
			this.radioButtonSSNo.TabStop = true;
			this.radioButtonSSNo.Text = "なし";
			this.radioButtonSSNo.UseVisualStyleBackColor = true;
			this.radioButtonSSNo.CheckedChanged += new System.EventHandler(this.radioButtonSSNo_CheckedChanged);
			//
			// groupBox2
			//
			this.groupBox2.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox2.Controls.Add(this.radioButtonDEC);
			this.groupBox2.Controls.Add(this.radioButtonENC);
			this.groupBox2.Location = new System.Drawing.Point(24, 181);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(292, 44);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "暗号/復号";
			//
			// radioButtonDEC
			//
			this.radioButtonDEC.AutoSize = true;
			this.radioButtonDEC.Location = new System.Drawing.Point(101, 18);
			this.radioButtonDEC.Name = "radioButtonDEC";
			this.radioButtonDEC.Size = new System.Drawing.Size(59, 16);
			this.radioButtonDEC.TabIndex = 1;
			this.radioButtonDEC.Text = "復号化";
			this.radioButtonDEC.UseVisualStyleBackColor = true;
			this.radioButtonDEC.CheckedChanged += new System.EventHandler(this.radioButtonDEC_CheckedChanged);
			//
			// radioButtonENC
			//
			this.radioButtonENC.AutoSize = true;
			this.radioButtonENC.Checked = true;
			this.radioButtonENC.Location = new System.Drawing.Point(11, 18);
			this.radioButtonENC.Name = "radioButtonENC";
			this.radioButtonENC.Size = new System.Drawing.Size(59, 16);
			this.radioButtonENC.TabIndex = 0;
			this.radioButtonENC.TabStop = true;
			this.radioButtonENC.Text = "暗号化";
			this.radioButtonENC.UseVisualStyleBackColor = true;
			this.radioButtonENC.CheckedChanged += new System.EventHandler(this.radioButtonENC_CheckedChanged);
			//
			// groupBox4
			//
			this.groupBox4.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox4.Controls.Add(this.radioButtonBase64Yes);
			this.groupBox4.Controls.Add(this.radioButtonBase64No);
			this.groupBox4.Location = new System.Drawing.Point(24, 287);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(292, 44);
			this.groupBox4.TabIndex = 6;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "base64";
			//
			// radioButtonBase64Yes
			//
			this.radioButtonBase64Yes.AutoSize = true;
			this.radioButtonBase64Yes.Location = new System.Drawing.Point(101, 18);
			this.radioButtonBase64Yes.Name = "radioButtonBase64Yes";
			this.radioButtonBase64Yes.Size = new System.Drawing.Size(41, 16);
			this.radioButtonBase64Yes.TabIndex = 1;
			this.radioButtonBase64Yes.Text = "あり";
			this.radioButtonBase64Yes.UseVisualStyleBackColor = true;
			//
			// radioButtonBase64No
			//
			this.radioButtonBase64No.AutoSize = true;
			this.radioButtonBase64No.Checked = true;
			this.radioButtonBase64No.Location = new System.Drawing.Point(11, 18);
			this.radioButtonBase64No.Name = "radioButtonBase64No";
			this.radioButtonBase64No.Size = new System.Drawing.Size(42, 16);
			this.radioButtonBase64No.TabIndex = 0;
			this.radioButtonBase64No.TabStop = true;
			this.radioButtonBase64No.Text = "なし";
			this.radioButtonBase64No.UseVisualStyleBackColor = true;
			//
			// textBoxOutDir1
			//
			this.textBoxOutDir1.Location = new System.Drawing.Point(23, 25);
			this.textBoxOutDir1.Name = "textBoxOutDir1";
			this.textBoxOutDir1.Size = new System.Drawing.Size(367, 19);
			this.textBoxOutDir1.TabIndex = 0;
			//
			// buttonOutDir1
			//
			this.buttonOutDir1.Location = new System.Drawing.Point(395, 25);
			this.buttonOutDir1.Name = "buttonOutDir1";
			this.buttonOutDir1.Size = new System.Drawing.Size(38, 18);
			this.buttonOutDir1.TabIndex = 1;
			this.buttonOutDir1.Text = "選択";
			this.buttonOutDir1.UseVisualStyleBackColor = true;
			this.buttonOutDir1.Click += new System.EventHandler(this.buttonOutDir1_Click);
			//
			// textBoxOutDir2
			//
			this.textBoxOutDir2.Location = new System.Drawing.Point(23, 49);
			this.textBoxOutDir2.Name = "textBoxOutDir2";
			this.textBoxOutDir2.Size = new System.Drawing.Size(367, 19);
			this.textBoxOutDir2.TabIndex = 3;
			//
			// textBoxOutDir3
			//
			this.textBoxOutDir3.Location = new System.Drawing.Point(23, 73);
			this.textBoxOutDir3.Name = "textBoxOutDir3";
			this.textBoxOutDir3.Size = new System.Drawing.Size(367, 19);
			this.textBoxOutDir3.TabIndex = 6;
			//
			// label4
			//
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(11, 30);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(11, 12);
			this.label4.TabIndex = 15;
			this.label4.Text = "1";
			//
			// label5
			//
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(11, 54);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(11, 12);
			this.label5.TabIndex = 16;
			this.label5.Text = "2";
			//
			// label6
			//
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(11, 78);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(11, 12);
			this.label6.TabIndex = 17;
			this.label6.Text = "3";
			//
			// buttonOutDir1Clear
			//
			this.buttonOutDir1Clear.Location = new System.Drawing.Point(435, 25);
			this.buttonOutDir1Clear.Name = "buttonOutDir1Clear";
			this.buttonOutDir1Clear.Size = new System.Drawing.Size(38, 18);
			this.buttonOutDir1Clear.TabIndex = 2;
			this.buttonOutDir1Clear.Text = "クリア";
			this.buttonOutDir1Clear.UseVisualStyleBackColor = true;
			this.buttonOutDir1Clear.Click += new System.EventHandler(this.buttonOutDir1Clear_Click);
			//
			// buttonOutDir2
			//
			this.buttonOutDir2.Location = new System.Drawing.Point(395, 49);
			this.buttonOutDir2.Name = "buttonOutDir2";
			this.buttonOutDir2.Size = new System.Drawing.Size(38, 18);
			this.buttonOutDir2.TabIndex = 4;
			this.buttonOutDir2.Text = "選択";
			this.buttonOutDir2.UseVisualStyleBackColor = true;
			this.buttonOutDir2.Click += new System.EventHandler(this.buttonOutDir2_Click);
			//
			// buttonOutDir2Clear
			//
			this.buttonOutDir2Clear.Location = new System.Drawing.Point(435, 49);
			this.buttonOutDir2Clear.Name = "buttonOutDir2Clear";
			this.buttonOutDir2Clear.Size = new System.Drawing.Size(38, 18);
			this.buttonOutDir2Clear.TabIndex = 5;
			this.buttonOutDir2Clear.Text = "クリア";
			this.buttonOutDir2Clear.UseVisualStyleBackColor = true;
			this.buttonOutDir2Clear.Click += new System.EventHandler(this.buttonOutDir2Clear_Click);
			//
			// buttonOutDir3
			//
			this.buttonOutDir3.Location = new System.Drawing.Point(395, 73);
			this.buttonOutDir3.Name = "buttonOutDir3";
			this.buttonOutDir3.Size = new System.Drawing.Size(38, 18);
			this.buttonOutDir3.TabIndex = 7;
			this.buttonOutDir3.Text = "選択";
			this.buttonOutDir3.UseVisualStyleBackColor = true;
			this.buttonOutDir3.Click += new System.EventHandler(this.buttonOutDir3_Click);
			//
			// buttonOutDir3Clear
			//
			this.buttonOutDir3Clear.Location = new System.Drawing.Point(435, 73);
			this.buttonOutDir3Clear.Name = "buttonOutDir3Clear";
			this.buttonOutDir3Clear.Size = new System.Drawing.Size(38, 18);
			this.buttonOutDir3Clear.TabIndex = 8;
			this.buttonOutDir3Clear.Text = "クリア";
			this.buttonOutDir3Clear.UseVisualStyleBackColor = true;
			this.buttonOutDir3Clear.Click += new System.EventHandler(this.buttonOutDir3Clear_Click);
			//
			// progressBar1
			//
			this.progressBar1.Location = new System.Drawing.Point(450, 499);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(65, 18);
			this.progressBar1.TabIndex = 2;
			//
			// labelProgress
			//
			this.labelProgress.AutoSize = true;
			this.labelProgress.Location = new System.Drawing.Point(419, 502);
			this.labelProgress.Name = "labelProgress";
			this.labelProgress.Size = new System.Drawing.Size(29, 12);
			this.labelProgress.TabIndex = 24;
			this.labelProgress.Text = "進捗";
			//
			// groupBox5
			//
			this.groupBox5.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox5.Controls.Add(this.buttonOutDir1Clear);
			this.groupBox5.Controls.Add(this.buttonOutDir1);
			this.groupBox5.Controls.Add(this.buttonOutDir3Clear);
			this.groupBox5.Controls.Add(this.textBoxOutDir1);
			this.groupBox5.Controls.Add(this.textBoxOutDir2);
			this.groupBox5.Controls.Add(this.buttonOutDir3);
			this.groupBox5.Controls.Add(this.textBoxOutDir3);
			this.groupBox5.Controls.Add(this.buttonOutDir2Clear);
			this.groupBox5.Controls.Add(this.label4);
			this.groupBox5.Controls.Add(this.label5);
			this.groupBox5.Controls.Add(this.buttonOutDir2);
			this.groupBox5.Controls.Add(this.label6);
			this.groupBox5.Location = new System.Drawing.Point(24, 356);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(485, 100);
			this.groupBox5.TabIndex = 8;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "出力フォルダ\u3000（未指定時は、対象ファイルと同じフォルダに出力します）";
			//
			// menuStrip1
			//
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripMenuItemExit,
				this.ToolStripMenuItemLicense,
				this.ToolStripMenuItemHelp});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(534, 24);
			this.menuStrip1.TabIndex = 27;
			this.menuStrip1.Text = "menuStrip1";
			//
			// ToolStripMenuItemExit
			//
			this.ToolStripMenuItemExit.Name = "ToolStripMenuItemExit";
			this.ToolStripMenuItemExit.Size = new System.Drawing.Size(41, 20);
			this.ToolStripMenuItemExit.Text = "終了";
			this.ToolStripMenuItemExit.Click += new System.EventHandler(this.ToolStripMenuItemExit_Click);
			//
			// ToolStripMenuItemLicense
			//
			this.ToolStripMenuItemLicense.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripMenuItemLicenseRead,
				this.ToolStripMenuItemLicenseWrite,
				this.ToolStripMenuItemLicenseReadAgreement});
			this.ToolStripMenuItemLicense.Name = "ToolStripMenuItemLicense";
			this.ToolStripMenuItemLicense.Size = new System.Drawing.Size(86, 20);
			this.ToolStripMenuItemLicense.Text = "ライセンス管理";
			//
			// ToolStripMenuItemLicenseRead
			//
			this.ToolStripMenuItemLicenseRead.Name = "ToolStripMenuItemLicenseRead";
			this.ToolStripMenuItemLicenseRead.Size = new System.Drawing.Size(178, 22);
			this.ToolStripMenuItemLicenseRead.Text = "ライセンス参照";
			this.ToolStripMenuItemLicenseRead.Click += new System.EventHandler(this.ToolStripMenuItemLicenseRead_Click);
			//
			// ToolStripMenuItemLicenseWrite
			//
			this.ToolStripMenuItemLicenseWrite.Name = "ToolStripMenuItemLicenseWrite";
			this.ToolStripMenuItemLicenseWrite.Size = new System.Drawing.Size(178, 22);
			this.ToolStripMenuItemLicenseWrite.Text = "ライセンス入力";
			this.ToolStripMenuItemLicenseWrite.Click += new System.EventHandler(this.ToolStripMenuItemLicenseWrite_Click);
			//
			// ToolStripMenuItemLicenseReadAgreement
			//
			this.ToolStripMenuItemLicenseReadAgreement.Name = "ToolStripMenuItemLicenseReadAgreement";
			this.ToolStripMenuItemLicenseReadAgreement.Size = new System.Drawing.Size(178, 22);
			this.ToolStripMenuItemLicenseReadAgreement.Text = "使用許諾契約書参照";
			this.ToolStripMenuItemLicenseReadAgreement.Click += new System.EventHandler(this.ToolStripMenuItemLicenseReadAgreement_Click);
			//
			// ToolStripMenuItemHelp
			//
			this.ToolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripMenuItemWebsite,
				this.ToolStripMenuItemManual,
				this.ToolStripMenuItemVersion});
			this.ToolStripMenuItemHelp.Name = "ToolStripMenuItemHelp";
			this.ToolStripMenuItemHelp.Size = new System.Drawing.Size(46, 20);
			this.ToolStripMenuItemHelp.Text = "ヘルプ";
			//
			// ToolStripMenuItemWebsite
			//
			this.ToolStripMenuItemWebsite.Name = "ToolStripMenuItemWebsite";
			this.ToolStripMenuItemWebsite.Size = new System.Drawing.Size(164, 22);
			this.ToolStripMenuItemWebsite.Text = "Webサイトを開く";
			this.ToolStripMenuItemWebsite.Click += new System.EventHandler(this.ToolStripMenuItemWebsite_Click);
			//
			// ToolStripMenuItemManual
			//
			this.ToolStripMenuItemManual.Name = "ToolStripMenuItemManual";
			this.ToolStripMenuItemManual.Size = new System.Drawing.Size(164, 22);
			this.ToolStripMenuItemManual.Text = "マニュアルPDFを開く";
			this.ToolStripMenuItemManual.Click += new System.EventHandler(this.ToolStripMenuItemManual_Click);
			//
			// ToolStripMenuItemVersion
			//
			this.ToolStripMenuItemVersion.Name = "ToolStripMenuItemVersion";
			this.ToolStripMenuItemVersion.Size = new System.Drawing.Size(164, 22);
			this.ToolStripMenuItemVersion.Text = "バージョン情報参照";
			this.ToolStripMenuItemVersion.Click += new System.EventHandler(this.ToolStripMenuItemVersion_Click);
			//
			// label3
			//
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(15, 505);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 12);
			this.label3.TabIndex = 28;
			this.label3.Text = "パスワード（確認）";
			//
			// textBoxPW2
			//
			this.textBoxPW2.Location = new System.Drawing.Point(104, 501);
			this.textBoxPW2.Name = "textBoxPW2";
			this.textBoxPW2.PasswordChar = '*';
			this.textBoxPW2.Size = new System.Drawing.Size(193, 19);
			this.textBoxPW2.TabIndex = 2;
			//
			// groupBox1
			//
			this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox1.Controls.Add(this.checkBoxNoMagic);
			this.groupBox1.Controls.Add(this.radioButtonAES128);
			this.groupBox1.Controls.Add(this.radioButtonCAM128);
			this.groupBox1.Controls.Add(this.radioButtonAES192);
			this.groupBox1.Controls.Add(this.radioButtonCAM192);
			this.groupBox1.Controls.Add(this.radioButtonAES256);
			this.groupBox1.Controls.Add(this.radioButtonCAM256);
			this.groupBox1.Location = new System.Drawing.Point(371, 181);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(138, 174);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "暗号アルゴリズム";
			//
			// checkBoxNoMagic
			//
			this.checkBoxNoMagic.AutoSize = true;
			this.checkBoxNoMagic.Location = new System.Drawing.Point(14, 147);
			this.checkBoxNoMagic.Name = "checkBoxNoMagic";
			this.checkBoxNoMagic.Size = new System.Drawing.Size(119, 16);
			this.checkBoxNoMagic.TabIndex = 6;
			this.checkBoxNoMagic.Text = "Salted__ を付けない";
			this.checkBoxNoMagic.UseVisualStyleBackColor = true;
			//
			// radioButtonAES128
			//
			this.radioButtonAES128.AutoSize = true;
			this.radioButtonAES128.Location = new System.Drawing.Point(14, 59);
			this.radioButtonAES128.Name = "radioButtonAES128";
			this.radioButtonAES128.Size = new System.Drawing.Size(63, 16);
			this.radioButtonAES128.TabIndex = 2;
			this.radioButtonAES128.Text = "AES128";
			this.radioButtonAES128.UseVisualStyleBackColor = true;
			//
			// radioButtonCAM128
			//
			this.radioButtonCAM128.AutoSize = true;
			this.radioButtonCAM128.Location = new System.Drawing.Point(14, 125);
			this.radioButtonCAM128.Name = "radioButtonCAM128";
			this.radioButtonCAM128.Size = new System.Drawing.Size(85, 16);
			this.radioButtonCAM128.TabIndex = 5;
			this.radioButtonCAM128.Text = "Camellia128";
			this.radioButtonCAM128.UseVisualStyleBackColor = true;
			//
			// radioButtonAES192
			//
			this.radioButtonAES192.AutoSize = true;
			this.radioButtonAES192.Location = new System.Drawing.Point(14, 39);
			this.radioButtonAES192.Name = "radioButtonAES192";
			this.radioButtonAES192.Size = new System.Drawing.Size(63, 16);
			this.radioButtonAES192.TabIndex = 1;
			this.radioButtonAES192.Text = "AES192";
			this.radioButtonAES192.UseVisualStyleBackColor = true;
			//
			// radioButtonCAM192
			//
			this.radioButtonCAM192.AutoSize = true;
			this.radioButtonCAM192.Location = new System.Drawing.Point(14, 103);
			this.radioButtonCAM192.Name = "radioButtonCAM192";
			this.radioButtonCAM192.Size = new System.Drawing.Size(85, 16);
			this.radioButtonCAM192.TabIndex = 4;
			this.radioButtonCAM192.Text = "Camellia192";
			this.radioButtonCAM192.UseVisualStyleBackColor = true;
			//
			// radioButtonAES256
			//
			this.radioButtonAES256.AutoSize = true;
			this.radioButtonAES256.Checked = true;
			this.radioButtonAES256.Location = new System.Drawing.Point(14, 18);
			this.radioButtonAES256.Name = "radioButtonAES256";
			this.radioButtonAES256.Size = new System.Drawing.Size(63, 16);
			this.radioButtonAES256.TabIndex = 0;
			this.radioButtonAES256.TabStop = true;
			this.radioButtonAES256.Text = "AES256";
			this.radioButtonAES256.UseVisualStyleBackColor = true;
			//
			// radioButtonCAM256
			//
			this.radioButtonCAM256.AutoSize = true;
			this.radioButtonCAM256.Location = new System.Drawing.Point(14, 81);
			this.radioButtonCAM256.Name = "radioButtonCAM256";
			this.radioButtonCAM256.Size = new System.Drawing.Size(85, 16);
			this.radioButtonCAM256.TabIndex = 3;
			this.radioButtonCAM256.Text = "Camellia256";
			this.radioButtonCAM256.UseVisualStyleBackColor = true;
			//
			// Form1
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(534, 527);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.textBoxPW2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.labelProgress);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonDo);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.textBoxPW);
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.menuStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.Text = "マル秘分散";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		//----------------------------------------------------------------

		class InputValues
		{
			/// <summary>
			/// Paths to process; after pairing, infilePair holds each entry's second share at the
			/// same index. infilePair is null unless decrypting with shares.
			/// </summary>
			public string[] infile;
			public string[] infilePair;
			/// <summary>
			/// Uses the same string values built in buttonDo_Click, such as "enc" or "dec", "no",
			/// "22" or "23", and "yes" or "no"; an empty nomagic means the option is off.
			/// </summary>
			public string encdec;
			public string algo;
			public string nomagic;
			public string ss;
			public string base64;
			/// <summary>
			/// Empty output folders mean "same folder as the input", resolved per file in doEncDec.
			/// </summary>
			public string outdir1;
			public string outdir2;
			public string outdir3;
			/// <summary>
			/// Passed to the tool on standard input for the cipher step only.
			/// </summary>
			public string passwd;
			public bool toUnZip;
		}

		/// <summary>
		/// Signature used with BeginInvoke and EndInvoke to run doEncDec off the UI thread and
		/// return its prefixed summary text.
		/// </summary>
		delegate string DoEncDecDelegate(InputValues iv);
	}
}
