using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using VisualValoSSR.Commun;
using VisualValoSSR.DAL;
using VisualValoSSR.DOMAINE;
using VisualValoSSR.IDOMAINE;
using VisualValoSSR.SERVICE;
using Xunit;

namespace VisualValoSSR.Tests
{
    /// <summary>
    /// GestionBase's reading of a file or a list into a table: fixed-width and ';'-separated fields,
    /// value conversions, and the rollback of the whole file or list when one line fails.
    /// </summary>
    public class GestionBaseTests : IDisposable
    {
        public GestionBaseTests()
        {
            // Each test starts from a new empty base. The open base is closed before the work
            // folder is deleted with it.
            if (Etat.BaseEtab != null) Etat.BaseEtab.FermetureBase();
            if (Directory.Exists(Etat.RepTravailDefaut)) Directory.Delete(Etat.RepTravailDefaut, true);
            Etat.BaseEtab = new GestionBase(new FileInfo(Etat.NomBDD));
        }

        public void Dispose()
        {
            Etat.BaseEtab.FermetureBase();
        }

        [Fact]
        public void ChampsFixesEtSeparesSontConvertisSelonLeurType()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under fr-FR, "12,5" reads as a decimal and "31/01/2020" as a date. The thread's
            // culture is restored in finally, so other tests keep their own.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
            try
            {
                Etat.BaseEtab.CreationNouvelleTable("CREATE TABLE CONV (Texte varchar(3), Entier integer, Montant decimal, Jour datetime, Booleen integer, Manquant integer, Grand integer)");
                Format format = new Format();
                // A length of 3 keeps "ABC" of "ABCDEF".
                format.ChampFormat.Add(new ChampFormat("Texte", 0, 3, DbType.String, null, null));
                // A length of 0 takes the field at this index of the ';'-separated line.
                format.ChampFormat.Add(new ChampFormat("Entier", 1, 0, DbType.Int32, null, null));
                format.ChampFormat.Add(new ChampFormat("Montant", 2, 0, DbType.Decimal, null, null));
                // Both "25122020" and "31/01/2020" are read as dates.
                format.ChampFormat.Add(new ChampFormat("Jour", 3, 0, DbType.DateTime, null, null));
                format.ChampFormat.Add(new ChampFormat("Booleen", 4, 0, DbType.Boolean, null, null));
                // Index 7 is past the last field of every line, so Manquant is always NULL.
                format.ChampFormat.Add(new ChampFormat("Manquant", 7, 0, DbType.Int32, null, null));
                // 9000000000 is beyond Int32, so Grand is typed Int64. In the third line, index 5
                // is missing.
                format.ChampFormat.Add(new ChampFormat("Grand", 5, 0, DbType.Int64, null, null));

                // The whole import runs inside a transaction that is committed below.
                Etat.BaseEtab.DemarrerTransaction();
                using (StreamReader lignes = new StreamReader(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(
                    "ABCDEF;42;12,5;25122020;True;9000000000\n" + "XYZ;abc;;31/01/2020;false;\n" + "UVW;7;3;;True"))))
                {
                    Assert.True(Etat.BaseEtab.InsertionParFichierParFormat(
                        "INSERT INTO CONV VALUES (@Texte, @Entier, @Montant, @Jour, @Booleen, @Manquant, @Grand)", lignes, format));
                }
                Etat.BaseEtab.ValiderTransaction();

                List<List<object>> lignesLues = Etat.BaseEtab.Selection("SELECT Texte, Entier, Montant, Jour, Booleen, Manquant, Grand FROM CONV ORDER BY rowid");
                // SQLite gives integers back as Int64, so 42 becomes 42L and True becomes 1L.
                // Normaliser turns Montant and Jour into decimal and DateTime before the
                // comparison.
                Assert.Equal(new object[] { "ABC", 42L, 12.5m, new DateTime(2020, 12, 25), 1L, DBNull.Value, 9000000000L }, Normaliser(lignesLues[0]));
                // "abc" and an empty field give NULL instead of an error, and "false" gives 0.
                Assert.Equal(new object[] { "XYZ", DBNull.Value, DBNull.Value, new DateTime(2020, 1, 31), 0L, DBNull.Value, DBNull.Value }, Normaliser(lignesLues[1]));
                // An empty date field gives NULL.
                Assert.Equal(DBNull.Value, lignesLues[2][3]);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        private static object[] Normaliser(List<object> ligne)
        {
            object[] valeurs = ligne.ToArray();
            if (valeurs[2] != DBNull.Value) valeurs[2] = Convert.ToDecimal(valeurs[2]);
            if (valeurs[3] != DBNull.Value) valeurs[3] = Convert.ToDateTime(valeurs[3]);
            return valeurs;
        }

