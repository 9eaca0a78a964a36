/*
 * Helpers for the tests. NewFolder and PlugIn give each test its own temporary folders, and PlugIn
 * points BJ254_STANDIN at one of them so that Sent can read what was written to its sent.txt. Run
 * starts PerseoCmd under mono with HOME and XDG_CONFIG_HOME set to a chosen folder, so that
 * SaveUser and UserFile prepare the file that process reads. Answer, CloseMessageBox, ChooseFile,
 * Invoke and the Find helpers drive Windows Forms dialogs from inside their modal loops. Parallel
 * runs are turned off because the tests share the process environment, Perseo.FILE_USER and
 * Perseo.Instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Shared by the tests: fresh folders, the adapter stand-in's sent.txt, and PerseoCmd run as
    /// its own process with its own configuration folder.
    /// </summary>
    static class Ayuda
    {
        /// <summary>
        /// The test assembly's folder, where PerseoCmd.exe and the dev catalogue files are looked
        /// up.
        /// </summary>
        public static readonly string OUT = AppDomain.CurrentDomain.BaseDirectory;

        public static string NewFolder()
        {
            // A "N" GUID is 32 hex digits with no dashes, so each call makes a distinct folder
            // that nothing here deletes.
            var path = Path.Combine(Path.GetTempPath(), "perseo-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Plugs the stand-in in this process on a fresh folder.</summary>
        public static string PlugIn(string version = null)
        {
            var folder = NewFolder();
            if (version != null)
                File.WriteAllText(Path.Combine(folder, "version"), version);
            // This sets the variable only in this process, so in-process code sees it; callers
            // clear it again, as CatalogoTests does in a finally block.
            Environment.SetEnvironmentVariable("BJ254_STANDIN", folder);
            return folder;
        }

        public static List<string> Sent(string standin, bool clear = true)
        {
            var file = Path.Combine(standin, "sent.txt");
            // Returns an empty list when nothing was written; deleting the file makes the next
            // call return only lines written after this one.
            var lines = File.Exists(file) ? File.ReadAllLines(file).ToList() : new List<string>();
            if (clear && File.Exists(file))
                File.Delete(file);
            return lines;
        }

        public static Accion IrAccion(int code, int duration, List<int> par, List<int> impar = null, bool is56kHz = false)
        {
            return new Accion("ir", code, duration, new IR(par, impar, is56kHz));
        }

        public static Celda CeldaCon(params Accion[] acciones)
        {
            return new Celda { Name = "c", Acciones = acciones.ToList() };
        }

        /// <summary>The user file that a process started with this configuration folder reads.</summary>
        public static string UserFile(string config)
        {
            var dir = Path.Combine(config, "NORDEREN Adaptaciones", "NORDEREN Control", "User");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, "perseo.usuario");
        }

        public static string SaveUser(string config, params Celda[] celdas)
        {
            // A single scene named "s", built with celdas.Length and 1 as its dimensions;
            // returning config lets the call feed PerseoCmd directly.
            var user = new Usuario(new List<Escena> { new Escena("s", celdas.Length, 1, celdas.ToList()) });
            user.Save(UserFile(config));
            return config;
        }

        public static string PerseoCmd(string config, string standin, params string[] args)
        {
            return Run(Path.Combine(OUT, "PerseoCmd.exe"), OUT, config, standin, args);
        }

        public static string Run(string exe, string workdir, string config, string standin, params string[] args)
        {
            // Only exe is quoted; args are joined with plain spaces, so each argument must be a
            // single word.
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args))
            {
                WorkingDirectory = workdir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // Both variables point at config, so the child resolves the user file path that
            // UserFile builds under that folder.
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = config;
            info.EnvironmentVariables["HOME"] = config;
            // A fixed locale keeps the child's output text the same on every machine.
            info.EnvironmentVariables["LANG"] = "en_US.UTF-8";
            // The variable PlugIn set in this process would otherwise be inherited; the child gets
            // it only when standin is passed.
            info.EnvironmentVariables.Remove("BJ254_STANDIN");
            if (standin != null)
                info.EnvironmentVariables["BJ254_STANDIN"] = standin;
            using (var p = Process.Start(info))
            {
                // Both streams are read asynchronously before waiting, so a full pipe cannot block
                // the child; stdout comes first in the returned text.
                var output = p.StandardOutput.ReadToEndAsync();
                var error = p.StandardError.ReadToEndAsync();
                Assert.True(p.WaitForExit(60000), "the program did not end");
                return output.Result + error.Result;
            }
        }
    
        /// <summary>
        /// Runs open, which shows modal dialogs, and hands each dialog to answer once it is up.
        /// </summary>
        public static void Answer(Action open, Action<Form> answer)
        {
            // Each dialog is answered once even though it stays open across several 200 ms ticks.
            var seen = new HashSet<Form>();
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // Answered after the tick, so that a dialog opened by the answer is seen too.
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && seen.Add(f)).ToList())
                        form.BeginInvoke((Action)(() => answer(form)));
                };
                // The timer ticks inside the message loops of the modal dialogs that open() shows,
                // so answers arrive while open() is still blocked.
                timer.Start();
                open();
            }
        }

        /// <summary>The texts a message box shows; it is closed, or answered with the button given.</summary>
        public static string CloseMessageBox(Form box, string button = null)
        {
            // GetFields on the runtime type with NonPublic returns private string fields declared
            // on that type, and their values are joined one per line.
            var texts = string.Join("\n", box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box)));
            if (button == null)
                box.Close();
            else
                All(box).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
            return texts;
        }

        public static IEnumerable<Control> All(Control parent)
        {
            // Depth-first and pre-order: each control comes before its own children.
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (var child in All(c))
                    yield return child;
            }
        }

        /// <summary>Types a file name into a file dialog and confirms it.</summary>
        public static void ChooseFile(Form dialog, string file)
        {
            // The editable drop-down combo box is taken as the file name box; the button is
            // matched with or without its mnemonic ampersand.
            All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
            All(dialog).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open" || b.Text == "&Save" || b.Text == "&Open").PerformClick();
        }

        public static void Invoke(object target, string method, params object[] args)
        {
            var type = target.GetType();
            // GetMethod on a derived type does not return private methods of its bases, so the
            // search walks up until some type in the chain returns it.
            while (type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) == null)
                type = type.BaseType;
            type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }
    
        public static T Find<T>(Control form, string name) where T : Control
        {
            // Searches all descendants; Single throws unless exactly one control has the name.
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Press(Control form, string button)
        {
            Find<Button>(form, button).PerformClick();
        }

        /// <summary>A main-window button pressed and released.</summary>
        public static void Pulsar(Control boton)
        {
            // Left button, one click, at point (5, 5); OnMouseDown and OnMouseUp are reached
            // through Invoke because they are not public.
            var click = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            Invoke(boton, "OnMouseDown", click);
            Invoke(boton, "OnMouseUp", click);
        }

        /// <summary>The main window's edit command, with its dialogs handed to answer.</summary>
        public static void EditarEscenas(Form ppal, Action<Form> answer)
        {
            // The click is the open action, so the dialogs the menu item shows modally go to
            // answer.
            Answer(ppal.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Name == "menuEditar").PerformClick, answer);
        }

        /// <summary>The main window on this user, saved as the user file first (none: no file).</summary>
        public static NORDEREN.Perseo2.PerseoGui.FormPpal MainWindow(Usuario user)
        {
            if (user == null)
                File.Delete(Perseo.FILE_USER);
            else
                user.Save(Perseo.FILE_USER);
            // Reload runs before the form is built so that the window reads the file just written
            // or removed.
            Perseo.Instance.Reload();
            var form = new NORDEREN.Perseo2.PerseoGui.FormPpal();
            form.Show();
            // Pending messages from Show are handled before the caller starts using the form.
            Application.DoEvents();
            return form;
        }
    }
}
