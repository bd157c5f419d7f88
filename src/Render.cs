internal partial class Module
{
    /// <summary>
    /// x, z and angle of the 3D traffic lights of System1T1P and System2T2P's two pairs, then of their
    /// pedestrian lights.
    /// </summary>
    private static readonly float[] places =
    {
        5.0F, -7.0F, 0.0F, -7.0F, -5.0F, 1.5707964F, 7.0F, 5.0F, -1.5707964F,
        -5.0F, -7.0F, 0.0F, -7.0F, 5.0F, 1.5707964F, 7.0F, -5.0F, -1.5707964F,
    };

    /// <summary>
    /// The lamps' r, g and b: red, orange and green of a traffic light, red and green of a pedestrian light.
    /// </summary>
    private static readonly float[] trafficColours = { 1.0F, 0.0F, 0.0F, 1.0F, 0.5F, 0.0F, 0.0F, 1.0F, 0.0F };

    private static readonly float[] pedColours = { 1.0F, 0.0F, 0.0F, 0.0F, 1.0F, 0.0F };

    /// <summary>
    /// Builds the scene on CInitD3D's device (+0): the camera (+4), street (+8), text (+12), 3D traffic
    /// lights (+32..+40) and pedestrian lights (+44..+52), and System1T1P (+28) and System2T2P (+24)
    /// with their showers (+16, +20). Null when an art file fails, after its message.
    /// </summary>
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

        System1T1P* system1 = fn((System1T1P*)@new((uint)sizeof(System1T1P)), 4 /*tplus*/);
        *(System1T1P**)((nint)x + 28) /*system1*/ = system1;
        System2T2P* system2 = fp((System2T2P*)@new((uint)sizeof(System2T2P)));
        *(System2T2P**)((nint)x + 24) /*system2*/ = system2;
        system1Shower* shower1 = eq((system1Shower*)@new((uint)sizeof(system1Shower)), system1, *(C3DTrafficLight**)((nint)x + 32), *(C3DPedLight**)((nint)x + 44));
        *(system1Shower**)((nint)x + 16) /*shower1*/ = shower1;
        fc((Device*)system1, (Shower*)shower1);
        system2Shower* shower2 = er((system2Shower*)@new((uint)sizeof(system2Shower)), system2, *(C3DTrafficLight**)((nint)x + 36),
            *(C3DPedLight**)((nint)x + 48), *(C3DTrafficLight**)((nint)x + 40), *(C3DPedLight**)((nint)x + 52));
        *(system2Shower**)((nint)x + 20) /*shower2*/ = shower2;
        fc((Device*)system2, (Shower*)shower2);
        dj(&mesh);
        dj(&texture);
        dj(&traffic);
        dj(&ped);
        return loaded ? x : null;
    }

    /// <summary>
    /// A frame of time seconds: the held arrow keys turn and move the camera, the light systems run,
    /// and the street, 3D lights and text are drawn from the camera and presented.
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

        el(x, time);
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
    /// Destructor: deletes what ef built; the device belongs to CInitD3D.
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

        gj(cw(cz(x)));
        gi(cx(cz(x)));
        fv(cz(x));
        delete(cz(x));
        gj(cu(cy(x)));
        gi(cv(cy(x)));
        gj(cs(cy(x)));
        gi(ct(cy(x)));
        gd(cy(x));
        delete(cy(x));
        delete(*(system1Shower**)((nint)x + 16));
        delete(*(system2Shower**)((nint)x + 20));
    }
}
