/*
 * Integer constants for the remote interface: a WM_USER base equal to the Win32 value, an
 * interface version, the WM_WELMEVAN message number and the MB_RULER command codes.
 */
namespace FenveNix.IxveMex
{
    internal static class IxveMexConst
    {
		internal const int WM_USER = 0x0400;
		
		internal const int REMOTEINTERFACE_VERSION = 500;
		internal const int WM_WELMEVAN = 0xFB9;
		internal const int MB_RULER_DETECTVERSION = 1;
		internal const int MB_RULER_ADDCLIENT = 2;
		internal const int MB_RULER_DELCLIENT = 3;
		
		internal const int MB_RULER_ADDCLIENT_WITHOUTLOGING = 20110112;
		
		internal const int MB_RULER_SETDATA = 10;
		internal const int MB_RULER_CONTENTCHANGED = 11;
		internal const int MB_RULER_NEWDATAHANDLED = 12;
		internal const int MB_RULER_FEEDBACK_HANDLED = 13;
    }
}
