/*
 * Exposes the Windows Setup API function InstallHinfSection through P/Invoke; its command-line
 * string is marshalled as UTF-16 and the call returns nothing.
 */
using System.Runtime.InteropServices;
using System;

namespace MiriRex.Helper
{
    public static class InfFileInstallationHelper
    {
       
        [DllImport("Setupapi.dll", EntryPoint = "InstallHinfSection", CallingConvention = CallingConvention.StdCall)]
        public static extern void InstallHinfSection(
           [In] IntPtr pHwnd,
           [In] IntPtr pModuleHandle,
           [In, MarshalAs(UnmanagedType.LPWStr)] string pCmdLineBuffer,
           int pNCmdShow);
    }
}
