using System.ComponentModel;
using System.Threading;
using System;
using System.Xml.Serialization;
using System.Timers;
using NORDEREN.Perseo2.libbj254;
using Timer = System.Timers.Timer;

namespace NORDEREN.Perseo2.libperseo
{
    /// <summary>
    /// One command of a cell. Code picks the kind (IR, alternating IR, wait, KNX, or RF) and
    /// Duration picks short press, timed press (milliseconds) or held press (DURATION_HOLD); Pulsar
    /// runs on press and Soltar on release.
    /// </summary>
    public class Accion
    {
        /// <summary>
        /// A KNX hold shorter than this is sent as a single press on release; longer, it becomes a
        /// hold until release.
        /// </summary>
        private const int KNX_IS_PRESS_AND_HOLD_THRESHOLD_MS = 500;

        private readonly BackgroundWorker bwIr;
        /// <summary>
        /// Set by the worker when its loop exits; cancelAndWait spins on it and then clears it for
        /// the next hold.
        /// </summary>
        private bool wannaStop;
        private readonly Bj254 bj254 = Bj254.Instance;
        private readonly Timer timerKnx;
        private bool isPressAndHold;

        public string Name { get; set; }
        public const int CODE_IR = 0x00;
        public const int CODE_IR_PAR_IMPAR = -1;
        public const int CODE_WAIT = 0xFF;
        public const int CODE_RF_HOLD = 0x80;
        /// <summary>
        /// A negative sentinel, so it never reaches the RF branches, which test Code &gt;=
        /// CODE_RF_HOLD or treat anything else as RF.
        /// </summary>
        public const int CODE_KNX = -455;
        public int Code { get; set; }
        public const int DURATION_HOLD = -1;
        public int Duration { get; set; }
        public IR Ir { get; set; }
        public int Knx { get; set; }


        public Accion(string name, int code, int duration, IR ir)
        {
            Name = name;
            Code = code;
            Duration = duration;
            Ir = ir;
            //backgroundworker que genera la señal que estará repitiendo la emisión hasta que terminemos
            //en lugar del código que genere señales tendremos el código que pare la tarea correspondiente.
            bwIr = new BackgroundWorker
                   {
                       WorkerSupportsCancellation = true
                   };
            bwIr.DoWork += bwIr_DoWork;
            //timer que permite diferenciar entre pulsación corta y press and hold.
            timerKnx = new Timer
                   {
                       Enabled = false,
                       AutoReset = false,
                       Interval = KNX_IS_PRESS_AND_HOLD_THRESHOLD_MS
                   };
            // AutoReset is false, so the timer fires at most once per press.
            timerKnx.Elapsed += TimerKnx_Elapsed;
        }

        /// <summary>
        /// Code 0xFF is CODE_WAIT with zero duration, so a default action does nothing on press or
        /// release.
        /// </summary>
        public Accion() : this("", 0xFF, 0, new IR()) 
        {}

        /// <summary>
        /// Any code not listed, including every RF code below or above 0x80, reports as RF.
        /// </summary>
        public string Tipo()
        {
            switch (Code)
            {
                case CODE_IR:
                case CODE_IR_PAR_IMPAR:
                    return "IR";
                case CODE_WAIT:
                    return "WAIT";
                case CODE_KNX:
                    return "KNX";
                default:
                    return "RF";
            }
        }

        /// <summary>
        /// Only held presses act here; timed presses, pulses and waits do all their work in Soltar.
        /// </summary>
        public void Pulsar()
        {
            if(Code == CODE_WAIT)
                return;

            //si Code = 0 es IR
            if (Code == CODE_IR)
            {
                // Without a Par code no worker is started, so the later cancelAndWait returns at
                // once because the worker is not busy.
                if (Duration == DURATION_HOLD && Ir.Par != null)
                    bwIr.RunWorkerAsync();
            }
            //si es Code = CODE_IR_PAR_IMPAR es IR par-impar
            else if (Code == CODE_IR_PAR_IMPAR)
            {
                if (Duration == DURATION_HOLD && Ir.Par != null && Ir.Impar != null)
                    bwIr.RunWorkerAsync(new object());
            }
                //si es KNX
            else if(Code == CODE_KNX)
            {
                if (Duration == DURATION_HOLD)
                {
                    // Cleared before starting the timer so a release before the threshold sends
                    // one press instead of a release.
                    isPressAndHold = false;
                    timerKnx.Start();
                }
            }
                //si Code >= 0x80 es RF con rolling code
            else if (Code >= CODE_RF_HOLD)
            {
                if (Duration == DURATION_HOLD)
                    bj254.Rf((byte)Code);
            }
        }

