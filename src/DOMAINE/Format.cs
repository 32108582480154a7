/*
 * Groups an IChampPMSI reference with a list of IChampFormat field descriptions; the constructor
 * creates the list empty so callers can Add fields right away.
 */
using System.Collections.Generic;
using VisualValoSSR.IDOMAINE;

namespace VisualValoSSR.DOMAINE
{
    public class Format: IFormat
    {
        IChampPMSI _champPMSI;

        public IChampPMSI ChampPMSI
        {
            get { return _champPMSI; }
            set { _champPMSI = value; }
        }

        List<IChampFormat> _champFormat;

        public List<IChampFormat> ChampFormat
        {
            get { return _champFormat; }
            set { _champFormat = value; }
        }

        public Format()
        {
            _champFormat = new List<IChampFormat>();
        }

    }
}
