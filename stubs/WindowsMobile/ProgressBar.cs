// Stands in for Resco MobileForms' ProgressBar (namespace Resco.Controls.ProgressBar): a bar
// whose marquee block moves across it once StartMarquee is called. Only the members the
// program uses are here, built on Windows Forms.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Resco.Controls.ProgressBar
{
    /// <summary>Image fills the bar with ForeColor (no image is given); Gradient with BarGradientColor.</summary>
    public enum ProgressBarBarFillStyle { Image, Gradient }

    /// <summary>Continuous shows no moving block; MarqueeCycle moves one round and round.</summary>
    public enum ProgressBarBarStyle { Continuous, MarqueeCycle }

    public enum ProgressBarBorderStyle { None, FixedSingle }

    public enum ProgressBarMarqueeStyle { LeftToRight, RightToLeft }

    public enum FillDirection { LeftToRight, TopToBottom }

    /// <summary>
    /// A gradient from a start to an end colour; the four-colour form goes start to middle1 up to
    /// the first percentage of the way and middle2 to end from the second.
    /// </summary>
    public class GradientColor
    {
        private readonly Color[] colors;
        private readonly float[] positions;
        private readonly FillDirection fillDirection;

        public GradientColor(Color startColor, Color endColor)
            : this(startColor, startColor, endColor, endColor, 0, 100, FillDirection.LeftToRight)
        {
        }

        public GradientColor(Color startColor, Color middleColor1, Color middleColor2, Color endColor, int middle1Percent, int middle2Percent, FillDirection fillDirection)
        {
            colors = new Color[] { startColor, middleColor1, middleColor2, endColor };
            positions = new float[] { 0f, middle1Percent / 100f, middle2Percent / 100f, 1f };
            this.fillDirection = fillDirection;
        }

        internal void Fill(Graphics g, Rectangle bounds)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0) return;
            LinearGradientMode mode = fillDirection == FillDirection.TopToBottom ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;
            using (LinearGradientBrush brush = new LinearGradientBrush(bounds, colors[0], colors[3], mode))
            {
                ColorBlend blend = new ColorBlend();
                blend.Colors = colors;
                blend.Positions = positions;
                brush.InterpolationColors = blend;
                g.FillRectangle(brush, bounds);
            }
        }
    }

    public class ProgressBar : Control
    {
        private readonly Timer timer = new Timer();
        private int marqueePosition;

        public ProgressBar()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            BorderStyle = ProgressBarBorderStyle.FixedSingle;
            MarqueeWidth = 20;
            Step = 10;
            timer.Interval = 100;
            timer.Tick += delegate { MoveMarquee(); };
        }

        public GradientColor BackgroundGradientColor { get; set; }
        public ProgressBarBarFillStyle BarFillStyle { get; set; }
        public GradientColor BarGradientColor { get; set; }
        public ProgressBarBarStyle BarStyle { get; set; }
        public ProgressBarBorderStyle BorderStyle { get; set; }
        public ProgressBarMarqueeStyle MarqueeStyle { get; set; }
        public int MarqueeWidth { get; set; }
        /// <summary>Pixels the marquee block moves on each tick.</summary>
        public int Step { get; set; }

        public void StartMarquee()
        {
            marqueePosition = MarqueeStyle == ProgressBarMarqueeStyle.RightToLeft ? Width : -MarqueeWidth;
            timer.Start();
        }

        /// <summary>Moves the block one Step; past the far edge it starts again from the near one.</summary>
        private void MoveMarquee()
        {
            if (MarqueeStyle == ProgressBarMarqueeStyle.RightToLeft)
            {
                marqueePosition -= Step;
                if (marqueePosition + MarqueeWidth <= 0) marqueePosition = Width;
            }
            else
            {
                marqueePosition += Step;
                if (marqueePosition >= Width) marqueePosition = -MarqueeWidth;
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (BackgroundGradientColor != null) BackgroundGradientColor.Fill(g, ClientRectangle);
            else using (Brush brush = new SolidBrush(BackColor)) g.FillRectangle(brush, ClientRectangle);

            if (BarStyle == ProgressBarBarStyle.MarqueeCycle && timer.Enabled)
            {
                Rectangle block = Rectangle.Intersect(ClientRectangle, new Rectangle(marqueePosition, 0, MarqueeWidth, Height));
                if (BarFillStyle == ProgressBarBarFillStyle.Gradient && BarGradientColor != null) BarGradientColor.Fill(g, block);
                else if (!block.IsEmpty) using (Brush brush = new SolidBrush(ForeColor)) g.FillRectangle(brush, block);
            }

            if (BorderStyle == ProgressBarBorderStyle.FixedSingle)
            {
                ControlPaint.DrawBorder(g, ClientRectangle, ForeColor, ButtonBorderStyle.Solid);
            }
            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
