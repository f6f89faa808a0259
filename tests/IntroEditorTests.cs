using System;
using System.IO;
using System.Reflection;
using System.Text;
using DPP_Intro_Editor;
using Xunit;

namespace IntroEditor.Tests
{
	// One class, so that xunit never builds two forms at once on different threads.
	public class IntroEditorTests : IDisposable
	{
		private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		// Under Mono, GDI+ opens and closes an X connection just before Windows Forms opens its
		// own; this machine's Xvfb now and then drops a connection made right after a close,
		// and the form then fails with "Could not open display". Doing the first one here, well
		// ahead of any form, keeps the two apart.
		static IntroEditorTests()
		{
			new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8).Dispose();
			System.Threading.Thread.Sleep(100);
		}

		public IntroEditorTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		// A 16-byte header, then bytes up to just past the offsets used.
		private string MakeImage(string code, int length, byte fill = 0)
		{
			byte[] data = new byte[length];
			for (int i = 16; i < length; i++)
			{
				data[i] = fill;
			}
			Encoding.ASCII.GetBytes("INTRO TEST").CopyTo(data, 0);
			Encoding.ASCII.GetBytes(code).CopyTo(data, 12);
			string path = Path.Combine(dir, code + ".nds");
			File.WriteAllBytes(path, data);
			return path;
		}

		[Fact]
		public void Start_FormLoadsIconAndBothLists()
		{
			using (frmMain form = new frmMain())
			{
				Assert.Equal(16, form.Icon.Width);
				Assert.Equal(494, form.cmbPKMN.Items.Count);
				Assert.Equal(494, form.cmbSuono.Items.Count);
				Assert.False(form.cmbSuono.Enabled);
			}
		}

		[Theory]
		[InlineData("APAI", 2799184, 2797868)]
		[InlineData("CPUE", 3440468, 3442056)]
		public void Open_ReadsHeaderAndSelectsCreatureAndCry(string code, int creatureOffset, int cryOffset)
		{
			string path = MakeImage(code, Math.Max(creatureOffset, cryOffset) + 2);
			using (FileStream fs = new FileStream(path, FileMode.Open))
			{
				fs.Position = creatureOffset;
				fs.Write(new byte[] { 0x2C, 0x01 }, 0, 2);
				fs.Position = cryOffset;
				fs.Write(new byte[] { 0x07, 0x00 }, 0, 2);
			}

			Assert.True(modMain.SupportedROM(path));
			Assert.Equal("INTRO TEST", modMain.NomeROM);
			Assert.Equal(code, modMain.CodiceROM);

			using (frmMain form = new frmMain())
			{
				typeof(frmMain).GetField("PercorsoROM", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, path);
				typeof(frmMain).GetMethod("LoadData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
				Assert.Equal(300, form.cmbPKMN.SelectedIndex);
				Assert.Equal(7, form.cmbSuono.SelectedIndex);
			}
		}

		[Fact]
		public void Open_RefusesUnknownCodeAndShortFile()
		{
			Assert.False(modMain.SupportedROM(MakeImage("ABCD", 16)));
			string shortFile = Path.Combine(dir, "short.nds");
			File.WriteAllBytes(shortFile, new byte[10]);
			Assert.False(modMain.SupportedROM(shortFile));
		}

		[Fact]
		public void CreatureAndCry_CryFollowsUntilBoxIsTicked()
		{
			using (frmMain form = new frmMain())
			{
				form.cmbPKMN.SelectedIndex = 25;
				Assert.Equal(25, form.cmbSuono.SelectedIndex);

				form.CheckBox1.Checked = true;
				Assert.True(form.cmbSuono.Enabled);
				form.cmbPKMN.SelectedIndex = 150;
				Assert.Equal(25, form.cmbSuono.SelectedIndex);
			}
		}

		[Fact]
		public void Save_WritesInPlaceAndReadsBack()
		{
			string path = MakeImage("CPUF", 64, 0xAB);
			byte[] before = File.ReadAllBytes(path);
			using (frmMain form = new frmMain())
			{
				form.cmbPKMN.SelectedIndex = 300;
				modMain.WriteThis(40, path, form.cmbPKMN);
				form.cmbPKMN.SelectedIndex = 0;
				modMain.LoadThis(40, path, form.cmbPKMN);
				Assert.Equal(300, form.cmbPKMN.SelectedIndex);
			}
			byte[] after = File.ReadAllBytes(path);
			Assert.Equal(before.Length, after.Length);
			before[40] = 0x2C;
			before[41] = 0x01;
			Assert.Equal(before, after);
		}
	}
}
