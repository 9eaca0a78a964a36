using System.ComponentModel;
using System.Drawing;

namespace NORDEREN.Perseo2.libperseo
{
    /// <summary>
    /// This Class handles the convertion from an instance of the class Font to
    /// a parsable string and back.
    /// </summary>
    public static class FontXmlConverter
    {
        /// <summary>
        /// Takes a font and converts it into a parsable string.
        /// </summary>
        public static string ConvertToString(Font font)
        {
            // Any conversion error yields null, so a bad font is written as a missing element
            // rather than stopping the save.
            try
            {
                if (font != null)
                {
                    var convertor = TypeDescriptor.GetConverter(typeof(Font));
                    return convertor.ConvertToString(font);
                }
            }
            catch
            {

            }
            return null;
        }


        /// <summary>
        /// Parses a string and extracts a font out of it.
        /// </summary>
        public static Font ConvertToFont(string fontString)
        {
            // Returns null on any parse failure, including a null or empty string.
            try
            {
                var convertor = TypeDescriptor.GetConverter(typeof(Font));
                return (Font) convertor.ConvertFromString(fontString);
            }
            catch { }
            return null;
        }
    }
}
