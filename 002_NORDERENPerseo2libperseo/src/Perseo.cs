/*
 * Holds the single Perseo instance, the current Usuario, and the user folder and file paths under
 * the application data folder. The static constructor builds the instance, and the instance's
 * constructor creates the user folder and loads the saved user. If that fails, it unpacks
 * default.bjc from the executable's folder into the user folder and loads again, and if anything
 * still fails it falls back to Usuario.Default.
 */
using System;
using System.IO;

namespace NORDEREN.Perseo2.libperseo
{
    public class Perseo
    {
        private Usuario user;
        public Usuario User
        {
            get { return user; }
            set { user = value; }
        }
        private static readonly string PATH_DATA = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NORDEREN Adaptaciones" + Path.DirectorySeparatorChar + "NORDEREN Control");
        public static readonly string PATH_USER = Path.Combine(PATH_DATA, "User");
        public static readonly string FILE_USER = Path.Combine(PATH_USER, "perseo.usuario");
        public static readonly string DEFAULT_CFG;
        private static string ExeDirectory
        {
            // Turns the assembly's CodeBase URI into an unescaped local path and keeps its
            // directory.
            get{ var uri = new UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase); return Path.GetDirectoryName(System.Uri.UnescapeDataString(uri.Path));}
        }

        static Perseo()
        {
            // DEFAULT_CFG is set before the instance is built because the constructor may need it
            // in ImportDefaultContents.
            DEFAULT_CFG = Path.Combine(ExeDirectory, "default.bjc");
            perseo = new Perseo();
        }

        private static Perseo perseo;

        public static Perseo Instance
        {
            get { return perseo; }
        }

        public void Reload()
        {
            try
            {
                user = Usuario.Load(Perseo.FILE_USER);
            }
            catch
            {
                user = Usuario.Default();
            }
        }

        private Perseo()
        {
            if( !Directory.Exists(PATH_USER))
                Directory.CreateDirectory(PATH_USER);
            try
            {
                user = Usuario.Load(FILE_USER);
            }
            catch
            {
                ImportDefaultContents();
            }
        }

        private void ImportDefaultContents()
        {
            try
            {
                user = new Usuario();
                user.Import(DEFAULT_CFG);
                Reload();
            }
            catch
            {
                user = Usuario.Default();                
            }
        }
    }
}