        [Fact]
        public void UneLigneEnEchecAnnuleToutLeFichier()
        {
            string fichier = Path.Combine(Outils.NouveauDossier(), "750000001.2017.5.BilanSE.cds");
            // The third line is too short for the fixed-width layout, so the import fails after
            // two good lines.
            File.WriteAllText(fichier, "0000001XXXXXXX001ADM1                201705\n" + "0000002XXXXXXX001ADM2                201705\n" + "trop court\n");

            Assert.Throws<VisualValoException>(() => new TraSrv().Enregistrer(fichier));

            // The base is opened again after the failure. The TRA table exists, but the two good
            // lines have been rolled back.
            Etat.BaseEtab = new GestionBase(new FileInfo(Etat.NomBDD));
            Assert.True(Etat.BaseEtab.VerificationTableExist(Requetes.TABLE_TRA));
            Assert.Equal(0, Etat.BaseEtab.SelectionCount("SELECT COUNT(*) FROM TRA"));
        }

        [Fact]
        public void DeuxImportsSansTransactionAnnulentChacunLeurFichier()
        {
            Etat.BaseEtab.CreationNouvelleTable("CREATE TABLE FIC (Texte varchar(3))");
            Format format = new Format();
            format.ChampFormat.Add(new ChampFormat("Texte", 0, 3, DbType.String, null, null));

            // With no transaction open, each call commits or rolls back on its own. The first file
            // keeps both its lines.
            Assert.True(Importer("ABC\nDEF", format));
            // "X" is too short, so "GHI" from the same file is rolled back too and the count stays
            // at 2.
            Assert.ThrowsAny<Exception>(() => Importer("GHI\nX", format));

            Assert.Equal(2, Etat.BaseEtab.SelectionCount("SELECT COUNT(*) FROM FIC"));
        }

        private static bool Importer(string lignes, Format format)
        {
            using (StreamReader lecteur = new StreamReader(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(lignes))))
            {
                return Etat.BaseEtab.InsertionParFichierParFormat("INSERT INTO FIC VALUES (@Texte)", lecteur, format);
            }
        }

        [Fact]
        public void InsertionDeListesConvertitChaqueElementEtAnnuleSaListeEnEchec()
        {
            const string insertion = "INSERT INTO LST VALUES (@Entier, @Booleen)";
            // Booleen is NOT NULL, so an element with a null boolean fails.
            Etat.BaseEtab.CreationNouvelleTable("CREATE TABLE LST (Entier integer, Booleen integer NOT NULL)");

            // An empty Entier gives NULL, and "false" gives 0.
            Assert.True(Etat.BaseEtab.Insertion(insertion, new List<FormatFichier> { Element("1", "True"), Element("", "false") }));
            // The row for 3 is rolled back along with the failing element, so only the first
            // list's two rows remain.
            Assert.ThrowsAny<Exception>(() => Etat.BaseEtab.Insertion(insertion, new List<FormatFichier> { Element("3", "True"), Element("4", null) }));

            Assert.Equal(2, Etat.BaseEtab.SelectionCount("SELECT COUNT(*) FROM LST"));
            List<List<object>> lignes = Etat.BaseEtab.Selection("SELECT Entier, Booleen FROM LST ORDER BY rowid");
            Assert.Equal(new object[] { 1L, 1L }, lignes[0].ToArray());
            Assert.Equal(new object[] { DBNull.Value, 0L }, lignes[1].ToArray());
        }

        private static FormatFichier Element(string entier, string booleen)
        {
            FormatFichier element = new FormatFichier();
            // The value to insert is passed as the fifth argument.
            element.ChampsFormat.Add(new ChampFormat("Entier", 0, 0, DbType.Int32, entier, null));
            element.ChampsFormat.Add(new ChampFormat("Booleen", 1, 0, DbType.Boolean, booleen, null));
            return element;
        }
    }
}
