/*
 * Describes one grid cell: its width, height, icon or image, colours, font and the actions it
 * fires. Play and Stop turn a press and a release into calls on the cell's Accion list, and
 * GetFullPathImage resolves a stored image name against the user folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using System.Threading;

namespace NORDEREN.Perseo2.libperseo
{
    public class Celda
    {
        public string Name { get; set;}
        public int Anchura { get; set; }
        public int Altura { get; set; }
        public int IdIcono { get; set; }
        public ColorEx ColorIcono { get; set; }
        public ColorEx ColorFondo { get; set; }
        public string PathImagen { get; set; }
        public bool Visible { get; set; }
        public bool Flat { get; set; }
        public List<Accion> Acciones { get; set; }
        public FontEx Formato { get; set; }


        public Celda(string name, int anchura, int altura, int idIcono, Color colorIcono, Color colorFondo,
            string pathImagen, bool visible, bool flat, List<Accion> acciones, FontEx formato)
        {
            Name = name;
            Anchura = anchura;
            Altura = altura;
            IdIcono = idIcono;
            ColorIcono = colorIcono;
            ColorFondo = colorFondo;
            PathImagen = pathImagen;
            Visible = visible;
            Flat = flat;
            Acciones = acciones;
            Formato = formato;
        }

        public Celda()
            : this(null, 1, 1, 0, Color.Black, Color.Transparent, null, true, false, null, new FontEx(new Font(FontFamily.GenericSansSerif, 12f)))
        { }

        /// <summary>
        /// A press starts an action only when there is exactly one; with zero or several actions
        /// nothing happens here and all the work is done in Stop.
        /// </summary>
        public void Play()
        {
            //Solo si hay 1 acción (por ahora no admitimos más)
            if (Acciones != null && Acciones.Count == 1)
            {
                Acciones[0].Pulsar();
            }
        }

        /// <summary>
        /// One action is released, finishing what Play began. Several are each run as a full press
        /// and release in list order, with 55 ms between them, so three actions add at least 165
        /// ms. A null or empty list does nothing.
        /// </summary>
        public void Stop()
        {
            if (Acciones != null)
            {
                if (Acciones.Count == 1)
                {
                    Acciones[0].Soltar();
                }
                else
                {
                    foreach (var accion in Acciones)
                    {
                        accion.Pulsar();
                        accion.Soltar();
                        Thread.Sleep(55);
                    }
                }
            }
        }

        /// <summary>
        /// The list is new, so adding or removing actions leaves the original cell alone, but the
        /// Accion objects and Formato are shared with it.
        /// </summary>
        public Celda Clone ()
        {
            return new Celda(
                Name,
                Anchura,
                Altura,
                IdIcono,
                ColorIcono,
                ColorFondo,
                PathImagen,
                Visible,
                Flat,
                Acciones == null ? null : new List<Accion>(Acciones.ToArray()),
                Formato);
        }

        public string GetFullPathImage()
        {
            if (string.IsNullOrEmpty (PathImagen))
            {
                return null;
            }
            // A value with no directory separator is a bare name in the user folder, so
            // "icono.png" becomes PATH_USER combined with "icono.png"; any other value is returned
            // unchanged.
            return PathImagen.Contains(System.IO.Path.DirectorySeparatorChar.ToString()) ?
                PathImagen :
                System.IO.Path.Combine(Perseo.PATH_USER, PathImagen);
        }
    }
}
