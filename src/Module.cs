/*
 * Implements member functions of camera, light, device, string and renderer objects as static
 * methods that take a raw pointer to the object and read or write its fields at fixed byte
 * offsets. It also declares native entry points for Direct3D 9 and D3DX resource loading, window
 * creation and the message loop, timing, key polling and C runtime memory, with malloc and free
 * exposed as @new and delete. All camera methods share one layout: position at offsets 4, 8 and
 * 12, front vector at 16, 20 and 24, angle at 28, and viewport size at 32 and 36. Construct must
 * fill these before TurnLeft, TurnRight or the Move methods read them. MsgProc ties the window to
 * the global renderer and tears it down on WM_DESTROY, and the DeletingDestructor overloads run
 * Destroy and free the memory only when asked.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module
{
    /// <summary>
    /// As D3DX defines it, p0 receives the product of p1 and p2 and is also returned, so the call
    /// can be nested in an expression.
    /// </summary>
    [DllImport("d3dx9_43.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe D3DXMATRIX* D3DXMatrixMultiply(
        D3DXMATRIX* p0, D3DXMATRIX* p1, D3DXMATRIX* p2);

    /// <summary>
    /// Returns an HRESULT; p1 is an ANSI file path and p2 receives the new texture interface when
    /// the call succeeds.
    /// </summary>
    [DllImport("d3dx9_43.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int D3DXCreateTextureFromFileA(
        IDirect3DDevice9* p0, sbyte* p1, IDirect3DTexture9** p2);

    /// <summary>
    /// Returns an HRESULT; the three buffer outputs and the count pointer receive mesh side data,
    /// and p7 receives the loaded mesh.
    /// </summary>
    [DllImport("d3dx9_43.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int D3DXLoadMeshFromXA(
        sbyte* p0, uint p1, IDirect3DDevice9* p2, ID3DXBuffer** p3, ID3DXBuffer** p4, ID3DXBuffer** p5, uint* p6, ID3DXMesh** p7);

    /// <summary>
    /// Bound to the C runtime malloc, so it returns null when the allocation fails; allocate and
    /// _Allocate route through here, so string buffers come from the same heap that delete frees.
    /// </summary>
    [DllImport("msvcrt.dll", EntryPoint = "malloc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* @new(uint p0);

    [DllImport("msvcrt.dll", EntryPoint = "free")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void delete(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void gq(C3DPedLight* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void gr(C3DStreet* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void gs(C3DTrafficLight* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void gt(CCamera* p0);

    /// <summary>
    /// MsgProc passes 0, which becomes the exit code carried by the WM_QUIT message.
    /// </summary>
    [DllImport("user32.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void
        PostQuitMessage(int p0);

    [DllImport("user32.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int MessageBoxA(
        HWND__* p0, sbyte* p1, sbyte* p2, uint p3);

    /// <summary>
    /// p0 must be the SDK version constant the runtime expects; on a mismatch the call returns null
    /// instead of an interface.
    /// </summary>
    [DllImport("d3d9.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe IDirect3D9* Direct3DCreate9(
        uint p0);

    /// <summary>
    /// Copies correctly even when the source and destination ranges overlap, which is why move uses
    /// it rather than a plain copy.
    /// </summary>
    [DllImport("msvcrt.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* memmove(
        void* p0, void* p1, uint p2);

    /// <summary>
    /// Handles every message that MsgProc does not handle itself.
    /// </summary>
    [DllImport("user32.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int DefWindowProcA(
        HWND__* p0, uint p1, uint p2, int p3);

    [DllImport("user32.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int UnregisterClassA(
        sbyte* p0, HINSTANCE__* p1);

    /// <summary>
    /// The high bit of the result is set while the key is down, so a negative value means the key
    /// is held.
    /// </summary>
    [DllImport("user32.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern short
        GetAsyncKeyState(int p0);

    [DllImport("user32.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int DispatchMessageA(
        tagMSG* p0);

    [DllImport("user32.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int
        TranslateMessage(tagMSG* p0);

    /// <summary>
    /// Returns nonzero only when a message was retrieved; p4 chooses whether that message is
    /// removed from the queue.
    /// </summary>
    [DllImport("user32.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int PeekMessageA(
        tagMSG* p0, HWND__* p1, uint p2, uint p3, uint p4);

    /// <summary>
    /// Milliseconds since system start as a uint, so the value wraps after about 49.7 days and time
    /// differences must be taken with unsigned subtraction.
    /// </summary>
    [DllImport("winmm.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint
        timeGetTime();

    [DllImport("user32.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int
        UpdateWindow(HWND__* p0);

    [DllImport("user32.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int
        ShowWindow(HWND__* p0, int p1);

    /// <summary>
    /// Returns null when the window cannot be created.
    /// </summary>
    [DllImport("user32.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe HWND__* CreateWindowExA(
        uint p0, sbyte* p1, sbyte* p2, uint p3, int p4, int p5, int p6, int p7, HWND__* p8, HMENU__* p9, HINSTANCE__* p10, void* p11);

    /// <summary>
    /// Returns a zero atom when registration fails.
    /// </summary>
    [DllImport("user32.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe ushort
        RegisterClassExA(tagWNDCLASSEXA* p0);

    /// <summary>
    /// A null name returns the handle of the executable that owns the process.
    /// </summary>
    [DllImport("kernel32.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe HINSTANCE__* GetModuleHandleA(
        sbyte* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void
        gu(std._String_base* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void
        __CxxUnregisterExceptionObject(void* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void _CxxThrowException(
        void* p0, _s__ThrowInfo* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int
        __CxxRegisterExceptionObject(void* p0, void* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int
        __CxxQueryExceptionSize();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int
        __CxxDetectRethrow(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxExceptionFilter(
        void* p0, void* p1, int p2, void* p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void
        gv(std._String_base* p0);

    /// <summary>
    /// Returns an HRESULT; p11 receives the font interface and p10 is the ANSI face name.
    /// </summary>
    [DllImport("d3dx9_43.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int D3DXCreateFontA(
        IDirect3DDevice9* p0, int p1, uint p2, uint p3, uint p4, int p5, uint p6, uint p7, uint p8, uint p9, sbyte* p10, ID3DXFont** p11);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint
        _WinMainCRTStartup();

    /// <summary>
    /// Copies the raw 16 bits of the half-float with no conversion and returns x so calls can be
    /// chained.
    /// </summary>
    [SpecialName]
    public static unsafe D3DXFLOAT16* Construct(
        D3DXFLOAT16* x, D3DXFLOAT16* _Right)
    {
        *(ushort*)x = *(ushort*)_Right;
        return x;
    }

    /// <summary>
    /// Writes x, z and angle to offsets 8, 12 and 16; no height is written, so whatever is stored
    /// there stays unchanged.
    /// </summary>
    public static unsafe void SetPlace(C3DLights* light, float x, float z, float angle)
    {
        *(float*)((nint)light + 8) = x;
        *(float*)((nint)light + 12) = z;
        *(float*)((nint)light + 16) = angle;
    }

    /// <summary>
    /// Leaves all sixteen elements unset, so the caller must fill the matrix before reading it.
    /// </summary>
    [SpecialName]
    public static unsafe D3DXMATRIX* Construct(D3DXMATRIX* x)
    {
        return x;
    }

    [SpecialName]
    public static unsafe _D3DXMATRIXA16* Construct(_D3DXMATRIXA16* x)
    {
        return x;
    }

    /// <summary>
    /// Red goes to offset 24 and green to 25, one byte each because the flags are marshalled as U1.
    /// </summary>
    public static unsafe void SetLamps(
        C3DPedLight* x, [MarshalAs(UnmanagedType.U1)] bool red, [MarshalAs(UnmanagedType.U1)] bool green)
    {
        *(bool*)((nint)x + 24) = red;
        *(bool*)((nint)x + 25) = green;
    }

    /// <summary>
    /// Red, orange and green go to offsets 24, 25 and 26; for example SetLamps(x, false, true,
    /// false) leaves only the orange flag set.
    /// </summary>
    public static unsafe void SetLamps(
        C3DTrafficLight* x, [MarshalAs(UnmanagedType.U1)] bool red, [MarshalAs(UnmanagedType.U1)] bool orange, [MarshalAs(UnmanagedType.U1)] bool green)
    {
        *(bool*)((nint)x + 24) = red;
        *(bool*)((nint)x + 25) = orange;
        *(bool*)((nint)x + 26) = green;
    }

    /// <summary>
    /// Computes in double precision and narrows the result to float; the input is in radians.
    /// </summary>
    public static float cosf(float _X)
    {
        return (float)System.Math.Cos(_X);
    }

    public static float sinf(float _X)
    {
        return (float)System.Math.Sin(_X);
    }

    /// <summary>
    /// Stores x, y and z as consecutive floats at offsets 0, 4 and 8, then returns the same
    /// pointer.
    /// </summary>
    [SpecialName]
    public static unsafe D3DXVECTOR3* Construct(
        D3DXVECTOR3* vector, float x, float y, float z)
    {
        *(float*)vector = x;
        *(float*)((nint)vector + 4) = y;
        *(float*)((nint)vector + 8) = z;
        return vector;
    }

    /// <summary>
    /// Stores the device pointer at offset 0 and places the camera at height 3.0. The front vector
    /// is built from the angle, with its y set to the same 3.0. For example, angle 0 gives front
    /// (0, 3, 1), and angle π/2 gives roughly (1, 3, 0).
    /// </summary>
    [SpecialName]
    public static unsafe CCamera* Construct(
        CCamera* camera, IDirect3DDevice9* device, int width, int height, float x, float z, float angle)
    {
        *(int*)((nint)camera + 32) = width;
        *(int*)((nint)camera + 36) = height;
        *(IDirect3DDevice9**)camera = device;
        *(float*)((nint)camera + 4) = x;
        *(float*)((nint)camera + 8) = 3.0F;
        *(float*)((nint)camera + 12) = z;
        *(float*)((nint)camera + 28) = angle;
        *(float*)((nint)camera + 16) = (float)System.Math.Sin(angle);
        *(float*)((nint)camera + 20) = 3.0F;
        *(float*)((nint)camera + 24) = (float)System.Math.Cos(angle);
        return camera;
    }

    /// <summary>
    /// Does nothing, so the device stored at offset 0 is neither released nor cleared by the
    /// camera.
    /// </summary>
    public static unsafe void Destroy(CCamera* x)
    {
    }

    public static unsafe void TurnLeft(CCamera* x, float time)
    {
        // The angle grows by π/4 per unit of time and is never wrapped; for example, time 0.5 adds
        // about 0.393 radians. The sine and cosine stay valid at any magnitude.
        float angle = time * 0.7853982F + *(float*)((nint)x + 28);
        *(float*)((nint)x + 28) = angle;
        *(float*)((nint)x + 16) = (float)System.Math.Sin(angle);
        *(float*)((nint)x + 20) = *(float*)((nint)x + 8) /*y*/;
        *(float*)((nint)x + 24) = (float)System.Math.Cos(angle);
    }

    public static unsafe void TurnRight(CCamera* x, float time)
    {
        // Turning right subtracts pi/4 radians per second of frame time, the mirror of TurnLeft; the
        // front vector is recomputed the same way, so the two methods keep the angle and the front
        // vector in step.
        float angle = *(float*)((nint)x + 28) - time * 0.7853982F;
        *(float*)((nint)x + 28) = angle;
        *(float*)((nint)x + 16) = (float)System.Math.Sin(angle);
        *(float*)((nint)x + 20) = *(float*)((nint)x + 8) /*y*/;
        *(float*)((nint)x + 24) = (float)System.Math.Cos(angle);
    }

    /// <summary>
    /// Because the front x and z come from sine and cosine, each step covers 5 × time units
    /// whatever the angle. For example, at angle 0 a time of 0.2 moves z by 1.0 and x by 0; the
    /// height is never changed.
    /// </summary>
    public static unsafe void MoveForward(CCamera* x, float time)
    {
        *(float*)((nint)x + 4) = *(float*)((nint)x + 16) /*vecCFront.x*/ * time * 5.0F + *(float*)((nint)x + 4);
        *(float*)((nint)x + 12) = *(float*)((nint)x + 24) /*vecCFront.z*/ * time * 5.0F + *(float*)((nint)x + 12);
    }

    /// <summary>
    /// Moving back is the exact reverse of MoveForward, so equal forward and back times return the camera to
    /// where it started.
    /// </summary>
    public static unsafe void MoveBack(CCamera* x, float time)
    {
        *(float*)((nint)x + 4) = *(float*)((nint)x + 4) - *(float*)((nint)x + 16) /*vecCFront.x*/ * time * 5.0F;
        *(float*)((nint)x + 12) = *(float*)((nint)x + 12) - *(float*)((nint)x + 24) /*vecCFront.z*/ * time * 5.0F;
    }

    /// <summary>
    /// Copies a single byte.
    /// </summary>
    public static unsafe void assign(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// _Count is a byte count, and the return value is _First1 as memmove returns it.
    /// </summary>
    public static unsafe sbyte* move(
        sbyte* _First1, sbyte* _First2, uint _Count)
    {
        return (sbyte*)memmove(_First1, _First2, _Count);
    }

    /// <summary>
    /// Does nothing; the object has no state to copy.
    /// </summary>
    [SpecialName]
    public static unsafe std.o* Construct(std.o* x, std.o* __unnamed000)
    {
        return x;
    }

    /// <summary>
    /// Reads the width at offset 8, which Reset sets back to 0.
    /// </summary>
    public static unsafe int GetWidth(Device* x)
    {
        return *(int*)((nint)x + 8) /*width*/;
    }

    /// <summary>
    /// Pedestrian lights keep the red lamp pointer at offset 20 and the green at 24; the getters
    /// return the stored pointer without checking it.
    /// </summary>
    public static unsafe Lamp* GetRedLamp(PedestrianLight* x)
    {
        return *(Lamp**)((nint)x + 20) /*redlamp*/;
    }

    public static unsafe Lamp* GetGreenLamp(PedestrianLight* x)
    {
        return *(Lamp**)((nint)x + 24) /*greenlamp*/;
    }

    /// <summary>
    /// Traffic lights keep their lamp pointers in the order red, orange, green at offsets 20, 24
    /// and 28.
    /// </summary>
    public static unsafe Lamp* GetRedLamp(TrafficLight* x)
    {
        return *(Lamp**)((nint)x + 20) /*redlamp*/;
    }

    public static unsafe Lamp* GetGreenLamp(TrafficLight* x)
    {
        return *(Lamp**)((nint)x + 28) /*greenlamp*/;
    }

    public static unsafe Lamp* GetOrangeLamp(TrafficLight* x)
    {
        return *(Lamp**)((nint)x + 24) /*orangelamp*/;
    }

    /// <summary>
    /// System2T2P stores ped_leftright at 24, tlights_leftright at 28, ped_walk at 32 and
    /// tlights_across at 36.
    /// </summary>
    public static unsafe PedestrianLight* GetPedWalk(System2T2P* x)
    {
        return *(PedestrianLight**)((nint)x + 32) /*ped_walk*/;
    }

    public static unsafe TrafficLight* GetTLightsAcross(System2T2P* x)
    {
        return *(TrafficLight**)((nint)x + 36) /*tlights_across*/;
    }

    public static unsafe PedestrianLight* GetPedLeftRight(System2T2P* x)
    {
        return *(PedestrianLight**)((nint)x + 24) /*ped_leftright*/;
    }

    public static unsafe TrafficLight* GetTLightsLeftRight(System2T2P* x)
    {
        return *(TrafficLight**)((nint)x + 28) /*tlights_leftright*/;
    }

    /// <summary>
    /// System1T1P stores ped_walk at 24, tlights_upanddown at 28 and its tplus value at 32.
    /// </summary>
    public static unsafe PedestrianLight* GetPedWalk(System1T1P* x)
    {
        return *(PedestrianLight**)((nint)x + 24) /*ped_walk*/;
    }

    public static unsafe TrafficLight* GetTLightsUpAndDown(System1T1P* x)
    {
        return *(TrafficLight**)((nint)x + 28) /*tlights_upanddown*/;
    }

    /// <summary>
    /// The renderer keeps its two light systems side by side: system2 at offset 24 and system1 at
    /// 28.
    /// </summary>
    public static unsafe System2T2P* GetSystem2(CRender* x)
    {
        return *(System2T2P**)((nint)x + 24) /*system2*/;
    }

    public static unsafe System1T1P* GetSystem1(CRender* x)
    {
        return *(System1T1P**)((nint)x + 28) /*system1*/;
    }

    public static unsafe int MsgProc(
        HWND__* hWnd, uint msg, uint wParam, int lParam)
    {
        // On WM_DESTROY the renderer is torn down before the quit message is posted, so its
        // resources are released while the window still exists.
        if (msg == 2U /*WM_DESTROY*/)
        {
            // The check keeps Destroy and delete from running when no renderer was ever created.
            if (g_render != null)
            {
                // Destroy runs first because delete only frees memory and runs no cleanup.
                Destroy(g_render);
                delete(g_render);
            }

            PostQuitMessage(0);
            return 0;
        }

        // Passing every other message on keeps default window behaviour such as painting and
        // closing.
        return DefWindowProcA(hWnd, msg, wParam, lParam);
    }

    /// <summary>
    /// Bit 0 of _Where_arg chooses whether memory is freed: 1 destroys and frees, while 0 destroys
    /// in place and leaves the memory to the caller. The pointer is returned either way.
    /// </summary>
    public static unsafe void* DeletingDestructor(CRender* x, uint _Where_arg)
    {
        Destroy(x);
        if ((_Where_arg & 1U) != 0U)
        {
            delete(x);
        }

        return x;
    }

    /// <summary>
    /// Copy constructor: the string is first put into the empty short state (capacity 15, size 0,
    /// terminating byte in the inline buffer), then assign copies all of _Right from offset 0. A count
    /// of 0xFFFFFFFF means "to the end".
    /// </summary>
    [SpecialName]
    public static unsafe std.basic_string* Construct(std.basic_string* x, std.basic_string* _Right)
    {
        *(int*)((nint)x + 24) /*_Myres*/ = 15;
        *(int*)((nint)x + 20) /*_Mysize*/ = 0;
        *(sbyte*)((nint)x + 4) /*_Bx*/ = 0;
        assign(x, _Right, /*_Roff*/ 0U, /*_Count*/ uint.MaxValue);
        return x;
    }

    /// <summary>
    /// A capacity of 16 or more at offset 24 means the text lives on the heap, with the pointer
    /// stored at offset 4. Otherwise the 16-byte inline buffer at offset 4 holds up to 15
    /// characters plus the terminator. A string fresh from Construct has capacity 15, so c_str
    /// returns the inline buffer.
    /// </summary>
    public static unsafe sbyte* c_str(std.basic_string* x)
    {
        nint retval;
        if (16U <= (uint)*(int*)((nint)x + 24) /*_Myres*/)
        {
            // The heap pointer shares its storage with the start of the inline buffer, which is
            // why the same offset is read in both branches.
            retval = *(int*)((nint)x + 4) /*_Ptr*/;
        }
        else
        {
            retval = (nint)x + 4 /*_Bx._Buf*/;
        }

        return (sbyte*)retval;
    }

    [SpecialName]
    public static unsafe std._String_val* Construct(std._String_val* x, std.allocator* _Al)
    {
        return x;
    }

    [SpecialName]
    public static unsafe std.allocator* Construct(std.allocator* x, std.allocator* __unnamed000)
    {
        return x;
    }

    /// <summary>
    /// The size at offset 20 counts characters without the terminator.
    /// </summary>
    public static unsafe uint size(std.basic_string* x)
    {
        return (uint)*(int*)((nint)x + 20) /*_Mysize*/;
    }

    /// <summary>
    /// Same buffer choice as c_str: the heap pointer is used when the capacity is at least 16,
    /// otherwise the inline buffer.
    /// </summary>
    public static unsafe sbyte* _Myptr(std.basic_string* _Mystr)
    {
        nint retval;
        if (16U <= (uint)*(int*)((nint)_Mystr + 24) /*_Myres*/)
        {
            retval = *(int*)((nint)_Mystr + 4) /*_Ptr*/;
        }
        else
        {
            retval = (nint)_Mystr + 4 /*_Bx._Buf*/;
        }

        return (sbyte*)retval;
    }

    /// <summary>
    /// The count is ignored because free needs only the pointer.
    /// </summary>
    public static unsafe void deallocate(std.allocator* x, sbyte* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// One less than the allocator's maximum.
    /// </summary>
    public static unsafe uint max_size(std.basic_string* x)
    {
        return uint.MaxValue - 1;
    }

    /// <summary>
    /// The count is in bytes because the element type is sbyte, and whatever malloc returns,
    /// including null, is passed straight back.
    /// </summary>
    public static unsafe sbyte* allocate(std.allocator* x, uint _Count)
    {
        return (sbyte*)@new(_Count);
    }

    public static unsafe uint max_size(std.allocator* x)
    {
        return uint.MaxValue;
    }

    /// <summary>
    /// The second argument only selects the element type and is not read.
    /// </summary>
    public static unsafe sbyte* _Allocate(uint _Count, sbyte* __unnamed001)
    {
        return (sbyte*)@new(_Count);
    }

    /// <summary>
    /// CInitD3D keeps the device at offset 4, the width at 8 and the height at 12.
    /// </summary>
    public static unsafe IDirect3DDevice9* GetDevice(CInitD3D* x)
    {
        return *(IDirect3DDevice9**)((nint)x + 4) /*m_pDevice*/;
    }

    public static unsafe int GetWidth(CInitD3D* x)
    {
        return *(int*)((nint)x + 8) /*m_iWidth*/;
    }

    public static unsafe int GetHeight(CInitD3D* x)
    {
        return *(int*)((nint)x + 12) /*m_iHeight*/;
    }

    /// <summary>
    /// Any nonzero byte at offset 16 counts as fullscreen.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool IsFullscreen(Device* x)
    {
        return *(byte*)((nint)x + 16) != 0 /*mgr_fullscreen*/;
    }

    /// <summary>
    /// Reads the float at offset 4, which Reset leaves untouched.
    /// </summary>
    public static unsafe float GetTime(Device* x)
    {
        return *(float*)((nint)x + 4);
    }

    /// <summary>
    /// Same pattern as the renderer's: Destroy always runs, and delete happens only when bit 0 of the
    /// flag is set.
    /// </summary>
    public static unsafe void* DeletingDestructor(CInitD3D* x, uint _Where_arg)
    {
        Destroy(x);
        if ((_Where_arg & 1U) != 0U)
        {
            delete(x);
        }

        return x;
    }

    public static unsafe void* DeletingDestructor(C3DTrafficLight* x, uint _Where_arg)
    {
        Destroy(x);
        if ((_Where_arg & 1U) != 0U)
        {
            delete(x);
        }

        return x;
    }

    public static unsafe void* DeletingDestructor(C3DPedLight* x, uint _Where_arg)
    {
        Destroy(x);
        if ((_Where_arg & 1U) != 0U)
        {
            delete(x);
        }

        return x;
    }

    public static unsafe void* DeletingDestructor(CCamera* x, uint _Where_arg)
    {
        Destroy(x);
        if ((_Where_arg & 1U) != 0U)
        {
            delete(x);
        }

        return x;
    }

    /// <summary>
    /// Follows the same pattern as the other deleting destructors: Destroy always runs, and memory
    /// is freed only when bit 0 is set.
    /// </summary>
    public static unsafe void* DeletingDestructor(CText* x, uint _Where_arg)
    {
        Destroy(x);
        if ((_Where_arg & 1U) != 0U)
        {
            delete(x);
        }

        return x;
    }

    /// <summary>
    /// system1Shower keeps its time at offset 28, while system2Shower keeps it at 36.
    /// </summary>
    public static unsafe void SetTime(system1Shower* x, float time)
    {
        *(float*)((nint)x + 28) = time;
    }

    public static unsafe void SetTime(system2Shower* x, float time)
    {
        *(float*)((nint)x + 36) = time;
    }

    /// <summary>
    /// Only the pointer is stored, not a copy, so the caller must keep the characters alive for as
    /// long as the text object uses them.
    /// </summary>
    public static unsafe void SetText(CText* x, sbyte* _string)
    {
        *(sbyte**)((nint)x + 16) /*text*/ = _string;
    }

    /// <summary>
    /// Clears only the width and the fullscreen flag; the time at offset 4 and the shower pointer
    /// at 12 keep their values.
    /// </summary>
    public static unsafe void Reset(Device* x)
    {
        *(int*)((nint)x + 8) /*width*/ = 0;
        *(sbyte*)((nint)x + 16) /*mgr_fullscreen*/ = 0 /*false*/;
    }

    /// <summary>
    /// SetShower and ClearShower use the same slot at offset 12; writing an int 0 there leaves a
    /// null pointer.
    /// </summary>
    public static unsafe void SetShower(Device* x, Shower* shower)
    {
        *(Shower**)((nint)x + 12) = shower;
    }

    public static unsafe void ClearShower(Device* x)
    {
        *(int*)((nint)x + 12) = 0;
    }

    public static unsafe void Destroy(Lamp* x)
    {
    }

    /// <summary>
    /// Only the visible flag is set, so every other field keeps whatever the memory already held.
    /// </summary>
    public static unsafe void Construct(Lightsystem* x)
    {
        *(sbyte*)((nint)x + 20) /*visible*/ = /*true*/ 1;
    }

    public static unsafe void Destroy(PedestrianLight* x)
    {
    }

    /// <summary>
    /// The tplus value is at offset 28 in a pedestrian light and at 32 in a traffic light.
    /// </summary>
    public static unsafe int GetTPlus(PedestrianLight* x)
    {
        return *(int*)((nint)x + 28) /*tplus*/;
    }

    public static unsafe int GetTPlus(TrafficLight* x)
    {
        return *(int*)((nint)x + 32) /*tplus*/;
    }

    public static unsafe int GetTPlus(System1T1P* x)
    {
        return *(int*)((nint)x + 32) /*tplus*/;
    }

    public static unsafe void Destroy(System1T1P* x)
    {
    }

    public static unsafe void Destroy(System2T2P* x)
    {
    }

    public static unsafe void Destroy(TrafficLight* x)
    {
    }
}
