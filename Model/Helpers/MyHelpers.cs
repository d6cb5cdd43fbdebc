using System;

namespace Model.Helpers
{
    /// <summary>Small helpers shared by the reports.</summary>
    public static class MyHelpers
    {
        /// <summary>
        /// The key as SAE stores document keys: right-aligned, padded with spaces on the left to
        /// length characters.
        /// </summary>
        public static string setFormatClaveSae(string clave, int length)
        {
            return clave.PadLeft(length);
        }

        /// <summary>Whole days from the first date to the second, by calendar date.</summary>
        public static int DiffInDays(DateTime from, DateTime to)
        {
            return (int)(to.Date - from.Date).TotalDays;
        }
    }
}
