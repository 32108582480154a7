/*
 * Pairs an IChampPMSI code with a settable list of IChampFormat field descriptions.
 */
using System.Collections.Generic;

namespace VisualValoSSR.IDOMAINE
{
    public interface IFormat
    {
        IChampPMSI ChampPMSI { get; set; }
        List<IChampFormat> ChampFormat { get; set; }
    }
}
