namespace Com.Talvivia.BusinessLogic
{
    /// <summary>
    /// How the image cache keeps an image: Permanent images go to the FIFO cache and the database,
    /// Temporary ones to the temporary dictionary only.
    /// </summary>
    public enum WebImageType
    {
        Permanent,
        Temporary
    }
}
