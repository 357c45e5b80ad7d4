/*
 * Defines an engine type with only an empty constructor.
 */
namespace XBSlink.Android.PmEngine
{
    public class PmEngine
    {
        
        public PmEngine()
        {

        }
    }
}
