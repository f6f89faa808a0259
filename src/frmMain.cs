/*
 * Lets the user open a Nintendo DS image, fills two combo boxes from fixed offsets that depend on
 * the image's code, and writes the chosen entries back to the same offsets on save. cmdApri_Click
 * checks the file with modMain.SupportedROM, then records the path and sets the open flag before
 * LoadData reads anything. cmdSalva_Click depends on that flag and on modMain.CodiceROM, so it can
 * only write after a successful open. When CheckBox1 is unchecked, cmbSuono is disabled and copies
 * cmbPKMN's selection.
 */
using System;
using System.Windows.Forms;

namespace DPP_Intro_Editor
{
	public partial class frmMain
	{
		public frmMain()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Path of the open image; LoadData and cmdSalva_Click both pass it to modMain, so it must
		/// be set before either runs.
		/// </summary>
		private string PercorsoROM;
		/// <summary>
		/// True only after a supported file is opened; cmdSalva_Click refuses to write while it is
		/// false.
		/// </summary>
		private bool ROMAperta;

		private void cmdApri_Click(System.Object sender, System.EventArgs e)
		{
			// Clears the name, code and open flag from any earlier image so a cancelled open or a
			// failed check leaves no stale edition behind and save is refused until the next one.
			modMain.NomeROM = "";
			modMain.CodiceROM = "";
			ROMAperta = false;

			dlgOpen.Title = "Ouvrir ROM...";
			dlgOpen.Filter = "ROM Nintendo DS (*.nds)|*.nds";
			if (dlgOpen.ShowDialog() == DialogResult.OK)
			{
				// The name shown in the title and the code tested in LoadData come from modMain
				// after this check passes.
				if (modMain.SupportedROM(dlgOpen.FileName))
				{
					Text = "DPP Intro Editor - " + modMain.NomeROM;
					PercorsoROM = dlgOpen.FileName;
					ROMAperta = true;
					// Runs only after PercorsoROM is set, since LoadThis reads from that path.
					LoadData();
				}
				else
				{
					Microsoft.VisualBasic.Interaction.MsgBox("ROM non supportée !", Microsoft.VisualBasic.MsgBoxStyle.Exclamation, "DPP Intro Editor");
				}
			}
		}

		private void LoadData()
		{
			// Branches on the first four characters of CodiceROM, and the non-short-circuit |
			// evaluates both comparisons. A code that matches no branch leaves both combo boxes as
			// they were.
			if (Microsoft.VisualBasic.Strings.Left(modMain.CodiceROM, 4) == "ADAE" | Microsoft.VisualBasic.Strings.Left(modMain.CodiceROM, 4) == "APAE")
			{
                modMain.LoadThis(2798128, PercorsoROM, cmbPKMN);
                modMain.LoadThis(2796812, PercorsoROM, cmbSuono);
			}
			else if (Microsoft.VisualBasic.Strings.Left(modMain.CodiceROM, 4) == "ADAI" | Microsoft.VisualBasic.Strings.Left(modMain.CodiceROM, 4) == "APAI")
			{
                modMain.LoadThis(2799184, PercorsoROM, cmbPKMN);
                modMain.LoadThis(2797868, PercorsoROM, cmbSuono);
			}
			else if (Microsoft.VisualBasic.Strings.Left(modMain.CodiceROM, 4) == "ADAF" | Microsoft.VisualBasic.Strings.Left(modMain.CodiceROM, 4) == "APAF")
			{
                modMain.LoadThis(2799184, PercorsoROM, cmbPKMN);
                modMain.LoadThis(2797868, PercorsoROM, cmbSuono);
			}
			else if (Microsoft.VisualBasic.Strings.Left(modMain.CodiceROM, 4) == "CPUE")
			{
                modMain.LoadThis(3440468, PercorsoROM, cmbPKMN);
                modMain.LoadThis(3442056, PercorsoROM, cmbSuono);
			}
			else if (Microsoft.VisualBasic.Strings.Left(modMain.CodiceROM, 4) == "CPUI")
			{
                modMain.LoadThis(3439956, PercorsoROM, cmbPKMN);
                modMain.LoadThis(3441544, PercorsoROM, cmbSuono);
			}
			else if (Microsoft.VisualBasic.Strings.Left(modMain.CodiceROM, 4) == "CPUF")
			{
                modMain.LoadThis(3439956, PercorsoROM, cmbPKMN);
                modMain.LoadThis(3441544, PercorsoROM, cmbSuono);
			}
		}

