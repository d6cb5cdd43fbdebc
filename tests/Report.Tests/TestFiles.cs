using System;
using System.IO;
using System.Linq;
using UglyToad.PdfPig;

namespace Report.Tests
{
    /// <summary>Where the tests write their files, and how they read a PDF's text back.</summary>
    internal static class TestFiles
    {
        public static string NewPath(string extension)
        {
            string folder = Path.Combine(Path.GetTempPath(), "report-tests");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, Guid.NewGuid().ToString("N") + extension);
        }

        /// <summary>A path in a folder that does not exist, so the file can't be written.</summary>
        public static string UnwritablePath(string extension)
        {
            return Path.Combine(Path.GetTempPath(), "report-tests-missing-" + Guid.NewGuid().ToString("N"), "file" + extension);
        }

        /// <summary>The text of each page, in order.</summary>
        public static string[] PdfPages(string path)
        {
            using (PdfDocument document = PdfDocument.Open(path))
            {
                return document.GetPages().Select(page => page.Text).ToArray();
            }
        }

        public static string PdfText(string path)
        {
            return string.Join("\n", PdfPages(path));
        }

        /// <summary>A CSV file's lines, each split on commas, each field trimmed.</summary>
        public static string[][] CsvRows(string path)
        {
            return File.ReadAllLines(path).Select(line => line.Split(',').Select(field => field.Trim()).ToArray()).ToArray();
        }
    }
}
