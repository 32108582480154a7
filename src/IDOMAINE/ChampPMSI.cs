/*
 * Holds one champPMSI value, exposed through the Code property.
 */
namespace VisualValoSSR.IDOMAINE
{
    public class ChampPMSI : IChampPMSI
    {
        champPMSI _code;

        public champPMSI Code
        {
            get { return _code; }
            set { _code = value; }
        }
    }
}
