using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;

using VisualValoSSR.SERVICE;
using VisualValoSSR.DAL;


namespace VisualValoSSR.SERVICE
{
    /// <summary>
    /// Process-wide state shared by all services; BaseEtab must be set before any service uses it.
    /// </summary>
    public static class Etat
    {
        #region Variables statiques
        /// <summary>
        /// annee sur laquelle porte les donnees a traiter inseree dans la base dans la table RSA
        /// </summary>
        public static string Annee = null;

        /// <summary>
        /// variable indiquant si l application est en mode modification d informations a l utilisateur
        /// </summary>
        public static bool ModifEnCours = false;

        /// <summary>
        /// Taken once from the executable path, so CheminApplication always ends with a backslash.
        /// </summary>
        static readonly FileInfo _fi = new FileInfo(Application.ExecutablePath);

        /// <summary>
        /// Application Path est le repertoire de l'application
        /// </summary>
        public static string CheminApplication = _fi.DirectoryName + @"\";

        public static GestionBase BaseEtab = null;

        #endregion  

        #region informations logiciel

        /// <summary>
        /// Retourne le répertoire de travail par défaut (.Net Framework 3.0)
        /// </summary>
        public static string RepTravailDefaut
        {
            get
            {
                // Per-user roaming folder with a trailing backslash, e.g.
                // ...\AppData\Roaming\VisualValoSSR\Rep_Travail\.
                return System.Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData) +
                    "\\VisualValoSSR\\Rep_Travail\\";
            }
        }

        /// <summary>
        /// Retourne le nom du fichier base de donnees
        /// </summary>
        public static string NomBDD
        {
            get
            {
                // The trailing backslash is trimmed first so the joined path has exactly one
                // separator before VisualValoSSR.SQ3.
                return RepTravailDefaut.TrimEnd(new char[] { '\\' }) +
                    "\\VisualValoSSR.SQ3";
            }
        }
        #endregion

        #region Informations produit

        /// <summary>
        /// Version du produit 
        /// </summary>
        public static string VersionProduit = null;
        /// <summary>
        /// Version Courte du produit 
        /// </summary>
        public static string VersionCourteProduit = null;
        /// <summary>
        /// Nom du produit
        /// </summary>
        public static string NomProduit = null;
        /// <summary>
        /// Titre du produit (Nom + Libre + version)
        /// </summary>
        public static string TitreProduit = null;
        /// <summary>
        /// Date de version
        /// </summary>
        public static DateTime DateVersion;

        /// <summary>
        /// Icone de l'application
        /// </summary>
        public static Icon IconeApplication = null;


        /// <summary>
        /// Initialiser les informations attaché au produit ( titre fenetre, version,...)
        /// du dll sur l'utilisateur
        /// </summary>
        public static void InitialiserApplication(int anneeEnCours)
        {
            // Must be called before Annee or the product fields are read, since they stay null
            // until then.
            Annee = anneeEnCours.ToString();
            NomProduit = "VisualValoSSR";
            VersionProduit = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
            VersionCourteProduit = VersionProduit.Substring(0, VersionProduit.LastIndexOf(@"."));
            TitreProduit = NomProduit + @" - " + VersionProduit;

        }
        #endregion
    }
}
