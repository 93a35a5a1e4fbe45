/*
 * Looks up the volume label, drive type and volume serial number for the root of a path through
 * native calls and returns them as a SingleDrive. Paths on A: or B:, and volumes whose query
 * fails, fall back to a record that uses the path itself as the name.
 */
using System;
using System.Text;
using System.Management;

namespace SOLVETRA.IO
{
    public class Drive
    {
        private Drive()
        {
        }

        public enum DriveType : uint
        {
            /// <summary>
            /// The values run from 0 to 6 in this order, so the raw number from GetDriveType is
            /// cast straight to this enum.
            /// </summary>
            Unknown = 0, NoRootDir, Removable, Fixed, Remote, CDRom, RamDisk
        };

        public static string GetVolumeName(string path)
        {
            // Both buffers hold 256 characters, and their capacity is passed to the call as the
            // buffer length.
            StringBuilder volName = new StringBuilder(256);
            int nameLen = volName.Capacity;
            int serNum;
            int outlen;
            int flags;
            StringBuilder sysName = new StringBuilder(256);
            int sysNameLen = sysName.Capacity;

            // The call's result is not checked; the returned text is whatever the name buffer
            // holds afterwards.
            SOLVETRA.Win32.DLLImports.GetVolumeInformation(System.IO.Path.GetPathRoot(path), volName, nameLen, out serNum, out outlen, out flags, sysName, sysNameLen);

            return volName.ToString();
        }

        public static SingleDrive GetDrive(string path)
        {
            StringBuilder volName = new StringBuilder(256);
            int nameLen = volName.Capacity;
            int serNum;
            int outlen;
            int flags;
            StringBuilder sysName = new StringBuilder(256);
            int sysNameLen = sysName.Capacity;

            // The check ignores case and looks only at the start of the path, so "A:\data" and
            // "b:" both count. For these paths the volume query is skipped.
            bool isFloppy = path.ToLower().StartsWith("a:") || path.ToLower().StartsWith("b:");

            if (!isFloppy && SOLVETRA.Win32.DLLImports.GetVolumeInformation(System.IO.Path.GetPathRoot(path), volName, nameLen, out serNum, out outlen, out flags, sysName, sysNameLen))
            {
                SingleDrive drive = new SingleDrive();
                drive.Path = path;
                drive.Name = volName.ToString();
                drive.DriveType = (DriveType)SOLVETRA.Win32.DLLImports.GetDriveType(System.IO.Path.GetPathRoot(path));
                drive.VolumeSerialNumber = serNum;
                return drive;
            }

            // Fallback record: the name is the path and the serial number is left unset. Null
            // comes back only when this block throws.
            try
            {
                SingleDrive drive = new SingleDrive();
                drive.Path = path;
                drive.Name = path;
                drive.DriveType = (DriveType)SOLVETRA.Win32.DLLImports.GetDriveType(System.IO.Path.GetPathRoot(path));
                return drive;
            }
            catch (Exception ex)
            {
                SOLVETRA.Debug.Log.Write(ex);
            }

            return null;
        }
    }
}
