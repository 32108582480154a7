/*
 * Holds a list of IChampFormat descriptions; the constructor creates it empty, so it is non-null
 * unless reassigned.
 */
using System.Collections.Generic;

namespace VisualValoSSR.IDOMAINE
{
   public class FormatFichier: IFormatFichier
    {
        List<IChampFormat> _champsFormat;

        public List<IChampFormat> ChampsFormat
        {
            get { return _champsFormat; }
            set { _champsFormat = value; }
        }

        public FormatFichier()
        {
            _champsFormat = new List<IChampFormat>();
        }

    }
}
