/*
 * Shows an image in a WebImageView above a localized message label, and reports a tap on either
 * the image or the bare background through ImageClickedEvent. After InitializeFullScreenImage has
 * run, each resize refits the image to the screen's working-area width and centres it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SolvaNor;
using Com.Talvivia.BusinessLogic;
using Com.Talvivia.Localization;


namespace WindowsMobileUI.Controls
{
    public partial class FullScreenImageViewUserControl : UserControl
    {

        public delegate void ImageClickedEventHandler();
        public event ImageClickedEventHandler ImageClickedEvent;


        public FullScreenImageViewUserControl()
        {
            InitializeComponent();
            InitializeBarcodeMessage();
        }


        void InitializeBarcodeMessage()
        {
            barcodeMessageLabel.Font = global::WindowsMobileUI.Style.AppStyle.GetArial8();
            barcodeMessageLabel.Text = Localize.LocalizeString("com.talvivia.BarcodeFullScreen.STRING");
        }

        public void InitializeFullScreenImage(WebImageType type, long imageId, SolvaNor.Image image)
        {
            // The view's current width, 300 from the designer unless it has been resized, is the
            // starting image width; OnResize later replaces it with the screen width.
            webImageView.Initialize(webImageView.Size.Width, imageId, type, image, true);
            webImageView.StartLoadingImage();
            // Set only after loading starts, so resizes during construction, such as the designer
            // setting Size, do not refit an image that is not there yet.
            hasInitiated = true;
        }


        void WebImageView_Click(object sender, EventArgs e)
        {
            if (ImageClickedEvent != null)
                ImageClickedEvent();
        }

        void FullScreenImageViewUserControl_Click(object sender,EventArgs e)
        {
            // Does the same as the image click, so a tap anywhere on the control reaches
            // subscribers; with no subscriber, the tap is ignored.
            if (ImageClickedEvent != null)
                ImageClickedEvent();
        }


        bool hasInitiated = false;

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if(hasInitiated)
                ScreenOrientationChanged();
        }

        void ScreenOrientationChanged()
        {
            // Order matters: set the width first, then rescale the image to it, then centre the
            // rescaled image.
            this.webImageView.ImageWidth = GetScreenWorkingAreaWidth();
            this.webImageView.ResizeImageToFitImageWidth(); 
            this.webImageView.CenterTheImage();
        }

        public int GetScreenWorkingAreaWidth()
        {
            return Screen.PrimaryScreen.WorkingArea.Width;
        }


        int GetScreenWorkingAreaHeight()
        {
            return (Screen.PrimaryScreen.WorkingArea.Height - Screen.PrimaryScreen.WorkingArea.Y);
        }



    }
}
