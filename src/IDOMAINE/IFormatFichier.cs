/*
 * Holds just a list of IChampFormat fields, without IFormat's champPMSI code.
 */
using System.Collections.Generic;

namespace VisualValoSSR.IDOMAINE
{
    public interface IFormatFichier
    {
        List<IChampFormat> ChampsFormat { get; set; }
    }
}
