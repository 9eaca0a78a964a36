namespace QuariTo
{
    /// <summary>
    /// What the catalogue dialogs hand back: one button (a cell) or a whole scene.
    /// </summary>
    public enum STATE { SELECT_CELDA, SELECT_ESCENA }

    /// <summary>
    /// Whether FormSelectElemBoton edits an element's buttons or adds them from its type.
    /// </summary>
    public enum State { EDIT, ADD }
}
