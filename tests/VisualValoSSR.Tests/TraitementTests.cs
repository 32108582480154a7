using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace VisualValoSSR.Tests
{
    /// <summary>
    /// "Lancer le traitement" through the form's own click handler, with the platform stand-in.
    /// </summary>
    public class TraitementTests : IDisposable
    {
        private const string Finess = "750000001";
        /// <summary>
        /// The key is finess.annee.periode; it names the archive and the output files, and matches
        /// the "2017 - M5" period chosen in Lancer.
        /// </summary>
        private const string Cle = Finess + ".2017.5";
        private readonly string _archives = Outils.NouveauDossier();
        private readonly string _sortie = Outils.NouveauDossier();
        private readonly string _resultats = Outils.NouveauDossier();
        private readonly EpopPlateforme.Plateforme _plateforme;

        public TraitementTests()
        {
            // CreerArchive appends to the registry, so deleting it first leaves only this test's
            // archive listed.
            if (File.Exists(Outils.Registre)) File.Delete(Outils.Registre);
            _plateforme = Outils.DemarrerPlateforme(_resultats);
        }

        public void Dispose()
        {
            _plateforme.Arreter();
        }

        // .cds: NumSeqRha 0/7, NumSeqRhs 14/3, NumAdmin 17/20, NumSemaine 37/6
        private static string Tra(string rha, string rhs, string admin, string semaine)
        {
            // Offsets follow from the lengths: 7 rha characters plus 7 fillers put rhs at 14, and
            // 3 more put admin at 17. Admin is padded to 20 characters, so the week starts at 37.
            return rha + "XXXXXXX" + rhs + admin.PadRight(20) + semaine + "\r\n";
        }

        // .sta: NumSeqRha 15/7, NumSeqRhs 22/3, SignatureRHS 31/20
        private static string Sta(string rha, string rhs, string signatureRhs)
        {
            // After 15 filler characters, rha lands at 15 and rhs at 22. The 6 dashes then cover
            // 25 to 30, so signatureRhs starts at 31.
            return new string('S', 15) + rha + rhs + "------" + signatureRhs.PadRight(20) + "\r\n";
        }

        // results file: SignatureArchive 0/32, SignatureRHS 33/20, type 54/1, columns from 78
        private static string Valo(string signature, string signatureRhs, string type, string colonnes)
        {
            // The 32 hex characters of the signature and one space put signatureRhs at 33. Padding
            // it to 20 and adding a space puts the type at 54, and 23 spaces then reach column 78.
            return signature + " " + signatureRhs.PadRight(20) + " " + type + new string(' ', 23) + colonnes + "\r\n";
        }

        /// <summary>
        /// Fills the form as a user would, then runs the real click handler by reflection. Appeler
        /// rethrows the handler's inner exception, so a failure surfaces as the original error.
        /// </summary>
        private string Lancer(bool daf)
        {
            using (FrmVisualValoSSR frm = new FrmVisualValoSSR())
            {
                Outils.Champ<TextBox>(frm, "txtFINESS").Text = Finess;
                Outils.Champ<RadioButton>(frm, daf ? "rbDaf" : "rbOqn").Checked = true;
                Outils.Champ<CheckBox>(frm, "cbUseDefaultDir").Checked = false;
                Outils.Champ<TextBox>(frm, "tbRepSauvegardes").Text = _archives;
                Outils.Champ<ComboBox>(frm, "cbxdate").Text = "2017 - M5";
                Outils.Champ<TextBox>(frm, "tbRepSortie").Text = _sortie;
                Outils.Appeler(frm, "btTraiter_Click", frm, EventArgs.Empty);
            }
            // The summary file must report success before the per-archive result is read.
            Assert.Contains("Réussite du traitement:\tOui", File.ReadAllText(Path.Combine(_sortie, "ResultatTraitement.txt"), Encoding.Default));
            // Line ends are normalised to \n so the expected strings stay platform-neutral.
            return File.ReadAllText(Path.Combine(_sortie, Cle + ".BilanSE.zip.Resultat.txt"), Encoding.Default).Replace(Environment.NewLine, "\n");
        }

        [Fact]
        public void TraitementDafEcritUneLigneParSejour()
        {
            string signature = Outils.CreerArchive(_archives, Cle,
                Tra("0000001", "001", "ADM1", "201705") + Tra("0000002", "001", "ADM2", "201706"),
                Sta("0000001", "001", "RHS1") + Sta("0000002", "001", "RHS2"), null);
            File.WriteAllText(Path.Combine(_resultats, Cle + ".his_valid"), "ENTETE\r\n"
                + Valo(signature, "RHS1", "H", "OK;0;Valorisé;D1") + Valo(signature, "RHS2", "C", "OK;0;Valorisé;D2"), Encoding.Default);

            string resultat = Lancer(true);

            // With DAF, the entry ID repeats the padded admin number. The C-type row expects an
            // empty week even though its .cds week is 201706.
            Assert.Equal("HOSPITAL-ID;VALOSSR-ID;VALOSSR-ENTREE-ID;VALOSSR-TYPE;VALOSSR-SEMAINE;VALOSSR-STATUT;VALOSSR-CODEERREUR;VALOSSR-MESSAGE;VALOSSR-DETAIL;\n"
                + "750000001;ADM1                ;ADM1                ;H;201705;OK;0;Valorisé;D1\n"
                + "750000001;ADM2                ;ADM2                ;C;;OK;0;Valorisé;D2\n", resultat);
            // The working folder must be gone once processing ends.
            Assert.False(Directory.Exists(VisualValoSSR.SERVICE.Etat.RepTravailDefaut), "le dossier de travail est supprimé");
        }

        [Fact]
        public void TraitementOqnPrendLesNumerosEntreeDeHpf()
        {
            // Each .har line is a 20-character admin number followed by its entry number.
            string signature = Outils.CreerArchive(_archives, Cle,
                Tra("0000001", "001", "ADM1", "201705") + Tra("0000002", "001", "ADM2", "201705"),
                Sta("0000001", "001", "RHS1") + Sta("0000002", "001", "RHS2"),
                "ADM1".PadRight(20) + "ENT000001\r\n" + "ADM2".PadRight(20) + "ENT000002\r\n");
            File.WriteAllText(Path.Combine(_resultats, Cle + ".his_valid"), "ENTETE\r\n"
                + Valo(signature, "RHS1", "H", "OK;A") + Valo(signature, "RHS2", "H", "OK;B"), Encoding.Default);

            string resultat = Lancer(false);

            // With OQN, each entry ID comes from the .har line whose admin number matches.
            Assert.Equal("HOSPITAL-ID;VALOSSR-ID;VALOSSR-ENTREE-ID;VALOSSR-TYPE;VALOSSR-SEMAINE;VALOSSR-STATUT;VALOSSR-CODEERREUR;VALOSSR-MESSAGE;VALOSSR-DETAIL;\n"
                + "750000001;ADM1                ;ENT000001;H;201705;OK;A\n"
                + "750000001;ADM2                ;ENT000002;H;201705;OK;B\n", resultat);
        }

        [Fact]
        public void ReponseKoDeLaPlateformeArreteLeTraitement()
        {
            Outils.CreerArchive(_archives, Cle, Tra("0000001", "001", "ADM1", "201705"), Sta("0000001", "001", "RHS1"), null);

            using (FrmVisualValoSSR frm = new FrmVisualValoSSR())
            {
                // Arguments are FINESS, year, period, type, archive folder, a database name and
                // output folder.
                Exception ex = Assert.Throws<Exception>(() => Outils.Appeler(frm, "Traiter", Finess, "2017", "5", "DAF", _archives, "EPOP DATABASE", _sortie));
                Assert.Equal("La plateforme ePOP a répondu par une erreur : les résultats de valorisation ne sont pas disponibles.", ex.Message);
            }
            // Processing stops before any result file is written.
            Assert.False(File.Exists(Path.Combine(_sortie, Cle + ".BilanSE.zip.Resultat.txt")));
        }

        [Fact]
        public void PlateformeInjoignableArreteLeTraitement()
        {
            Outils.CreerArchive(_archives, Cle, Tra("0000001", "001", "ADM1", "201705"), Sta("0000001", "001", "RHS1"), null);
            _plateforme.Arreter();

            using (FrmVisualValoSSR frm = new FrmVisualValoSSR())
            using (Outils.RepondreAuxMessages(DialogResult.OK))
            {
                // The dialog raised on the connection failure is answered OK by the timer.
                Exception ex = Assert.Throws<Exception>(() => Outils.Appeler(frm, "Traiter", Finess, "2017", "5", "DAF", _archives, "EPOP DATABASE", _sortie));
                Assert.StartsWith("Vous ne pouvez pas visualiser les résultats!", ex.Message);
            }
        }

        [Fact]
        public void ErreurHttpSansContinuerArreteLeTraitement()
        {
            Outils.CreerArchive(_archives, Cle, Tra("0000001", "001", "ADM1", "201705"), Sta("0000001", "001", "RHS1"), null);
            _plateforme.Arreter();
            using (HttpListener erreur = new HttpListener())
            using (FrmVisualValoSSR frm = new FrmVisualValoSSR())
            using (Outils.RepondreAuxMessages(DialogResult.No))
            {
                erreur.Prefixes.Add(Outils.PrefixePlateforme);
                erreur.Start();
                // Only the first request is handled; the response is closed with no body.
                erreur.BeginGetContext(resultat =>
                {
                    HttpListenerContext contexte = erreur.EndGetContext(resultat);
                    contexte.Response.StatusCode = 500;
                    contexte.Response.Close();
                }, null);

                // The timer answers No to the dialog about continuing, so the WebException
                // propagates.
                Assert.Throws<WebException>(() => Outils.Appeler(frm, "Traiter", Finess, "2017", "5", "DAF", _archives, "EPOP DATABASE", _sortie));
            }
        }

        [Fact]
        public void ArchiveSansCdsNommeLeFichierManquant()
        {
            // The archive holds the .sta but no .cds.
            Outils.CreerArchive(_archives, Cle, null, Sta("0000001", "001", "RHS1"), null);

            using (FrmVisualValoSSR frm = new FrmVisualValoSSR())
            {
                Exception ex = Assert.Throws<Exception>(() => Outils.Appeler(frm, "Traiter", Finess, "2017", "5", "DAF", _archives, "EPOP DATABASE", _sortie));
                // The message must name the missing .cds entry.
                Assert.Equal("Erreur de présence du fichier : " + Cle + ".BilanSE.cds", ex.Message);
            }
        }
    }
}
