using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DPP_Intro_Editor
{
	static class modMain
	{
		public static string NomeROM, CodiceROM;

		/// <summary>
		/// Reads the cartridge header: the title at 0x00-0x0B (padded with NUL bytes) and the
		/// game code at 0x0C-0x0F. Only the editions that the form has offsets for are supported.
		/// </summary>
		public static bool SupportedROM(string path)
		{
			byte[] header;
			using (BinaryReader br = new BinaryReader(File.OpenRead(path)))
			{
				header = br.ReadBytes(16);
			}
			if (header.Length < 16)
			{
				return false;
			}
			NomeROM = Encoding.ASCII.GetString(header, 0, 12).TrimEnd('\0');
			CodiceROM = Encoding.ASCII.GetString(header, 12, 4);
			return Array.IndexOf(new string[] { "ADAE", "APAE", "ADAI", "APAI", "ADAF", "APAF", "CPUE", "CPUI", "CPUF" }, CodiceROM) >= 0;
		}

		/// <summary>Selects the entry whose number is the 16-bit little-endian value at offset.</summary>
		public static void LoadThis(int offset, string path, ComboBox cmb)
		{
			using (BinaryReader br = new BinaryReader(File.OpenRead(path)))
			{
				br.BaseStream.Position = offset;
				cmb.SelectedIndex = br.ReadUInt16();
			}
		}

		/// <summary>Writes the selected entry's number as a 16-bit little-endian value at offset, in place.</summary>
		public static void WriteThis(int offset, string path, ComboBox cmb)
		{
			using (BinaryWriter bw = new BinaryWriter(new FileStream(path, FileMode.Open, FileAccess.Write)))
			{
				bw.Seek(offset, SeekOrigin.Begin);
				bw.Write((ushort)cmb.SelectedIndex);
			}
		}
	}
}
