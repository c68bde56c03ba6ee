/*
 * Wraps a System.Drawing image and can replace it with a copy scaled to a new width, keeping the
 * aspect ratio.
 */
using System;
using System.Drawing;

namespace Com.Talvivia.BusinessLogic
{
    public class ImageUI : IImageUI<Image>
    {
        public Image Image { get; set; }

        public ImageUI(Image image)
        {
            this.Image = image;
        }

        public void Resize(int newWidth)
        {
            // Any failure, such as a zero source width, leaves Image unchanged.
            try
            {
                // Integer math keeps the ratio: 200x100 resized to width 50 gives 100*50/200 = 25.
                int newHeight = (Image.Size.Height * newWidth) / Image.Size.Width;

                Bitmap newImage = new Bitmap(newWidth, newHeight);

                Graphics g = Graphics.FromImage(newImage);

                g.DrawImage(Image, new Rectangle(0, 0, newImage.Width, newImage.Height),
                    new Rectangle(0, 0, Image.Width, Image.Height),
                    GraphicsUnit.Pixel);
                g.Dispose();

                Image = newImage;
            }
            catch (Exception)
            {
            }
        }
    }
}
