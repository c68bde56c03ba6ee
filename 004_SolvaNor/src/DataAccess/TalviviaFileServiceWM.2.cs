using System.IO;

namespace SolvaNor.DataAccess
{
    /**
     * Service to access the file system. 
     * Implementation for the Windows File System
     */
    class TalviviaFileServiceWM : TalviviaFileServiceAbstract
    {
        /// <summary>
        /// File-system service backed by System.IO.File.
        /// </summary>
        public TalviviaFileServiceWM()
        {
        }

        public override bool Exists(string fileName)
        {
            return File.Exists(fileName);
        }

        public override StreamReader OpenText(string fileName)
        {
            return File.OpenText(fileName);
        }

        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        public override void Dispose() { }

    }
}