        /// <summary>
        /// Blocks the calling thread for waits, timed IR, timed KNX and timed RF, so a cell with
        /// several actions runs them one after another.
        /// </summary>
        public void Soltar()
        {
            if (Code == CODE_WAIT)
            {
                //espera
                if (Duration > 0)
                    Thread.Sleep(Duration);
            }
            //si CODE = 0 es IR
            else if (Code == CODE_IR)
            {
                //si tiene duracion funciona como un pulse
                if (Duration >= 0)
                {
                    if (Ir.Par == null)
                        return;

                    // The code is sent at least once even when Duration is 0, then repeated until
                    // Duration milliseconds have passed; e.g. Duration 300 with 120 ms sends makes
                    // three sends.
                    var tStart = DateTime.Now;

                    do
                    {
                        if (Ir.Is56kHz)
                            bj254.IrPlay56kHz(Ir.Par);
                        else
                            bj254.IrPlay(Ir.Par);
                    } while (DateTime.Now.Subtract(tStart).TotalMilliseconds < Duration);
                }
                //si es hold lo paramos
                else if (Duration == DURATION_HOLD)
                {
                    cancelAndWait();
                }
            }
            //si CODE = -1 es par-impar
            else if (Code == CODE_IR_PAR_IMPAR)
            {
                if (Duration >= 0)
                {
                    if (Ir.Par == null || Ir.Impar == null)
                        return;

                    var tStart = DateTime.Now;

                    //jugamos 
                    do
                    {
                        // IsImpar flips the user's flag on every call, so each repeat alternates
                        // between the two codes and the next press carries on from where this one
                        // stopped.
                        if (Perseo.Instance.User.IsImpar())
                        {
                            if (Ir.Is56kHz)
                                bj254.IrPlay56kHz(Ir.Impar);
                            else
                                bj254.IrPlay(Ir.Impar);
                        }
                        else
                        {
                            if (Ir.Is56kHz)
                                bj254.IrPlay56kHz(Ir.Par);
                            else
                                bj254.IrPlay(Ir.Par);
                        }
                    } while (DateTime.Now.Subtract(tStart).TotalMilliseconds < Duration);
                    
                }
                else if (Duration == DURATION_HOLD)
                {
                    cancelAndWait();
                }
            }
            //si es KNX
            else if (Code == CODE_KNX)
            {
                //es un pulse!
                if (Duration == 0)
                {
                    bj254.Ir455kHzOnce(Knx);
                }
                //es un press and hold
                else if (Duration == DURATION_HOLD)
                {
                    //cancelamos el timer que determinaría si es press and
                    lock (timerKnx)
                    {
                        timerKnx.Stop();
                        // isPressAndHold is true only if the timer fired first, in which case a hold
                        // is already running and only needs releasing. It is set here as well, so a
                        // timer that fires late sends no hold.
                        if (!isPressAndHold)
                            Bj254.Instance.Ir455kHzOnce(Knx);
                        else
                            Bj254.Instance.Ir455kHzRelease();
                        isPressAndHold = true;
                    }
                }
                //es una press and hold con duración prescrita
                else
                {
                    bj254.Ir455kHzHold(Knx);
                    Thread.Sleep(Duration);
                    bj254.Ir455kHzRelease();
                }
            }
            //si CODE >= 0x80 es RF con rolling code
            else if (Code >= CODE_RF_HOLD)
            {
                // For a held RF press (Duration -1) the send already happened in Pulsar, so only
                // RfStop is left.
                if (Duration >= 0)
                {
                    bj254.Rf((byte)Code);
                    Thread.Sleep(Duration);
                }
                bj254.RfStop();
            }
            //si CODE < 0x80 es RF puro
            else
            {
                //es un pulse (quizas habria que separar, puro es lo puro sin duracion:-P)
                bj254.Rf((byte)Code);
            }
        }

        /// <summary>
        /// Repeats the IR code until CancelAsync is requested; the yield keeps the loop from
        /// holding the CPU between sends.
        /// </summary>
        private void bwIr_DoWork(object sender, DoWorkEventArgs e)
        {
            do
            {
                if (e.Argument != null)
                {
                    if (Perseo.Instance.User.IsImpar())
                    {
                        if (Ir.Is56kHz)
                            bj254.IrPlay56kHz(Ir.Impar);
                        else
                            bj254.IrPlay(Ir.Impar);
                    }
                    else
                    {
                        if (Ir.Is56kHz)
                            bj254.IrPlay56kHz(Ir.Par);
                        else
                            bj254.IrPlay(Ir.Par);
                    }
                }
                else
                {
                    if (Ir.Is56kHz)
                        bj254.IrPlay56kHz(Ir.Par);
                    else
                        bj254.IrPlay(Ir.Par);
                }

                Thread.Sleep(0);

            } while (!bwIr.CancellationPending);
            e.Cancel = true;
            // Set after the last send, so cancelAndWait returns only once no more codes will go
            // out.
            wannaStop = true;
        }

        /// <summary>
        /// Spins until the worker finishes its current send, so a later press cannot call
        /// RunWorkerAsync while the worker is still busy.
        /// </summary>
        private void cancelAndWait()
        {
            if (!bwIr.IsBusy)
                return;
            bwIr.CancelAsync();
            do
            {
                Thread.Sleep(0);
            } while (!wannaStop);
            wannaStop = false;
        }

        private void TimerKnx_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (timerKnx)
            {
                // The release came first and has sent its single press.
                if (isPressAndHold)
                    return;
                isPressAndHold = true;
                // Runs on a timer thread, 500 ms after a KNX hold press with no release yet.
                bj254.Ir455kHzHold(Knx);
            }
        }
    }
}
