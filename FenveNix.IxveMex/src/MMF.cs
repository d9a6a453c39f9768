/*
 * Declares the kernel32 imports and access values needed to open an existing named mapping, map a
 * view and release both. Every import sets SetLastError, so after a failed call the Win32 error
 * code can be read with Marshal.GetLastWin32Error.
 */
namespace FenveNix.IxveMex
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Kernel32 bindings for opening a named file mapping and mapping a view of it into this
    /// process, and for releasing both.
    /// </summary>
    public static class MMF
    {
        /// <summary>
        /// Because the enum is marked [Flags], its members combine with '|'. MapViewOfFile takes
        /// this type, while OpenFileMapping takes a plain uint such as the SECTION_ values below.
        /// </summary>
        [Flags]
        public enum FileMapAccess : uint
        {
            FileMapCopy = 0x0001,
            FileMapWrite = 0x0002,
            FileMapRead = 0x0004,
            FileMapAllAccess = 0x001f,
            fileMapExecute = 0x0020,
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr OpenFileMapping(uint dwDesiredAccess, bool bInheritHandle, string lpName);  

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr MapViewOfFile(IntPtr hFileMappingObject, FileMapAccess dwDesiredAccess, uint dwFileOffsetHigh, uint dwFileOffsetLow, uint dwNumberOfBytesToMap);  

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool UnmapViewOfFile(IntPtr lpBaseAddress);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr hObject);

        public const uint STANDARD_RIGHTS_REQUIRED = 0x000F0000;
        public const uint SECTION_QUERY = 0x0001;
        public const uint SECTION_MAP_WRITE = 0x0002;
        public const uint SECTION_MAP_READ = 0x0004;
        public const uint SECTION_MAP_EXECUTE = 0x0008;
        public const uint SECTION_EXTEND_SIZE = 0x0010;
        /// <summary>
        /// This is the OR of the standard required rights and all five section rights: 0x000F0000 |
        /// 0x1F = 0x000F001F.
        /// </summary>
        public const uint SECTION_ALL_ACCESS = (STANDARD_RIGHTS_REQUIRED 
            | SECTION_QUERY 
            | SECTION_MAP_WRITE 
            | SECTION_MAP_READ
            | SECTION_MAP_EXECUTE 
            | SECTION_EXTEND_SIZE);

    }  
}  
