using System.Drawing.Text;
using System.Xml.Serialization;
using System.Drawing;

namespace NORDEREN.Perseo2.libperseo
{
    /// <summary>
    /// Wraps Font so XmlSerializer can store it as a string in a FontValue element.
    /// </summary>
    public class FontEx
    {
        public FontEx()
        {
            //Actua como constructor por defecto
            FontValue = null;
        }

        public FontEx(Font font)
        {
            FontValue = font;
        }

        /// <summary>
        /// Archivo de fuente empleado
        /// </summary>
        [XmlIgnore()]
        public Font FontValue { get; set; }

        /// <summary>
        /// trabaja la conversion de la fuente de trabajo tipo (string) a (font)
        /// </summary>
        [XmlElement("FontValue")]
        public string SerializeFontAttribute
        {
            get
            {
                return FontXmlConverter.ConvertToString( FontValue );
            }
            set
            {
                // An unparsable string leaves FontValue null instead of throwing.
                FontValue = FontXmlConverter.ConvertToFont( value );
            }
        }


        /// <summary>
        /// A null wrapper converts to a null Font instead of throwing.
        /// </summary>
        public static implicit operator Font(FontEx serializeableFont)
        {
            if (serializeableFont == null)
                return null;
            return serializeableFont.FontValue;
        }   

        public static implicit operator FontEx(Font font)
        {
            return new FontEx( font );
        }
    }
}
