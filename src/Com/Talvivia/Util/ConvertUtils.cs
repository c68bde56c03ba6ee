using System.Linq;
using System.IO;

namespace Com.Talvivia.Util
{
    public static class ConvertUtils
    {
        /// <summary>
		/// Method used to convert an image such as the one in the Imagem Class to a byte array
		/// </summary>
		/// <param name="imageIn"></param>
		/// <returns></returns>
        public static byte[] ConvertImageToByteArray(System.Drawing.Image imageIn)
        {
            MemoryStream ms = new MemoryStream();
            // Images are always encoded as PNG, whatever format they had when loaded.
            imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            return ms.ToArray();
        }

		/// <summary>
		/// Method used to convert a byte array of an image to the compact framework image type
		/// </summary>
		/// <param name="byteArrayIn"></param>
		/// <returns></returns>
        public static System.Drawing.Image ConvertByteArrayToImage(byte[] byteArrayIn)
        {
            MemoryStream ms = new MemoryStream(byteArrayIn);

            // The stream stays open and is not disposed, since the Bitmap can depend on it while
            // the bitmap is in use.
            return new System.Drawing.Bitmap(ms);
        }
    }
}
