/*
 * Folds every character of all the strings into one checksum byte, starting at 0x61.
 */
namespace Gardavel.Core.Validation
{
    public static class ValidationManager
    {

        public static byte ComputeChecksum(string[] Components)
        {
            byte Rc = 0x61;             // ASCII value of 'a'

            int mask = 0;
            foreach (string s in Components)
            {
                for (int i = 0; i < s.Length; i++)
                {
                    char c = s[i];
                    // The shift cycles through 0 to 3 bits across all strings; bits shifted past
                    // eight are lost.
                    Rc <<= mask % 4;
                    Rc ^= (byte)c;
                    mask += 1;

                }
            }

            return Rc;
        }

    }
}
