using System;
using System.Data;
using VisualValoSSR.IDOMAINE;

namespace VisualValoSSR.DOMAINE
{
    /// <summary>
    /// One fixed-position field: column name, zero-based start offset, length in characters and
    /// database type.
    /// </summary>
    public class ChampFormat:IChampFormat
    {
        String _nom;

        public String Nom
        {
            get { return _nom; }
            set { _nom = value; }
        }
        
        int _position;

        public int Position
        {
            get { return _position; }
            set { _position = value; }
        }

        int _longueur;

        public int Longueur
        {
            get { return _longueur; }
            set { _longueur = value; }
        }

        DbType _typeDonnees;

        public DbType TypeDonnees
        {
            get { return _typeDonnees; }
            set { _typeDonnees = value; }
        }

        String _controle;

        public String Controle
        {
            get { return _controle; }
            set { _controle = value; }
        }

        /// <summary>
        /// The file loaders pass null and GestionBase fills it from each line; a list insertion passes
        /// the value itself.
        /// </summary>
        object _valeur;

        public object Valeur
        {
            get { return _valeur; }
            set { _valeur = value; }
        }


        /// <summary>
        /// Constructeur
        /// Remarque : Le champs format est une reference du controle pour recuperer la valeur
        /// </summary>
        /// <param name="nom"></param>
        /// <param name="position"></param>
        /// <param name="longueur"></param>
        /// <param name="typedonnees"></param>
        /// <param name="valeur"></param>
        public ChampFormat(string nom, int position, int longueur, DbType typedonnees, object valeur, string controle)
        {
            // Length is stored apart from position, so a field ends at position plus length minus
            // one, for example 37 and 6 end at 42.
            Nom = nom;
            Position = position;
            TypeDonnees = typedonnees;
            Longueur = longueur;
            Controle = controle;
            Valeur = valeur;
        }
    }
}
