using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using SolvaNor;
using Com.Talvivia.Localization;
using Com.Talvivia.Util;
using System.Threading;
using System.Runtime.CompilerServices;
using Resco.Controls.MessageBox;

namespace Com.Talvivia.BusinessLogic
{
    /// <summary>
    /// Empty base type; all behaviour lives in the derived image cache classes.
    /// </summary>
    public class NativeImageCacheManager
    {
        public NativeImageCacheManager()
        {

        }
    }

    /// <summary>
    /// Image cache with three stores: a permanent FIFO cache, a temporary dictionary, and a
    /// pending-write dictionary flushed to the database. Downloads run one at a time; the others
    /// wait in imagesToBeDownload.
    /// </summary>
    public abstract class ImageCacheManagerAbstract : NativeImageCacheManager
    {
        // global cache
        protected DictionaryFIFO imagesCacheDictionary;
        protected object imagesCacheLock = new object();

        // temporary cache
        protected Dictionary<long, ImageUI> temporaryImagesDictionary;
        protected object temporaryImagesLock = new object();

        // images to be stored to db
        private Dictionary<long, SolvaNor.Image> downloadImagesDictionary = new Dictionary<long, SolvaNor.Image>();
        private object downloadImagesLock = new object();

        // images to be downloaded stack and TERNARY variable with image being downloaded
        protected Dictionary<long, ImageState> imagesToBeDownload = new Dictionary<long, ImageState>();
        /// <summary>
        /// Id of the image now downloading; null means no download is running and the next request
        /// may start at once.
        /// </summary>
        protected long? imageBeingDownload = null;
        protected object imagesToBeDownloadLock = new object();

        protected ImageCacheManagerAbstract()
        {
        }

        /// <summary>
        /// Lazily created singleton; creation in Manager is not locked, so first access from two
        /// threads could create two instances.
        /// </summary>
        protected static ImageManager manager = null;

        //the event that tells us we have a new image in cache
        public delegate void AddNewImageHandler(long key, ImageUI imageUI);
        private static AddNewImageHandler addNewImage;

        protected abstract void ShowOfflineMessage();

        //the abstract downloading mechanism
        protected abstract void StartDownloadingWebImageFromUrlAbstract(ImageState imageState); 

        //the code that reads the blob from DB and puts the image
        protected abstract void LoadAndSetImageFromDB(ImageState imageState);

        // convert blob to UI Image
        protected abstract ImageUI ConvertBlobToImageUI(byte[] imageBlob);

        // persist downloads to DB
        public abstract void PersistDownloadImagesToDB();

        // convert UI Image to blob
        protected abstract byte[] ConvertImageUIToBlob(ImageUI uiImage);

        public static event AddNewImageHandler AddNewImage
        {
            // Synchronized accessors serialize subscribe and unsubscribe on the static handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                addNewImage += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                addNewImage -= value;
            }
        }

        // Manager getter
        protected static ImageManager Manager
        {
            get
            {
                if (manager == null)
                    manager = new ImageManager();
                return manager;
            }
        }

        /// <summary>
        /// Shared across the app so the offline alert is shown at most once per process unless
        /// reset.
        /// </summary>
        public static bool HasShownOfflineModeWarning = false;

        public static void GetTemporaryImageFromUrl(long key, String imageUrl)
        {
            Manager.GetTemporaryImageFromUrlPath(key, imageUrl);
        }

        public static void Remove(int numberOfImages)
        {
            Manager.RemoveImages(numberOfImages);
        }

        public static void PersistDownloadImages()
        {
            Manager.PersistDownloadImagesToDB();
        }

        

        //method that checks if image is in cache
        public static bool IsImageInCache(long key, int width, WebImageType type)
        {
            return Manager.ImageInCache(key, width, type);
        }

        //method that clears the Images dictionary
        public static void ClearImages()
        {
            Manager.Clear();
        }

        // remove just the temoprary images
        public static void ClearTemporaryImages()
        {
            Manager.ClearTemporaryImg();
        }

        public static void RemoveTemporaryImage(long key)
        {
            Manager.RemoveTemporaryImageWithId(key);
        }

        public static void DisposeImageDownloadState(long key)
        {
            Manager.DisposeImageDownloadStateObjects(key);
        }

