namespace SOLVETRA.IO
{
    /// <summary>
    /// One drive as Drive.GetDrive describes it.
    /// </summary>
    public class SingleDrive
    {
        private string path;
        private string name;
        private int volumeSerialNumber;
        private Drive.DriveType driveType;

        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        /// <summary>
        /// The volume name, or the path when the volume could not be queried.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int VolumeSerialNumber
        {
            get { return volumeSerialNumber; }
            set { volumeSerialNumber = value; }
        }

        public Drive.DriveType DriveType
        {
            get { return driveType; }
            set { driveType = value; }
        }
    }
}
