namespace WindowsMobileUI.Controls
{
    /// <summary>
    /// The detach options in the order DetachOptionsUserControl adds its rows, so a row index is
    /// the option's value.
    /// </summary>
    public enum DetachOptionsViewController
    {
        KeepAttached = 0,
        KeepDetached = 1,
        DetachAll = 2
    }
}
