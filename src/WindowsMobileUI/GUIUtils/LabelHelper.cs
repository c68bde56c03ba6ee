/*
 * Measures the pixel height a text would need when word-wrapped to a label's client width. It
 * calls native DrawText with DT_CALCRECT using the label's font. In that mode the text is not
 * drawn; the call only adjusts the rectangle's bottom.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace WindowsMobileUI.GUIUtils
{
	public static class LabelHelper
	{
		public static int TextHeightForWidth(this Label label, Graphics g, string text)
		{
			// The rectangle starts as the label's client area, so its width is the wrap width. For
			// example, three wrapped lines of 16 px move Bottom to Top + 48, and 48 is returned.
			Api.Rect rect = new Api.Rect(label.ClientRectangle);
			IntPtr hdc = g.GetHdc();

			IntPtr prevFont = IntPtr.Zero;
			IntPtr font = label.Font.ToHfont();
			prevFont = Api.SelectObject(hdc, font);

			int wFormat = Api.DT_WORDBREAK | Api.DT_CALCRECT;
			Api.DrawText(hdc, text, text.Length, ref rect, wFormat);

			// The previous font is selected back before DeleteObject, so the GDI font handle is
			// not deleted while still selected. Then the device context is released.
			Api.SelectObject(hdc,prevFont);
			Api.DeleteObject(font);
			g.ReleaseHdc(hdc);

			return rect.Bottom - rect.Top;
		}

		public static int TextHeightForWidth(this Label label, Graphics g)
		{
			// Measures the label's own Text.
			return label.TextHeightForWidth(g, label.Text);
		}

		internal static class Api
		{
			[DllImport("coredll.dll")]
			public static extern int DrawText(IntPtr hdc, string lpStr, int nCount, ref Rect lpRect, int wFormat);

			[DllImport("coredll.dll")]
			public static extern IntPtr SelectObject(IntPtr hdc, IntPtr obj);

			[DllImport("coredll.dll")]
			public static extern int DeleteObject(IntPtr obj);

			/// <summary>
			/// The fields are declared Left, Top, Right, Bottom to match the native RECT layout
			/// that DrawText reads and writes through ref.
			/// </summary>
			public struct Rect
			{
				public Rect(Rectangle r)
				{
					Left = r.Left;
					Top = r.Top;
					Bottom = r.Bottom;
					Right = r.Right;
				}
				public int Left;
				public int Top;
				public int Right;
				public int Bottom;
			}

			public const int DT_CALCRECT = 0x00000400;
			public const int DT_WORDBREAK = 0x00000010;
		}
	}
}
