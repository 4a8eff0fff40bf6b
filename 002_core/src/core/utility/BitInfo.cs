/*
 * Bit helpers. Length counts the bits needed for n by repeated right shifts (5 → 3), and Mask
 * builds n low one-bits (3 → 7).
 */
namespace core.utility
{
    public class BitInfo
    {
        /// <summary>
        /// Expects n ≥ 0, because an arithmetic right shift of a negative value never reaches zero.
        /// </summary>
        public static int Length(int n)
        {
            if (n == 0)
            {
                return 0;
            }
            else
            {
                return Length(n >> 1) + 1;
            }
        }

        public static int Mask(int n)
        {
            if (n == 0)
            {
                return 0;
            }
            else
            {
                return ((1 << n) - 1);
            }
        }
    }
}
