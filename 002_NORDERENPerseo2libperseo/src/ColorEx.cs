/*
 * Wraps a Color so XmlSerializer can store it as an HTML colour string plus a separate Alpha
 * value, and converts implicitly to and from Color.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace NORDEREN.Perseo2.libperseo
{
    [Serializable]
    public struct ColorEx
    {
        Color m_color;
        
        public ColorEx(Color color)
        {
            m_color = color;
        }        

        [XmlIgnore]
        public Color Color { get {return m_color;} set {m_color = value;} }

        /// <summary>
        /// ToHtml carries no alpha, so this setter keeps the current Alpha, and Alpha's setter
        /// keeps the current RGB.
        /// </summary>
        [XmlAttribute()]
        public string ColorHtml
        {
            get{return ColorTranslator.ToHtml(Color); }
            set { Color = Color.FromArgb(Alpha, ColorTranslator.FromHtml(value)); }
        }

        public int Alpha
        {
            get { return Color.A; }
            set { Color = Color.FromArgb(value, ColorTranslator.FromHtml(ColorHtml)); }
        }

        public static implicit operator Color(ColorEx colorEx)
        {
            return colorEx.Color;
        }

        public static implicit operator ColorEx(Color color)
        {
            return new ColorEx(color);
        }
    }
}
