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
            ProgramFolder.ClearDataBase();
            StartUp.CheckUpdateAndBootOrm();
            new UserDefaults().SetBoolForKey(false, GlobalApplicationConstants.NSUserDefaultsKey_IsOfflineMode);
            SolvaNor.Image row = SolvaNor.Image.CreateImage(StandInServerFixture.Server.Barcodes.CardDefinitionImageUrl(1));
            ManualResetEvent added = new ManualResetEvent(false);
            ImageCacheManagerAbstract.AddNewImageHandler handler = (key, image) => { if (key == row.imageId) added.Set(); };
            ImageCacheManagerAbstract.AddNewImage += handler;
            try
            {
                Assert.Null(ImageManager.GetImage(row.imageId, 60, false, WebImageType.Permanent, true));
                Assert.True(added.WaitOne(30000));
            }
            finally
            {
                ImageCacheManagerAbstract.AddNewImage -= handler;
            }

            Assert.Equal(60, ImageManager.GetImage(row.imageId, 60, false, WebImageType.Permanent, false).Width);
            ImageCacheManagerAbstract.PersistDownloadImages();
            Assert.NotNull(SolvaNor.Image.GetImageById(row.imageId).imageBlob);
        }
    }
}
