/*
 * Drives the device through the shared USB connection with single-byte and multi-byte commands.
 * Most commands are HEADER_EXTRA followed by a sub-command byte; RF codes and RF_STOP go out
 * alone. IR playback expands a list of run lengths into alternating 0/1 sample bytes and sends
 * them between a play header and IR_STOP. Recording runs on a BackgroundWorker that collects
 * sample bytes, stops the device, turns the bytes back into run lengths, adjusts them, and reports
 * the list through IrRecCompleted. Feature properties ask for the firmware version once and cache
 * the answer.
 */
using System;
using System.Collections.Generic;
using FTD2XX_NET;
using System.ComponentModel;

namespace NORDEREN.Perseo2.libbj254
{
    public class Bj254
    {
        public const byte MANTENER = 128; //0x80
        public const byte ACK = 0x00;
        public const byte RF_STOP = 0xff;
        public const byte IR_STOP = 0x05;
        public const byte HEADER_EXTRA = 0x00;
        public const byte HEADER_EXTRA_IR_PLAY = 0x02;
        public const byte HEADER_EXTRA_IR_REC = 0x01;
        public const byte HEADER_EXTRA_IR_PLAY_56 = 56;
        public const byte HEADER_EXTRA_IR_REC_56 = 57;
        public const byte HEADER_EXTRA_USER_WRITE = 0x07;
        public const byte HEADER_EXTRA_USER_READ = 0x08;
        public const byte HEADER_EXTRA_VERSION = 0x0b;
        public const byte HEADER_EXTRA_BOOTLOADER = 0x21;
        public const byte HEADER_EXTRA_455_ONCE = 0x2d;
        public const byte HEADER_EXTRA_455_HOLD = 0x2e;
        public const byte IR_LO = 0x01;
        public const byte IR_HI = 0x00;

