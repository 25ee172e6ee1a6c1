// Stand-in for UnityEngine.Object, the Unity engine's managed base class, which only the engine ships.
using System;
using System.Runtime.InteropServices;
namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Public in this stub; Unity keeps this field private.
		/// </summary>
		public IntPtr m_CachedPtr;
		// Makes the object's native record as the engine would: { uint32 flags; char16* name; record* link; }, laid out as a C struct.
		public Object(uint flags = 0, string name = null, Object link = null)
		{
			m_CachedPtr = Marshal.AllocHGlobal(3 * IntPtr.Size);
			Marshal.WriteInt32(m_CachedPtr, (int)flags);
			Marshal.WriteIntPtr(m_CachedPtr, IntPtr.Size, Marshal.StringToHGlobalUni(name));
			Marshal.WriteIntPtr(m_CachedPtr, 2 * IntPtr.Size, link != null ? link.m_CachedPtr : IntPtr.Zero);
		}
	}
}
