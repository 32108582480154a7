/*
 * Exposes one settable champPMSI code; IFormat holds it beside its field list.
 */
namespace VisualValoSSR.IDOMAINE
{
    public interface IChampPMSI
    {
        champPMSI Code { get; set; }
    }
}