        /// <summary>
        /// Tests the link by calling Open, which closes and reopens the handle on every read of
        /// this property; any exception gives false.
        /// </summary>
        public bool Connected
        {
            get
            {
                try
                {
                    USB.Open();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Firmware version 20 or higher means 56 kHz support. The version is asked once and cached
        /// for the life of the instance; a timed-out query yields 0, which is cached as
        /// unsupported.
        /// </summary>
        private bool has56kHz = false, has56kHzInit = false;
        public bool Has56kHz
        {
            get
            {
                if (!has56kHzInit)
                {
                    has56kHz = bj254.Version() >= 20;
                    has56kHzInit = true;
                }

                return has56kHz;
            }
        }

        /// <summary>
        /// Same caching as Has56kHz, but KNX support needs version 21 or higher.
        /// </summary>
        private bool hasKnx = false, hasKnxInit = false;
        public bool HasKnx
        {
            get
            {
                if (!hasKnxInit)
                {
                    hasKnx = bj254.Version() >= 21;
                    hasKnxInit = true;
                }

                return hasKnx;
            }
        }

        #region Singleton
        private static readonly Bj254 bj254;

        static Bj254()
        {
            bj254 = new Bj254();
        }

        public static Bj254 Instance
        {
            get { return bj254; }
        }

        private Bj254()
        {
            // Cancellation support lets IrRecCancelAsync set CancellationPending, which the
            // recording loop polls.
            bwRec = new BackgroundWorker { WorkerSupportsCancellation = true };
            bwRec.DoWork += new DoWorkEventHandler(bwRec_DoWork);
            bwRec.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwRec_RunWorkerCompleted);
        }
        #endregion

        #region RF
        public void Rf(byte code)
        {
            var buffer = new byte[] { code };
            USB.Write(buffer, buffer.Length);
        }

        public void RfStop()
        {
            var buffer = new byte[] { RF_STOP };
            USB.Write(buffer, buffer.Length);
            // Waits with no timeout for the one-byte acknowledgement, then reads it into buffer to
            // consume it.
            do { } while (USB.GetReadBufferStatus() == 0);
            USB.Read(buffer, 1);
        }
        #endregion

        #region IR PLAY
        public void IrPlay(List<int> matriz)
        {
            irPlay(matriz, false);
        }

        public void IrPlay56kHz(List<int> matriz)
        {
            if (!Has56kHz)
            {
                throw new Exception("IR 56 kHz not supported");
            }

            irPlay(matriz, true);
        }

        public void Ir455kHzOnce(int code)
        {
            if (!HasKnx)
            {
                throw new Exception("IR 455 kHz for Siemens KNX not supported");
            }

            // Header, sub-command, then code truncated to its low byte.
            var buffer = new byte[] { HEADER_EXTRA, HEADER_EXTRA_455_ONCE, (byte)code };
            USB.Write(buffer, buffer.Length);
        }

        public void Ir455kHzHold(int code)
        {
            if (!HasKnx)
            {
                throw new Exception("IR 455 kHz for Siemens KNX not supported");
            }

            var buffer = new byte[] { HEADER_EXTRA, HEADER_EXTRA_455_HOLD, (byte)code };
            USB.Write(buffer, buffer.Length);
        }

        public void Ir455kHzRelease()
        {
            if (!HasKnx)
            {
                throw new Exception("IR 455 kHz for Siemens KNX not supported");
            }

            // Release sends the same RF_STOP byte as RfStop but does not wait for an
            // acknowledgement.
            var buffer = new byte[] { RF_STOP };
            USB.Write(buffer, buffer.Length);
        }

        /// <summary>
        /// The order is fixed: play header, expanded samples, then IR_STOP. For example, [2,3] is
        /// sent as 0,0,1,1,1.
        /// </summary>
        private void irPlay(List<int> matriz, bool is56kHz)
        {
            var buffer = decodifica(matriz);
            var buf = new byte[] { HEADER_EXTRA, is56kHz ? HEADER_EXTRA_IR_PLAY_56 : HEADER_EXTRA_IR_PLAY };
            USB.Write(buf, buf.Length);
            USB.Write(buffer.ToArray(), buffer.Count);
            // Reuses buf and sends only its first byte.
            buf[0] = IR_STOP;
            USB.Write(buf, 1);
        }
        #endregion

        #region IR REC
        public delegate void IrRecCompletedEventHandler(List<int> matriz);
        public event IrRecCompletedEventHandler IrRecCompleted;

        /// <summary>
        /// Cleared only when the recording fills maxsize; cancellation leaves the loop through a
        /// return instead.
        /// </summary>
        private bool isGrabando = false;

        /// <summary>
        /// Reflects the worker's state, not isGrabando.
        /// </summary>
        public bool IsRecording
        {
            get { return bwRec.IsBusy; }
        }

        public void IrRecCancelAsync()
        {
            bwRec.CancelAsync();
        }

        protected void OnIrRecCompleted(List<int> matriz)
        {
            if (IrRecCompleted != null)
            {
                IrRecCompleted.Invoke(matriz);
            }
        }

        public void IrRecAsync()
        {
            bwRec.RunWorkerAsync();
        }

        /// <summary>
        /// true selects the 56 kHz record header in bwRec_DoWork; Has56kHz is not checked here.
        /// </summary>
        public void IrRec56kHzAsync()
        {
            bwRec.RunWorkerAsync(true);
        }

        private readonly BackgroundWorker bwRec;

        private void bwRec_DoWork(object sender, DoWorkEventArgs e)
        {
            // Purging first keeps leftover bytes from being taken as samples.
            USB.Purge();

            int size, read;

            var is56kHz = (e.Argument != null && (bool)e.Argument);
            // Both frequencies cap a recording at 102400 sample bytes.
            var maxsize = is56kHz ? 102400 : 102400;

            var gramado = new List<byte>(maxsize);

            var bufrx = new byte[] { HEADER_EXTRA, is56kHz ? HEADER_EXTRA_IR_REC_56 : HEADER_EXTRA_IR_REC };
            USB.Write(bufrx, bufrx.Length);

            isGrabando = true;
            // The loop ends only on cancellation or a full buffer; there is no time limit.
            while (isGrabando)
            {
                if (bwRec.CancellationPending == true)
                {
                    bufrx = new byte[] { IR_STOP };
                    USB.Write(bufrx, bufrx.Length);
                    USB.CleanReadBuffer();
                    e.Cancel = true;
                    return;
                }

                size = USB.GetReadBufferStatus();

                if (size != 0)
                {
                    bufrx = new byte[4096];
                    read = USB.Read(bufrx, Math.Min(size, bufrx.Length));
                    // Trims the chunk to the bytes actually read and to the room left, so gramado
                    // never exceeds maxsize: with 102000 held and 4096 read, only 400 are kept.
                    Array.Resize(ref bufrx, Math.Min(read, maxsize - gramado.Count));
                    gramado.AddRange(bufrx);
                }

                if (gramado.Count >= maxsize)
                {
                    isGrabando = false;
                }
            }
            
            // Stops the device, then drains twice so bytes sent after the stop are not left for
            // the next command.
            bufrx = new byte[] { IR_STOP };
            USB.Write(bufrx, bufrx.Length);
            USB.CleanReadBuffer();
            do
            {
                size = USB.GetReadBufferStatus();
                if (size != 0)
                {
                    bufrx = new byte[size];
                    USB.Read(bufrx, size);
                }
            } while (size != 0);

            // codifica needs at least one byte; on this path gramado holds maxsize bytes.
            var matriz = codifica(gramado);
            mochiliza(matriz);
            e.Result = matriz;
        }

        /// <summary>
        /// An exception gives listeners null, a cancellation an empty list, and a finished
        /// recording its run lengths.
        /// </summary>
        private void bwRec_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                OnIrRecCompleted(null);
                return;
            }

            if (e.Cancelled)
            {
                OnIrRecCompleted(new List<int>());
                return;
            }

            OnIrRecCompleted((List<int>)e.Result);
        }
        #endregion

