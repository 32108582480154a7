using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VisualValoSSR.Tests
{
    /// <summary>
    /// Test helpers: private members of the form, a fresh folder, the archives and files a user would
    /// have, and the platform stand-in on a local port.
    /// </summary>
    internal static class Outils
    {
        public static string AppData
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData); }
        }

        /// <summary>Registry of validated archives read by the stand-in GetInfoPMSI.</summary>
        public static string Registre
        {
            get { return Path.Combine(AppData, "ePOP", "ePmsiInfo.txt"); }
        }

        public static T Champ<T>(object objet, string nom)
        {
            return (T)objet.GetType().GetField(nom, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objet);
        }

        public static object Appeler(object objet, string nom, params object[] arguments)
        {
            try
            {
                return objet.GetType().GetMethod(nom, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(objet, arguments);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        public static string NouveauDossier()
        {
            string dossier = Path.Combine(Path.GetTempPath(), "vvssr-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dossier);
            return dossier;
        }

        /// <summary>
        /// Writes the validated archive finess.annee.periode.zip in dossier: its inner
        /// "Archive et Validation.his_valid" holds the .cds (when given) and .sta, its inner "Archive et Validation.zip"
        /// the optional .har. Returns the archive's MD5 signature, recorded in the registry file.
        /// </summary>
        public static string CreerArchive(string dossier, string cle, string cds, string sta, string har)
        {
            string travail = NouveauDossier();
            using (ZipArchive zip = ZipFile.Open(Path.Combine(travail, "Archive et Validation.his_valid"), ZipArchiveMode.Create))
            {
                if (cds != null) Ecrire(zip, cle + ".BilanSE.cds", cds);
                Ecrire(zip, cle + ".BilanSE.sta", sta);
            }
            using (ZipArchive zip = ZipFile.Open(Path.Combine(travail, "Archive et Validation.zip"), ZipArchiveMode.Create))
            {
                if (har != null) Ecrire(zip, cle + ".BilanSE.har", har);
            }
            string archive = Path.Combine(dossier, cle + ".zip");
            ZipFile.CreateFromDirectory(travail, archive);
            Directory.Delete(travail, true);

            using (MD5 md5 = MD5.Create())
            {
                string signature = BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(archive))).Replace("-", "");
                Directory.CreateDirectory(Path.Combine(AppData, "ePOP"));
                File.AppendAllText(Registre, cle.Replace('.', ';') + ";" + signature + "\n");
                return signature;
            }
        }

        private static void Ecrire(ZipArchive zip, string nom, string contenu)
        {
            using (StreamWriter sw = new StreamWriter(zip.CreateEntry(nom).Open(), Encoding.Default))
            {
                sw.Write(contenu);
            }
        }

        /// <summary>
        /// Answers every modal dialog that the code opens on this thread with reponse, until disposed.
        /// </summary>
        public static Timer RepondreAuxMessages(DialogResult reponse)
        {
            Timer minuterie = new Timer { Interval = 100 };
            minuterie.Tick += delegate
            {
                foreach (Form fenetre in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (fenetre.Modal) fenetre.DialogResult = reponse;
                }
            };
            minuterie.Start();
            return minuterie;
        }

        /// <summary>Local address, such as http://127.0.0.1:48231/, that the test configuration's download address names.</summary>
        public static string PrefixePlateforme
        {
            get { return new Uri(ConfigurationManager.AppSettings["URL_TELECHARGEMENT"]).GetLeftPart(UriPartial.Authority) + "/"; }
        }

        /// <summary>
        /// Starts the platform stand-in at the local address that the test configuration's download
        /// address names.
        /// </summary>
        public static EpopPlateforme.Plateforme DemarrerPlateforme(string dossierResultats)
        {
            EpopPlateforme.Plateforme plateforme = new EpopPlateforme.Plateforme(PrefixePlateforme, dossierResultats);
            plateforme.Demarrer();
            return plateforme;
        }
    }
}
