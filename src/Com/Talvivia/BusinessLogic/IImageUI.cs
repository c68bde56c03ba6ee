namespace Com.Talvivia.BusinessLogic
{
    /// <summary>
    /// A platform image held by the image cache.
    /// </summary>
    public interface IImageUI<T>
    {
        T Image { get; set; }

        void Resize(int newWidth);
    }
}
