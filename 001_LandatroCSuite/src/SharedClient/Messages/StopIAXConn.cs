/*
 * Holds SetIPV6Mode, which carries an integer mode, and IAXClose, an empty message that has no
 * shared instance.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class SetIPV6Mode
    {
        public int Mode { get; private set; }
        public SetIPV6Mode(int mode)
        {
            Mode = mode;
        }
    }
    public class IAXClose
    {
        public IAXClose()
        {
            
        }
    }
}
