/*
 * Shows one image full screen in a maximized form that closes when the image is tapped. The
 * constructor loads the image into the child control, sets a white background and subscribes to
 * its tap event, which designer Dispose later unsubscribes.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using SolvaNor;
using WindowsMobileUI.Style;
using WindowsMobileUI.Controls;
using Com.Talvivia.BusinessLogic;

namespace WindowsMobileUI.Forms
{
    public partial class FullScreenImageViewForm : Form
    {
        public  FullScreenImageViewForm(WebImageType type, long imageId, SolvaNor.Image image)
        {
            InitializeComponent();
            fullScreenImageViewUserControl.InitializeFullScreenImage(type, imageId, image);
            fullScreenImageViewUserControl.BackColor = AppStyle.GetWhite();
            fullScreenImageViewUserControl.ImageClickedEvent+=FullScreenImageViewUserControl_ImageClickedEvent;
        }
        void FullScreenImageViewUserControl_ImageClickedEvent()
        {
            this.Close();
        }

    }
}