        public void Clear()
        {
            // Clear drops 20 permanent entries rather than the whole FIFO cache; what Remove(20)
            // removes is decided by DictionaryFIFO.
            RemoveImages(20);
            ClearTemporaryImg();
        }

        public void ClearTemporaryImg()
        {
            lock (temporaryImagesLock)
            {
                if (temporaryImagesDictionary != null)
                {
                    temporaryImagesDictionary.Clear();
                }
            }

        }


        public void RemoveTemporaryImageWithId(long key)
        {
            lock (temporaryImagesLock)
            {
                if (temporaryImagesDictionary != null)
                {
                    temporaryImagesDictionary.Remove(key);
                }
            }
        }

        public void RemoveImages(int numberOfImages)
        {
            lock (imagesCacheLock)
            {
                if (imagesCacheDictionary != null)
                {
                    imagesCacheDictionary.Remove(numberOfImages);
                }
            }
        }

        

        //get image from cache
        public ImageUI Get(long key, int width, bool priority, WebImageType type, bool isToLoadImagesFromDbOrHttp)
        {

            ImageUI img = GetFromCache(key, width, type);
            if (img == null)
            {
                // if image is not in cache, load it from data base
                if (isToLoadImagesFromDbOrHttp)
                    GetImageFromDBOrWeb(key, width, priority, type);
            }

            return img;
        }

        public bool ImageInCache(long key, int width, WebImageType type)
        {
            return GetFromCache(key, width, type) != null;
        }

        private ImageUI GetFromCache(long key, int width, WebImageType type)
        {
            ImageUI img = null;
            switch (type)
            {
                case WebImageType.Permanent:
                    lock (imagesCacheLock)
                    {
                        // Reads through the static manager rather than this instance, so the
                        // singleton's dictionaries are used.
                        if (manager.imagesCacheDictionary != null && manager.imagesCacheDictionary.ContainsKey(key))
                        {
                            img = manager.imagesCacheDictionary.Get(key, width);
                        }
                    }
                    break;
                case WebImageType.Temporary:
                    lock (temporaryImagesLock)
                    {
                        if (manager.temporaryImagesDictionary != null && manager.temporaryImagesDictionary.ContainsKey(key))
                        {
                            img = manager.temporaryImagesDictionary[key];
                        }
                    }
                    break;
            }
            return img;
        }

        public void GetTemporaryImageFromUrlPath(long key, String imageUrl)
        {
            // Uses the stored row when the id exists, else a new row built from the URL under the
            // caller's key; either way the URL passed in replaces the stored one.
            SolvaNor.Image image = SolvaNor.Image.GetImageById(key);
            if (image == null)
                image = new SolvaNor.Image(imageUrl);
            if (image != null)
            {
                image.imageId = key;
                image.imageUrl = imageUrl;
                ImageCache cache = new ImageCache();
                // The false argument appears to keep temporary images out of the memory cache in
                // SetNewImage.
                ImageState imageState = new ImageState(image, cache, WebImageType.Temporary, false);
                LoadWebImageFromUrl(imageState);
            }
        }

        //get the image from db or http
        private void GetImageFromDBOrWeb(long key, int width, bool priority, WebImageType type)
        {
            {
                SolvaNor.Image image = SolvaNor.Image.GetImageById(key);

                if (image != null)
                {
                    ImageCache cache = new ImageCache(width, priority);
                    ImageState imageState = new ImageState(image, cache, type);
                    // if there is a new defined image url or if the image blob from the cache is empty, load image from web
                    if (IsLoadImageRequiredFromUrl(image))
                    {
                        //if its offline mode, tell the user about that and dont load the image
                        if (CommunicationState.OFFLINE.Equals(Reachability.IsNetworkReachable()))
                        {
                            if (!HasShownOfflineModeWarning)
                            {
                                // Set before the modal alert: the list repaints while it is open
                                // and asks again, so the alert shows only once
                                HasShownOfflineModeWarning = true;
                                ShowOfflineMessage();
                            }
                        }
                        else if (CommunicationState.YES.Equals(Reachability.IsNetworkReachable()))
                            LoadWebImageFromUrl(imageState);
                    }
                    // else if the cache is empty and image is present in the local db, take the image from db
                    else if (IsImageInLocalCache(image))
                    {
                        // The stored blob is decoded on a pool thread so the caller is not
                        // blocked.
                        ThreadPool.QueueUserWorkItem(new WaitCallback(LoadAndSetImageFromDB), imageState);
                    }
                }
            }
        }

        

