using System.IO;

namespace SolvaNor.DataAccess
{
    public class TalviviaFileServiceWM : TalviviaFileServiceAbstract
    {
        /// <summary>
        /// File-system service backed by System.IO.File.
        /// </summary>
        public TalviviaFileServiceWM()
        {
        }

        /// <summary>
        /// Checks if a file exists.
        /// </summary>
        /// <param name="fileName">The file name to be checked.</param>
        /// <returns>
        /// Returns true if the given file name exists and false otherwise.
        /// </returns>
        public override bool Exists(string fileName)
        {
            // The path is passed straight to File.Exists, which returns false for a null or
            // invalid path instead of throwing.
            return File.Exists(fileName);
        }

        /// <summary>
        /// Gets a StreamReader to read the file contents.
        /// </summary>
        /// <param name="fileName">The name of the file to be open.</param>
        /// <returns>Returns a StreamReader object to the file to be read.</returns>
        public override StreamReader OpenText(string fileName)
        {
            // The caller owns the returned reader and must close it.
            return new StreamReader(fileName);
        }

        /// <summary>
        /// Disposes the manipulation of the file system.
        /// For this class, there is nothing to dispose.
        /// </summary>
        public override void Dispose()
        {
            
        }
    }
}
