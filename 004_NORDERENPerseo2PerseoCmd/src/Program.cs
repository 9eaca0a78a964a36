/*
 * Presses a button in a numbered scene of the libperseo user configuration, optionally holds it
 * for some milliseconds, releases it and saves the user file. Main exits at once if another
 * process holds the named mutex, then parses options. The press flag only marks that a press was
 * asked for; scene, button and time come from leftover arguments passed to Press, and any other
 * input prints help.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using NDesk.Options;
using NORDEREN.Perseo2.libperseo;
using System.Collections.Generic;

namespace NORDEREN.Perseo2.PerseoCmd {
    class Program {
        [DllImport("kernel32.dll")]
        static extern bool AttachConsole(int dwProcessId);

        private const string GUID = "{09B66BBC-7EA4-4e63-9405-E50D26091A4C}";
        private const string USAGE_MSG = "perseocmd.exe [OPTIONS] ";
        private const int ATTACH_PARENT_PROCESS = -1;

        static string press = null;

        /// <summary>
        /// Created already owned under the fixed name, so the zero-timeout WaitOne in Main fails
        /// while another process holds it.
        /// </summary>
        private static readonly Mutex mutex = new Mutex(true, GUID);

        static void Main(string[] args) {
            if (!mutex.WaitOne(TimeSpan.Zero, true))

                return;

            var optionSet = new OptionSet();
            optionSet.Add("?|help", "Show this message and exit.",
                h => { if (h != null) ShowHelp(optionSet); });
            optionSet.Add("p|h|press", "Press a button [for a given time] and then release it. Format:\n" +
                "-p <scene> <button> [time in ms (Optional)]\n",
                p => { if (p != null) press = p; });

            List<string> extra;
            // Parse runs the option callbacks and returns the unconsumed arguments, so "-p 2 3
            // 500" leaves "2", "3", "500" in extra.
            extra = optionSet.Parse(args);
            if (press != null) {
                Press(optionSet, extra);
                return;
            }

            ShowHelp(optionSet);



        }

        private static void Press(OptionSet optionSet, List<string> extra) {
            if (extra == null) { ShowHelp(optionSet); return; }
            if (extra.Count == 2 || extra.Count == 3) {
                int scene, button, sleep = 0;
                try {
                    // User numbers start at 1: "2 3 500" selects scene index 1, button index 2,
                    // held 500 ms; with two values sleep stays 0 and the button is released right
                    // after playing.
                    scene = int.Parse(extra[0])-1;
                    button = int.Parse(extra[1])-1;
                    if (extra.Count == 3) { sleep = int.Parse(extra[2]); }
                    // A negative time is no time to hold the button for.
                    if (sleep < 0) { throw new FormatException(); }
                } catch {
                    // Attaching to the parent console lets the message show in the shell that
                    // launched the program.
                    AttachConsole(ATTACH_PARENT_PROCESS);
                    Console.WriteLine("There has been an error parsing the parameters.");
                    return;
                }
                Perseo perseo;
                try {
                    perseo = Perseo.Instance;
                }catch {
                    AttachConsole(ATTACH_PARENT_PROCESS);
                    Console.WriteLine("Unable to access the configuration file.");
                    return;
                }
                try {
                    // Save runs only if Play, Sleep and Stop all succeed; an index past either
                    // list lands in the out-of-range handler.
                    perseo.User.Escenas[scene].Celdas[button].Play();
                    Thread.Sleep(sleep);
                    perseo.User.Escenas[scene].Celdas[button].Stop();
                    perseo.User.Save(Perseo.FILE_USER);
                } catch(ArgumentOutOfRangeException) {
                    AttachConsole(ATTACH_PARENT_PROCESS);
                    Console.WriteLine("Incorrect scene or button number.");
                }
                catch (Exception e) {
                    AttachConsole(ATTACH_PARENT_PROCESS);
                    Console.WriteLine(e.Message);
                }
            } else {
                ShowHelp(optionSet);
            }
        }

        static void ShowHelp(OptionSet p) {
            AttachConsole(ATTACH_PARENT_PROCESS);
            Console.WriteLine(USAGE_MSG);
            Console.WriteLine();
            Console.WriteLine("Options:");
            p.WriteOptionDescriptions(Console.Out);
        }
    }
}
