using System;

namespace VisualValoSSR.DAL
{
    public class ParamSQLite
    {


        /// <summary>
        /// Static field initializers below read this once, when the class is first touched, so
        /// setting RepTravail afterwards does not change baseSQLite or the connection strings.
        /// </summary>
        static string _repTravail;

        public static string RepTravail
        {
            get { return ParamSQLite._repTravail; }
            set { ParamSQLite._repTravail = value; }
        }

        /// <summary>
        /// Nom de la base sqlite
        /// </summary>
        public const string nomBaseSQLite = "visualvaloSSR.s3db";

        /// <summary>
        /// Répertoire travail
        /// </summary>
        public const string repBaseSQLite = "";

        /// <summary>
        /// chaine de base
        /// </summary>
        public static string baseSQLite = RepTravail + nomBaseSQLite;

        /// <summary>
        /// Chaîne de connexion à la base Sqlite
        /// </summary>
        public static string connectionSQLite = baseSQLite + ";Version=3;";

        /// <summary>
        /// Chaîne de connexion à la nouvelle base pour la création ou pour le contrôle de la structure et son remplacement
        /// </summary>
        public static string connectionSQLiteNew = baseSQLite + ";Version=3;New=True;";

    }
}
