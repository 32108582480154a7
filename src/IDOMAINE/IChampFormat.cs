/*
 * Describes one field by name, position, length, DbType, a control string and a value of any type.
 */
using System.Data;

namespace VisualValoSSR.IDOMAINE
{
    public interface IChampFormat
    {
        string Nom { get; set; }
        int Position { get; set; }
        int Longueur { get; set; }
        DbType TypeDonnees { get; set; }
        string Controle { get; set; }
        object Valeur { get; set; }
    }
}
