using System;
using System.IO;

namespace SolvaNor.DataAccess
{
    public abstract class TalviviaFileServiceAbstract
    {

        /// <summary>
        /// The service is created lazily on first use and has no locking, so two threads starting
        /// at once could each create one.
        /// </summary>
        private static TalviviaFileServiceAbstract fileSystem;

        /// <summary>
        /// Checks if a file exists.
        /// </summary>
        /// <param name="fileName">The file name to be checked.</param>
        /// <returns>
        /// Returns true if the given file name exists and false otherwise.
        /// </returns>
        public abstract Boolean Exists(String fileName);

        /// <summary>
        /// Gets a StreamReader to read the file contents.
        /// </summary>
        /// <param name="fileName">The name of the file to be open.</param>
        /// <returns>Returns a StreamReader object to the file to be read.</returns>
        public abstract StreamReader OpenText(String fileName);

        /// <summary>
        /// Disposes the manipulation of the file system.
        /// </summary>
        public abstract void Dispose();

        /// <summary>
        /// Creates the file system object for the mobile project.
        /// </summary>
        /// <returns>
        /// Returns a filesystem object for the mobile project.
        /// </returns>
        private static TalviviaFileServiceAbstract CreateFileSystem()
        {
            // This always returns the TalviviaFileServiceWM implementation.
            return new TalviviaFileServiceWM();
        }

        /// <summary>
        /// Gets a singleton of file system.
        /// </summary>
        /// <returns>Returns a singleton file system.</returns>
        public static TalviviaFileServiceAbstract GetFileSystem()
        {
            if (fileSystem == null)
            {
                fileSystem = CreateFileSystem();
            }

            return fileSystem;
        }
    }
}
