/*
 * Pins the Spanish wording that ConvertNumberToLetter.parse gives for a peso amount: the whole
 * pesos in capital words, then the cents as two digits over 100 and the M.N. suffix. The rows
 * cover the irregular forms, such as singular UN PESO for 1, CIEN alone against CIENTO before more
 * digits, VEINTIÚN before MIL, and DE PESOS after a round million.
 */
using Model.Concrete;
using Xunit;

namespace Report.Tests.Model
{
    public class ConvertNumberToLetterTests
    {
        /// <summary>
        /// The last row shows that the amount is rounded to whole cents before it is split: 10.999
        /// becomes 11.00, so the words read ONCE and the cents 00.
        /// </summary>
        [Theory]
        [InlineData(0, "CERO PESOS 00/100 M.N.")]
        [InlineData(1, "UN PESO 00/100 M.N.")]
        [InlineData(15, "QUINCE PESOS 00/100 M.N.")]
        [InlineData(16, "DIECISÉIS PESOS 00/100 M.N.")]
        [InlineData(20, "VEINTE PESOS 00/100 M.N.")]
        [InlineData(21.5, "VEINTIÚN PESOS 50/100 M.N.")]
        [InlineData(30, "TREINTA PESOS 00/100 M.N.")]
        [InlineData(31, "TREINTA Y UN PESOS 00/100 M.N.")]
        [InlineData(100, "CIEN PESOS 00/100 M.N.")]
        [InlineData(101, "CIENTO UN PESOS 00/100 M.N.")]
        [InlineData(515, "QUINIENTOS QUINCE PESOS 00/100 M.N.")]
        [InlineData(900, "NOVECIENTOS PESOS 00/100 M.N.")]
        [InlineData(1000, "MIL PESOS 00/100 M.N.")]
        [InlineData(1234.56, "MIL DOSCIENTOS TREINTA Y CUATRO PESOS 56/100 M.N.")]
        [InlineData(21000, "VEINTIÚN MIL PESOS 00/100 M.N.")]
        [InlineData(100100, "CIEN MIL CIEN PESOS 00/100 M.N.")]
        [InlineData(1000000, "UN MILLÓN DE PESOS 00/100 M.N.")]
        [InlineData(2500000.99, "DOS MILLONES QUINIENTOS MIL PESOS 99/100 M.N.")]
        [InlineData(3000000, "TRES MILLONES DE PESOS 00/100 M.N.")]
        [InlineData(0.05, "CERO PESOS 05/100 M.N.")]
        [InlineData(10.999, "ONCE PESOS 00/100 M.N.")]
        public void Parse_WritesTheAmountInWords(double amount, string expected)
        {
            Assert.Equal(expected, new ConvertNumberToLetter().parse(amount));
        }
    }
}