		private void cmdSalva_Click(System.Object sender, System.EventArgs e)
		{
			// Without an open image, nothing is written and an error box is shown.
			if (ROMAperta)
			{
				// Each branch writes to the same offsets LoadData read for that code, so each
				// combo box's value goes back where it came from. For ADAE, cmbSuono goes to
				// 2796812 and cmbPKMN to 2798128.
				if (Microsoft.VisualBasic.Strings.Left(modMain.CodiceROM, 4) == "ADAE" | Microsoft.VisualBasic.Strings.Left(modMain.CodiceROM, 4) == "APAE")
				{
					modMain.WriteThis(2796812, PercorsoROM, cmbSuono);
					modMain.WriteThis(2798128, PercorsoROM, cmbPKMN);
				}
				else if (Microsoft.VisualBasic.Strings.Left(modMain.CodiceROM, 4) == "ADAI" | Microsoft.VisualBasic.Strings.Left(modMain.CodiceROM, 4) == "APAI")
				{
					modMain.WriteThis(2797868, PercorsoROM, cmbSuono);
					modMain.WriteThis(2799184, PercorsoROM, cmbPKMN);
				}
				else if (Microsoft.VisualBasic.Strings.Left(modMain.CodiceROM, 4) == "ADAF" | Microsoft.VisualBasic.Strings.Left(modMain.CodiceROM, 4) == "APAF")
				{
					modMain.WriteThis(2797868, PercorsoROM, cmbSuono);
					modMain.WriteThis(2799184, PercorsoROM, cmbPKMN);
				}
				else if (Microsoft.VisualBasic.Strings.Left(modMain.CodiceROM, 4) == "CPUE")
				{
					modMain.WriteThis(3442056, PercorsoROM, cmbSuono);
					modMain.WriteThis(3440468, PercorsoROM, cmbPKMN);
				}
				else if (Microsoft.VisualBasic.Strings.Left(modMain.CodiceROM, 4) == "CPUI")
				{
					modMain.WriteThis(3441544, PercorsoROM, cmbSuono);
					modMain.WriteThis(3439956, PercorsoROM, cmbPKMN);
				}
				else if (Microsoft.VisualBasic.Strings.Left(modMain.CodiceROM, 4) == "CPUF")
				{
					modMain.WriteThis(3441544, PercorsoROM, cmbSuono);
					modMain.WriteThis(3439956, PercorsoROM, cmbPKMN);
				}
				Microsoft.VisualBasic.Interaction.MsgBox("Données enregistrées !", Microsoft.VisualBasic.MsgBoxStyle.Information, "DPP Intro Editor");
			}
			else
			{
				Microsoft.VisualBasic.Interaction.MsgBox("Impossible d'enregistrer les changements.", Microsoft.VisualBasic.MsgBoxStyle.Exclamation, "Erreur");
			}
		}

		private void CheckBox1_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			// Checked lets cmbSuono be chosen on its own; unchecked locks it.
			if (CheckBox1.CheckState == CheckState.Checked)
			{
				cmbSuono.Enabled = true;
			}
			else
			{
				cmbSuono.Enabled = false;
			}
		}

		private void cmbPKMN_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			// While unchecked, cmbSuono follows cmbPKMN's index. Unchecking alone does not resync
			// them; cmbSuono keeps its value until cmbPKMN next changes.
			if (CheckBox1.CheckState == CheckState.Unchecked)
			{
				cmbSuono.SelectedIndex = cmbPKMN.SelectedIndex;
			}
		}
	}
}
