using SolvaNor;

namespace Com.Talvivia.BusinessLogic
{
    /// <summary>
    /// Groups the database copy of a web image, its in-memory cache and its image type, so one
    /// value can be passed around for a single card image.
    /// </summary>
    public class ImageState {
        /// <summary>
        /// Leaves IsToStoreImageInMemory at true.
        /// </summary>
        public ImageState(Image imageDB, ImageCache imageCache, WebImageType type)
            : this(imageDB, imageCache, type, true) {
        }

        public ImageState(Image imageDB, ImageCache imageCache, WebImageType type, bool isToStoreImageInMemory) {
            this.ImageDB = imageDB;
            this.ImageCache = imageCache;
            this.Type = type;
            this.IsToStoreImageInMemory = isToStoreImageInMemory;
        }

        /// <summary>
        /// Image stored in the mobile DB
        /// It represents the web image stored in DB
        /// </summary>
        public Image ImageDB {
            get;
            set;
        }

        /// <summary>
        /// Tells the type of the image 
        /// Permanent or Temporary
        /// </summary>
        public WebImageType Type {
            get;
            set;
        }

        /// <summary>
        /// Temporary cache memory of the web image located in RAM memory
        /// </summary>
        public ImageCache ImageCache {
            get;
            set;
        }

        public bool IsToStoreImageInMemory {
            get;
            set;
        }
    }
}
