internal partial class Module
{
    /// <summary>
    /// The 3D lights' places, x, z and angle: the traffic lights of System1T1P and of System2T2P's
    /// left-right and across pairs, then their pedestrian lights in the same order.
    /// </summary>
    private static readonly float[] places =
    {
        5.0F, -7.0F, 0.0F, -7.0F, -5.0F, 1.5707964F, 7.0F, 5.0F, -1.5707964F,
        -5.0F, -7.0F, 0.0F, -7.0F, 5.0F, 1.5707964F, 7.0F, -5.0F, -1.5707964F,
    };

    /// <summary>
    /// The lamps' colours, r, g and b: red, orange and green of a traffic light, red and green of a
    /// pedestrian light.
    /// </summary>
    private static readonly float[] trafficColours = { 1.0F, 0.0F, 0.0F, 1.0F, 0.5F, 0.0F, 0.0F, 1.0F, 0.0F };

    private static readonly float[] pedColours = { 1.0F, 0.0F, 0.0F, 0.0F, 1.0F, 0.0F };

    /// <summary>
    /// Builds the scene on the device of CInitD3D (+0): the camera (+4) south of the crossing looking
    /// north, the street (+8), the text that tells the keys (+12), and three 3D traffic lights
    /// (+32..+40) and pedestrian lights (+44..+52) at the corners. Null when an art file fails to
    /// load, after its message.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe CRender* ef(CRender* x, CInitD3D* d3d)
    {
        IDirect3DDevice9* device = du(d3d);
        *(IDirect3DDevice9**)x /*device*/ = device;
        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, uint, uint, int>)gy(device, 57 /*SetRenderState*/))(device, 139U /*D3DRS_AMBIENT*/, 0xFFFFFFFFU);
        *(CCamera**)((nint)x + 4) /*camera*/ = ca((CCamera*)@new((uint)sizeof(CCamera)), device, dv(d3d), dw(d3d), 0.0F, -20.0F, 0.0F);
        std.p mesh, texture, traffic, ped;
        C3DStreet* street = (C3DStreet*)@new((uint)sizeof(C3DStreet));
        *(C3DStreet**)((nint)x + 8) /*street*/ = street;
        bool loaded = ec(street, device, dc(&mesh, gx("art/street.x")), dc(&texture, gx("art/street.bmp")));
        CText* text = eu((CText*)@new((uint)sizeof(CText)), device);
        et(text, gx("Arrow keys: left and right turn, up and down move"));
        *(CText**)((nint)x + 12) /*text*/ = text;
        dc(&traffic, gx("art/trafficlight.x"));
        dc(&ped, gx("art/pedlight.x"));
        fixed (float* place = places)
        {
            for (int i = 0; i < 3; i++)
            {
                C3DTrafficLight* light = (C3DTrafficLight*)@new((uint)sizeof(C3DTrafficLight));
                bx(light, false, false, false);
                loaded = loaded && bo((C3DLights*)light, device, &traffic, place + 3 * i);
                *(C3DTrafficLight**)((nint)x + 32 + 4 * i) = light;
                C3DPedLight* pedLight = (C3DPedLight*)@new((uint)sizeof(C3DPedLight));
                bs(pedLight, false, false);
                loaded = loaded && bo((C3DLights*)pedLight, device, &ped, place + 9 + 3 * i);
                *(C3DPedLight**)((nint)x + 44 + 4 * i) = pedLight;
            }
        }

        dj(&mesh);
        dj(&texture);
        dj(&traffic);
        dj(&ped);
        return loaded ? x : null;
    }

    /// <summary>
    /// One frame of time seconds: the arrow keys held turn (left, right) and move (up, down) the
    /// camera; then it clears the back buffer and depth, draws from the camera the street, the 3D
    /// lights and the text, and presents it.
    /// </summary>
    public static unsafe void eg(CRender* x, float time)
    {
        IDirect3DDevice9* device = *(IDirect3DDevice9**)x /*device*/;
        CCamera* camera = *(CCamera**)((nint)x + 4) /*camera*/;
        if ((GetAsyncKeyState(37 /*VK_LEFT*/) & 0x8000) != 0)
        {
            cc(camera, time);
        }

        if ((GetAsyncKeyState(39 /*VK_RIGHT*/) & 0x8000) != 0)
        {
            cd(camera, time);
        }

        if ((GetAsyncKeyState(38 /*VK_UP*/) & 0x8000) != 0)
        {
            ce(camera, time);
        }

        if ((GetAsyncKeyState(40 /*VK_DOWN*/) & 0x8000) != 0)
        {
            cf(camera, time);
        }

        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, uint, void*, uint, uint, float, uint, int>)gy(device, 43 /*Clear*/))(
            device, 0U, null, 3U /*D3DCLEAR_TARGET | D3DCLEAR_ZBUFFER*/, 0xFF6496FFU /*sky*/, 1.0F, 0U);
        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, int>)gy(device, 41 /*BeginScene*/))(device);
        cj(camera);
        ed(*(C3DStreet**)((nint)x + 8) /*street*/);
        fixed (float* traffic = trafficColours, ped = pedColours)
        {
            for (int i = 0; i < 3; i++)
            {
                bp(*(C3DLights**)((nint)x + 32 + 4 * i), traffic, 3);
                bp(*(C3DLights**)((nint)x + 44 + 4 * i), ped, 2);
            }
        }

        ev(*(CText**)((nint)x + 12) /*text*/);
        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, int>)gy(device, 42 /*EndScene*/))(device);
        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, void*, void*, void*, void*, int>)gy(device, 17 /*Present*/))(device, null, null, null, null);
    }

    /// <summary>
    /// Destructor: deletes the camera, the street, the text and the 3D lights; the device belongs to
    /// CInitD3D.
    /// </summary>
    public static unsafe void ea(CRender* x)
    {
        ej(*(CCamera**)((nint)x + 4), 1U);
        ee(*(C3DStreet**)((nint)x + 8));
        delete(*(C3DStreet**)((nint)x + 8));
        ek(*(CText**)((nint)x + 12), 1U);
        for (int i = 0; i < 3; i++)
        {
            eh(*(C3DTrafficLight**)((nint)x + 32 + 4 * i), 1U);
            ei(*(C3DPedLight**)((nint)x + 44 + 4 * i), 1U);
        }
    }
}
