using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Ionic.Zip;

namespace NORDEREN.Perseo2.libperseo
{/// <summary>
    /// Representa un usuario (lo que antes se llamaba configuración) que estará compuesto
    /// por un conjunto de escenas y todo lo que es necesario parametrizar respecto a ellas (colores,
    /// tipo de comando, etc...).
    /// </summary>
    public class Usuario
    {
        public List<Escena> Escenas { get; set; }

        /// <summary>
        /// State used by IsImpar for alternating IR codes, so the alternation survives save and
        /// load.
        /// </summary>
        public bool Impar { get; set; }

        public Usuario(List<Escena> escenas)
        {
            Escenas = escenas;
        }

        public Usuario()
        {}

        /// <summary>
        /// Returns the current value and flips it, so consecutive calls give true, false, true or
        /// the reverse.
        /// </summary>
        public bool IsImpar()
        {
            var retVal = Impar;
            Impar = !Impar;
            return retVal;
        }

        public void Save(string fileName)
        {
            //mueve a user las imagenes utilizadas por las celdas.
            MoveImagesToUser();
            var s = new XmlSerializer(typeof(Usuario));
            using (var tw = new StreamWriter(fileName))
            {
                s.Serialize(tw, this);
                tw.Flush();
                tw.Close();
                tw.Dispose();
            }
        }

        public static Usuario Load(string fileName)
        {
            Usuario u;
            var s = new XmlSerializer(typeof (Usuario));
            using (var tr = new StreamReader(fileName))
            {
                u = (Usuario) s.Deserialize(tr);
            }
            return u;
        }

        public void Export(string fileName)
        {
            using (var zip = new ZipFile(fileName))
            {
                // Takes the whole user folder, so images and the user file go into the archive
                // together.
                zip.AddDirectory(Perseo.PATH_USER);
                zip.Save();
            }
        }

        public void Import(string fileName)
        {
            using (var zip = ZipFile.Read(fileName))
            {
                //extraemos el contenido del fichero indicado sobre la carpeta de usuario, sobreescribiendo los archivos.
                ExtractAllInside(zip, Perseo.PATH_USER, ExtractExistingFileAction.OverwriteSilently);
            }
        }

        public static string TempExtract(string fileName)
        {
            string tempPath;
            //nos buscamos un directorio que no exista.
            do
            {
                tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            } while (Directory.Exists(tempPath));
            //codigo para crear un directorio de nuestra propiedad
            Directory.CreateDirectory(tempPath);
            var zip = ZipFile.Read(fileName);
            // The temp folder is left for the caller to delete.
            ExtractAllInside(zip, tempPath, zip.ExtractExistingFile);
            zip.Dispose();
            return tempPath;
        }

        private static void ExtractAllInside(ZipFile zip, string baseDir, ExtractExistingFileAction action)
        {
            var root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            foreach (var entry in zip.Entries)
            {
                var target = Path.GetFullPath(Path.Combine(root, entry.FileName));
                // Entries whose full path would fall outside the target folder, for example
                // through "..", are skipped; the folder itself is allowed.
                if (!target.StartsWith(root, StringComparison.OrdinalIgnoreCase) &&
                    !string.Equals(target + Path.DirectorySeparatorChar, root, StringComparison.OrdinalIgnoreCase))
                    continue;
                entry.Extract(baseDir, action);
            }
        }

        public static Usuario Default()
        {
            return new Usuario(new List<Escena>() {Escena.Default()});
        }

        private void MoveImagesToUser()
        {
            var files = new List<string>();
            foreach (var e in Escenas)
            {
                foreach (var c in e.Celdas)
                {
                    // A cell with an icon id keeps no image path.
                    if (c.IdIcono == 0 && !string.IsNullOrEmpty(c.PathImagen))
                    {
                        c.PathImagen = MoveToUser(c.PathImagen);
                        files.Add(c.PathImagen);
                    }
                    else
                    {
                        c.PathImagen = null;
                    }
                }
            }
            //borramos recursos obsoletos.
            foreach (var file in Directory.GetFiles(Perseo.PATH_USER))
            {
                // Any file in the user folder that no cell uses is deleted, apart from the user
                // file.
                if (file == Perseo.FILE_USER || files.Contains(Path.GetFileName(file)))
                    continue;
                try
                {
                    File.Delete(file);
                }
                catch
                {
                }
            }
        }

        private static string MoveToUser(string fileName)
        {
            //si es un nombre de imagen de serie lo ignoramos.
            if (!fileName.Contains(Path.DirectorySeparatorChar.ToString()))
            {
                // Bare names already refer to files in the user folder.
                return fileName;
            }
            //si no existe el archivo original nos rajamos.
            if (!File.Exists(fileName))
            {
                // A missing source clears the cell's image path.
                return null;
            }
            //si el archivo origen ya esta en la carpeta de usuario esque lo habiamos cambiado antes (por ejemplo porque se usa por varias teclas)
            if (Path.GetDirectoryName(fileName) == Perseo.PATH_USER)
            {
                return Path.GetFileName(fileName);
            }
            //buscamos un nuevo nombre de fichero que no exista (solamente necesario en el primer cambio)
            string shortFile;
            //SI, está mal hecho, el bucle no termina hasta que encuentra un nombre que no existe!!!
            do
            {
                // Random name keeps the original extension; the source file is copied, not moved.
                shortFile = Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + Path.GetExtension(fileName);
            } while (File.Exists(Path.Combine(Perseo.PATH_USER, shortFile)));
            //movemos el archivo al directorio de usuario.
            File.Copy(fileName, Path.Combine(Perseo.PATH_USER, shortFile));
            return shortFile;
        }
    }
}
