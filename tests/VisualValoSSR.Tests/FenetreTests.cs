using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VisualValoSSR.Properties;
using Xunit;

namespace VisualValoSSR.Tests
{
    /// <summary>
    /// The main window: start with the saved settings, the status / default-folder rule, the About dialog.
    /// </summary>
    public class FenetreTests
    {
        [Fact]
        public void DemarrageRestaureLesParametresEtFermetureLesEnregistre()
        {
            string archives = Outils.NouveauDossier();
            string sortie = Outils.NouveauDossier();
            Settings.Default.FINESS = "750000001";
            Settings.Default.Statut = "OQN";
            Settings.Default.UseDefaultDir = false;
            Settings.Default.RepSauvAnonymiser = archives;
            Settings.Default.RepSauvSortie = sortie;
            Settings.Default.UseDefautPeriode = "2017 - M10";
            // The settings are saved before the window is created, because the window reads them
            // when it starts.
            Settings.Default.Save();

            using (FrmVisualValoSSR frm = new FrmVisualValoSSR())
            {
                frm.Show();
                Assert.Equal(frm.RenvoiTitreFenetre(), frm.Text);
                Assert.StartsWith("VisualValoSSR ", frm.Text);
                Assert.Equal("750000001", Outils.Champ<TextBox>(frm, "txtFINESS").Text);
                Assert.True(Outils.Champ<RadioButton>(frm, "rbOqn").Checked);
                Assert.False(Outils.Champ<CheckBox>(frm, "cbUseDefaultDir").Checked);
                Assert.Equal(archives, Outils.Champ<TextBox>(frm, "tbRepSauvegardes").Text);
                Assert.Equal(sortie, Outils.Champ<TextBox>(frm, "tbRepSortie").Text);
                Assert.Equal("2017 - M10", Outils.Champ<ComboBox>(frm, "cbxdate").Text);

                Outils.Champ<TextBox>(frm, "txtFINESS").Text = "750000002";
                Outils.Champ<RadioButton>(frm, "rbDaf").Checked = true;
                // Closing the window must save the new FINESS and statut. Reload below rereads the
                // saved settings, not the values in memory.
                frm.Close();
            }

            Settings.Default.Reload();
            Assert.Equal("750000002", Settings.Default.FINESS);
            Assert.Equal("DAF", Settings.Default.Statut);
        }

        [Fact]
        public void LeRepertoireParDefautSuitLeStatut()
        {
            // The default folder is %APPDATA%\PMSI\ followed by the statut, with a Windows
            // separator.
            string pmsi = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PMSI\";
            using (FrmVisualValoSSR frm = new FrmVisualValoSSR())
            {
                frm.Show();
                CheckBox parDefaut = Outils.Champ<CheckBox>(frm, "cbUseDefaultDir");
                TextBox repertoire = Outils.Champ<TextBox>(frm, "tbRepSauvegardes");
                // With the default box checked, the folder follows the statut and the text box is
                // locked.
                parDefaut.Checked = true;

                Outils.Champ<RadioButton>(frm, "rbDaf").Checked = true;
                Assert.Equal(pmsi + "DAF", repertoire.Text);
                Assert.False(repertoire.Enabled);
                Outils.Champ<RadioButton>(frm, "rbOqn").Checked = true;
                Assert.Equal(pmsi + "OQN", repertoire.Text);

                parDefaut.Checked = false;
                Assert.True(repertoire.Enabled);
                Assert.True(Outils.Champ<Button>(frm, "btRepSauvegardes").Enabled);
                // With the box unchecked, a typed folder stays as it is when the statut changes.
                repertoire.Text = "/autre";
                Outils.Champ<RadioButton>(frm, "rbDaf").Checked = true;
                Assert.Equal("/autre", repertoire.Text);
            }
        }

        [Fact]
        public void LeMenuAProposOuvreLaBoiteAProposEnModal()
        {
            string titre = null;
            using (FrmVisualValoSSR frm = new FrmVisualValoSSR())
            using (Timer minuterie = new Timer { Interval = 200 })
            {
                frm.Show();
                // ShowDialog blocks the call below, so this timer, on the same UI thread, waits
                // until the box is modal, records its title and clicks its only button to close
                // it.
                minuterie.Tick += delegate
                {
                    FrmAPropos apropos = Application.OpenForms.OfType<FrmAPropos>().FirstOrDefault();
                    if (apropos == null || !apropos.Modal) return;
                    minuterie.Stop();
                    titre = apropos.Text;
                    apropos.Controls.OfType<Button>().Single().PerformClick();
                };
                minuterie.Start();
                // The menu handler is called by name, as a menu click would call it.
                Outils.Appeler(frm, "mniAPropos_Click", frm, EventArgs.Empty);
            }
            // The title is built from Application.ProductName.
            Assert.Equal("A propos de VisualValoSSR", titre);
        }
    }
}
