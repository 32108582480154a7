using System;
using System.IO;
using VisualValoSSR.Commun;
using VisualValoSSR.SERVICE;
using Xunit;

namespace VisualValoSSR.Tests
{
    /// <summary>
    /// ImporterSrv.RecupereFichierValiderEPmsi: how the validated archive is found, and its messages.
    /// </summary>
    public class ImporterSrvTests
    {
        private readonly string _archives = Outils.NouveauDossier();
        private readonly ImporterSrv _srv = new ImporterSrv();

        public ImporterSrvTests()
        {
            // The registry is deleted first, so lines written by earlier tests cannot match.
            if (File.Exists(Outils.Registre)) File.Delete(Outils.Registre);
        }

        [Fact]
        public void ArchiveTrouveeEstExtraiteAvecSesDeuxArchivesInternes()
        {
            Outils.CreerArchive(_archives, "750000001.2017.5", "cds", "sta", null);

            // The returned folder holds the two inner files of the archive that was found.
            string dossier = _srv.RecupereFichierValiderEPmsi("750000001", "2017", "5", ServConst.daf, _archives);

            Assert.True(File.Exists(Path.Combine(dossier, "Archive et Validation.his_valid")));
            Assert.True(File.Exists(Path.Combine(dossier, "Archive et Validation.zip")));
        }

        [Fact]
        public void SansLigneAuRegistreAucuneArchiveNEstDisponible()
        {
            Outils.CreerArchive(_archives, "750000001.2017.5", "cds", "sta", null);

            VisualValoInfoException ex = Assert.Throws<VisualValoInfoException>(
                () => _srv.RecupereFichierValiderEPmsi("750000002", "2017", "5", ServConst.daf, _archives));
            // Having no registry line for this FINESS is reported as an info exception, not as an
            // error.
            Assert.StartsWith("Aucune archive n'est disponible pour [FINESS = 750000002", ex.Message);
        }

        [Fact]
        public void ArchiveDontLaSignatureDiffereEstIntrouvable()
        {
            Outils.CreerArchive(_archives, "750000001.2017.5", "cds", "sta", null);
            // This signature matches the MD5 of no archive, so the search finds nothing.
            File.WriteAllText(Outils.Registre, "750000001;2017;5;00000000000000000000000000000000\n");

            VisualValoException ex = Assert.Throws<VisualValoException>(
                () => _srv.RecupereFichierValiderEPmsi("750000001", "2017", "5", ServConst.daf, _archives));
            Assert.Equal("Impossible de retrouver l'archive des signatures Valo", ex.Message);

            // The error is written to the fatal log of the month folder.
            DateTime maintenant = DateTime.Now;
            string journal = Path.Combine(Outils.AppData, "VisualValoSSR", "Log", maintenant.ToString("yyyy"), maintenant.ToString("MM"), "FATAL_" + maintenant.ToString("yyyyMMdd") + ".log");
            // FileShare.ReadWrite keeps the read from failing if the logger still has the file
            // open.
            using (StreamReader lecteur = new StreamReader(new FileStream(journal, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                Assert.Contains("message - Impossible de retrouver l'archive des signatures Valo", lecteur.ReadToEnd());
            }
        }

        [Fact]
        public void DossierDeSauvegardeAbsentSignaleAucunServeur()
        {
            Outils.CreerArchive(_archives, "750000001.2017.5", "cds", "sta", null);

            VisualValoInfoException ex = Assert.Throws<VisualValoInfoException>(
                () => _srv.RecupereFichierValiderEPmsi("750000001", "2017", "5", ServConst.daf, Path.Combine(_archives, "absent")));
            Assert.Equal("Aucun serveur de sauvegarde actif.", ex.Message);
        }
    }
}
