// Stands in for Resco MobileForms' OutlookControls (namespace Resco.Controls.OutlookControls):
// ImageButton, a button drawn from images or text, and TouchDateTimePicker, a date field that
// opens a calendar. Only the members the program uses are here, built on Windows Forms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Resco.Controls.OutlookControls
{
    public enum FillDirection { Horizontal, Vertical }

    public class GradientColor
    {
        public GradientColor(Color startColor, Color endColor, FillDirection fillDirection)
        {
            StartColor = startColor;
            EndColor = endColor;
            FillDirection = fillDirection;
        }

        public Color StartColor { get; private set; }
        public Color EndColor { get; private set; }
        public FillDirection FillDirection { get; private set; }

        internal void Fill(Graphics g, Rectangle bounds)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0) return;
            LinearGradientMode mode = FillDirection == FillDirection.Vertical ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;
            using (Brush brush = new LinearGradientBrush(bounds, StartColor, EndColor, mode)) g.FillRectangle(brush, bounds);
        }
    }

    /// <summary>
    /// A button that shows ImageDefault (or ImageList[ImageIndexDefault]) and TextDefault, and
    /// ImagePressed with the pressed colours (or GradientColors) while held down.
    /// </summary>
    public class ImageButton : Control, ISupportInitialize
    {
        private bool pressed;

        public ImageButton()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            AutoTransparent = true;
            ImageIndexDefault = -1;
        }

        /// <summary>Treats the colour of the image's top left pixel as transparent.</summary>
        public bool AutoTransparent { get; set; }
        public Color BorderColor { get; set; }
        public Color FocusedBackColor { get; set; }
        /// <summary>Border colour while focused.</summary>
        public Color FocusedColor { get; set; }
        public Color ForeColorPressed { get; set; }
        /// <summary>Background while pressed, when given.</summary>
        public GradientColor GradientColors { get; set; }
        public Image ImageDefault { get; set; }
        public Image ImagePressed { get; set; }
        public int ImageIndexDefault { get; set; }
        public ImageList ImageList { get; set; }
        public Color PressedBackColor { get; set; }
        public Color PressedBorderColor { get; set; }
        public string TextDefault { get; set; }

        public void BeginInit() { }

        public void EndInit() { Invalidate(); }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            pressed = true;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            pressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnGotFocus(EventArgs e) { Invalidate(); base.OnGotFocus(e); }

        protected override void OnLostFocus(EventArgs e) { Invalidate(); base.OnLostFocus(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle bounds = ClientRectangle;
            if (pressed && GradientColors != null) GradientColors.Fill(g, bounds);
            else Fill(g, bounds, pressed ? PressedBackColor : Focused ? FocusedBackColor : Color.Empty);

            Image image = pressed && ImagePressed != null ? ImagePressed : ImageDefault;
            if (image == null && ImageList != null && ImageIndexDefault >= 0 && ImageIndexDefault < ImageList.Images.Count)
            {
                image = ImageList.Images[ImageIndexDefault];
            }
            if (image != null)
            {
                Rectangle target = new Rectangle((Width - image.Width) / 2, (Height - image.Height) / 2, image.Width, image.Height);
                using (ImageAttributes attributes = new ImageAttributes())
                {
                    if (AutoTransparent && image is Bitmap)
                    {
                        Color key = ((Bitmap)image).GetPixel(0, 0);
                        attributes.SetColorKey(key, key);
                    }
                    g.DrawImage(image, target, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
                }
            }

            Color textColor = pressed && !ForeColorPressed.IsEmpty ? ForeColorPressed : ForeColor;
            if (!String.IsNullOrEmpty(TextDefault) && textColor.A > 0)
            {
                TextRenderer.DrawText(g, TextDefault, Font, bounds, textColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }

            Color border = pressed ? PressedBorderColor : Focused ? FocusedColor : BorderColor;
            if (border.A > 0)
            {
                using (Pen pen = new Pen(border)) g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
            base.OnPaint(e);
        }

        private static void Fill(Graphics g, Rectangle bounds, Color color)
        {
            if (color.A == 0) return;
            using (Brush brush = new SolidBrush(color)) g.FillRectangle(brush, bounds);
        }
    }

    /// <summary>Custom shows Value in CustomFormat; FriendlyCustom shows TodayText for today's date.</summary>
    public enum DateTimePickerFormat { Custom, FriendlyCustom }

    /// <summary>A date field; a click opens a calendar, and the date picked becomes Value.</summary>
    public class TouchDateTimePicker : Control
    {
        private DateTime value = DateTime.Today;

        public TouchDateTimePicker()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            CustomFormat = "d";
            TodayText = "Today";
            BorderStyle = BorderStyle.FixedSingle;
        }

        /// <summary>Colour of the month shown in the calendar's title.</summary>
        public Color ActualItemForeColor { get; set; }
        /// <summary>Background of the calendar's title, colour of the day names and the picked day.</summary>
        public Color BackColorOfCalendar { get; set; }
        public BorderStyle BorderStyle { get; set; }
        /// <summary>Background around the calendar.</summary>
        public Color CalendarColorWindowFrame { get; set; }
        public string CustomFormat { get; set; }
        public Size DatePickerSize { get; set; }
        /// <summary>Colour of the calendar's days, on the calendar's light background.</summary>
        public Color DefaultTextColor { get; set; }
        public DateTimePickerFormat Format { get; set; }
        /// <summary>Format of the date in the calendar's title.</summary>
        public string RollersCustomDateFormat { get; set; }
        public bool ShowNone { get; set; }
        /// <summary>Text of the calendar's button that picks today, and for FriendlyCustom today's date.</summary>
        public string TodayText { get; set; }

        public DateTime Value
        {
            get { return value; }
            set { this.value = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            string text = Format == DateTimePickerFormat.FriendlyCustom && value.Date == DateTime.Today ? TodayText : value.ToString(CustomFormat);
            TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            if (BorderStyle != BorderStyle.None)
            {
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, ForeColor, ButtonBorderStyle.Solid);
            }
            base.OnPaint(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (Form popup = new Form())
            {
                MonthCalendar calendar = new MonthCalendar();
                Button today = new Button();
                calendar.MaxSelectionCount = 1;
                // Mono's calendar leaves out a day number whose line is taller than Font.Height,
                // so the field's font is made smaller until a line fits.
                Font font = Font;
                using (Graphics g = CreateGraphics())
                {
                    while (font.Size > 6 && g.MeasureString("30", font).Height > font.Height)
                    {
                        font = new Font(font.FontFamily, font.Size - 0.25f, font.Style);
                    }
                }
                calendar.Font = font;
                calendar.SetDate(value);
                if (!BackColorOfCalendar.IsEmpty) calendar.TitleBackColor = BackColorOfCalendar;
                if (!DefaultTextColor.IsEmpty) calendar.ForeColor = DefaultTextColor;
                if (!ActualItemForeColor.IsEmpty) calendar.TitleForeColor = ActualItemForeColor;
                calendar.Location = new Point(4, 4);
                calendar.DateSelected += delegate(object sender, DateRangeEventArgs args) { Value = args.Start; popup.Close(); };
                today.Text = TodayText;
                today.BackColor = calendar.BackColor;
                today.ForeColor = calendar.ForeColor;
                today.Location = new Point(4, calendar.Bottom + 4);
                today.Width = calendar.Width;
                today.Click += delegate { Value = DateTime.Today; popup.Close(); };
                popup.Text = value.ToString(RollersCustomDateFormat ?? CustomFormat);
                if (!CalendarColorWindowFrame.IsEmpty) popup.BackColor = CalendarColorWindowFrame;
                popup.StartPosition = FormStartPosition.Manual;
                popup.Location = PointToScreen(new Point(0, Height));
                popup.ClientSize = new Size(calendar.Width + 8, today.Bottom + 4);
                popup.Controls.Add(calendar);
                popup.Controls.Add(today);
                popup.ShowDialog(FindForm());
            }
        }
    }
}
