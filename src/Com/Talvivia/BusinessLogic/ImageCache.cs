/*
 * Holds an image with a target width and a priority flag; Resize scales the stored image to that
 * width and does nothing while no image is set.
 */
namespace Com.Talvivia.BusinessLogic
{
    public class ImageCache
    {
        public ImageCache() { }

        public ImageCache(int width, bool priority)
        {
            this.Width = width;
            this.Priority = priority;
        }

        public bool Priority { get; set; }

        public ImageUI Value { get; set; }

        public int Width { get; set; }

        public void Resize()
        {
            if (Value != null)
            {
                Value.Resize(Width);
            }
        }
    }
}
