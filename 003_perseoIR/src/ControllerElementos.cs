/*
 * Keeps the in-memory catalogue of infrared devices (ElementoIR) and moves it between XML files
 * and the UI. Load fills the list from the DATA bytes once ReadIrData has set them. Otherwise it
 * reads the per-user perseo.ir file, first writing that file from the embedded resource if it is
 * absent. Most readers go through getElementos, which calls Load whenever the list is empty. Save
 * copies button images into Perseo.PATH_USER, prunes unused ones there, then overwrites perseo.ir,
 * while Export and Import work on other files. Entries whose fabricante and modelo are "*" are
 * per-type templates, hidden by getElementosToShow and filtrar.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using NORDEREN.Perseo2.libperseo;

namespace perseoIR.src
{
    public class ControllerElementos
    {
        /// <summary>
        /// The working list; Load replaces it wholesale, and the add, delete and update methods
        /// edit it in place until Save writes it out.
        /// </summary>
        private List<ElementoIR> Elementos { get; set; } = new List<ElementoIR>();

        /// <summary>
        /// Per-user data root under the roaming application-data folder; PATH_DBIR and FILE_DBIR
        /// below derive from it, and Save overwrites FILE_DBIR.
        /// </summary>
        private static readonly string PATH_DATA = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DalreNor" + Path.DirectorySeparatorChar + "BJ Control");
        public static readonly string PATH_DBIR = System.IO.Path.Combine(PATH_DATA, "IR");
        public static readonly string FILE_DBIR = System.IO.Path.Combine(PATH_DBIR, "perseo.ir");

        /// <summary>
        /// When non-null, Load parses these bytes instead of the per-user file; ReadIrData is what
        /// sets it.
        /// </summary>
        public static byte[] DATA = null;

        /// <summary>
        /// Path of default.bjc in the folder holding the running assembly, computed once when the
        /// class is first used.
        /// </summary>
        public static readonly string DEFAULT_CFG = System.IO.Path.Combine(AssemblyDirectory, "default.bjc");

        /// <summary>
        /// CodeBase is a URI, so its path is unescaped (for example %20 back to a space) before the
        /// folder part is taken.
        /// </summary>
        private static string AssemblyDirectory
        {
            get
            {
                UriBuilder uri = new UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }


        /// <summary>
        /// Reads dev/perseo.ir beside the executable into DATA; it must run before Load for that
        /// copy to be used, and a missing file makes ReadAllBytes throw.
        /// </summary>
        public static void ReadIrData()
        {
            string filePath = Path.Combine(Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath),"dev"), "perseo.ir");
            DATA = File.ReadAllBytes(filePath);
        }

        /// <summary>
        /// Only the Elementos list of the parsed helper is kept; any ElementosControlPlus section
        /// in the XML is dropped.
        /// </summary>
        public void Load()
        {

            serializeHelper listaFromFile = new serializeHelper();

            if(DATA != null)
            {
                try
                {
                    XmlSerializer xmlSerializador = new XmlSerializer(typeof(serializeHelper));
                    using (MemoryStream memoryStream = new MemoryStream(DATA))
                    {
                        listaFromFile = (serializeHelper)xmlSerializador.Deserialize(memoryStream);
                    }
                }
                catch (Exception)
                { }
            }
            else
            {

                // The bundled catalogue is written whenever perseo.ir is missing, with its folder if
                // need be.
                if (!File.Exists(FILE_DBIR))
                {
                    Directory.CreateDirectory(PATH_DBIR);
                    System.IO.File.WriteAllBytes(FILE_DBIR, Properties.Resources.perseo);
                }

                try
                {
                    XmlSerializer xmlSerializador = new XmlSerializer(typeof(serializeHelper));
                    using (StreamReader sr = new StreamReader(FILE_DBIR))
                    {
                        listaFromFile = (serializeHelper)xmlSerializador.Deserialize(sr);
                    }
                }
                catch (Exception)
                {
                    // An unreadable user file is not taken for an empty catalogue, which a later
                    // Save would write over it.
                    throw;
                }
            }

            // A parse error of the embedded data is swallowed, leaving listaFromFile as the empty
            // helper created above.
            ElementoIR[] vectorElementos = listaFromFile.Elementos.ToArray();
            this.Elementos = new List<ElementoIR>(vectorElementos);

        }

        /// <summary>
        /// Root object of the XML format; Save and Load use only Elementos, while Export also fills
        /// ElementosControlPlus with a converted copy of each device.
        /// </summary>
        public class serializeHelper
        {
            public List<ElementoIR> Elementos { get; set; } = new List<ElementoIR>();
            public List<ElementoIRControlPlus> ElementosControlPlus { get; set; } = new List<ElementoIRControlPlus>();
        }


        /// <summary>
        /// Image moving runs first because it rewrites each button's PathImagen to a bare file name
        /// in the user folder, and those rewritten names are what get serialized.
        /// </summary>
        public void Save()
        {
            MoveImagesToUser();

            XmlSerializer xmlSerializador = new XmlSerializer(typeof(serializeHelper));
            serializeHelper clistaElementos = new serializeHelper();

            // Goes through getElementos, so an empty in-memory list is first reloaded from disk
            // before writing.
            clistaElementos.Elementos = new List<ElementoIR>(this.getElementos().ToArray());

            using (StreamWriter sw = new StreamWriter(FILE_DBIR))
            {
                xmlSerializador.Serialize(sw, clistaElementos);
                sw.Flush();
                sw.Close();
                sw.Dispose();
            }
        }

        /// <summary>
        /// Writes every device twice into the file: once as stored in Elementos, and once converted
        /// by ToControlPlus into ElementosControlPlus.
        /// </summary>
        public void Export(string filepath)
        {
            XmlSerializer xmlSerializador = new XmlSerializer(typeof(serializeHelper));
            serializeHelper clistaElementos = new serializeHelper();

            clistaElementos.Elementos = new List<ElementoIR>(this.getElementos().ToArray());

            

            serializeHelper elementsCPlus = new serializeHelper();

            // The getElementos call above has already loaded the list if it was empty, so this
            // loop over the field sees the same entries.
            foreach (ElementoIR elem in this.Elementos)
            {
                elementsCPlus.Elementos.Add(elem);
                elementsCPlus.ElementosControlPlus.Add(elem.ToControlPlus());
            }

            using (FileStream sw = File.Create(filepath))
            {
                xmlSerializador.Serialize(sw, elementsCPlus);
                sw.Flush();
                sw.Close();
                sw.Dispose();
            }
        }

        /// <summary>
        /// Builds a separate controller from the file, leaving the per-user catalogue and the
        /// current instance untouched; only Elementos is read, so ControlPlus data in an exported
        /// file is ignored.
        /// </summary>
        public static ControllerElementos Import(string filepath)
        {
            XmlSerializer xmlSerializador = new XmlSerializer(typeof(serializeHelper));
            serializeHelper listaFromFile = new serializeHelper();
            try
            {
                using (FileStream sr = File.OpenRead(filepath))
                {
                    listaFromFile = (serializeHelper)xmlSerializador.Deserialize(sr);
                }
            }
            catch (Exception)
            {
                // An unreadable or missing file is reported, not taken for an empty catalogue.
                throw;
            }
            ElementoIR[] vectorElementos = listaFromFile.Elementos.ToArray();

            return new ControllerElementos { Elementos = new List<ElementoIR>(vectorElementos) };

        }

        /// <summary>
        /// An empty list counts as not loaded, so after every element is deleted the next read
        /// brings the saved catalogue back.
        /// </summary>
        private List<ElementoIR> getElementos() 
        {
            if(Elementos == null || Elementos.Count == 0)
            {
                this.Load();
            }

            return this.Elementos;
        }


        /// <summary>
        /// Names of TipoElemento in declaration order, matching the strings that getEmptyByType and
        /// filtrar compare against tipo.ToString().
        /// </summary>
        public static List<String> getTiposNames() 
        {
            List<string> tipos = new List<string>();
            foreach (string s in Enum.GetNames(typeof(TipoElemento)))
            {
                tipos.Add(s);
            }

            return tipos;
        }

        public void addElem(ElementoIR elem) 
        {
            this.Elementos.Add(elem);
        }

        public void deleteElem(ElementoIR elem) 
        {
            this.Elementos.Remove(elem);
        }

        /// <summary>
        /// Finds the first entry with the same tipo, modelo and fabricante and puts elem in its
        /// place; with no match nothing changes, so this never adds a device.
        /// </summary>
        public void updateElem(ElementoIR elem) 
        {
            int buscada = -1;

            int c = 0;
            foreach (ElementoIR elem_aux in this.Elementos)
            {
                if (elem.tipo.Equals(elem_aux.tipo) && elem.modelo.Equals(elem_aux.modelo) && elem.fabricante.Equals(elem_aux.fabricante))
                {
                    buscada = c;
                    break;
                }
                c++;
            }
            if (buscada != -1)
            {
                this.Elementos[buscada] = elem;
            }
        }

        /// <summary>
        /// Buttons with IdIcono 0 and an image path get the image copied into Perseo.PATH_USER;
        /// every other button loses its PathImagen.
        /// </summary>
        private void MoveImagesToUser()
        {
            List<string> lstUsed = new List<string>();
            // The same list that Save writes, loaded first when empty, so the images it uses stay.
            foreach (ElementoIR ele in getElementos())
            {
                foreach (Celda c in ele.botones)
                {
                    if(c.IdIcono == 0 && !String.IsNullOrEmpty(c.PathImagen))
                    {
                        c.PathImagen = MoveToUser(c.PathImagen);
                        lstUsed.Add(c.PathImagen);
                    }else
                        c.PathImagen = null;
                }
            }


            // lstUsed holds bare file names, as MoveToUser returns them, so each file is compared
            // by Path.GetFileName; any file in the user folder other than FILE_USER and those
            // names is deleted.
            String[] filepaths = System.IO.Directory.GetFiles(Perseo.PATH_USER);
            foreach (String file in filepaths)
            {
                if (file != Perseo.FILE_USER && ! lstUsed.Contains(Path.GetFileName(file)))
                {
                    try
                    {
                        System.IO.File.Delete(file);
                    }
                    catch
                    {
                        //no se hace nada si salta error, simplemente se ignora el fichero borrado
                    }
                }
            }
        }

        /// <summary>
        /// A name without a directory separator is taken as already in the user folder. A path to a
        /// missing file yields null, and a file already in the user folder just loses its
        /// directory. Otherwise the file is copied in under a random stem with the original
        /// extension (tv.png stays .png), retrying until the name is unused, and the new name is
        /// returned.
        /// </summary>
        private static string MoveToUser(string fileName)
        {
            if (!fileName.Contains("" + Path.DirectorySeparatorChar))
                return fileName;

            if (!System.IO.File.Exists(fileName))
                return null;

            if (System.IO.Path.GetDirectoryName(fileName) == Perseo.PATH_USER)
                return System.IO.Path.GetFileName(fileName);

            String newName;

            do
            {
                newName = Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + Path.GetExtension(fileName);
            }
            while (System.IO.File.Exists(Path.Combine(Perseo.PATH_USER, newName)));

            System.IO.File.Copy(fileName, Path.Combine(Perseo.PATH_USER, newName));

            return newName;
        }

        /// <summary>
        /// tipo is compared to the enum member's name, as in "Television".
        /// </summary>
        public ElementoIR getEmptyByType(String tipo) 
        {
            List<ElementoIR> listaElementos = new List<ElementoIR>(this.getElementos().ToArray());
            // Entries with fabricante and modelo both set to "*" act as per-type templates. Find
            // returns null when no template exists, which makes the next line throw. A copy is
            // returned with modelo cleared, so the stored template keeps its markers.
            ElementoIR elem = listaElementos.Find(x => x.tipo.ToString().Equals(tipo) && x.fabricante.Equals("*") && x.modelo.Equals("*")) ;
            // The copy shares the template's botones list rather than a duplicate, so changes to
            // its buttons reach the template too.
            elem = new ElementoIR { tipo = elem.tipo, fabricante = elem.fabricante, modelo = "", botones = elem.botones };
            return elem;
        }

        /// <summary>
        /// Drops an entry when either fabricante or modelo is "*", not only when both are, so
        /// half-wildcard entries are hidden as well.
        /// </summary>
        public List<ElementoIR> getElementosToShow() 
        {
            List<ElementoIR> listaElementos = new List<ElementoIR>(this.getElementos().ToArray());

            return listaElementos.FindAll(x => !x.fabricante.Equals("*") && !x.modelo.Equals("*"));
        }

        /// <summary>
        /// Returns the template's own botones list; Find gives null when the type has no "*"/"*"
        /// template, and .botones then throws.
        /// </summary>
        public List<Celda> getBotonesByTipo(TipoElemento tipo)
        {
            List<ElementoIR> listaElementos = new List<ElementoIR>(this.getElementos().ToArray());
            return listaElementos.Find(x => x.tipo.Equals(tipo) && x.fabricante.Equals("*") && x.modelo.Equals("*")).botones;
        }

        /// <summary>
        /// Reads the field directly, without getElementos' reload on empty, and throws when no
        /// entry matches all three values.
        /// </summary>
        public List<Celda> getBotonesByTipoFrabricanteModelo(TipoElemento tipo, String fabricante, String modelo) 
        {
            return this.Elementos.Find(x => x.tipo.Equals(tipo) && x.fabricante.Equals(fabricante) && x.modelo.Equals(modelo)).botones;
        }

        /// <summary>
        /// "*" in any argument means no filtering on that field; for example filtrar("Television",
        /// "*", "*") gives every non-template television.
        /// </summary>
        public List<ElementoIR> filtrar(String tipo, String fabricante, String modelo) 
        {
            List<ElementoIR> elem = filtrar(tipo, fabricante);

            if (!modelo.Equals("*"))
            {
                elem = elem.FindAll(x => x.modelo.Equals(modelo));
            }

            return elem;
        }
        
        /// <summary>
        /// Starts from getElementosToShow, so templates never appear in the result.
        /// </summary>
        public List<ElementoIR> filtrar(String tipo, String fabricante)
        {
            List<ElementoIR> elem = new List<ElementoIR>(this.getElementosToShow().ToArray());

            if (!tipo.Equals("*"))
            {
                elem = elem.FindAll(x => x.tipo.ToString().Equals(tipo));
            }

            if (!fabricante.Equals("*"))
            {
                elem = elem.FindAll(x => x.fabricante.Equals(fabricante));
            }

            return elem;
        }

        /// <summary>
        /// With "*" the same list instance comes back; otherwise a new filtered list is returned.
        /// </summary>
        public List<ElementoIR> filtrarFabricante(String fabricante, List<ElementoIR> lista)
        {
            if (!fabricante.Equals("*"))
            {
                return lista.FindAll(x => x.fabricante.Equals(fabricante));
            }
            return lista;
        }

        public List<ElementoIR> filtrarModelo(String modelo, List<ElementoIR> lista) 
        {
            if (!modelo.Equals("*"))
            {
                return lista.FindAll(x => x.modelo.Equals(modelo));
            }
            return lista;
        }

        /// <summary>
        /// Distinct modelo values in first-seen order; getFabricantes below does the same for
        /// fabricante.
        /// </summary>
        public List<String> getModelos(List<ElementoIR> lista) 
        { 
            List<String> modelos = new List<string>();

            foreach (ElementoIR elem in lista)
            {
                if (!modelos.Contains(elem.modelo)) {
                    modelos.Add(elem.modelo);
                }
            }

            return modelos;
        }

        public List<String> getFabricantes(List<ElementoIR> lista)
        {
            List<String> modelos = new List<string>();

            foreach (ElementoIR elem in lista)
            {
                if (!modelos.Contains(elem.fabricante))
                {
                    modelos.Add(elem.fabricante);
                }
            }

            return modelos;
        }
    }

    /// <summary>
    /// Celda with an extra action list holding the ControlPlus form of each action, filled by
    /// ElementoIR.ToControlPlus.
    /// </summary>
    public class CeldaIR : Celda { 
        public List<Accion> accionesAndroid = new List<Accion>();
    }

    /// <summary>
    /// Device shape written by Export, carrying its buttons both as stored and in converted form.
    /// </summary>
    public class ElementoIRControlPlus : ElementoIR
    {
        public List<CeldaIR> botonesBJControl = new List<CeldaIR>();

    }
}
