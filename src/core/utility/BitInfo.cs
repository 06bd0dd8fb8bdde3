/*
 * Bit-width helpers: Length(5) returns 3 by repeated halving, and Mask(3) returns 7, the low n
 * bits set.
 */
using OBBENOR;

namespace core.utility
{
    public class BitInfo
    {
        public static int Length(int n)
        {
            if (n == 0) return 0;
            return Length(n >> 1) + 1;
        }

        public static int Mask(int n)
        {
            if (n == 0) return 0;
            return (1 << n) - 1;
        }
    }
}