        #region Otros
        public byte UserRead()
        {
            USB.Purge();
            var buf = new byte[] { HEADER_EXTRA, HEADER_EXTRA_USER_READ };
            USB.Write(buf, buf.Length);
            // buf doubles as the receive buffer, and its first byte is returned.
            USB.Read(buf, 1);
            return buf[0];
        }

        public void UserWrite(byte user)
        {
            USB.Purge();
            // The user value is sent twice after the sub-command.
            var buf = new byte[] { HEADER_EXTRA, HEADER_EXTRA_USER_WRITE, user, user };
            USB.Write(buf, buf.Length);
            // Waits with no timeout for the acknowledgement, which is read and then discarded.
            do { } while (USB.GetReadBufferStatus() == 0);
            USB.Read(buf, 1);
        }

        public byte Version()
        {
            USB.Purge();
            var buf = new byte[] { HEADER_EXTRA, HEADER_EXTRA_VERSION };
            USB.Write(buf, buf.Length);
            // Waits at most 25 ms; on timeout buf[0] still holds HEADER_EXTRA, so 0 is returned.
            USB.Read(buf, 1, 25);
            return buf[0];
        }

        public void BootloaderReboot()
        {
            USB.Purge();
            // The bootloader sub-command is sent twice and no reply is read.
            var buf = new byte[] { HEADER_EXTRA, HEADER_EXTRA_BOOTLOADER, HEADER_EXTRA_BOOTLOADER };
            USB.Write(buf, buf.Length);
        }

        public void NormalReboot()
        {
            USB.Purge();
            // Sends byte 9 up to 256 times and stops as soon as any reply is queued; that reply is
            // then purged.
            var buf = new byte[] { 9 };
            for (int i = 0; i < 256; i++)
            {
                USB.Write(buf, buf.Length);
                if (USB.GetReadBufferStatus() != 0)
                {
                    break;
                }
            }
            USB.Purge();
        }

        public void Close()
        {
            // Releases the shared handle; any later USB call opens it again.
            USB.Close();
        }
        #endregion

        #region Utiles
        /// <summary>
        /// Lowers every even-index run by 3 and raises every odd-index run by 3, then caps a last
        /// odd-index run at 1254: [10,20,30,2000] becomes [7,23,27,1254]. On an empty list ultimo
        /// is -1 and -1 % 2 is -1, so nothing is indexed.
        /// </summary>
        private void mochiliza(List<int> matriz)
        {
            int add = 3;
            var max = 1254;
            int i, ultimo;

            for (i = 0; i < matriz.Count; i++)
            {
                matriz[i] = i % 2 == 0 ? matriz[i] -= add : matriz[i] += add;
            }

            ultimo = matriz.Count - 1;
            if ((ultimo % 2 == 1) && (matriz[ultimo] > max))
            {
                matriz[ultimo] = max;
            }
        }

        /// <summary>
        /// Run-length encodes the bytes, adding a count whenever the value changes and once at the
        /// end; 0,0,1,1,1,0 gives [2,3,1]. The byte values are dropped, and an empty buffer throws
        /// at buffer[0].
        /// </summary>
        private List<int> codifica(List<byte> buffer)
        {
            var n = 0;
            byte last = buffer[0];
            var matriz = new List<int>();

            foreach (byte b in buffer)
            {
                if (b == last)
                {
                    n++;
                }
                else
                {
                    matriz.Add(n);
                    n = 1;
                }
                last = b;
            }
            matriz.Add(n);

            return matriz;
        }

        /// <summary>
        /// Writes each count as that many copies of a value that alternates starting at 0; a zero
        /// count adds nothing but still flips the value.
        /// </summary>
        private List<byte> decodifica(List<int> matriz)
        {
            var buffer = new List<byte>();
            byte last = 0;

            foreach (int n in matriz)
            {
                for (int i = 0; i < n; i++)
                {
                    buffer.Add(last);
                }
                last = last == 0 ? (byte)1 : (byte)0;
            }

            return buffer;
        }
        #endregion
    }
}
