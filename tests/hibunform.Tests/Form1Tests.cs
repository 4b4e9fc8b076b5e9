using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace hibunform.Tests
{
	// Form1 の private なメンバーには、プログラムが使うとおりにリフレクションで触れる
	public class Form1Tests : IDisposable
	{
		readonly Form1 form = new Form1();
		readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public Form1Tests()
		{
			Directory.CreateDirectory(dir);
			form.Show();
		}

		public void Dispose()
		{
			form.Dispose();
			Directory.Delete(dir, true);
		}

		T Field<T>(string name)
		{
			return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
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
			MethodInfo addInputFiles = typeof(Form1).GetMethod("addInputFiles", BindingFlags.NonPublic | BindingFlags.Instance);
			list.Items.Clear();

			addInputFiles.Invoke(form, new object[] { new[] { file, folder, file } });

			Assert.Equal(new[] { "a.txt", "folder" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
			Assert.Equal(dir, list.Items[1].SubItems[1].Text);
			Assert.NotNull(list.SmallImageList.Images[list.Items[1].ImageIndex]);
			Assert.True(Field<RadioButton>("radioButtonENC").Checked);
			Assert.True(Field<RadioButton>("radioButtonSSNo").Checked);

			addInputFiles.Invoke(form, new object[] { new[] { Path.Combine(dir, "x.txt.enc2") } });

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
			Func<string> state = () => "" + outDir2.Enabled + Field<Button>("buttonOutDir2").Enabled + outDir3.Enabled + Field<Button>("buttonOutDir3Clear").Enabled + pw2.Enabled;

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
			Assert.Equal(new[] { DialogResult.OK, DialogResult.Cancel, DialogResult.OK }, dialogs.Select(d => d.DialogResult).ToArray());

			foreach (Form dialog in dialogs)
			{
				dialog.Dispose();
			}
		}
	}
}
