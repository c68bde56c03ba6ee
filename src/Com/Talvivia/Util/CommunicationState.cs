namespace Com.Talvivia.Util
{
    /// <summary>
    /// Whether the server can be reached: YES, NO, or OFFLINE when the user chose offline mode.
    /// </summary>
    public enum CommunicationState
    {
        YES,
        NO,
        OFFLINE
    }
}
