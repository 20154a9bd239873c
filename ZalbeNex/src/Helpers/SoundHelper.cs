/*
 * Wraps the Win32 PlaySound call from winmm.dll so callers can play a sound by name.
 */
using System;
using System.Runtime.InteropServices;

namespace ZalbeNex.Helpers
{
	public static class SoundHelper
	{
		[DllImportAttribute("winmm.dll", EntryPoint="PlaySound", CharSet=CharSet.Auto, SetLastError=true)]
		[return : MarshalAs(UnmanagedType.Bool)]
		private static extern bool API_PlaySound ( string sound, IntPtr hmod, uint fdwSound );

		public static void PlaySound(string FileName)
		{
			// The call's boolean result is discarded, so a failed play goes unreported.
			API_PlaySound( FileName, IntPtr.Zero, 131072 | 65536 | 1);
		}
	}
}
