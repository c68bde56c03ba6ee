/*
 * Maps the Image table to public fields and wraps each read, insert, update and delete in static
 * helpers that use the OrmController returned by Util.GetSingletonDataBase. Reads and deletes are
 * raw SQL strings run through QueryEntity, while inserts and updates hand the objects to Persist
 * or Update. The imageForceUpdateImageFromServer flag starts true, is cleared after a download
 * from imageUrl finishes, and is set again after a sync. Every helper that catches replaces the
 * failure with a plain Exception whose message is the key "error.General.STRING".
 */
using System;
using System.Collections.Generic;
using System.Text;
using SolvaNor.DataAccess;
using SolvaNor.Attributes;
using FenreLix;

namespace SolvaNor
{
    public class Image : IOrmEntity
    {
        [TableColumn(IsPrimaryKey = true)]
        //Atributo para persistencia em banco da chave imageId
        public long imageId;

        [TableColumn]
        //Atributo para persistencia em banco da chave imageBlob
        public byte[] imageBlob;

        [TableColumn]
        //Atributo para persistencia em banco da chave imageUrl
        public string imageUrl;

        [TableColumn]
        //Atributo para persistencia em banco da chave imageForceUpdateImageFromServer
        public bool imageForceUpdateImageFromServer;


        /// <summary>
        /// Runs any SQL text through the ORM and maps the rows to Image. DELETE statements also go
        /// through here, and their callers discard the returned list. Both catch clauses turn a
        /// connection failure or any other error into the same message key, so callers cannot tell
        /// the two apart.
        /// </summary>
        private static List<Image> QueryEntity(String sql)
        {
            try
            {
                OrmController ormController = Util.GetSingletonDataBase();
                return ormController.Query<Image>(sql);

            }
            catch (FenreLix.SQLiteDBConnectionException)
            {
                throw new Exception("error.General.STRING");
            }
            catch (Exception)
            {
                throw new Exception("error.General.STRING");
            }
        }



        /// <summary>
        /// A new image has id 0 and no blob, and its force-update flag is set.
        /// </summary>
        public Image()
        {
            this.imageId = 0;
            this.imageBlob = null;
            this.imageForceUpdateImageFromServer = true;
            this.imageUrl = null;
        }

        public Image(string imageUrl)
        {
            this.imageId = 0;
            this.imageBlob = null;
            this.imageForceUpdateImageFromServer = true;
            this.imageUrl = imageUrl;
        }

        public long Id
        {
            get { return this.imageId; }
            set { this.imageId = value; }
        }

        /// <summary>
        /// For a null or empty URL this returns null without touching the database. Otherwise it
        /// inserts a new row that holds only the URL and the set flag, and returns that same
        /// object.
        /// </summary>
        public static Image CreateImage(String imageUrl) {
            
            
            try
            {
                if (!String.IsNullOrEmpty(imageUrl))
                {
                    OrmController ormController = Util.GetSingletonDataBase();
                    Image image = new Image(imageUrl);

                    ormController.Persist(image);

                    return image;
                }

                return null;
            }
            catch (FenreLix.SQLiteDBConnectionException)
            {
                throw new Exception("error.General.STRING");
            }
            catch (Exception)
            {
                throw new Exception("error.General.STRING");
            }
        }

        /// <summary>
        /// Uses the same null-or-empty rule as CreateImage, but the object is only built in memory
        /// and nothing is written.
        /// </summary>
        public static Image CreateImageNonPersist(String imageUrl)
        {
            try
            {
                if (!String.IsNullOrEmpty(imageUrl))
                {
                    return new Image(imageUrl);
                }

                return null;
            }
            catch (Exception)
            {
                throw new Exception("error.General.STRING");
            }
        }

        public static void UpdateImages(Image[] images)
        {
            try
            {
                OrmController ormController = Util.GetSingletonDataBase();
                ormController.Update(images);
            }
            catch (FenreLix.SQLiteDBConnectionException)
            {
                throw new Exception("error.General.STRING");
            }
            catch (Exception)
            {
                throw new Exception("error.General.STRING");
            }
        }

