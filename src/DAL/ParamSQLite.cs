using System;

namespace VisualValoSSR.DAL
{
    public class ParamSQLite
    {


        /// <summary>
        /// baseSQLite and the connection strings below read this each time they are used, so
        /// setting RepTravail changes them.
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
        public static string baseSQLite { get { return RepTravail + nomBaseSQLite; } }

        /// <summary>
        /// Chaîne de connexion à la base Sqlite
        /// </summary>
        public static string connectionSQLite { get { return baseSQLite + ";Version=3;"; } }

        /// <summary>
        /// Chaîne de connexion à la nouvelle base pour la création ou pour le contrôle de la structure et son remplacement
        /// </summary>
        public static string connectionSQLiteNew { get { return baseSQLite + ";Version=3;New=True;"; } }

    }
}
