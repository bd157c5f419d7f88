internal partial class Module
{
    /// <summary>
    /// Builds the scene on the device of CInitD3D, kept at +0.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe CRender* ef(CRender* x, CInitD3D* d3d)
    {
        *(IDirect3DDevice9**)x /*device*/ = du(d3d);
        return x;
    }

    /// <summary>
    /// One frame of time seconds: clears the back buffer and depth, draws the scene and presents it.
    /// </summary>
    public static unsafe void eg(CRender* x, float time)
    {
        IDirect3DDevice9* device = *(IDirect3DDevice9**)x /*device*/;
        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, uint, void*, uint, uint, float, uint, int>)gy(device, 43 /*Clear*/))(
            device, 0U, null, 3U /*D3DCLEAR_TARGET | D3DCLEAR_ZBUFFER*/, 0xFF6496FFU /*sky*/, 1.0F, 0U);
        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, int>)gy(device, 41 /*BeginScene*/))(device);
        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, int>)gy(device, 42 /*EndScene*/))(device);
        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, void*, void*, void*, void*, int>)gy(device, 17 /*Present*/))(device, null, null, null, null);
    }

    /// <summary>
    /// Destructor: the device belongs to CInitD3D.
    /// </summary>
    public static unsafe void ea(CRender* x)
    {
    }

    public static unsafe void bw(C3DTrafficLight* x)
    {
    }

    public static unsafe void br(C3DPedLight* x)
    {
    }

    public static unsafe void es(CText* x)
    {
    }
}
