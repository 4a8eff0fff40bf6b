/*
 * Plain data holder for a ushort id with opening and closing ClockTime values.
 */
using OBBENOR;
namespace GameCore
{
    public class FestivalTask
    {
        public ushort id;
        public ClockTime openClock;
        public ClockTime closeClock;
    }
}
