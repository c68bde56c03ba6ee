/*
 * Loading screen: a text label above a progress bar whose marquee animation starts as soon as the
 * control is constructed. Callers only change the text.
 */
using System.Windows.Forms;
using WindowsMobileUI.Style;

namespace WindowsMobileUI.Controls
{
    public partial class LoadingFullScreen : UserControl
     {
        public LoadingFullScreen()
        {
            InitializeComponent();

            BackColor = AppStyle.GetDimGreen();
            loadingText.ForeColor = AppStyle.GetWhite();
            loadingText.Font = AppStyle.GetArial8();

            progressBar.BackColor = AppStyle.GetWhite();
            // Replaces the image fill with a gradient whose four colours are all the same, which
            // draws the bar in one solid colour.
            progressBar.BarFillStyle = Resco.Controls.ProgressBar.ProgressBarBarFillStyle.Gradient;
            progressBar.BarGradientColor = new Resco.Controls.ProgressBar.GradientColor(AppStyle.GetClearBlue(), AppStyle.GetClearBlue(), AppStyle.GetClearBlue(), AppStyle.GetClearBlue(), 50, 50, Resco.Controls.ProgressBar.FillDirection.LeftToRight);
            // The marquee style, direction and step are set before StartMarquee so the animation
            // starts with them. This class never calls a stop.
            progressBar.BarStyle = Resco.Controls.ProgressBar.ProgressBarBarStyle.MarqueeCycle;
            progressBar.BorderStyle = Resco.Controls.ProgressBar.ProgressBarBorderStyle.None;
            progressBar.MarqueeStyle = Resco.Controls.ProgressBar.ProgressBarMarqueeStyle.RightToLeft;
            progressBar.BackgroundGradientColor = new Resco.Controls.ProgressBar.GradientColor(System.Drawing.Color.White, System.Drawing.Color.White);
            progressBar.Step = 10;

            //Start the animation
            progressBar.StartMarquee();
        }

        public void SetLoadingText(string loadingText)
        {
            // Only the label text changes; the progress bar keeps animating.
            this.loadingText.Text = loadingText;
        }
    }
}
