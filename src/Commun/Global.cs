using System.IO;
using VisualValoSSR.SERVICE;

namespace VisualValoSSR.Commun.Global
{
    /// <summary>
    /// Accès au catalogue local : la base SQLite du traitement en cours.
    /// </summary>
    public static class AccesCatalogueLocal
    {
        /// <summary>
        /// Chaîne de connexion à la base Etat.NomBDD. SQLite reçoit le chemin complet normalisé, et
        /// son dossier est recréé, puisque chaque traitement supprime Rep_Travail.
        /// </summary>
        public static string ConnectionStringSQLITE
        {
            get
            {
                FileInfo fichierBase = new FileInfo(Etat.NomBDD);
                Directory.CreateDirectory(fichierBase.DirectoryName);
                return "Data Source=" + fichierBase.FullName + ";Version=3;";
            }
        }
    }
}
