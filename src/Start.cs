internal partial class Module
{
    /// <summary>
    /// The scene, built by WinMain and torn down by MsgProc on WM_DESTROY.
    /// </summary>
    public static unsafe CRender* g_render;

    /// <summary>
    /// MsgProc as the window class's procedure, kept alive for as long as the class is registered.
    /// </summary>
    private static unsafe readonly WNDPROC msgProc = MsgProc;

    public static unsafe int Main()
    {
        return WinMain(GetModuleHandleA(null), null, null, 10 /*SW_SHOWDEFAULT*/);
    }

    /// <summary>
    /// Registers MsgProc's class, creates the window, CInitD3D and g_render, and runs the message loop
    /// (a frame whenever no message waits) until WM_QUIT; none when Direct3D or the scene failed.
    /// </summary>
    public static unsafe int WinMain(HINSTANCE__* hInstance, HINSTANCE__* hPrevInstance, sbyte* lpCmdLine, int nCmdShow)
    {
        sbyte* name = CString("Crossing");
        tagWNDCLASSEXA wc = default;
        wc.cbSize = (uint)sizeof(tagWNDCLASSEXA);
        wc.style = 0x40U /*CS_CLASSDC*/;
        wc.lpfnWndProc = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(msgProc);
        wc.hInstance = hInstance;
        wc.lpszClassName = name;
        RegisterClassExA(&wc);
        HWND__* hWnd = CreateWindowExA(0U, name, name, 0xCF0000U /*WS_OVERLAPPEDWINDOW*/, 100, 100, 800, 600, null, null, hInstance, null);
        CInitD3D* d3d = Construct((CInitD3D*)@new((uint)sizeof(CInitD3D)), hWnd, 800, 600);
        tagMSG msg = default;
        if (GetDevice(d3d) != null && (g_render = Construct((CRender*)@new((uint)sizeof(CRender)), d3d)) != null)
        {
            ShowWindow(hWnd, nCmdShow);
            UpdateWindow(hWnd);
            uint last = timeGetTime();
            while (msg.message != 0x12U /*WM_QUIT*/)
            {
                if (PeekMessageA(&msg, null, 0U, 0U, 1U /*PM_REMOVE*/) != 0)
                {
                    TranslateMessage(&msg);
                    DispatchMessageA(&msg);
                }
                else
                {
                    uint now = timeGetTime();
                    RenderFrame(g_render, (now - last) / 1000.0F);
                    last = now;
                }
            }
        }

        UnregisterClassA(name, hInstance);
        DeletingDestructor(d3d, 1U);
        return (int)msg.wParam;
    }

    /// <summary>
    /// A string literal as C characters, kept for the program's life.
    /// </summary>
    public static unsafe sbyte* CString(string literal)
    {
        return (sbyte*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(literal);
    }

    /// <summary>
    /// The method in a COM object's vtable slot.
    /// </summary>
    public static unsafe void* ComMethod(void* x, int slot)
    {
        return (*(void***)x)[slot];
    }

    /// <summary>
    /// IUnknown::Release.
    /// </summary>
    public static unsafe void Release(void* x)
    {
        ((delegate* unmanaged[Stdcall]<void*, uint>)ComMethod(x, 2))(x);
    }

    /// <summary>
    /// The IDirect3D9 (+0) and a windowed device with a depth buffer (+4) of width and height (+8,
    /// +12); when either fails, MessageBoxA says which and the device stays null.
    /// </summary>
    public static unsafe CInitD3D* Construct(CInitD3D* x, HWND__* hWnd, int width, int height)
    {
        IDirect3D9* d3d = Direct3DCreate9(32U /*D3D_SDK_VERSION*/);
        *(IDirect3D9**)x /*m_pD3D*/ = d3d;
        *(IDirect3DDevice9**)((nint)x + 4) /*m_pDevice*/ = null;
        *(int*)((nint)x + 8) /*m_iWidth*/ = width;
        *(int*)((nint)x + 12) /*m_iHeight*/ = height;
        if (d3d == null)
        {
            MessageBoxA(hWnd, CString("Direct3DCreate9 failed"), CString("CInitD3D"), 0U);
            return x;
        }

        // D3DPRESENT_PARAMETERS, 14 DWORDs, the rest zero: the back buffer takes the window's format.
        int* parameters = stackalloc int[14];
        parameters[6] /*SwapEffect*/ = 1 /*D3DSWAPEFFECT_DISCARD*/;
        parameters[7] /*hDeviceWindow*/ = (int)(nint)hWnd;
        parameters[8] /*Windowed*/ = 1;
        parameters[9] /*EnableAutoDepthStencil*/ = 1;
        parameters[10] /*AutoDepthStencilFormat*/ = 80 /*D3DFMT_D16*/;
        if (((delegate* unmanaged[Stdcall]<IDirect3D9*, uint, int, HWND__*, uint, int*, IDirect3DDevice9**, int>)ComMethod(d3d, 16 /*CreateDevice*/))(
                d3d, 0U /*D3DADAPTER_DEFAULT*/, 1 /*D3DDEVTYPE_HAL*/, hWnd, 0x20U /*D3DCREATE_SOFTWARE_VERTEXPROCESSING*/, parameters, (IDirect3DDevice9**)((nint)x + 4)) < 0)
        {
            *(IDirect3DDevice9**)((nint)x + 4) = null;
            MessageBoxA(hWnd, CString("CreateDevice failed"), CString("CInitD3D"), 0U);
        }

        return x;
    }

    /// <summary>
    /// Releases the device and the IDirect3D9, those that were created.
    /// </summary>
    public static unsafe void Destroy(CInitD3D* x)
    {
        if (GetDevice(x) != null)
        {
            Release(GetDevice(x));
        }

        if (*(IDirect3D9**)x != null)
        {
            Release(*(IDirect3D9**)x);
        }
    }

    /// <summary>
    /// assign(_Right, _Roff, _Count): _Count is cut to the characters from _Roff to the end of _Right.
    /// </summary>
    public static unsafe std.basic_string* assign(std.basic_string* x, std.basic_string* _Right, uint _Roff, uint _Count)
    {
        uint num = size(_Right) - _Roff;
        if (num < _Count)
        {
            _Count = num;
        }

        return assign(x, c_str(_Right) + _Roff, _Count);
    }

    /// <summary>
    /// assign(_Ptr, _Count): a text that does not fit gets a new heap buffer of capacity _Count | 15
    /// (_Count past max_size), then the characters and a zero are copied.
    /// </summary>
    public static unsafe std.basic_string* assign(std.basic_string* x, sbyte* _Ptr, uint _Count)
    {
        if ((uint)*(int*)((nint)x + 24) /*_Myres*/ < _Count)
        {
            uint newres = _Count | 15U;
            if (max_size(x) < newres)
            {
                newres = _Count;
            }

            sbyte* buffer = allocate((std.allocator*)x, newres + 1U);
            Destroy(x);
            *(sbyte**)((nint)x + 4) /*_Ptr*/ = buffer;
            *(int*)((nint)x + 24) /*_Myres*/ = (int)newres;
        }

        move(_Myptr(x), _Ptr, _Count);
        *(int*)((nint)x + 20) /*_Mysize*/ = (int)_Count;
        sbyte zero = 0;
        assign(_Myptr(x) + _Count, &zero);
        return x;
    }

    /// <summary>
    /// Constructor from a C string: the empty short state, then assign copies up to the terminating zero.
    /// </summary>
    public static unsafe std.basic_string* Construct(std.basic_string* x, sbyte* _Ptr)
    {
        *(int*)((nint)x + 24) /*_Myres*/ = 15;
        *(int*)((nint)x + 20) /*_Mysize*/ = 0;
        *(sbyte*)((nint)x + 4) /*_Bx*/ = 0;
        uint count = 0U;
        while (_Ptr[count] != 0)
        {
            count++;
        }

        return assign(x, _Ptr, count);
    }

    /// <summary>
    /// Destructor: frees the heap buffer, if the text has one, and leaves the empty short state.
    /// </summary>
    public static unsafe void Destroy(std.basic_string* x)
    {
        if (16U <= (uint)*(int*)((nint)x + 24) /*_Myres*/)
        {
            deallocate((std.allocator*)x, *(sbyte**)((nint)x + 4) /*_Ptr*/, (uint)*(int*)((nint)x + 24) + 1U);
        }

        *(int*)((nint)x + 24) /*_Myres*/ = 15;
        *(int*)((nint)x + 20) /*_Mysize*/ = 0;
        *(sbyte*)((nint)x + 4) /*_Bx*/ = 0;
    }
}