        //boolean method that checks if the image is to be downloaded from the web
        private bool IsLoadImageRequiredFromUrl(SolvaNor.Image image)
        {
            return (image.imageForceUpdateImageFromServer || image.imageBlob == null) && !String.IsNullOrEmpty(image.imageUrl);
        }

        //boolean method that checks if the image is in the local db cache
        private bool IsImageInLocalCache(SolvaNor.Image image)
        {
            return image != null && image.imageBlob != null;
        }

        #region image downloading manager

        // method to check if other images are in current downloads
        // if there is a download already happening, put this current web address in a list of images to be downloaded
        private void LoadWebImageFromUrl(ImageState imageState)
        {
            lock (imagesToBeDownloadLock)
            {
                // Only one download runs at a time. Others are queued by id and a repeated request
                // for a queued id is dropped.
                if (imageBeingDownload != null)
                {
                    if (!imagesToBeDownload.ContainsKey(imageState.ImageDB.Id))
                        imagesToBeDownload.Add(imageState.ImageDB.Id, imageState);
                    return;
                }
                imageBeingDownload = imageState.ImageDB.Id;
            }
            StartDownloadingWebImageFromUrl(imageState);
        }

        // download from web, specific for platform
        protected void StartDownloadingWebImageFromUrl(ImageState imageState)
        {
            // Exceptions from starting the download are swallowed. When nothing was started (no
            // URL, or starting failed), the active id is released and the next queued image goes.
            if (!String.IsNullOrEmpty(imageState.ImageDB.imageUrl))
            {
                try
                {
                    StartDownloadingWebImageFromUrlAbstract(imageState);
                    return;
                }
                catch (Exception)
                {
                }
            }
            RemoveImageFromImagesToBeDownload(imageState.ImageDB.Id);
            StartDownloadingNextImageInStack();
        }

        // take next image to be downloaded from list
        protected void StartDownloadingNextImageInStack()
        {
            lock (imagesToBeDownloadLock)
            {
                if (imagesToBeDownload.Count > 0)
                {
                    // Takes the first key in dictionary order. That order is not guaranteed to be
                    // request order.
                    IEnumerator e = imagesToBeDownload.Keys.GetEnumerator();
                    long? imageStateKey = null;
                    while (e.MoveNext())
                    {
                        imageStateKey = e.Current as long?;
                        break;
                    }
                    if (imageStateKey != null)
                    {
                        ImageState nextImageState = imagesToBeDownload[(long)imageStateKey];
                        // The chosen entry stays in the queue until
                        // DisposeImageDownloadStateObjects removes it after its download.
                        imageBeingDownload = nextImageState.ImageDB.Id;
                        // sleep a little bit and then proceed
                        Thread.Sleep(GlobalApplicationConstants.TimeToStartDownloadingNextImageInMiliSeconds);
                        StartDownloadingWebImageFromUrl(nextImageState);
                    }

                }
                else
                {
                    // clear reference becouse all images are downloaded
                    imageBeingDownload = null;
                }
            }
        }

        // use this to remove image from list
        protected void RemoveImageFromImagesToBeDownload(long key)
        {
            lock (imagesToBeDownloadLock)
            {

                if (imagesToBeDownload.ContainsKey(key))
                {
                    imagesToBeDownload.Remove(key);
                }
                // Clearing the active id lets the next LoadWebImageFromUrl start immediately
                // instead of queuing.
                if (imageBeingDownload != null && ((long)imageBeingDownload) == key)
                    imageBeingDownload = null;
            }
        }

        #endregion

        #region converting and decoding image from or to DB

        //the code that reads the blob from DB and puts the image
        private void LoadAndSetImageFromDB(object imageState)
        {
            LoadAndSetImageFromDB(imageState as ImageState);
        }

        protected void LoadAndSetImageFromDBAbstract(ImageState imageState)
        {
            if (imageState != null && imageState.ImageDB != null)
            {
                // Assumes the blob is non-null; GetImageFromDBOrWeb only queues this when the blob
                // exists.
                ImageUI convertedImage = ConvertBlobToImageUI(imageState.ImageDB.imageBlob);
                imageState.ImageCache.Value = convertedImage;
                // false: the image came from the database, so it is not written back.
                SetNewImage(imageState, false);
            }
        }

