/*
 * Holds a static array of 41 unsigned 16-bit values falling steadily from 14460 to 6410; the
 * constructor does nothing.
 */
namespace CalmeFen.TestUtilis.DO
{
    public class DOTable
    {
        public DOTable()
        {

        }

        public static ushort[] DO_Table = new ushort[] {
            14460,14220,13820,13440,13090,12740,12420,12110,11810,11530,11260,11010,10770,10530,10300,10080,9860,9660,9460,9270,9080,8900,8730,8570,8410,8250,8110,7960,7820,7690,7560,7430,7300,7180,7070,6950,6840,6730,6630,6530,6410
        };
    }
}
