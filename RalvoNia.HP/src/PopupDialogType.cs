namespace RalvoNia.HP
{
    /// <summary>
    /// The kind of ZALNORIAGenericInfoPopUp: Info offers OK alone, Confirm offers OK and Cancel.
    /// </summary>
    public enum PopupDialogType
    {
        Info,
        Confirm
    }
}