        /// <summary>
        /// Clears the force-update flag and saves the row through UpdateImage.
        /// </summary>
        public static void UpdateImageAfterFinishDownloadFromUrl(Image imageToBeUpdated)
        {
            UpdateImage(imageToBeUpdated, false);
        }

        /// <summary>
        /// Sets the force-update flag back to true and saves the row.
        /// </summary>
        public static void UpdateImageAfterSync(Image imageToBeUpdated)
        {
            UpdateImage(imageToBeUpdated, true);
        }

        /// <summary>
        /// Sets the flag to true on the passed object in memory only and returns that same object.
        /// </summary>
        public static Image UpdateImageAfterSyncNonPersist(Image imageToBeUpdated)
        {
            return UpdateImageNonPersist(imageToBeUpdated, true);
        }

        /// <summary>
        /// The flag is set on the caller's object before the ORM update, so it stays changed in
        /// memory even if Update then fails.
        /// </summary>
        private static void UpdateImage(Image imageToBeUpdated, Boolean forceUpdate) {
            try
            {
                OrmController ormController = Util.GetSingletonDataBase();
                imageToBeUpdated.imageForceUpdateImageFromServer = forceUpdate;
                ormController.Update(imageToBeUpdated);
            }
            catch (FenreLix.SQLiteDBConnectionException)
            {
                throw new Exception("error.General.STRING");
            }
            catch (Exception)
            {
                throw new Exception("error.General.STRING");
            }
        }

        private static Image UpdateImageNonPersist(Image imageToBeUpdated, Boolean forceUpdate)
        {
            try
            {
                imageToBeUpdated.imageForceUpdateImageFromServer = forceUpdate;
                return imageToBeUpdated;
            }
            catch (Exception)
            {
                throw new Exception("error.General.STRING");
            }
        }

        public static Image GetImageByIdWithoutBlob(long imageId)
        {
            // The blob column is left out of the SELECT, so no blob is loaded. The first matching
            // row is returned, or null when none matches.
            List<Image> imgs = QueryEntity("SELECT imageId, imageForceUpdateImageFromServer, imageUrl FROM Image WHERE imageId = " + imageId);

            if (imgs != null && imgs.Count > 0)
            {
                return imgs[0];
            }

            return null;
        }

        /// <summary>
        /// Loads every column, blob included, and returns null when no row has this id.
        /// </summary>
        public static Image GetImageById(long imageId)
        {
            List<Image> imgs = QueryEntity("SELECT * FROM Image WHERE imageId = " + imageId);

            if (imgs != null && imgs.Count > 0)
            {
                return imgs[0];
            }

            return null;
        }

        /// <summary>
        /// A null or empty array and null entries are skipped, and no statement runs unless at
        /// least one id remains.
        /// </summary>
        public static void RemoveImages(Nullable<long>[] removeImagesIDs)
        {
            if (removeImagesIDs != null && removeImagesIDs.Length > 0)
            {
                String sql = "DELETE FROM Image WHERE " ;

                StringBuilder sb = new StringBuilder(sql);

                for (int i = 0; i < removeImagesIDs.Length; i++)
                {
                    Nullable<long> imageId = removeImagesIDs[i];
                    if (imageId.HasValue) {
                        String condition = " imageId = " + imageId.Value;
                        // If the builder is still exactly as long as the prefix, no condition has
                        // been added yet, so the first one gets no OR. Example: ids {5, null, 7}
                        // give "DELETE FROM Image WHERE  imageId = 5 OR  imageId = 7".
                        if (sb.Length == sql.Length)
                        {
                            sb.Append(condition);
                        }
                        else
                        {
                            sb.Append(" OR "+condition);
                        }
                    }
                }

                bool hasImageIds = sb.Length > sql.Length;

                sql = sb.ToString();

                if (hasImageIds)
                {
                    QueryEntity(sql);
                }
            }
        }

        /// <summary>
        /// Deletes the single row with this id without first checking that it exists.
        /// </summary>
        public static void RemoveImage(long removeImageID)
        {
            QueryEntity("DELETE FROM Image WHERE imageId = "+removeImageID);
        }
    }

}
