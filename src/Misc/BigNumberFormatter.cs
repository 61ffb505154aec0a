using System.Globalization;

namespace EmptyGame.Misc
{
    public static class BigNumberFormatter
    {
        private static readonly string[] Suffixes = { "", "K", "M", "B", "T" };

        /// <summary>
        /// Short label of a number: 999 gives "999", 1234 "1.2K", 25000000 "25M". Fractions are
        /// dropped below a thousand; one decimal shows above it, and none when it is zero.
        /// </summary>
        public static string MinifyNumber(double number)
        {
            int suffix = 0;
            while (suffix < Suffixes.Length - 1 && System.Math.Abs(number) >= System.Math.Pow(1000, suffix + 1))
            {
                suffix++;
            }
            // Tenths of the unit, counted from the number itself so no rounding error creeps in.
            double value = suffix == 0
                ? System.Math.Truncate(number)
                : System.Math.Truncate(number / System.Math.Pow(10, 3 * suffix - 1)) / 10;
            return value.ToString("0.#", CultureInfo.InvariantCulture) + Suffixes[suffix];
        }
    }
}
