/*
 * Lists the champPMSI codes; NON_DEF is zero, the enum's default value.
 */
namespace VisualValoSSR.IDOMAINE
{
    public enum champPMSI
    {
        NON_DEF = 0,
        SSR = 1,
    }
}
