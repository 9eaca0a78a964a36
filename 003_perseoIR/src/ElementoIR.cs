/*
 * Models an infrared device as a type, maker, model and list of buttons (Celda), with lookup by
 * button name and a conversion to a ControlPlus form for export. ToControlPlus copies the device,
 * keeps the original buttons, and adds a CeldaIR per button. In each CeldaIR, IR actions have
 * their timing lists re-encoded as packed bit bytes, and other actions are reused as they are.
 */
using NORDEREN.Perseo2.libperseo;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace perseoIR.src
{
    public enum TipoElemento { Alarm, Bed, Cortina, SetTopBox, Intercom, LightSwitch, Blind, Door, Socket, DVDPlayer, Chair, AudioSystem, Telephone, Television, Transmitir, Ventana, SimpleTeleviion };

    public class ElementoIR
    {
        public TipoElemento tipo;
        public String fabricante;
        public String modelo;
        public List<Celda> botones = new List<Celda>();

        public override String ToString()
        {
            return fabricante + " " + modelo;
        }

        /// <summary>
        /// Matching uses the current culture and ignores non-spacing marks, so "Menu" finds a
        /// button named "Menú"; when nothing matches, a new empty Celda is returned, never null.
        /// </summary>
        public Celda getBoton(String botonName) {
            foreach (Celda c in this.botones) {
                if (String.Compare(botonName, c.Name, CultureInfo.CurrentCulture, CompareOptions.IgnoreNonSpace) == 0)
                {
                    return c;
                }
            }

            return new Celda();
        }

        /// <summary>
        /// Unlike getBoton this uses exact ordinal equality, and it replaces every button with that
        /// name rather than only the first.
        /// </summary>
        public void setBoton(String botonName, Celda c) {
            for (int i = 0; i < botones.Count; i++)
            {
                if (botones[i].Name == botonName)
                {
                    botones[i] = c;
                }
            }
        }

        public ElementoIRControlPlus ToControlPlus()
        {
            ElementoIRControlPlus res = new ElementoIRControlPlus();
            res.fabricante = this.fabricante;
            res.tipo= this.tipo;
            res.modelo= this.modelo;
            // The result shares this device's botones list, and each CeldaIR shares its source's
            // Acciones list.
            res.botones= this.botones;
            List<CeldaIR> lst = new List<CeldaIR>();

            foreach (Celda c in this.botones)
            {
                CeldaIR celda = new CeldaIR();
                celda.Name = c.Name;
                celda.Acciones = c.Acciones;
                celda.accionesAndroid = new List<Accion>();
                foreach (Accion acc in c.Acciones)
                {
                    Accion acc_and = new Accion();
                    // Only IR actions get a new converted copy; any other action object is added
                    // to accionesAndroid as it is.
                    if (acc.Tipo().Equals("IR")) {
                        IR new_ir = new IR();
                        new_ir.Is56kHz = acc.Ir.Is56kHz;
                        new_ir.Impar = ToControlPlus(acc.Ir.Impar);
                        new_ir.Par = ToControlPlus(acc.Ir.Par);
                        acc_and.Ir = new_ir;
                    } else {
                        acc_and = acc;
                    }
                    
                    celda.accionesAndroid.Add(acc_and);
                }
                lst.Add(celda);
            }

            res.botonesBJControl = lst;

            return res;

        }

        /// <summary>
        /// Each entry is a run length: even positions emit that many 1 bits and odd positions that
        /// many 0 bits, packed first-bit-highest into bytes. Bits left after the last full byte are
        /// dropped, then every byte is bit-reversed so the first bit lands in bit 0. Example: [3,
        /// 5] gives bits 11100000 = 224, reversed to 7, so the result is [7]. [3] alone fills no
        /// byte and gives an empty list, as does null.
        /// </summary>
        private List<int> ToControlPlus(List<int> cusb)
        {
            int bits = 0;
            byte num = 0;

            List<int> control_plus = new List<int>();

            if (cusb != null)
            {
                for (int j = 0; j < cusb.Count; j++)
                {
                    byte valor = (j % 2 == 0) ? (byte)1 : (byte)0;
                    for (int i = 0; i < cusb[j]; i++)
                    {
                        num |= (byte)(1 & valor);
                        bits++;
                        if (bits != 8)
                            num <<= 1;
                        else
                        {
                            control_plus.Add(num);
                            bits = 0;
                            num = 0;
                        }
                    }
                }
            }

            for (int i = 0; i < control_plus.Count; i++)
            {
                control_plus[i] = reverseBitOrder((byte)control_plus[i]);

            }

            return control_plus;

        }

        /// <summary>
        /// Moves bit i to bit 7 - i; for example 224 (11100000) becomes 7 (00000111).
        /// </summary>
        private byte reverseBitOrder(byte dato)
        {
            byte dato_reverse = 0;
            if ((dato & (1 << 0)) != 0)
            {
                dato_reverse = (byte)128;
            }
            if ((dato & (1 << 1)) != 0)
            {
                dato_reverse |= 64;
            }
            if ((dato & (1 << 2)) != 0)
            {
                dato_reverse |= 32;
            }
            if ((dato & (1 << 3)) != 0)
            {
                dato_reverse |= 16;
            }
            if ((dato & (1 << 4)) != 0)
            {
                dato_reverse |= 8;
            }
            if ((dato & (1 << 5)) != 0)
            {
                dato_reverse |= 4;
            }
            if ((dato & (1 << 6)) != 0)
            {
                dato_reverse |= 2;
            }
            if ((dato & (1 << 7)) != 0)
            {
                dato_reverse |= 1;
            }
            return dato_reverse;
        }

    }
}