        #endregion

        #region store to memory cache and db

        public void SetNewImage(ImageState imageState, bool isToStoreInLocalDB)
        {
            try
            {
                // The subscriber is notified even when the image is not kept in memory, and also
                // when Value is null.
                if (imageState.ImageCache.Value != null && imageState.IsToStoreImageInMemory)
                {
                    SetImageToMemoryCache(imageState, isToStoreInLocalDB);
                }


                if (addNewImage != null)
                    addNewImage(imageState.ImageDB.Id, imageState.ImageCache.Value);

            }
            catch (Exception)
            {
            }
        }

        private void SetImageToMemoryCache(ImageState imageState, bool isToStoreInLocalDB)
        {
            if (imageState != null && imageState.ImageCache != null && imageState.ImageCache.Value != null)
            {
                if (isToStoreInLocalDB)
                {
                    lock (downloadImagesLock)
                    {
                        // if image is already downnloaded and existing in downloadImagesDictionary then its blob is already changed
                        // and must not be changed because then it will be serialized into DB - than we lose all other information
                        // about size of the image
                        if (!downloadImagesDictionary.ContainsKey(imageState.ImageDB.Id))
                        {
                            // cache converted

                            byte[] imageBlob = ConvertImageUIToBlob(imageState.ImageCache.Value);

                            // blob array converted
                            if (imageBlob != null)
                            {
                                imageState.ImageDB.imageBlob = imageBlob;
                                // Clears the force flag so the next lookup uses the stored blob
                                // instead of downloading again.
                                imageState.ImageDB.imageForceUpdateImageFromServer = false;
                                // new image to be updated in db
                                downloadImagesDictionary.Add(imageState.ImageDB.Id, imageState.ImageDB);
                            }
                        }
                    }
                }

                switch (imageState.Type)
                {
                    case WebImageType.Permanent:
                        lock (imagesCacheLock)
                        {
                            // store to the normal dictionary
                            if (manager.imagesCacheDictionary == null)
                                manager.imagesCacheDictionary = new DictionaryFIFO();

                            if (manager.imagesCacheDictionary != null)
                            {
                                // The image is resized to the requested width before caching; the
                                // blob was taken before this, so the database keeps the full
                                // image.
                                imageState.ImageCache.Resize();
                                manager.imagesCacheDictionary.Add(imageState.ImageDB.Id, imageState.ImageCache);
                            }
                        }
                        break;
                    case WebImageType.Temporary:
                        lock (temporaryImagesLock)
                        {
                            if (manager.temporaryImagesDictionary == null)
                                manager.temporaryImagesDictionary = new Dictionary<long, ImageUI>();

                            if (manager.temporaryImagesDictionary != null)
                            {
                                // An existing temporary entry is kept; a newer download for the
                                // same id is not stored.
                                if (!manager.temporaryImagesDictionary.ContainsKey(imageState.ImageDB.Id))
                                    manager.temporaryImagesDictionary.Add(imageState.ImageDB.Id, imageState.ImageCache.Value);
                            }
                        }
                        break;
                }

                // store new images in databas
                if (isToStoreInLocalDB)
                {
                    // BLOCKER OBJECT
                    lock (downloadImagesLock)
                    {
                        // create thread for saving all images down
                        if (downloadImagesDictionary.Count == GlobalApplicationConstants.MaxNumberOfOrmImagesKeepedInCache)
                        {

                            new System.Threading.Thread(PersistDownloadImagesToDB).Start();
                        }
                    }
                }
            }
        }

