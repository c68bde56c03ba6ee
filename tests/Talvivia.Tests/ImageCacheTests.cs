/*
 * Checks the image cache's download path from a first miss through a later hit to storage. A first
 * GetImage with its last argument true returns null and the download is awaited through the static
 * AddNewImage event. A second call then returns the cached image at the requested width, and
 * PersistDownloadImages writes the blob back to the Image row. The second test checks that an
 * empty URL and a missing file still let a later temporary-image request be announced under its
 * own key.
 */
using System.Threading;
using BrineLio;
using Com.Talvivia.BusinessLogic;
using Com.Talvivia.Util;
using Xunit;

namespace Talvivia.Tests
{
    public class ImageCacheTests
    {
        [Fact]
        public void ImageWithoutBlobIsDownloadedCachedAnnouncedAndStored()
        {
            // Each test clears the database and then boots the ORM, so the rows created below go
            // into a freshly booted store.
            ProgramFolder.ClearDataBase();
            StartUp.CheckUpdateAndBootOrm();
            // Offline mode is stored as off before any image is requested.
            new UserDefaults().SetBoolForKey(false, GlobalApplicationConstants.NSUserDefaultsKey_IsOfflineMode);
            SolvaNor.Image row = SolvaNor.Image.CreateImage(StandInServerFixture.Server.Barcodes.CardDefinitionImageUrl(1));
            ManualResetEvent added = new ManualResetEvent(false);
            // AddNewImage is static and may fire for other images, so only this row's id releases
            // the wait.
            ImageCacheManagerAbstract.AddNewImageHandler handler = (key, image) => { if (key == row.imageId) added.Set(); };
            ImageCacheManagerAbstract.AddNewImage += handler;
            try
            {
                // Nothing is cached yet, so this call returns null, and the test then waits up to
                // 30 s for the download to be announced.
                Assert.Null(ImageManager.GetImage(row.imageId, 60, false, WebImageType.Permanent, true));
                Assert.True(added.WaitOne(30000));
            }
            finally
            {
                // Unsubscribing in finally keeps the static event from holding this test's handler
                // after it ends.
                ImageCacheManagerAbstract.AddNewImage -= handler;
            }

            // With the last argument false the image now comes from the cache, sized to the
            // requested width of 60.
            Assert.Equal(60, ImageManager.GetImage(row.imageId, 60, false, WebImageType.Permanent, false).Width);
            // Persisting writes the downloaded images to the database, so reloading the row by id
            // finds a blob.
            ImageCacheManagerAbstract.PersistDownloadImages();
            Assert.NotNull(SolvaNor.Image.GetImageById(row.imageId).imageBlob);
        }

        [Fact]
        public void EmptyAndFailedDownloadsLetTheNextOneRunAndATemporaryImageKeepsItsKey()
        {
            ProgramFolder.ClearDataBase();
            StartUp.CheckUpdateAndBootOrm();
            new UserDefaults().SetBoolForKey(false, GlobalApplicationConstants.NSUserDefaultsKey_IsOfflineMode);
            // Emptying the manager's cache makes the requests below start from nothing.
            new ImageManager().Clear();
            SolvaNor.Image missing = SolvaNor.Image.CreateImage(StandInServerFixture.Server.BaseUrl + "/missing.png");
            ManualResetEvent added = new ManualResetEvent(false);
            // Only key 900002 releases the wait, so the test passes only if the download queued
            // after the failing ones finishes under that key.
            ImageCacheManagerAbstract.AddNewImageHandler handler = (key, image) => { if (key == 900002) added.Set(); };
            ImageCacheManagerAbstract.AddNewImage += handler;
            try
            {
                // An empty URL and a file the server lacks come first; if either kept the
                // downloader busy, the later request would never be announced.
                ImageCacheManagerAbstract.GetTemporaryImageFromUrl(900001, "");
                Assert.Null(ImageManager.GetImage(missing.imageId, 60, false, WebImageType.Permanent, true));
                // Gives the failing downloads time to run before the good one is queued.
                Thread.Sleep(500);
                ImageCacheManagerAbstract.GetTemporaryImageFromUrl(900002, StandInServerFixture.Server.Barcodes.CardDefinitionImageUrl(2));
                Assert.True(added.WaitOne(30000));
            }
            finally
            {
                ImageCacheManagerAbstract.AddNewImage -= handler;
            }
        }
    }
}
