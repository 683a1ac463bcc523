/*
 * Loads a native DLL, looks up its DllRegisterServer or DllUnregisterServer export and calls it to
 * register or unregister COM components. Register and Unregister both route to one private helper
 * that returns true only when the export is found and returns zero.
 */
namespace Fenvovia.Libs.Base.Helpers;

using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Security.Cryptography;
using Fenvovia.Libs.Base;

public class poComRegistrator {
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate uint DllRegUnRegAPI();

	[DllImport("kernel32.dll", SetLastError=true)]
	private static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hReservedNull, uint dwFlags);

    [DllImport("kernel32.dll", CallingConvention=CallingConvention.StdCall)]
    private static extern int FreeLibrary(IntPtr hModule);

    [DllImport("kernel32.dll", CallingConvention=CallingConvention.StdCall)]
    private static extern IntPtr GetProcAddress(IntPtr hModule, [MarshalAs(UnmanagedType.LPStr)]string lpProcName);


	private bool DllRegUnregFunc(string file, bool registerDll = true) {
		var R = false;

		// A missing file, a failed load or a missing export all yield false without throwing.
		if (File.Exists(file)) {
			var H = LoadLibraryEx(file, IntPtr.Zero, 0);
			try {
				if (H != IntPtr.Zero) {
					var G = GetProcAddress(H, registerDll ? "DllRegisterServer" : "DllUnregisterServer");
					if (G != IntPtr.Zero) {
						// The export is called as a parameterless stdcall function, and a zero
						// result, which is S_OK as an HRESULT, counts as success.
						R = ((DllRegUnRegAPI)Marshal.GetDelegateForFunctionPointer(G, typeof(DllRegUnRegAPI)))() == 0;
					}
				}
			} finally {
				FreeLibrary(H);
				H = IntPtr.Zero;
			}
		}
		return R;
	}

	public bool Register(string file) {
		return DllRegUnregFunc(file, true);
	}

	public bool Unregister(string file) {
		return DllRegUnregFunc(file, false);
	}
}
