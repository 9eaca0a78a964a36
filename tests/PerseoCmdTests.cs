/*
 * Runs PerseoCmd against saved user files and checks three things: its printed output, the sends
 * it records in a folder and how long a run takes. Most tests build a new config folder and save a
 * user whose cells hold chosen actions. They then call "-p scene button [time]" and compare the
 * recorded sends, joined by "|". Failures are matched by message text. A "version" file written
 * into the recording folder changes which actions are accepted.
 */
using System.Collections.Generic;
using System.Diagnostics;
using NORDEREN.Perseo2.libperseo;
using Xunit;
using static Tests.Ayuda;

namespace Tests
{
    public class PerseoCmdTests
    {
        [Fact]
        public void PressSendsWhatEachKindOfActionSends()
        {
            // Sent reads back from this folder what a run sent; passing null here instead gives
            // the device-not-found error checked below.
            var standin = NewFolder();
            // Cells are pressed by their place in this list, starting from 1: button 2 is the held
            // RF code 130, which shows up in the sends as hex 82.
            var config = SaveUser(NewFolder(),
                CeldaCon(new Accion("rf", 5, 0, new IR())),
                CeldaCon(new Accion("rf", 130, Accion.DURATION_HOLD, new IR())),
                CeldaCon(IrAccion(Accion.CODE_IR, 0, new List<int> { 2, 1 })),
                CeldaCon(IrAccion(Accion.CODE_IR_PAR_IMPAR, 0, new List<int> { 1 }, new List<int> { 2 })),
                CeldaCon(new Accion("knx", Accion.CODE_KNX, 0, new IR()) { Knx = 7 }),
                CeldaCon(new Accion("knx", Accion.CODE_KNX, 100, new IR()) { Knx = 7 }),
                CeldaCon(new Accion("wait", Accion.CODE_WAIT, 300, new IR())),
                CeldaCon(new Accion("rf", 5, 0, new IR()), new Accion("wait", Accion.CODE_WAIT, 0, new IR()), new Accion("rf", 6, 0, new IR())));

            // Success prints nothing. Repeated presses of cell 4 give different results, so each
            // call sees only the sends of its own run.
            string Press(int cell) { Assert.Equal("", PerseoCmd(config, standin, "-p", "1", cell.ToString())); return string.Join("|", Sent(standin)); }

            Assert.Equal("05", Press(1));
            // The held code is followed by an FF send, as is the KNX action with a duration of
            // 100.
            Assert.Equal("82|FF", Press(2));
            Assert.Equal("00 02|00 00 01|05", Press(3));
            // Par first, then Impar on the next run: the flag is saved with the user.
            Assert.Equal("00 02|00|05", Press(4));
            Assert.Equal("00 02|00 00|05", Press(4));
            Assert.Equal("00 02|00|05", Press(4));
            // KNX asks the firmware's version first (00 0B), once a run.
            Assert.Equal("00 0B|00 2D 07", Press(5));
            // A duration of 100 turns the second KNX byte from 2D into 2E and adds the closing FF.
            Assert.Equal("00 0B|00 2E 07|FF", Press(6));
            var watch = Stopwatch.StartNew();
            // A wait sends nothing and only delays the run, here by at least its 300 ms.
            Assert.Equal("", Press(7));
            Assert.True(watch.ElapsedMilliseconds >= 300);
            // A zero wait between two RF actions adds no send of its own.
            Assert.Equal("05|06", Press(8));
            // The time given after the button is how long it stays pressed: a held RF code goes on until then.
            watch.Restart();
            Assert.Equal("", PerseoCmd(config, standin, "-p", "1", "2", "400"));
            Assert.True(watch.ElapsedMilliseconds >= 400);
            Assert.Equal("82|FF", string.Join("|", Sent(standin)));
        }

        [Fact]
        public void HelpShowsTheUsageAndTheOptions()
        {
            var config = NewFolder();
            // No arguments, "-?" and "--help" all print the same usage text.
            foreach (var args in new[] { new string[0], new[] { "-?" }, new[] { "--help" } })
            {
                // Help is printed without any device folder.
                var output = PerseoCmd(config, null, args);
                Assert.Contains("perseocmd.exe [OPTIONS]", output);
                Assert.Contains("-p, -h, --press", output);
                Assert.Contains("-?, --help", output);
            }
        }

        [Fact]
        public void ErrorsAreReported()
        {
            var standin = NewFolder();
            var config = SaveUser(NewFolder(),
                CeldaCon(new Accion("rf", 5, 0, new IR())),
                CeldaCon(new Accion("knx", Accion.CODE_KNX, 0, new IR()) { Knx = 7 }),
                CeldaCon(IrAccion(Accion.CODE_IR, 0, new List<int> { 2, 1 }, null, true)));

            Assert.Contains("There has been an error parsing the parameters.", PerseoCmd(config, standin, "-p", "uno", "1"));
            Assert.Contains("Incorrect scene or button number.", PerseoCmd(config, standin, "-p", "2", "1"));
            Assert.Contains("Incorrect scene or button number.", PerseoCmd(config, standin, "-p", "1", "4"));
            // A negative press time is refused as a parse error, like a non-numeric scene.
            Assert.Contains("There has been an error parsing the parameters.", PerseoCmd(config, standin, "-p", "1", "1", "-5"));
            Assert.Contains("Unable to connect to USB device: FT_DEVICE_NOT_FOUND", PerseoCmd(config, null, "-p", "1", "1"));
            Assert.Contains("FTDI Driver not available",
                Run(System.IO.Path.Combine(OUT, "PerseoCmd.exe"), NewFolder(), config, standin, "-p", "1", "1"));
            // None of the failing runs above sent anything.
            Assert.Empty(Sent(standin));

            // At version 20 the KNX cell is refused, but the IR cell built with the final true
            // argument is pressed. At version 19 that same cell is refused as 56 kHz.
            System.IO.File.WriteAllText(System.IO.Path.Combine(standin, "version"), "20");
            Assert.Contains("IR 455 kHz for Siemens KNX not supported", PerseoCmd(config, standin, "-p", "1", "2"));
            Assert.Equal("", PerseoCmd(config, standin, "-p", "1", "3"));
            System.IO.File.WriteAllText(System.IO.Path.Combine(standin, "version"), "19");
            Assert.Contains("IR 56 kHz not supported", PerseoCmd(config, standin, "-p", "1", "3"));
        }

        [Fact]
        public void WithoutAUserFileTheDefaultUserIsPressed()
        {
            var config = NewFolder();
            // The default user has 12 buttons in scene 1, so button 13 is refused.
            Assert.Equal("", PerseoCmd(config, NewFolder(), "-p", "1", "12"));
            Assert.Contains("Incorrect scene or button number.", PerseoCmd(config, NewFolder(), "-p", "1", "13"));
            // After these presses, loading the user file gives exactly one scene.
            Assert.Single(Usuario.Load(UserFile(config)).Escenas);
        }
    }
}