        protected void PersistDownloadImagesToDBAbstract()
        {
            lock (downloadImagesLock)
            {
                // count only valied objects
                SolvaNor.Image[] persistDownloadImages = new SolvaNor.Image[downloadImagesDictionary.Count];
                IDictionaryEnumerator e = downloadImagesDictionary.GetEnumerator();
                // move forward in array (only count the valied objects)
                int index = 0;
                while (e.MoveNext())
                {
                    SolvaNor.Image image = e.Value as SolvaNor.Image;
                    if (image != null && image.imageBlob!=null)
                    {
                        persistDownloadImages[index] = image;
                        index++;
                    }
                }
                if (persistDownloadImages.Length > 0)
                {
                    SolvaNor.Image.UpdateImages(persistDownloadImages);
                }
                // clear settings
                downloadImagesDictionary.Clear();
            }
        }
        #endregion
    }


    public class ImageManager : ImageCacheManagerAbstract
    {
        #region commons

        /*
         * this is the main method to get an image
         * width is for proper resize needed for better looks
         * key is key of image in db
         * priority if image needs to be downloaded now
         * type of image is permanent or temporary
         * type of image is permanent or temporary -> the images in temporary are not stored to memory
         */
        public static System.Drawing.Image GetImage(long key, int width, bool priority, WebImageType type, bool isToLoadImagesFromDbOrHttp)
        {
            ImageUI img = Manager.Get(key, width, priority, type, isToLoadImagesFromDbOrHttp);
            if (img != null)
                return img.Image;
            else
                return null;
        }

        #endregion


        #region overriden methods

        // get image from HTTP
        protected override void StartDownloadingWebImageFromUrlAbstract(ImageState imageState)
        {
            if (!String.IsNullOrEmpty(imageState.ImageDB.imageUrl))
            {
                // Downloads run on the thread pool; StartWebImageDownloadFromUrl starts the next
                // queued image when it finishes.
                System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(StartWebImageDownloadFromUrl), imageState);
            }
        }

        private void StartWebImageDownloadFromUrl(object imageState)
        {
            StartWebImageDownloadFromUrl(imageState as ImageState);
        }

        #region image download state data structure

        // this is a data structure that holds image download states with the aim of removing the object after the image downloading
        // is finished, also on the screen from which the image download state was canceled
        class ImageDownloadState
        {
            public bool IsDisposed
            {
                get;
                set;
            }

            public HttpWebRequest HttpRequest
            {
                get;
                set;
            }

            public bool HasStartedInternetActivity
            {
                get;
                set;
            }

            public ImageDownloadState(HttpWebRequest httpRequest, bool hasStartedInternetActivity)
            {
                // this flag should be set to true before the downloading download is finished on the separate tread, but still on bg thread,
                // in order to not set the image to UI if the screen is no longer present, after downloading the image from web that was 
                // canceled explicitly by the user
                IsDisposed = false;
                HttpRequest = httpRequest;
                HasStartedInternetActivity = hasStartedInternetActivity;
            }
        }


        // this is the data structure where the images download states are added 
        private Dictionary<long, ImageDownloadState> imagesDownloadStateObjectsDictionary = new Dictionary<long, ImageDownloadState>();
        private Object imagesDownloadStateObjectsLock = new Object();

        /// <summary>
        /// Safe to call for ids with no state; it still clears the id from the download queue and
        /// the active slot.
        /// </summary>
        public void DisposeImageDownloadStateObjects(long key)
        {
            lock (imagesDownloadStateObjectsLock)
            {
                if (imagesDownloadStateObjectsDictionary.ContainsKey(key))
                {
                    if (imagesDownloadStateObjectsDictionary[key].HasStartedInternetActivity)
                    {
                        // Balances the StartInternetActivity call made when the download began,
                        // once only.
                        Reachability.StopInternetActivity();
                        imagesDownloadStateObjectsDictionary[key].HasStartedInternetActivity = false;
                    }
                    imagesDownloadStateObjectsDictionary[key].IsDisposed = true;
                    DisposeHttpRequest(imagesDownloadStateObjectsDictionary[key].HttpRequest);
                    imagesDownloadStateObjectsDictionary.Remove(key);
                }
            }

            // remove from list
            RemoveImageFromImagesToBeDownload(key);
        }

        private void DisposeHttpRequest(HttpWebRequest request)
        {
            if (request != null)
            {
                request.Abort();
                // to be garbage collected
                request = null;
            }
        }

        #endregion image download state data structure

        private void StartWebImageDownloadFromUrl(ImageState imageState)
        {
            ImageDownloadState imageDownloadState = null;
            HttpWebResponse httpResponse = null;
            try
            {
                Reachability.StartInternetActivity();
                Uri uri = new Uri(imageState.ImageDB.imageUrl, UriKind.Absolute);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                request.Method = WebRequestMethods.Http.Get;
                // Empty proxy: requests go direct and ignore any system proxy.
                request.Proxy = GlobalProxySelection.GetEmptyWebProxy();


                imageDownloadState = new ImageDownloadState(request, true);

                lock (imagesDownloadStateObjectsLock)
                {
                    // An id that already has state keeps the older entry, so disposing cancels the
                    // first request, not this one.
                    if (!imagesDownloadStateObjectsDictionary.ContainsKey(imageState.ImageDB.Id))
                        imagesDownloadStateObjectsDictionary.Add(imageState.ImageDB.Id, imageDownloadState);
                }

                httpResponse = (HttpWebResponse)request.GetResponse();

                // if the image is explicitly canceled, do not set it to the cache so it can be shown on the screen uselessly
                if (!imageDownloadState.IsDisposed)
                {
                    // Read stream from response.
                    Stream stream = httpResponse.GetResponseStream();
                    // take image from stream http:
                    // the content length may be unknown (-1), so the buffer grows with the data actually received
                    byte[] buffer;
                    long expectedLength = httpResponse.ContentLength;
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        byte[] chunk = new byte[4096];
                        // With a known length, reads stop at that length; with -1 they run until
                        // the stream ends. For example, a 10000-byte image is read as 4096, 4096
                        // and 1808 bytes.
                        while (expectedLength < 0 || memoryStream.Length < expectedLength)
                        {
                            int count = chunk.Length;
                            if (expectedLength >= 0)
                                count = (int)Math.Min((long)chunk.Length, expectedLength - memoryStream.Length);
                            int read = stream.Read(chunk, 0, count);
                            if (read <= 0)
                                break;
                            memoryStream.Write(chunk, 0, read);
                        }
                        buffer = memoryStream.ToArray();
                    }

                    stream.Close();
                    stream.Dispose();
                    httpResponse.Close();

                    // convert image
                    System.Drawing.Image img = ConvertUtils.ConvertByteArrayToImage(buffer);
                    if (img != null)
                    {
                        imageState.ImageCache.Value = new ImageUI(img);
                        SetNewImage(imageState, true);
                    }

                    //clean up
                    DisposeImageDownloadStateObjects(imageState.ImageDB.Id);
                    // Dispose has already cleared the active id; this takes the next queued image
                    // or marks the downloader idle.
                    StartDownloadingNextImageInStack();
                }
            }
            catch (Exception)
            {
                // A failed download (error status, timeout, dropped connection) ends like a
                // finished one: activity stopped, active id cleared, next queued image started.
                // A download cancelled through DisposeImageDownloadStateObjects is already cleaned.
                if (imageDownloadState != null && !imageDownloadState.IsDisposed)
                {
                    DisposeImageDownloadStateObjects(imageState.ImageDB.Id);
                    StartDownloadingNextImageInStack();
                }
            }
            finally
            {
                // closes the response stream too, also when reading failed or the download was cancelled
                if (httpResponse != null)
                    httpResponse.Close();
            }
        }


        protected override void LoadAndSetImageFromDB(ImageState imageState)
        {
            LoadAndSetImageFromDBAbstract(imageState);
        }

        protected override ImageUI ConvertBlobToImageUI(byte[] imageBlob)
        {
            // A blob that does not decode still yields an ImageUI, wrapping whatever the converter
            // returns.
            return new ImageUI(ConvertUtils.ConvertByteArrayToImage(imageBlob));
        }

        public override void PersistDownloadImagesToDB()
        {
            PersistDownloadImagesToDBAbstract();
        }

        protected override byte[] ConvertImageUIToBlob(ImageUI uiImage)
        {
            byte[] imageBlob = null;
            if (uiImage != null)
            {
                System.Drawing.Image img = uiImage.Image;
                if (img != null)
                {
                    imageBlob = ConvertUtils.ConvertImageToByteArray(img);
                }
            }
            return imageBlob;
        }

        protected override void ShowOfflineMessage()
        {
            // SHOW WARNING FOR THE FIRST TIME
            // GLOBAL OFFLINE WARNING MESSAGE           
            MessageBoxEx.Show(Localize.LocalizeString("com.talvivia.OfflineMode.AlertTitle.STRING") +
                ": " + Localize.LocalizeString("com.talvivia.OfflineMode.AlertMessageImages.STRING"));
        }
        #endregion
    }
}
