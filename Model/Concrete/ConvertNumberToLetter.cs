using System;

namespace Model.Concrete
{
    /// <summary>
    /// Writes an amount of money in Spanish words, as Mexican documents print it beside the total:
    /// the whole pesos in capitals, then the cents as NN/100 and M.N.
    /// </summary>
    public class ConvertNumberToLetter
    {
        // Up to 29 each number has a word of its own; UN and VEINTIÚN are the forms used before a
        // noun (UN PESO, VEINTIÚN MIL).
        private static readonly string[] Unidades = { "", "UN", "DOS", "TRES", "CUATRO", "CINCO", "SEIS",
            "SIETE", "OCHO", "NUEVE", "DIEZ", "ONCE", "DOCE", "TRECE", "CATORCE", "QUINCE", "DIECISÉIS",
            "DIECISIETE", "DIECIOCHO", "DIECINUEVE", "VEINTE", "VEINTIÚN", "VEINTIDÓS", "VEINTITRÉS",
            "VEINTICUATRO", "VEINTICINCO", "VEINTISÉIS", "VEINTISIETE", "VEINTIOCHO", "VEINTINUEVE" };

        private static readonly string[] Decenas = { "", "", "", "TREINTA", "CUARENTA", "CINCUENTA",
            "SESENTA", "SETENTA", "OCHENTA", "NOVENTA" };

        private static readonly string[] Centenas = { "", "CIENTO", "DOSCIENTOS", "TRESCIENTOS",
            "CUATROCIENTOS", "QUINIENTOS", "SEISCIENTOS", "SETECIENTOS", "OCHOCIENTOS", "NOVECIENTOS" };

        /// <summary>
        /// The amount in words, e.g. 1234.56 gives "MIL DOSCIENTOS TREINTA Y CUATRO PESOS 56/100 M.N.".
        /// The cents are the amount rounded to two decimals.
        /// </summary>
        public string parse(double amount)
        {
            decimal rounded = Math.Round((decimal)amount, 2, MidpointRounding.AwayFromZero);
            long pesos = (long)Math.Truncate(rounded);
            int centavos = (int)((rounded - pesos) * 100);

            string letras;
            if (pesos == 0)
            {
                letras = "CERO PESOS";
            }
            else if (pesos == 1)
            {
                letras = "UN PESO";
            }
            else if (pesos % 1000000 == 0)
            {
                // A round number of millions takes "DE": UN MILLÓN DE PESOS.
                letras = toWords(pesos) + " DE PESOS";
            }
            else
            {
                letras = toWords(pesos) + " PESOS";
            }

            return string.Format("{0} {1:00}/100 M.N.", letras, centavos);
        }

        private static string toWords(long number)
        {
            if (number >= 1000000)
            {
                long millones = number / 1000000;
                return join(millones == 1 ? "UN MILLÓN" : toWords(millones) + " MILLONES", number % 1000000);
            }
            if (number >= 1000)
            {
                long miles = number / 1000;
                return join(miles == 1 ? "MIL" : toWords(miles) + " MIL", number % 1000);
            }
            if (number >= 100)
            {
                return join(number == 100 ? "CIEN" : Centenas[number / 100], number % 100);
            }
            if (number < 30)
            {
                return Unidades[number];
            }
            return number % 10 == 0 ? Decenas[number / 10] : Decenas[number / 10] + " Y " + Unidades[number % 10];
        }

        private static string join(string words, long rest)
        {
            return rest == 0 ? words : words + " " + toWords(rest);
        }
    }
}
