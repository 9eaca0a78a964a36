/*
 * Starts the Windows Forms program and records its failures through one shared SaveError reporter.
 * Main first hooks the global exception events. It then fills the reporter with the version, an ID
 * and channel read from CustomName.dat, and an installation ID kept in user settings. A lone
 * "--init" argument opens FormAdvanced directly. Otherwise a named mutex keeps a single instance:
 * the first one restores settings and UI culture and runs FormPpal, while a later one broadcasts
 * WM_SHOWME and exits. MsjError turns known device error texts into resource messages and reports
 * the rest.
 */
using NORDEREN.Perseo2.PerseoGui.src.gui;
using libbjerror;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui 
{
    static class Program
    {
        private const string GUID = "{48100CCD-A36A-42f6-AA44-6802874A0533}";
        private const string VERSION = "1.2.";

        /// <summary>
        /// Shared by Main and both exception handlers, so fields set in Main (version, ID, channel,
        /// installation ID) go with every error saved later.
        /// </summary>
        private static libbjerror.SaveError saveError = new libbjerror.SaveError();

        /// <summary>
        /// Created on first use of the class, asking for initial ownership. Because it is named by
        /// GUID, every process running this program opens the same system mutex.
        /// </summary>
        private static readonly Mutex mutex = new Mutex(true, GUID);

        [DllImport("user32", EntryPoint = "PostMessage")]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32", EntryPoint = "RegisterWindowMessage")]
        public static extern int RegisterWindowMessage(string message);

        /// <summary>
        /// Registering by name gives each process that uses the same string the same message
        /// number, so a running instance can recognise the broadcast sent by a second launch.
        /// </summary>
        public static readonly int WM_SHOWME = RegisterWindowMessage("WM_SHOWME");
        /// <summary>
        /// Posting to this handle sends the message to every top-level window, not to one known
        /// window.
        /// </summary>
        public const int HWND_BROADCAST = 0xffff;

        public static string Version
        {
            get
            {

                // use the "Build number" as the number of days since Jan-1-2000
                //        Major version.Minor version.Number of days since Jan-1-2000.number of seconds since midnight / 2

                Version v = Assembly.GetExecutingAssembly().GetName().Version;

                DateTime date;
                // The build number counts days from this date.
                var start = new DateTime(2000, 1, 1);
                start = start.AddDays(v.Build);
                // The revision counts two-second steps, so it can move the date forward. Revision
                // 43200 adds 86400 seconds, exactly one day.
                date = start.AddSeconds(v.Revision * 2);

                // Only the date is kept. Build 31 with revision 0 gives 1 February 2000, so the
                // result is "1.2.20000201".
                return string.Format("{0}{1}{2:D2}{3:D2}",
                    VERSION,
                    date.Year,
                    date.Month,
                    date.Day);

            }
        }

        /// <summary>
        /// Punto de entrada principal de la aplicación.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            //Iniciamos la captura de los errores 
            try
            {

                Application.ThreadException += Application_ThreadException;
                // Sends UI-thread exceptions to the ThreadException event instead of the default
                // dialog. WinForms needs this set before any window is created.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            
                // Version is computed once here and attached to every later report.
                saveError.CurrentVersion = Version;

                //Calculamos el ID
                saveError.Id = "BJControl" + getCustomVersionName();

                //Calculamos el canal
                var newCanalFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CustomName.dat");
                // Reads the same file as the ID but normalises it. " Shop/a " becomes "SHOP A". A
                // missing file gives an empty channel.
                var newChannel = File.Exists(newCanalFile) ? File.ReadAllText(newCanalFile).Replace('/', ' ').Trim().ToUpper() : "";
                saveError.channel = newChannel;

                //Cargamos el InstallationID
                string selfCalculatedInstallationId = Properties.Settings.Default.InstallationID;
                saveError.AppName = Properties.Resources.AppName;

                // Si no existe, lo generamos y lo guardamos
                if (string.IsNullOrEmpty(selfCalculatedInstallationId))
                {
                    // Generated only once and then saved, so later runs reuse the same ID.
                    selfCalculatedInstallationId = getRandomInstallationID();
                    Properties.Settings.Default.InstallationID = selfCalculatedInstallationId;
                    Properties.Settings.Default.Save();
                }

                saveError.installationId = selfCalculatedInstallationId;

                #region TESTER MODE
                // Tester mode skips the single-instance check, the settings upgrade and the
                // culture setup.
                if (args != null && args.Length == 1 && args[0].Equals("--init"))
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new FormAdvanced());

                    return;
                }
                #endregion




                //Permitimos que solo se inicie una instancia de la aplicasión
                if (mutex.WaitOne(TimeSpan.Zero, true))
                {


                    // Upgrade copies settings values from a previous version of the program.
                    // Clearing the flag keeps that from repeating.
                    if (Properties.Settings.Default.CallUpgrade)
                    {
                        Properties.Settings.Default.Upgrade();
                        Properties.Settings.Default.CallUpgrade = false;
                    }

                    if (string.IsNullOrEmpty(Lang.Current))
                    {
                        // Compares only the two-letter language part of the system UI culture. For
                        // example, "es-ES" is checked as "es", and unlisted languages fall back to
                        // English.
                        if (!Lang.Availaible.ContainsKey(System.Threading.Thread.CurrentThread.CurrentUICulture.Name.Substring(0, 2)))
                        {
                            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                        }
                    }
                    else
                    {
                        // A language chosen by the user overrides the system culture.
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(Lang.Current);
                    }

                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    // Run blocks until the main form closes, so the mutex is released only at
                    // program exit.
                    Application.Run(new FormPpal());
                    //Al finalizar la 'app' liberamos el 'mutex' (FreeSign)
                    mutex.ReleaseMutex();

                }
                else
                {
                    //Mostramos la 'forma'
                    // send our Win32 message to make the currently running instance
                    // jump on top of all the other windows
                    PostMessage((IntPtr)HWND_BROADCAST, WM_SHOWME, IntPtr.Zero, IntPtr.Zero);
                }
            }
            catch (Exception ex)
            {
                // Failures during startup are saved and not rethrown, so the process simply ends.
                saveError.msgError = ex.ToString();
                saveError.Save();
            }
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            saveError.msgError = e.Exception.ToString();
            saveError.Save();
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            saveError.msgError = e.ExceptionObject.ToString();
            saveError.Save();
        }     
      
        /// <summary>
        /// The tests run in order and the first matching substring wins. Only unrecognised errors
        /// are written to the reporter before the generic message is returned.
        /// </summary>
        public static string MsjError(Exception ex)
        {
            if (ex.Message.Contains("Unable to connect to USB device"))
            {
                return Properties.Resources.MsgBoxMandoNoConectado;
            }
            else if (ex.Message.Contains("FTDI Driver"))
            {
                return Properties.Resources.MsgBoxErrorNoDriver;
            }
            else if (ex.Message.Contains("IR 56 kHz not supported"))
            {
                return Properties.Resources.MsgBoxErrorNo56kHz;
            }
            else if (ex.Message.Contains("IR 455 kHz for Siemens KNX not supported"))
            {
                return Properties.Resources.MsgBoxErrorNo455kHzKNX;              
            }
            else
            {
                saveError.msgError = ex.ToString();
                saveError.Save();
                return Properties.Resources.MsgBoxErrorDesconocido;
            }
        }


        private static string getCustomVersionName()
        {
            // Looks in the folder of the executing assembly and returns the trimmed file text, or
            // null when there is no file.
            string sourceFileToView = $@"{Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)}{Path.DirectorySeparatorChar}CustomName.dat";
            string customName = null;
            if (File.Exists(sourceFileToView))
            {
                customName = File.ReadAllText(sourceFileToView);
                customName = customName.Trim();
            }

            return customName;
        }

        private static string getRandomInstallationID()
        {
            //Logica de generacion del InstallationID 
            //Creamos un ID unico para el cliente, y lo guardamos con un dato local en el cliente.
            var selfCalculatedID = DateTime.Now.ToString("yyyyMMddHHmmss");
            Random random = new Random();



            foreach (int i in Enumerable.Range(0, 4))
            {
                int intLetra = random.Next(0, 26); // genera un número entre A (0) y Z (25)
                // Offsets from 'a', so 0 maps to 'a' and 25 to 'z'. All four letters are
                // lowercase.
                char letra = (char)('a' + intLetra);
                selfCalculatedID += letra;
            }

            return selfCalculatedID;
        }

    }
}
