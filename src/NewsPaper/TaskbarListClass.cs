/*
 * Imports the Windows shell's TaskbarList COM class by its CLSID. Writing new TaskbarListClass()
 * creates that COM object, and each member below is forwarded to the object's ITaskbarList3
 * implementation rather than run as managed code. HrInit must be called once before any other
 * method. The progress calls then take a window handle and change that window's taskbar button.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NewsPaper
{
	/// <summary>
	/// The TaskbarList coclass of the Windows shell.
	/// </summary>
	[ComImport]
	[Guid("56fdf344-fd6d-11d0-958a-006097c9a090")]
	[ClassInterface(ClassInterfaceType.None)]
	public class TaskbarListClass : ITaskbarList3
	{
		/// <summary>
		/// InternalCall with MethodCodeType.Runtime leaves the body to the runtime's COM interop,
		/// which is why every member here is extern.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public extern void HrInit();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public extern void AddTab(IntPtr hwnd);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public extern void DeleteTab(IntPtr hwnd);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public extern void ActivateTab(IntPtr hwnd);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public extern void SetActiveAlt(IntPtr hwnd);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public extern void MarkFullscreenWindow(IntPtr hwnd, [MarshalAs(UnmanagedType.Bool)] bool fFullscreen);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public extern void SetProgressValue(IntPtr hwnd, ulong ullCompleted, ulong ullTotal);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public extern void SetProgressState(IntPtr hwnd, TBPFLAG tbpFlags);
	}
}
