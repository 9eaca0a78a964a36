/*
 * Lets the user pick an IR element of one TipoElemento from a list filtered by manufacturer, then
 * turns that element into an Escena, a grid of Celda buttons. Load fills currentlistElements with
 * the elements of the type plus an empty placeholder entry. The manufacturer combo drives filtrar,
 * which rebuilds that list and the list view together, so a list view index is also an index into
 * currentlistElements. On OK or double-click, addElem builds the scene with
 * getEscenaFromElementoIR, which either loads a packaged .bjc template and maps named buttons onto
 * fixed cells or lays the element's own buttons out in a square grid. In SELECT_CELDA mode a
 * second dialog picks one button and its cell is returned in selectedBoton; otherwise the whole
 * scene, stripped of hidden rows and columns by cleanEscena, is returned in selectedEscena.
 */
using NORDEREN.Perseo2;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.Perseo2.PerseoGui.Properties;
using perseoIR.src;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace QuariTo
{
    public partial class FormElementosDBIR : Form
    {
        /// <summary>
        /// Type shown by the dialog and passed to every ControllerElementos.filtrar call;
        /// getEscenaFromElementoIR also uses it to choose between the TV-only and the
        /// set-top-box-only buttons of a Television or SetTopBox template.
        /// </summary>
        public TipoElemento Tipo;
        ControllerElementos elemCotroller = new ControllerElementos();
        /// <summary>
        /// Result in SELECT_CELDA mode: the cell of the built scene at the index picked in
        /// FormSelectElemBoton, set only when that dialog returns OK.
        /// </summary>
        public Celda selectedBoton;
        /// <summary>
        /// Result in any other mode: the chosen element's scene after cleanEscena.
        /// </summary>
        public Escena selectedEscena;
        /// <summary>
        /// Defaults to SELECT_CELDA, so a caller that wants the whole scene must change it before
        /// the user confirms.
        /// </summary>
        public STATE mode = STATE.SELECT_CELDA;

        /// <summary>
        /// Holds the same elements in the same order as the list view items, because addElem uses
        /// the selected list view index directly here; every change to it is followed by
        /// actualizaElementos.
        /// </summary>
        List<ElementoIR> currentlistElements = new List<ElementoIR>();
        /// <summary>
        /// The empty entry, listed with the elements of "All" and of its own manufacturer entry.
        /// </summary>
        ElementoIR empty_elem;
        /// <summary>
        /// Tipo is stored before the form loads because the Load handler filters by it.
        /// </summary>
        public FormElementosDBIR(TipoElemento tipo)
        {
            this.Tipo = tipo;
            InitializeComponent();
        }

        private void FormElementosTodos_Load(object sender, EventArgs e)
        {
            ControllerElementos.getTiposNames();
            ControllerElementos.ReadIrData();
            comboBoxFabricante.Items.Add("All");
            // "*" asks for every manufacturer, the same value filtrar uses for the "All" entry.
            currentlistElements = elemCotroller.filtrar(Tipo.ToString(), "*");
            // The empty entry is fetched once and reused, so filtrar adds this same object to each
            // fresh list. Renaming its manufacturer to the localized empty text makes it show
            // under that name and, through getFabricantes below, gives it its own combo entry.
            empty_elem = elemCotroller.getEmptyByType(Tipo.ToString());
            empty_elem.fabricante = Resources.StringEmpty;
            currentlistElements.Add(empty_elem);
            actualizaElementos();
            // The handler is not attached yet, so this selection does not run filtrar.
            comboBoxFabricante.SelectedIndex = 0;
            comboBoxFabricante.SelectedIndexChanged += comboBoxTipo_SelectedIndexChanged;//Evento de comboBxFabricante
            // The combo is rebuilt from a list that already holds the empty entry, so it lists
            // "All" at index 0 followed by whatever getFabricantes returns for that list.
            comboBoxFabricante.Items.Clear();
            comboBoxFabricante.Items.Add("All");
            foreach (string f in elemCotroller.getFabricantes(currentlistElements))
            {
                comboBoxFabricante.Items.Add(f);
            }

            // Clear left nothing selected, so with the handler attached this runs filtrar for
            // "All", which lists the empty entry again.
            comboBoxFabricante.SelectedIndex = 0;
            Cursor = Cursors.Default;
        }

        private void actualizaElementos()
        {
            // Each item's ImageIndex is the element's tipo cast to int, so the icon shown is the
            // ElementsIcons image at the position equal to that enum value.
            listViewElementos.Items.Clear();
            foreach (ElementoIR elementoIR in currentlistElements)
            {
                ListViewItem item = new ListViewItem();

                item.Text = elementoIR.fabricante + " " + elementoIR.modelo;
                item.ImageIndex = (int)elementoIR.tipo;
                listViewElementos.LargeImageList = ElementsIcons;
                listViewElementos.Items.Add(item);
            }
        }
        private void listViewElementos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // OK stays disabled until an item is selected, which lets addElem read index 0 of
            // SelectedIndices.
            btnOk.Enabled = listViewElementos.SelectedItems.Count > 0;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            addElem();
        }

        /// <summary>
        /// Needs a selected item, and reads currentlistElements at the same index because both
        /// lists are filled in the same order. Each branch sets DialogResult, which closes the form
        /// when it was shown with ShowDialog.
        /// </summary>
        private void addElem()
        {
            int seleccted = listViewElementos.SelectedIndices[0];
            ElementoIR elementoIR = currentlistElements[seleccted];

            if(mode == STATE.SELECT_CELDA) // Si se abre para configurar un boton en perseo se solicita seleccion de boton
            {
                FormSelectElemBoton f = new FormSelectElemBoton(elementoIR);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    // The index picked in FormSelectElemBoton is a position in the element's
                    // botones list and is used unchanged as a position in the scene's Celdas.
                    // Cancelling that dialog also cancels this one.
                    selectedBoton = getEscenaFromElementoIR(elementoIR).Celdas[f.selectedBoton];
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    this.DialogResult = DialogResult.Cancel;
                }
            }
            else // Se retorna la escena generada selecionada
            {
                selectedEscena = cleanEscena(getEscenaFromElementoIR(elementoIR));
                this.DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// Expects Celdas in row-major order with at least Filas × Columnas cells, cell (i, j) at
        /// i*Columnas+j. Returns a new Escena with only Name, the grid size and the surviving Celda
        /// objects themselves, not copies. Example: a 3×3 grid with visible cells 0, 1 and 6 keeps
        /// rows 0 and 2 (cells 0,1,2,6,7,8), then keeps columns 0 and 1, giving a 2×2 scene of
        /// cells 0, 1, 6 and 7. With no visible cell the result has 0 rows, 0 columns and no cells.
        /// </summary>
        private Escena cleanEscena(Escena escena)
        {
            int countNoEmptyRows = 0;
            List<Celda> cleanFiles = new List<Celda>();// lista de celdas limpiada de filas vacias
            Escena newEscena = new Escena()
            {
                Name = escena.Name,
                Celdas = new List<Celda>()
            };

            // Limpieza de filas vacias
            for (int i = 0; i < escena.Filas; i++) { //recorremos filas
                // esVacio turns true as soon as the row has a visible cell, and only such rows are
                // kept.
                bool esVacio = false;
                for (int j = 0; j < escena.Columnas; j++) {// revisamos si todas las celdas de la fila están vacias 
                    if (escena.Celdas[i* escena.Columnas +j].Visible) {
                        esVacio = true;
                        break;
                    }
                }

                if (esVacio) {
                    countNoEmptyRows++;// sumamos fila no vacia
                    // copiamos fila
                    for (int j = 0; j < escena.Columnas; j++) {
                        cleanFiles.Add(escena.Celdas[i * escena.Columnas + j]);
                    }
                }         
            }
            newEscena.Filas = countNoEmptyRows;
            newEscena.Columnas = escena.Columnas;

            // Limpiamos columnas vacias de intermedias
            List<bool> colNoVacia = new List<bool>();
            // cleanFiles still has the old width, so it is indexed with escena.Columnas over the
            // kept rows; any column with no visible cell there is dropped, whether it is in the
            // middle or at an edge.
            for (int j = 0; j < escena.Columnas; j++) {// recorremos columnas
                colNoVacia.Add(false);
                for (int i = 0; i < newEscena.Filas; i++) { // recorremos filas las celdas pertenecientes a la columna j
                    if (cleanFiles[escena.Columnas * i + j].Visible) {// si tiene alguna celda Visible esta columna es guarrdada
                        colNoVacia[j]= true;
                        break;
                    }
                }
            }

            // Copies the kept cells row by row, skipping dropped columns, so the result is again
            // row-major at the new width.
            for (int i = 0; i < newEscena.Filas; i++) {
                for (int j = 0; j < escena.Columnas; j++) {
                    if (colNoVacia[j]) {
                        newEscena.Celdas.Add(cleanFiles[escena.Columnas * i + j]);
                    }
                }
            }
            // Calculamos cual es el número de columnas
            newEscena.Columnas = 0;
            // Every kept row loses the same columns, so the count of kept columns gives a
            // Celdas.Count equal to Filas × Columnas.
            for (int i = 0; i < colNoVacia.Count; i++) { 
                if (colNoVacia[i])
                    newEscena.Columnas++;
            }
            return newEscena;
        }
        /// <summary>
        /// Most types map to a .bjc template in the dev folder next to the executable; AudioSystem
        /// and every type without a template case get a generated square grid instead. A template
        /// is extracted and loaded as a Usuario, and its first scene is filled from the element's
        /// named buttons at fixed cell indices.
        /// </summary>
        private Escena getEscenaFromElementoIR(ElementoIR elem)
        {
            Escena scene;
            String pattern;
            pattern = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            pattern = System.IO.Path.Combine(pattern, "dev");
            switch (elem.tipo)
            {
                case TipoElemento.Bed:
                    {
                       pattern = System.IO.Path.Combine(pattern, "bed.bjc");
                       break;
                    }
                case TipoElemento.Cortina:
                    {
                        pattern = System.IO.Path.Combine(pattern, "cortina.bjc");
                        break;
                    }
                case TipoElemento.Door:
                    {
                        pattern = System.IO.Path.Combine(pattern, "door.bjc");
                        break;
                    }
                case TipoElemento.LightSwitch:
                    {
                        pattern = System.IO.Path.Combine(pattern, "luz.bjc");
                        break;
                    }
                case TipoElemento.SimpleTeleviion:
                    {
                        pattern = System.IO.Path.Combine(pattern, "tv_simple.bjc");
                        break;
                    }
                case TipoElemento.Television:
                    {
                        pattern = System.IO.Path.Combine(pattern, "tv_full.bjc");
                        break;
                    }
                case TipoElemento.Alarm:
                    {
                        pattern = System.IO.Path.Combine(pattern, "alarm.bjc");
                        break;
                    }
                case TipoElemento.Socket:
                    {
                        pattern = System.IO.Path.Combine(pattern, "socket.bjc");
                        break;
                    }
                case TipoElemento.SetTopBox:
                    {
                        pattern = System.IO.Path.Combine(pattern, "setTopBox.bjc");
                        break;
                    }
                case TipoElemento.Telephone:
                    {
                        pattern = System.IO.Path.Combine(pattern, "telephone.bjc");
                        break;
                    }
                case TipoElemento.AudioSystem:
                default:
                    {
                        Escena other = new Escena();
                        other.Celdas = elem.botones;
                        other.Name = elem.ToString();
                        // Fits the buttons into the smallest square that holds them and pads with
                        // hidden cells: 10 buttons give ejeSize = ceil(sqrt(10)) = 4 and 16 − 10 =
                        // 6 hidden cells, a 4×4 grid. The padding is appended to elem.botones
                        // itself, which is also the scene's Celdas list, so the element keeps the
                        // extra cells and a later call adds none. No buttons gives a 0×0 grid.
                        int ejeSize = (int)Math.Ceiling(Math.Sqrt(elem.botones.Count));
                        int sizeToComplete = (int)Math.Pow(ejeSize, 2) - elem.botones.Count;
                        for (int c = 0; c < sizeToComplete; c++) {
                            Celda auxC = new Celda();
                            auxC.Visible = false;
                            elem.botones.Add(auxC);
                        }
                        other.Columnas = ejeSize;
                        other.Filas = ejeSize;
                        return other;
                    }
            }

            
            // The path TempExtract returns is used as a directory: its perseo.usuario file is
            // loaded, and every other file in it is copied into Perseo.PATH_USER, overwriting
            // files of the same name.
            pattern = Usuario.TempExtract(pattern);
            Usuario usuario = Usuario.Load(System.IO.Path.Combine(pattern, "perseo.usuario"));
            foreach (string file in System.IO.Directory.GetFiles(pattern))
            {
                if(!file.Contains("perseo.usuario"))
                    File.Copy(file, System.IO.Path.Combine(Perseo.PATH_USER, Path.GetFileName(file)),true);
            }
            // Only the template's first scene is used; naming it after the element is also how the
            // empty entry is recognized below, by comparing the name with Resources.StringEmpty.
            scene = usuario.Escenas[0];
            scene.Name = elem.ToString().Trim();
            string typeText = "";
            // Each case copies the actions of the element's buttons, found by name with getBoton,
            // into template cells at fixed indices, and sets the type label that names the scene
            // when the element is the empty entry.
            switch (elem.tipo)
            {
                case TipoElemento.SetTopBox:
                case TipoElemento.Television:
                    {
                        // Chosen by the form's Tipo, not the element's tipo: a Television dialog
                        // fills cells 39, 45, 47 and 48 with TV buttons, any other fills 45 and 47
                        // with set-top-box buttons; both then fill the shared cells below.
                        if (Tipo == TipoElemento.Television)
                        {
                            typeText = Resources.typeTV;
                            scene.Celdas[39].Acciones = elem.getBoton("Teletext").Acciones;
                            scene.Celdas[45].Acciones = elem.getBoton("TvMode").Acciones;
                            scene.Celdas[47].Acciones = elem.getBoton("DvdMode").Acciones;
                            scene.Celdas[48].Acciones = elem.getBoton("CableSatelliteMode").Acciones;
                        }
                        else
                        {
                            typeText = Resources.typeSetTopBox;
                            scene.Celdas[45].Acciones = elem.getBoton("Live").Acciones;
                            scene.Celdas[47].Acciones = elem.getBoton("BoxOffice").Acciones;
                        }
                        scene.Celdas[0].Acciones = elem.getBoton("Power").Acciones;
                        scene.Celdas[1].Acciones = elem.getBoton("Source").Acciones;
                        scene.Celdas[2].Acciones = elem.getBoton("Menu").Acciones;
                        scene.Celdas[3].Acciones = elem.getBoton("Up").Acciones;
                        scene.Celdas[4].Acciones = elem.getBoton("Info").Acciones;
                        scene.Celdas[5].Acciones = elem.getBoton("Number1").Acciones;
                        scene.Celdas[6].Acciones = elem.getBoton("Number2").Acciones;
                        scene.Celdas[7].Acciones = elem.getBoton("Number3").Acciones;
                        scene.Celdas[8].Acciones = elem.getBoton("Red").Acciones;
                        scene.Celdas[9].Acciones = elem.getBoton("VolumeUp").Acciones;
                        scene.Celdas[10].Acciones = elem.getBoton("ChannelUp").Acciones;
                        scene.Celdas[11].Acciones = elem.getBoton("Left").Acciones;
                        scene.Celdas[12].Acciones = elem.getBoton("Ok").Acciones;
                        scene.Celdas[13].Acciones = elem.getBoton("Right").Acciones;
                        scene.Celdas[14].Acciones = elem.getBoton("Number4").Acciones;
                        scene.Celdas[15].Acciones = elem.getBoton("Number5").Acciones;
                        scene.Celdas[16].Acciones = elem.getBoton("Number6").Acciones;
                        scene.Celdas[17].Acciones = elem.getBoton("Green").Acciones;
                        scene.Celdas[18].Acciones = elem.getBoton("VolumeDown").Acciones;
                        scene.Celdas[19].Acciones = elem.getBoton("ChannelDown").Acciones;
                        scene.Celdas[20].Acciones = elem.getBoton("Back").Acciones;
                        scene.Celdas[21].Acciones = elem.getBoton("Down").Acciones;
                        scene.Celdas[22].Acciones = elem.getBoton("Exit").Acciones;
                        scene.Celdas[23].Acciones = elem.getBoton("Number7").Acciones;
                        scene.Celdas[24].Acciones = elem.getBoton("Number8").Acciones;
                        scene.Celdas[25].Acciones = elem.getBoton("Number9").Acciones;
                        scene.Celdas[26].Acciones = elem.getBoton("Yellow").Acciones;
                        scene.Celdas[27].Acciones = elem.getBoton("Mute").Acciones;
                        scene.Celdas[28].Acciones = elem.getBoton("Favourites").Acciones;
                        scene.Celdas[32].Acciones = elem.getBoton("LastChannel").Acciones;
                        scene.Celdas[33].Acciones = elem.getBoton("Number0").Acciones;
                        scene.Celdas[34].Acciones = elem.getBoton("Subtitle").Acciones;
                        scene.Celdas[35].Acciones = elem.getBoton("Blue").Acciones;
                        scene.Celdas[36].Acciones = elem.getBoton("Home").Acciones;
                        scene.Celdas[37].Acciones = elem.getBoton("Guide").Acciones;
                        scene.Celdas[38].Acciones = elem.getBoton("Settings").Acciones;
                        scene.Celdas[41].Acciones = elem.getBoton("Rewind").Acciones;
                        scene.Celdas[42].Acciones = elem.getBoton("Play").Acciones;
                        scene.Celdas[43].Acciones = elem.getBoton("Pause").Acciones;
                        scene.Celdas[44].Acciones = elem.getBoton("FastForward").Acciones;
                        scene.Celdas[46].Acciones = elem.getBoton("Record").Acciones;
                        scene.Celdas[50].Acciones = elem.getBoton("PreviousTrack").Acciones;
                        scene.Celdas[51].Acciones = elem.getBoton("Record").Acciones;
                        scene.Celdas[52].Acciones = elem.getBoton("Stop").Acciones;
                        scene.Celdas[53].Acciones = elem.getBoton("NextTrack").Acciones;
                        break;
                    }
                case TipoElemento.Bed:
                    {
                        typeText = Resources.typeBed;
                        scene.Celdas[0].Acciones = elem.getBoton("BedUp").Acciones;
                        scene.Celdas[1].Acciones = elem.getBoton("HeadUp").Acciones;
                        scene.Celdas[2].Acciones = elem.getBoton("FeetUp").Acciones;
                        scene.Celdas[3].Acciones = elem.getBoton("KneesUp").Acciones;
                        scene.Celdas[4].Acciones = elem.getBoton("BedDown").Acciones;
                        scene.Celdas[5].Acciones = elem.getBoton("HeadDown").Acciones;
                        scene.Celdas[6].Acciones = elem.getBoton("FeetDown").Acciones;
                        scene.Celdas[7].Acciones = elem.getBoton("KneesDown").Acciones;
                        break;
                    }
                case TipoElemento.SimpleTeleviion:
                    {
                        typeText = Resources.typeBasicTV;
                        scene.Celdas[0].Acciones = elem.getBoton("Power").Acciones;
                        scene.Celdas[1].Acciones = elem.getBoton("Source").Acciones;
                        scene.Celdas[3].Acciones = elem.getBoton("Menu").Acciones;
                        scene.Celdas[4].Acciones = elem.getBoton("Up").Acciones;
                        scene.Celdas[12].Acciones = elem.getBoton("VolumeUp").Acciones;
                        scene.Celdas[9].Acciones = elem.getBoton("Left").Acciones;
                        scene.Celdas[10].Acciones = elem.getBoton("Ok").Acciones;
                        scene.Celdas[11].Acciones = elem.getBoton("Right").Acciones;
                        scene.Celdas[13].Acciones = elem.getBoton("VolumeDown").Acciones;
                        scene.Celdas[15].Acciones = elem.getBoton("Back").Acciones;
                        scene.Celdas[16].Acciones = elem.getBoton("Down").Acciones;
                        scene.Celdas[5].Acciones = elem.getBoton("Exit").Acciones;
                        scene.Celdas[17].Acciones = elem.getBoton("Mute").Acciones;
                        scene.Celdas[6].Acciones = elem.getBoton("ChannelUp").Acciones;
                        scene.Celdas[7].Acciones = elem.getBoton("ChannelDown").Acciones;
                        break;
                    }
                case TipoElemento.Telephone:
                    {
                        typeText = Resources.typePhone;
                        scene.Celdas[0].Acciones = elem.getBoton("StartCall").Acciones;
                        scene.Celdas[1].Acciones = elem.getBoton("Number1").Acciones;
                        scene.Celdas[2].Acciones = elem.getBoton("Number2").Acciones;
                        scene.Celdas[3].Acciones = elem.getBoton("Number3").Acciones;
                        scene.Celdas[4].Acciones = elem.getBoton("VolumeUp").Acciones;
                        scene.Celdas[5].Acciones = elem.getBoton("EndCall").Acciones;
                        scene.Celdas[6].Acciones = elem.getBoton("Number4").Acciones;
                        scene.Celdas[7].Acciones = elem.getBoton("Number5").Acciones;
                        scene.Celdas[8].Acciones = elem.getBoton("Number6").Acciones;
                        scene.Celdas[9].Acciones = elem.getBoton("VolumeDown").Acciones;
                        scene.Celdas[10].Acciones = elem.getBoton("StartEndCall").Acciones;
                        scene.Celdas[11].Acciones = elem.getBoton("Number7").Acciones;
                        scene.Celdas[12].Acciones = elem.getBoton("Number8").Acciones;
                        scene.Celdas[13].Acciones = elem.getBoton("Number9").Acciones;
                        scene.Celdas[14].Acciones = elem.getBoton("Mute").Acciones;
                        scene.Celdas[15].Acciones = elem.getBoton("Redial").Acciones;
                        scene.Celdas[16].Acciones = elem.getBoton("Star").Acciones;
                        scene.Celdas[17].Acciones = elem.getBoton("Number0").Acciones;
                        scene.Celdas[18].Acciones = elem.getBoton("Hash").Acciones;
                        scene.Celdas[19].Acciones = elem.getBoton("Emergency").Acciones;
                        scene.Celdas[20].Acciones = elem.getBoton("HandsFree").Acciones;
                        scene.Celdas[25].Acciones = elem.getBoton("Memory1").Acciones;
                        scene.Celdas[26].Acciones = elem.getBoton("Memory2").Acciones;
                        scene.Celdas[27].Acciones = elem.getBoton("Memory3").Acciones;
                        scene.Celdas[28].Acciones = elem.getBoton("Memory4").Acciones;
                        scene.Celdas[29].Acciones = elem.getBoton("Memory5").Acciones;
                        scene.Celdas[30].Acciones = elem.getBoton("Memory6").Acciones;
                        scene.Celdas[31].Acciones = elem.getBoton("Memory7").Acciones;
                        scene.Celdas[32].Acciones = elem.getBoton("Memory8").Acciones;
                        scene.Celdas[33].Acciones = elem.getBoton("Memory9").Acciones;
                        scene.Celdas[34].Acciones = elem.getBoton("Memory0").Acciones;
                        break;
                    }
                // Types that have a template but no case above (Cortina, Door, LightSwitch, Alarm,
                // Socket) copy actions by position, cell i from elem.botones[i], so the element
                // needs at least as many buttons as the template has cells; cells left without
                // actions are hidden. This branch returns at once and skips the naming below.
                default:
                    {
                        //Solo puede ser un elemento de la base de datos pero que no tiene asociado un tipo de los form
                        if (scene.Name != Resources.StringEmpty)
                        { 
                            for (int i = 0; i < scene.Celdas.Count; i++)
                            {
                                scene.Celdas[i].Acciones = elem.botones[i].Acciones;
                                if (scene.Celdas[i].Acciones.Count == 0)
                                {
                                    scene.Celdas[i].Visible = false;
                                }
                            }
                        }
                        return scene;
                    }
            }
            // A real element loses every cell the mapping left with null or no actions; the empty
            // entry keeps the whole template visible and is named after the type label instead.
            if (scene.Name != Resources.StringEmpty)
            { 
                for (int i = 0; i < scene.Celdas.Count; i++)
                {
                    if (scene.Celdas[i].Acciones == null || scene.Celdas[i].Acciones.Count == 0)
                    {
                        scene.Celdas[i].Visible = false;

                    }
                }
            }
            else{
                scene.Name = typeText;
            }
            return scene;

        }
        private void comboBoxTipo_SelectedIndexChanged(object sender, EventArgs e)
        {
            filtrar();
        }
        /// <summary>
        /// Refilters the element list by the combo's manufacturer and refreshes the list view. The
        /// handler is detached while this method sets SelectedIndex itself, so that assignment
        /// cannot call filtrar again; removing a handler that is not attached does nothing, and it
        /// is attached again on exit either way.
        /// </summary>
        public void filtrar()
        {
            comboBoxFabricante.SelectedIndexChanged -= comboBoxTipo_SelectedIndexChanged;//Quitamos evento a comboBxFabricante
            if (comboBoxFabricante.SelectedItem != null)
            {
                int selectedIdx = comboBoxFabricante.SelectedIndex;
                // Index 0 is the "All" entry and maps to the "*" wildcard; other entries pass
                // their manufacturer text.
                if (comboBoxFabricante.SelectedIndex == 0)
                {
                    currentlistElements = elemCotroller.filtrar(Tipo.ToString(), "*");
                }
                else
                {
                    currentlistElements = elemCotroller.filtrar(Tipo.ToString(), comboBoxFabricante.SelectedItem.ToString());
                }
                // The empty entry is appended after filtering, under "All" and under the entry
                // whose text equals its localized manufacturer name, so it is always the last
                // item.
                if (selectedIdx == 0 || comboBoxFabricante.SelectedItem.Equals(empty_elem.fabricante))
                {
                    currentlistElements.Add(empty_elem);
                }

                actualizaElementos();

                // Restores the selection while the handler is detached; an index past the end
                // falls back to "All".
                if (selectedIdx < comboBoxFabricante.Items.Count)
                {
                    comboBoxFabricante.SelectedIndex = selectedIdx;
                }
                else
                {
                    comboBoxFabricante.SelectedIndex = 0;
                }
            }
            //Iniciamos panel derecho
            listViewElementos.SelectedItems.Clear();
            // The list view may have been rebuilt, so OK waits for a new selection; this also runs
            // when the combo has no selected item and the list was left unchanged.
            btnOk.Enabled = false;
            comboBoxFabricante.SelectedIndexChanged += comboBoxTipo_SelectedIndexChanged;//Restituimos evento a comboBxFabricante
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void listViewElementos_DoubleClick(object sender, EventArgs e)
        {
            // Double-click confirms the same way as OK.
            addElem();
        }
    }
}
