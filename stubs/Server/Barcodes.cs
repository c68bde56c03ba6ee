// Stand-in backend (see StandInServer.cs): barcode images rendered with ZXing.Net and placeholder
// card-definition images, served under the URLs handed out.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ZXing;
using ZXing.Common;

namespace StandIn
{
    public class Barcodes
    {
        readonly string baseUrl;

        public Barcodes(string baseUrl)
        {
            this.baseUrl = baseUrl;
        }

        /// <summary>URL of the image of number in format (a ZXing BarcodeFormat name) at dpi.</summary>
        public string BarcodeUrl(string format, int dpi, string number)
        {
            return baseUrl + "/barcode/" + format + "/" + dpi + "/" + Uri.EscapeDataString(number) + ".png";
        }

        /// <summary>URL of the placeholder image of a card definition.</summary>
        public string CardDefinitionImageUrl(long cardDefinitionId)
        {
            return baseUrl + "/images/carddefinition/" + cardDefinitionId + ".png";
        }

        /// <summary>The PNG of number in format, or null when the format can't encode it.</summary>
        public byte[] Render(string format, int dpi, string number)
        {
            BarcodeFormat barcodeFormat;
            if (!Enum.TryParse(format, out barcodeFormat) || string.IsNullOrEmpty(number))
                return null;
            int size = Math.Max(dpi, 72);
            BarcodeWriter writer = new BarcodeWriter { Format = barcodeFormat, Options = new EncodingOptions { Width = size * 2, Height = size / 2 } };
            try
            {
                using (Bitmap bitmap = writer.Write(number))
                    return Png(bitmap);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>The image a GET path names, or null.</summary>
        public byte[] ImageFor(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            if (parts.Length == 4 && parts[0] == "barcode")
                return Render(parts[1], int.Parse(parts[2]), Uri.UnescapeDataString(Path.GetFileNameWithoutExtension(parts[3])));
            if (parts.Length == 3 && parts[0] == "images")
            {
                using (Bitmap bitmap = new Bitmap(120, 76))
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.FromArgb(70 + path.Length * 7 % 150, 110, 160));
                    return Png(bitmap);
                }
            }
            return null;
        }

        static byte[] Png(Bitmap bitmap)
        {
            MemoryStream png = new MemoryStream();
            bitmap.Save(png, ImageFormat.Png);
            return png.ToArray();
        }
    }
}
