/*
 * Carries an infrared code as two integer lists, Par and Impar, which Accion alternates between,
 * plus a flag for 56 kHz playback that the shorter constructors leave false.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NORDEREN.Perseo2.libperseo
{
    public class IR
    {
        public List <int> Par { get; set; }
        public List<int> Impar { get; set; }
        public bool Is56kHz { get; set; }
        public IR(List <int> par, List<int> impar, bool is56kHz)
        {
            Par = par;
            Impar = impar;
            Is56kHz = is56kHz;
        }
        public IR(List<int> par, List<int> impar)
            : this(par, impar, false)
        { }

        public IR()
            : this(null, null, false)
        { }
    }
}
