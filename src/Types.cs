/*
 * Gives the native classes, standard-library strings, Win32 handles and Direct3D interfaces exact
 * 32-bit byte sizes, so Module can allocate them, step through them by offset and pass pointers to
 * them. Only the Win32 message and window-class records list their fields. A StdCall delegate type
 * describes the window procedure that a window class points at.
 */
using System.Runtime.InteropServices;

// 32-bit layouts; Module reads the fields by offset, so most declare only their size.
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct CCamera { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CInitD3D { }
/// <summary>
/// LightTests reads six pointers from this block: the 3D traffic lights at offsets 32, 36 and 40,
/// then the 3D pedestrian lights at 44, 48 and 52, which ends at byte 56.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 56)] internal struct CRender { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct CText { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct C3DLights { }
/// <summary>
/// The lamps a 3D light shows start at offset 24, one byte each: red, orange and green for a
/// traffic light, red and green for a pedestrian light.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 56)] internal struct C3DPedLight { }
[StructLayout(LayoutKind.Sequential, Size = 56)] internal struct C3DTrafficLight { }
[StructLayout(LayoutKind.Sequential, Size = 68)] internal struct C3DStreet { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct Device { }
/// <summary>
/// LightTests reads this byte as a bool, true while the lamp is lit.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct Lamp { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct Lightsystem { }
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct PedestrianLight { }
[StructLayout(LayoutKind.Sequential, Size = 36)] internal struct TrafficLight { }
[StructLayout(LayoutKind.Sequential, Size = 36)] internal struct System1T1P { }
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct System2T2P { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct Shower { }
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct system1Shower { }
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct system2Shower { }

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct o { }
    /// <summary>
    /// StartTests expects a copy of up to 15 characters to keep its text inline at offset 4, so the
    /// 28 bytes must make room for that buffer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)] internal struct basic_string { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct allocator { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct _String_val { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct _String_base { }
}

[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HWND__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HINSTANCE__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HMENU__ { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _s__ThrowInfo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IDirect3D9 { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IDirect3DDevice9 { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IDirect3DTexture9 { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ID3DXBuffer { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ID3DXMesh { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ID3DXFont { }
/// <summary>
/// Sixteen 4-byte floats; SceneTests takes index 14 of a printed view matrix as its z translation.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct D3DXMATRIX { }
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct _D3DXMATRIXA16 { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct D3DXVECTOR3 { }
[StructLayout(LayoutKind.Sequential, Size = 2)] internal struct D3DXFLOAT16 { }

/// <summary>
/// Follows the 32-bit Win32 MSG layout with its point split into two ints; wParam and lParam are
/// one word each.
/// </summary>
internal unsafe struct tagMSG
{
    public HWND__* hwnd;
    public uint message;
    public uint wParam;
    public int lParam;
    public uint time;
    public int ptX, ptY;
}

internal unsafe struct tagWNDCLASSEXA
{
    public uint cbSize, style;
    public System.IntPtr lpfnWndProc;
    public int cbClsExtra, cbWndExtra;
    public HINSTANCE__* hInstance;
    public void* hIcon, hCursor, hbrBackground;
    public sbyte* lpszMenuName, lpszClassName;
    public void* hIconSm;
}

/// <summary>
/// StdCall matches how Windows calls a window procedure on 32-bit; a delegate given as lpfnWndProc
/// must stay referenced, or the collector may free it while native code still holds the pointer.
/// </summary>
[UnmanagedFunctionPointer(CallingConvention.StdCall)]
internal unsafe delegate int WNDPROC(HWND__* hWnd, uint msg, uint wParam, int lParam);
