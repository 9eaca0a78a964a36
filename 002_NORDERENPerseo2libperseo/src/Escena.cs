/*
 * Holds a named scene, a grid of Columnas by Filas cells kept in one flat Celdas list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using NORDEREN.Perseo2.libbj254;

namespace NORDEREN.Perseo2.libperseo
{
    public class Escena
    {
        public string Name { get; set; }
        public int Columnas { get; set; }
        public int Filas { get; set; }
        public List<Celda> Celdas { get; set; }

        public Escena(string name, int columnas, int filas, List<Celda> celdas)
        {
            Name = name;
            Columnas = columnas;
            Filas = filas;
            Celdas = celdas;
        }

        public Escena()
        {}

        /// <summary>
        /// Builds a 4 by 3 grid filled with 12 default cells, one per slot.
        /// </summary>
        public static Escena Default()
        {
            var retVal = new Escena ("", 4, 3, new List<Celda>());
            for (var i = 0; i < 12; i++)
            {
                retVal.Celdas.Add(new Celda());
            }
            return retVal;
        }

        /// <summary>
        /// Copies the scalar fields, then swaps in a new list of cloned cells, so changing the
        /// copy's cells leaves this scene untouched; Celdas must not be null.
        /// </summary>
        public Escena Clone ()
        {
            var retVal = (Escena) MemberwiseClone();
            retVal.Celdas = new List<Celda>();
            Celdas.ForEach(c => retVal.Celdas.Add(c.Clone()));
            return retVal;
        }
    }
}
