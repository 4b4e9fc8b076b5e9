using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace hibunform.Tests
{
	// Form1 の private なメンバーには、プログラムが使うとおりにリフレクションで触れる
	public class Form1Tests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets a fresh form and its own
		/// empty temp folder.
		/// </summary>
		readonly Form1 form = new Form1();
		readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public Form1Tests()
		{
			Directory.CreateDirectory(dir);
			// Shown so that Visible reflects each control's own setting; on a hidden form every
			// control reports false.
			form.Show();
		}

		public void Dispose()
		{
			form.Dispose();
			// Recursive delete, because tests leave output folders and encrypted files behind.
			Directory.Delete(dir, true);
		}

		T Field<T>(string name)
		{
			// A renamed or missing field makes GetField return null, and the test then fails with
			// NullReferenceException.
			return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		// Form1 が対象ファイルを組み立てるとおり、フォルダ + "\" + 名前
		string In(string name)
		{
			return dir + @"\" + name;
		}

		string OutDir(string name)
		{
			return Directory.CreateDirectory(Path.Combine(dir, name)).FullName;
		}

		static string[] TempEntries()
		{
			// Names from Path.GetTempFileName start with "tmp", so this lists the temp files
			// doEncDec might leave behind.
			return Directory.GetFileSystemEntries(Path.GetTempPath(), "tmp*");
		}

		// 実行 の作業スレッドと同じく InputValues を渡して doEncDec を呼ぶ（ライセンスチェックの後ろから）。
		// テストでは StartupPath がテストホストのフォルダなので、cmd/ はビルド出力のものを指す。
		object Invoke(string method, params object[] args)
		{
			string cmd = Path.Combine(Path.GetDirectoryName(typeof(Form1).Assembly.Location), "cmd");
			foreach (string exe in new[] { "hibun", "zip", "unzip" })
			{
				// Sets hibunExe, zipExe and unzipExe.
				typeof(Form1).GetField(exe + "Exe", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, Path.Combine(cmd, exe + ".exe"));
			}
			return typeof(Form1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
		}

		string EncDec(object values)
		{
			Type type = typeof(Form1).GetNestedType("InputValues", BindingFlags.NonPublic);
			object iv = Activator.CreateInstance(type);
			// Applied first and then overwritten by the caller's values. Callers must always
			// supply infile and encdec. The password is non-ASCII so that encoding is exercised.
			object defaults = new { infilePair = (string[])null, algo = "aes-256-cbc", nomagic = "", ss = "no", base64 = "no", outdir1 = "", outdir2 = "", outdir3 = "", passwd = "パスワード", toUnZip = false };
			foreach (object o in new[] { defaults, values })
			{
				foreach (PropertyInfo p in o.GetType().GetProperties())
				{
					// Property names must match InputValues field names exactly, or GetField
					// returns null.
					type.GetField(p.Name).SetValue(iv, p.GetValue(o));
				}
			}
			string[] temp = TempEntries();
			string result = (string)Invoke("doEncDec", iv);
			// Any temp entry created and not removed by doEncDec fails the test. Another process
			// creating temp files meanwhile would also fail it, which is why parallel runs are
			// disabled.
			Assert.Equal(temp, TempEntries());
			return result;
		}

		//----------------------------------------------------------------

		[Fact]
		public void StartArgumentsAreListedOnceWithRadiosSetFromTheirNames()
		{
			string file = Path.Combine(dir, "a.txt");
			string folder = Path.Combine(dir, "folder");
			File.WriteAllText(file, "a");
			Directory.CreateDirectory(folder);
			ListView list = Field<ListView>("listView1");
			list.Items.Clear();

			// The file is passed twice to check that duplicates are listed once.
			Invoke("addInputFiles", new object[] { new[] { file, folder, file } });

			Assert.Equal(new[] { "a.txt", "folder" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
			Assert.Equal(dir, list.Items[1].SubItems[1].Text);
			Assert.NotNull(list.SmallImageList.Images[list.Items[1].ImageIndex]);
			Assert.True(Field<RadioButton>("radioButtonENC").Checked);
			Assert.True(Field<RadioButton>("radioButtonSSNo").Checked);

			// The file need not exist: its ".enc2" name alone selects decryption and 2-of-2
			// restore.
			Invoke("addInputFiles", new object[] { new[] { Path.Combine(dir, "x.txt.enc2") } });

			Assert.True(Field<RadioButton>("radioButtonDEC").Checked);
			Assert.True(Field<RadioButton>("radioButtonSS22").Checked);
			Assert.Equal("閾値2で復元", Field<RadioButton>("radioButtonSS22").Text);
		}

		[Fact]
		public void OutputFoldersAndConfirmPasswordFollowEncDecAndSplit()
		{
			TextBox outDir2 = Field<TextBox>("textBoxOutDir2");
			TextBox outDir3 = Field<TextBox>("textBoxOutDir3");
			TextBox pw2 = Field<TextBox>("textBoxPW2");
			// Five booleans in a fixed order: outDir2, its button, outDir3, its clear button,
			// confirm password.
			Func<string> state = () => "" + outDir2.Enabled + Field<Button>("buttonOutDir2").Enabled + outDir3.Enabled + Field<Button>("buttonOutDir3Clear").Enabled + pw2.Enabled;

			// The default is encryption without splitting, so only the confirm password is
			// enabled.
			Assert.Equal("FalseFalseFalseFalseTrue", state());
			Field<RadioButton>("radioButtonSS22").Checked = true;
			Assert.Equal("TrueTrueFalseFalseTrue", state());
			Field<RadioButton>("radioButtonSS23").Checked = true;
			Assert.Equal("TrueTrueTrueTrueTrue", state());

			outDir2.Text = "2";
			outDir3.Text = "3";
			Field<RadioButton>("radioButtonSSNo").Checked = true;
			Assert.Equal("", outDir2.Text + outDir3.Text);

			Field<RadioButton>("radioButtonSS23").Checked = true;
			outDir2.Text = "2";
			Field<RadioButton>("radioButtonDEC").Checked = true;
			// Decryption needs no confirm password and no extra output folders.
			Assert.Equal("FalseFalseFalseFalseFalse", state());
			Assert.Equal("", outDir2.Text);
			Assert.False(Field<RadioButton>("radioButtonSS23").Visible);

			Field<RadioButton>("radioButtonENC").Checked = true;
			Assert.Equal("TrueTrueTrueTrueTrue", state());
			Assert.Equal("2/2分割", Field<RadioButton>("radioButtonSS22").Text);
			Assert.True(Field<RadioButton>("radioButtonSS23").Visible);
		}

		[Fact]
		public void ClosingIsRefusedWhileEncrypting()
		{
			FieldInfo doingEncNow = typeof(Form1).GetField("doingEncNow", BindingFlags.NonPublic | BindingFlags.Instance);

			doingEncNow.SetValue(form, true);
			form.Close();
			// Closing is cancelled while doingEncNow is true, so the form survives.
			Assert.False(form.IsDisposed);

			doingEncNow.SetValue(form, false);
			form.Close();
			Assert.True(form.IsDisposed);
		}

		[Fact]
		public void PairAndResultDialogsShowTheirTextAndAnswerAsForm1Expects()
		{
			Form[] dialogs = { new Form2("◆ペア1\r\na.txt.enc1\r\na.txt.enc3\r\n"), new Form2("◆ペア1"), new Form3("◆サマリー\r\n正常終了：1\r\n", true) };
			foreach (Form dialog in dialogs)
			{
				dialog.Show();
			}

			Assert.Equal("◆ペア1\r\na.txt.enc1\r\na.txt.enc3\r\n", dialogs[0].Controls.OfType<TextBox>().Single().Text);
			Assert.Equal("◆サマリー\r\n正常終了：1\r\n", dialogs[2].Controls.OfType<TextBox>().Single().Text);
			((Button)dialogs[0].AcceptButton).PerformClick();
			((Button)dialogs[1].CancelButton).PerformClick();
			((Button)dialogs[2].AcceptButton).PerformClick();
			// Form1 reads OK from AcceptButton and Cancel from CancelButton.
			Assert.Equal(new[] { DialogResult.OK, DialogResult.Cancel, DialogResult.OK }, dialogs.Select(d => d.DialogResult).ToArray());

			foreach (Form dialog in dialogs)
			{
				dialog.Dispose();
			}
		}

		//----------------------------------------------------------------

		[Theory]
		[InlineData("aes-256-cbc", "no", "")]
		[InlineData("camellia-128-cbc", "yes", "")]
		[InlineData("aes-192-cbc", "no", "yes")]
		public void EncryptedFileDecryptsToTheSameBytes(string algo, string base64, string nomagic)
		{
			byte[] data = new byte[3000];
			// Fixed seed for repeatable data. 3000 is not a multiple of the 16-byte block (3000
			// mod 16 = 8), so padding is exercised.
			new Random(1).NextBytes(data);
			File.WriteAllBytes(In("秘密.txt"), data);

			Assert.StartsWith("OK", EncDec(new { infile = new[] { In("秘密.txt") }, encdec = "enc", algo, base64, nomagic }));

			byte[] enc = File.ReadAllBytes(In("秘密.txt.enc"));
			// The "Salted__" header appears only in binary output with magic; base64 encodes it
			// away and nomagic omits it.
			Assert.Equal(base64 == "no" && nomagic == "", Encoding.ASCII.GetString(enc, 0, 8) == "Salted__");
			Assert.Equal(base64 == "yes", Encoding.ASCII.GetString(enc).Trim('\n').All(c => char.IsLetterOrDigit(c) || "+/=\n".Contains(c)));

			string outdir = OutDir("out");
			// Decryption must repeat the algo, base64 and nomagic settings used for encryption.
			Assert.StartsWith("OK", EncDec(new { infile = new[] { In("秘密.txt.enc") }, encdec = "dec", algo, base64, nomagic, outdir1 = outdir }));
			Assert.Equal(data, File.ReadAllBytes(Path.Combine(outdir, "秘密.txt")));
		}

		[Fact]
		public void SharesRebuildTheFileFromAnyTwo()
		{
			byte[] data = new byte[3000];
			new Random(2).NextBytes(data);
			File.WriteAllBytes(In("a.txt"), data);
			string[] outdirs = { OutDir("1"), OutDir("2"), OutDir("3") };
			string back = OutDir("back");

			// With "23", share n is written into outdirs[n - 1].
			Assert.StartsWith("OK", EncDec(new { infile = new[] { In("a.txt") }, encdec = "enc", ss = "23", outdir1 = outdirs[0], outdir2 = outdirs[1], outdir3 = outdirs[2] }));
			for (int n = 1; n <= 3; n++)
			{
				Assert.Equal(new[] { "a.txt.enc" + n }, Directory.GetFiles(outdirs[n - 1]).Select(Path.GetFileName));
			}
			foreach (int[] pair in new[] { new[] { 1, 3 }, new[] { 2, 3 } })
			{
				string[] shares = pair.Select(n => outdirs[n - 1] + @"\a.txt.enc" + n).ToArray();
				Assert.StartsWith("OK", EncDec(new { infile = new[] { shares[0] }, infilePair = new[] { shares[1] }, encdec = "dec", ss = "22", outdir1 = back }));
				Assert.Equal(data, File.ReadAllBytes(Path.Combine(back, "a.txt")));
				// Removed so the next pair's output is not skipped as already existing.
				File.Delete(Path.Combine(back, "a.txt"));
			}

			// 2/2 分割を base64 で: 分割ファイルはテキストになり、2 つで元に戻る
			Assert.StartsWith("OK", EncDec(new { infile = new[] { In("a.txt") }, encdec = "enc", ss = "22", base64 = "yes" }));
			Assert.DoesNotContain('\0', File.ReadAllText(In("a.txt.enc2")));
			// Shares are given in reverse order to check that order does not matter.
			Assert.StartsWith("OK", EncDec(new { infile = new[] { In("a.txt.enc2") }, infilePair = new[] { In("a.txt.enc1") }, encdec = "dec", ss = "22", base64 = "yes", outdir1 = back }));
			Assert.Equal(data, File.ReadAllBytes(Path.Combine(back, "a.txt")));
		}

		[Fact]
		public void FolderIsZippedBeforeEncryptionAndUnzippedAfterDecryption()
		{
			Directory.CreateDirectory(Path.Combine(dir, "folder", "sub"));
			File.WriteAllText(Path.Combine(dir, "folder", "sub", "b.txt"), "b");

			Assert.StartsWith("OK", EncDec(new { infile = new[] { In("folder") }, encdec = "enc" }));
			Assert.True(File.Exists(In("folder.zip.enc")));
			// The intermediate zip is deleted after encryption.
			Assert.False(File.Exists(In("folder.zip")));

			string outdir = OutDir("out");
			Assert.StartsWith("OK", EncDec(new { infile = new[] { In("folder.zip.enc") }, encdec = "dec", outdir1 = outdir, toUnZip = true }));
			string unzipped = Directory.GetFileSystemEntries(outdir).Single();
			Assert.Matches(@"/folder\.\d{14}\.\d{3}$", unzipped);
			Assert.Equal("b", File.ReadAllText(Path.Combine(unzipped, "folder", "sub", "b.txt")));
		}

		[Fact]
		public void ExistingOutputIsSkippedAndWrongPasswordLeavesNoOutput()
		{
			File.WriteAllText(In("a.txt"), "a");
			File.WriteAllText(In("b.txt"), "b");
			File.WriteAllText(In("b.txt.enc"), "old");

			string result = EncDec(new { infile = new[] { In("a.txt"), In("b.txt") }, encdec = "enc" });
			Assert.StartsWith("WARN", result);
			Assert.Contains("◆出力ファイルが既に存在するためスキップされたファイル\r\n" + In("b.txt") + "\r\n", result);
			// The skipped file's existing output is left untouched.
			Assert.Equal("old", File.ReadAllText(In("b.txt.enc")));

			string outdir = OutDir("out");
			// 同じ長さの違う日本語のパスワード（UTF-8 でないロケールでは、どちらも「?????」になって通ってしまう）
			result = EncDec(new { infile = new[] { In("a.txt.enc") }, encdec = "dec", outdir1 = outdir, passwd = "パスワート" });
			Assert.Contains("◆暗復号処理にてエラーが発生したファイル\r\n" + In("a.txt.enc") + "\r\n", result);

			// 分割ファイルからでも、復元した一時ファイルを残さない
			EncDec(new { infile = new[] { In("a.txt") }, encdec = "enc", ss = "22", outdir1 = outdir, outdir2 = outdir });
			result = EncDec(new { infile = new[] { outdir + @"\a.txt.enc1" }, infilePair = new[] { outdir + @"\a.txt.enc2" }, encdec = "dec", ss = "22", outdir1 = outdir, passwd = "違う" });
			Assert.StartsWith("WARN", result);
			// Only the two shares remain: no restored file and no partial output.
			Assert.Equal(new[] { "a.txt.enc1", "a.txt.enc2" }, Directory.GetFiles(outdir).Select(Path.GetFileName).OrderBy(f => f));
		}

		[Fact]
		public void LicenceStoreRefusesSoLicenceInfoIsTheBrokenExpiredOne()
		{
			// Compared verbatim, field by field.
			Assert.Equal("t:0:c:000000000000:1:ライセンス情報が壊れています", Invoke("getLicenseInfo"));
		}
	}
}
