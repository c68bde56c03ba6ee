using System.Collections.Generic;
using Com.Talvivia.BusinessLogic;
using SolvaNor;
using Resco.Controls.AdvancedList;
using System.Drawing;
using System;
using WindowsMobileUI.Style;

namespace WindowsMobileUI.Controls
{
    public class WebImageCell : ImageCell
    {
        private bool isDisposed;
        private bool hasPriority;
        private bool isToLoadImagesFromDbOrHttp;
        /// <summary>
        /// this structure is used to update this cell when an image is downloaded
        /// from the internet and added in the cache. 
        /// The question is why to use a Dictionary and set always to null the value
        /// instead of just using a list of keys?
        /// Because we don't want to download two times the same image so when we get an image we AAALWAYS
        /// remove it from this array.
        /// </summary>
        private Dictionary<long, Object> cardsIdWaitingForImage = new Dictionary<long, object>();

        public WebImageCell() 
            : base() 
        {
            this.isDisposed = false;
            ImageCacheManagerAbstract.AddNewImage += new ImageCacheManagerAbstract.AddNewImageHandler(SetNewImage);
        }

        protected override System.Drawing.Image GetImage(object data)
        {
            CardViewDTO actualCard = data as CardViewDTO;
            Message itemAsMessage = data as Message;
            System.Drawing.Image image = null;
            long? imageKey = null;

            if (actualCard != null)
            {
                imageKey = actualCard.carddefinitionabstractImage;
                if (imageKey.HasValue)
                {
                    image = ImageManager.GetImage(imageKey.Value, this.Size.Width, this.hasPriority, WebImageType.Permanent, this.isToLoadImagesFromDbOrHttp);
                }
            }
            else if (itemAsMessage != null)
            {
                // A message cell shows the thumbnail of its card. With no card, or no image key,
                // the default image is used.
                Card actualCardByItemAsMessage = Card.GetCardById(itemAsMessage.messageCardId);
                if (actualCardByItemAsMessage != null)
                {
                    CardDefinitionAbstract messageCardDefinition = actualCardByItemAsMessage.GetCardDefinitionAbstract();
                    imageKey = messageCardDefinition.carddefinitionabstractImage;
                    if (imageKey.HasValue)
                    {
                        image = ImageManager.GetImage(imageKey.Value, this.Size.Width, this.hasPriority, WebImageType.Permanent, this.isToLoadImagesFromDbOrHttp);
                    }
                }
            }
            if (image != null)
            {
                return image;
            }
            else
            {
                // Only a missed image is remembered, so that SetNewImage refreshes this row once
                // that key arrives. The ContainsKey check stops Add from throwing on a key that is
                // already waiting.
                // Locked because SetNewImage takes keys out on the downloading thread.
                lock (this.cardsIdWaitingForImage)
                {
                    if (imageKey.HasValue && !this.cardsIdWaitingForImage.ContainsKey(imageKey.Value))
                    {
                        this.cardsIdWaitingForImage.Add(imageKey.Value, null);
                    }
                }
            }
            // This is reached when there is no key or the image is not available yet.
            return WebImageView.FetchDefaultCardImage(AppStyle.DefaultCardImage);
        }

        /// <summary>
        /// This method has been invoked because we want to be able that this cell could be
        /// updated with an image which has been downloaded from Internet and saved in Cache.
        /// From the ImageManager we dispause an event when an image is added and at this point we execute this
        /// code to update the list.
        /// </summary>
        /// <param name="key"></param>
        private void SetNewImage(long key, ImageUI newImageUI)
        {
            // Any failure while refreshing is swallowed, and the row keeps the default image.
            try
            {
                // The handler hangs on a static event shared by every cell, so keys this cell
                // never asked for are ignored. Events that come after disposal are ignored too.
                // Removing the key first means one arrival triggers one refresh for that key.
                bool wasWaiting;
                lock (this.cardsIdWaitingForImage)
                {
                    wasWaiting = this.cardsIdWaitingForImage.Remove(key);
                }
                if (wasWaiting && !this.isDisposed)
                {
                    //set new image
                    if (this.Parent.InvokeRequired)
                    {
                        this.Parent.Invoke(new SetNewImageHandlerCallBack(SetNewImageAbstract), newImageUI);
                    }
                    else
                    {
                        SetNewImageAbstract(newImageUI);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private delegate void SetNewImageHandlerCallBack(ImageUI newImageUI);

        private void SetNewImageAbstract(ImageUI newImageUI)
        {
            if (newImageUI != null)
            {
                // This cell is one template shared by every row, so CurrentRow is only the row
                // drawn last; the list is redrawn so the row waiting for this image reads it.
                this.Parent.Invalidate();
            }
        }

        public void ClearCardsIdWaitingForImageDictionary()
        {
            lock (this.cardsIdWaitingForImage)
            {
                this.cardsIdWaitingForImage.Clear();
            }
        }

        public bool HasPriority
        {
            set { this.hasPriority = value; }
        }

        public bool IsToLoadImagesFromDbOrHttp
        {
            get { return this.isToLoadImagesFromDbOrHttp; }
            set { this.isToLoadImagesFromDbOrHttp = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !this.isDisposed)
            {
                this.isDisposed = true;
                // The static event would otherwise keep a reference to this cell and keep calling
                // it after disposal.
                ImageCacheManagerAbstract.AddNewImage -= new ImageCacheManagerAbstract.AddNewImageHandler(SetNewImage);
            }
            base.Dispose(disposing);
        }
    }
}
