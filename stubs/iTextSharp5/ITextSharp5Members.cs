// Stub: the iTextSharp 5.x members that Report calls and iTextSharp.LGPLv2.Core, a port of
// iTextSharp 4.1.6, lacks. Each is a C# 14 extension member that hands on to the port's own
// member, so Report's code stays as it was written for 5.x.
namespace iTextSharp.text
{
    /// <summary>The font families of 5.x's Font.FontFamily, as the port's int constants.</summary>
    public sealed class FontFamilies
    {
        internal static readonly FontFamilies Instance = new FontFamilies();

        public int HELVETICA => Font.HELVETICA;
    }

    public static class ITextSharp5Members
    {
        extension(BaseColor)
        {
            public static BaseColor BLACK => new BaseColor(0, 0, 0);
            public static BaseColor WHITE => new BaseColor(255, 255, 255);
        }

        extension(PageSize)
        {
            public static Rectangle LETTER => PageSize.Letter;
            public static Rectangle TABLOID => PageSize.Tabloid;
        }

        extension(Font)
        {
            public static FontFamilies FontFamily => FontFamilies.Instance;
        }

        extension(Phrase phrase)
        {
            /// <summary>Adds the text as a Chunk in the phrase's font.</summary>
            public bool Add(string text) => phrase.Add(new Chunk(text, phrase.Font));
        }
    }
}
