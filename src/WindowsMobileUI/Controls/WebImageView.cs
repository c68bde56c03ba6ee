/*
 * Shows an image fetched by id through ImageManager. While no image is available it shows a named
 * resource image instead, and it swaps in the real image when the cache manager raises AddNewImage
 * for the same id. Initialize stores the id and layout settings, captures the calling thread's
 * synchronization context and subscribes to that static event; StartLoadingImage or ReloadImage
 * then requests the image. Each image is scaled down to at most imageWidth, optionally centred on
 * the screen, and listeners are told of the height change and the update. Dispose unsubscribes,
 * releases the download state for the id and makes later callbacks do nothing.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Com.Talvivia.BusinessLogic;
using Com.Talvivia.Localization;
using Com.Talvivia.Util;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;

namespace WindowsMobileUI.Controls
{
    public class WebImageView : PictureBox, System.ComponentModel.ISupportInitialize
    {
        public static bool HasShownOfflineModeWarning = false;

        /// <summary>
        /// Shared by every instance: filled by the first successful FetchDefaultCardImage and
        /// returned by later calls.
        /// </summary>
        private static Image defaultCardImage = null;

        private int imageWidth;
        private WebImageType type;
        private String defaultLoadingImage;
        private bool isToCenterTheImage;
        private bool hasPriority = false;
        private SolvaNor.Image imageDB = null;
        private Nullable<long> imageId = null;
        
        private bool isDisposed = false;

        private bool isToLoadImagesFromDbOrHttp = true;

        /// <summary>
        /// The UI thread's context. The device made the window with the control, so Invoke always
        /// worked; here a control not yet shown has no window, and an image that arrives on
        /// another thread is handed over through this context.
        /// </summary>
        private System.Threading.SynchronizationContext uiContext;

        private ImageHeightChangedHandler imageHeightChanged;
        private ImageUpdatedHandler imageUpdated;

        UserDefaults settingsList = new UserDefaults();

        /// <summary>
        /// Loads the resource bitmap by name only while the static cache is empty; any lookup or
        /// cast exception is swallowed, so the result is the cached image or null.
        /// </summary>
        public static Image FetchDefaultCardImage(String defaultLoadingImage)
        {            
            try
            {
                if (defaultCardImage == null)
                {
                    defaultCardImage = (Bitmap)WindowsMobileUI.Properties.Resources.ResourceManager.GetObject(defaultLoadingImage);
                }
            }
            catch (Exception)
            {
            }
            return defaultCardImage;
        }

        public WebImageView()
        {
        }

        public void Initialize(int imageWidth, Nullable<long> id, WebImageType type, bool isToCenterTheImage)
        {
            Initialize(imageWidth, id, type, null, isToCenterTheImage);
        }

        public void Initialize(int imageWidth, Nullable<long> id, WebImageType type, SolvaNor.Image selectedImage, bool isToCenterTheImage)
        {
            // Subscribes to the static cache event. Each call adds one subscription and Dispose
            // removes one, so this runs once per control, before StartLoadingImage.
            ImageCacheManagerAbstract.AddNewImage += new ImageCacheManagerAbstract.AddNewImageHandler(SetNewImage);
            // Captured on the calling thread, so Initialize must run on the UI thread for
            // SetNewImage to hand images over to it.
            this.uiContext = System.Threading.SynchronizationContext.Current;
            this.imageId = id;
            this.type = type;
            this.imageWidth = imageWidth;
            this.imageDB = selectedImage;
            this.isToCenterTheImage = isToCenterTheImage;
        }

        public void StartLoadingImage()
        {
            StartLoadingImage(null);
        }

        /// <summary>
        /// Asks ImageManager for the image, passing the control's current width rather than
        /// imageWidth. If nothing comes back it shows the named fallback; a real image is resized,
        /// centred and announced through ImageUpdated.
        /// </summary>
        public void StartLoadingImage(String defaultLoadingImage)
        {
            this.defaultLoadingImage = defaultLoadingImage;
            if (imageId.HasValue)
            {
                Image = ImageManager.GetImage(imageId.Value, Size.Width, HasPriority, type, isToLoadImagesFromDbOrHttp);
            }
            // Also reached when there is no id: any image already set is kept and resized.
            if (Image == null)
            {
                SetDefaultLoadingImage(this.defaultLoadingImage);
            }
            else
            {
                ResizeImageViewWhenNeeded();
                if (imageUpdated != null)
                {
                    imageUpdated();
                }
            }
        }

        /// <summary>
        /// A null or empty name leaves the current image untouched. The fallback is sized and
        /// centred but raises no height or update event.
        /// </summary>
        private void SetDefaultLoadingImage(String defaultLoadingImage)
        {
            if ((!String.IsNullOrEmpty(defaultLoadingImage)))
            {
                try
                {
                    Image = FetchDefaultCardImage(defaultLoadingImage);
                    ResizeImageToFitImageWidth();
                    CenterTheImage();
                }
                catch (Exception) {}
            }
        }

        private delegate void SetNewImageHandlerCallBack(ImageUI newImageUI);
        private delegate void StopAndSetWebImageFromUrlHandlerCallBack(System.Drawing.Image imageDownload);

        /// <summary>
        /// Handler for the static AddNewImage event, which may fire for any key on any thread. Only
        /// the key matching this control's id is accepted, and nothing is accepted after disposal.
        /// </summary>
        private void SetNewImage(long key, ImageUI newImageUI)
        {
            try
            {
                if ((imageId.HasValue) && (imageId.Value == key) && (!isDisposed))
                {
                    // With a window handle, Invoke marshals the call to the handle's thread.
                    // Without one, the captured context is used, and a call already on that
                    // context runs directly.
                    if (InvokeRequired)
                    {
                        SetNewImageHandlerCallBack d = SetNewImageAbstract;
                        Invoke(d, new object[] { newImageUI });
                    }
                    else if (uiContext != null && System.Threading.SynchronizationContext.Current != uiContext)
                    {
                        uiContext.Send(delegate { SetNewImageAbstract(newImageUI); }, null);
                    }
                    else
                    {
                        SetNewImageAbstract(newImageUI);
                    }
                }
            }
            catch (Exception) { }   
        }

        public delegate void ImageHeightChangedHandler(int heightDiff);
        public event ImageHeightChangedHandler ImageHeightChanged
        {
            // Synchronized accessors lock on this instance, so subscriptions made from several
            // threads do not lose updates to the delegate field.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                imageHeightChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                imageHeightChanged -= value;
            }
        }

        public delegate void ImageUpdatedHandler();
        public event ImageUpdatedHandler ImageUpdated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                imageUpdated += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                imageUpdated -= value;
            }
        }

        /// <summary>
        /// A null ImageUI still resizes and reports the height, but ImageUpdated is raised only
        /// when an image was actually set.
        /// </summary>
        private void SetNewImageAbstract(ImageUI newImageUI)
        {
            if (newImageUI != null)
            {
                this.Image = newImageUI.Image;
            }

            ResizeImageViewWhenNeeded();
            if ((newImageUI != null) && (imageUpdated != null))
            {
                imageUpdated();
            }
        }

        /// <summary>
        /// Raises ImageHeightChanged with the change in height (negative when it shrinks) and makes
        /// the control visible, which undoes the hiding done by ReloadImage or ShowImageSpinner.
        /// With no image it reports 0, and exceptions from listeners or layout are swallowed.
        /// </summary>
        private void ResizeImageViewWhenNeeded()
        {
            try
            {
                if (Image != null)
                {
                    int sizeDiff = ResizeImageToFitImageWidth();
                    CenterTheImage();
                
                    if (imageHeightChanged != null)
                    {
                        imageHeightChanged(sizeDiff);
                    }

                    Visible = true;
                }

                if ((Image == null) && (imageHeightChanged != null))
                {
                    imageHeightChanged(0);
                }
            }
            catch (Exception) {}
        }

        /// <summary>
        /// Returns the new height minus the old control height. Example: imageWidth 200, image
        /// 400x300, control 100 high: the ratio 0.5 gives 200x150 and a result of 50. An image no
        /// wider than imageWidth keeps its natural size and is never scaled up.
        /// </summary>
        public int ResizeImageToFitImageWidth()
        {
            int sizeDiff = 0;

            if (Image != null)
            {
                int height = Image.Size.Height;
                int width = Image.Size.Width;

                if (Image.Size.Width > imageWidth)
                {
                    float ratio = (float)imageWidth / (float)Image.Size.Width; //use the width desired as widthmax    
                    height = (int)(ratio * Image.Size.Height); //Adjust the height to suit the fixed width
                    width = imageWidth;
                }

                sizeDiff = height - this.Size.Height;
                this.Size = new Size(width, height);
            }

            return sizeDiff;
        }

        /// <summary>
        /// Uses the primary screen's working area, not the parent's width, and changes only X. With
        /// screen width 240 and control width 200, x is 20.
        /// </summary>
        public void CenterTheImage()
        {
            if (isToCenterTheImage)
            {
                int screenWidth = GetScreenWorkingAreaWidth();
                int x = (screenWidth / 2) - (this.Size.Width / 2);
                this.Location = new Point(x, this.Location.Y);
            }
        }

        /// <summary>
        /// Loads the database row without its blob on first access by id and keeps it until
        /// ReloadImage clears it. It is null when neither an id nor a preloaded image was given.
        /// </summary>
        public SolvaNor.Image ImageDB
        {
            get
            {
                if ((imageDB == null) && imageId.HasValue)
                {
                    imageDB = SolvaNor.Image.GetImageByIdWithoutBlob(imageId.Value);
                }

                return imageDB;
            }
        }

        public int ImageWidth
        {
            get
            {
                return imageWidth;
            }
            set
            {
                imageWidth = value;
            }
        }

        public bool HasPriority
        {
            get
            {
                return hasPriority;
            }
            set
            {
                hasPriority = value;
            }
        }

        /// <summary>
        /// Clears the image, the cached database row and visibility, then reloads with the last
        /// fallback name. Later AddNewImage callbacks are matched against the new id.
        /// </summary>
        public void ReloadImage(Nullable<long> imageId)
        {
            this.imageId = imageId;
            this.Image = null;
            imageDB = null;
            this.Visible = false;
            StartLoadingImage(defaultLoadingImage);
        }

        private void StartIndicatorView()
        {
        }

        /// <summary>
        /// Only hides the control; ResizeImageViewWhenNeeded shows it again when an image is set.
        /// </summary>
        public void ShowImageSpinner()
        {
            this.Visible = false;

            StartIndicatorView();
        }

        public void StopImageSpinner()
        {
            DisposeSpinnerIndicatorView(); 
        }

        public bool IsToLoadImagesFromDbOrHttp
        {
            get
            {
                return isToLoadImagesFromDbOrHttp;
            }
            set
            {
                isToLoadImagesFromDbOrHttp = value;
            }
        }

        public int GetScreenWorkingAreaWidth()
        {
            return Screen.PrimaryScreen.WorkingArea.Width;
        }

        #region IDispose Methods
        /// <summary>
        /// Runs the cleanup once. Unsubscribing stops the static event from keeping this control
        /// alive, and both isDisposed and the cleared id make late callbacks do nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (!isDisposed))
            {
                // A new delegate over the same target and method compares equal, so this removes
                // the subscription added in Initialize.
                ImageCacheManagerAbstract.AddNewImage -= new ImageCacheManagerAbstract.AddNewImageHandler(SetNewImage); 
                if (imageId.HasValue)
                {
                    ImageCacheManagerAbstract.DisposeImageDownloadState(imageId.Value);
                }
                isDisposed = true;

                DisposeSpinnerIndicatorView();

                imageId = null;
                Image = null;
                imageHeightChanged = null;
            }

            base.Dispose(disposing);
        }

        void DisposeSpinnerIndicatorView()
        {
        }

        #endregion

        #region ISupportInitialize Members

        public void BeginInit()
        {

        }

        public void EndInit()
        {
         
        }
        #endregion
    }
}
