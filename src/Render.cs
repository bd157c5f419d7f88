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
    public static unsafe CRender* Construct(CRender* x, CInitD3D* d3d)
    {
        IDirect3DDevice9* device = GetDevice(d3d);
        *(IDirect3DDevice9**)x /*device*/ = device;
        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, uint, uint, int>)ComMethod(device, 57 /*SetRenderState*/))(device, 139U /*D3DRS_AMBIENT*/, 0xFFFFFFFFU);
        *(CCamera**)((nint)x + 4) /*camera*/ = Construct((CCamera*)@new((uint)sizeof(CCamera)), device, GetWidth(d3d), GetHeight(d3d), 0.0F, -20.0F, 0.0F);
        std.basic_string mesh, texture, traffic, ped;
        C3DStreet* street = (C3DStreet*)@new((uint)sizeof(C3DStreet));
        *(C3DStreet**)((nint)x + 8) /*street*/ = street;
        bool loaded = Load(street, device, Construct(&mesh, CString("art/street.x")), Construct(&texture, CString("art/street.bmp")));
        CText* text = Construct((CText*)@new((uint)sizeof(CText)), device);
        SetText(text, CString("Arrow keys: left and right turn, up and down move"));
        *(CText**)((nint)x + 12) /*text*/ = text;
        Construct(&traffic, CString("art/trafficlight.x"));
        Construct(&ped, CString("art/pedlight.x"));
        fixed (float* place = places)
        {
            for (int i = 0; i < 3; i++)
            {
                C3DTrafficLight* light = (C3DTrafficLight*)@new((uint)sizeof(C3DTrafficLight));
                SetLamps(light, false, false, false);
                loaded = loaded && Load((C3DLights*)light, device, &traffic, place + 3 * i);
                *(C3DTrafficLight**)((nint)x + 32 + 4 * i) = light;
                C3DPedLight* pedLight = (C3DPedLight*)@new((uint)sizeof(C3DPedLight));
                SetLamps(pedLight, false, false);
                loaded = loaded && Load((C3DLights*)pedLight, device, &ped, place + 9 + 3 * i);
                *(C3DPedLight**)((nint)x + 44 + 4 * i) = pedLight;
            }
        }

        System1T1P* system1 = Construct((System1T1P*)@new((uint)sizeof(System1T1P)), 4 /*tplus*/);
        *(System1T1P**)((nint)x + 28) /*system1*/ = system1;
        System2T2P* system2 = Construct((System2T2P*)@new((uint)sizeof(System2T2P)));
        *(System2T2P**)((nint)x + 24) /*system2*/ = system2;
        system1Shower* shower1 = Construct((system1Shower*)@new((uint)sizeof(system1Shower)), system1, *(C3DTrafficLight**)((nint)x + 32), *(C3DPedLight**)((nint)x + 44));
        *(system1Shower**)((nint)x + 16) /*shower1*/ = shower1;
        SetShower((Device*)system1, (Shower*)shower1);
        system2Shower* shower2 = Construct((system2Shower*)@new((uint)sizeof(system2Shower)), system2, *(C3DTrafficLight**)((nint)x + 36),
            *(C3DPedLight**)((nint)x + 48), *(C3DTrafficLight**)((nint)x + 40), *(C3DPedLight**)((nint)x + 52));
        *(system2Shower**)((nint)x + 20) /*shower2*/ = shower2;
        SetShower((Device*)system2, (Shower*)shower2);
        Destroy(&mesh);
        Destroy(&texture);
        Destroy(&traffic);
        Destroy(&ped);
        return loaded ? x : null;
    }

    /// <summary>
    /// A frame of time seconds: the held arrow keys turn and move the camera, the light systems run,
    /// and the street, 3D lights and text are drawn from the camera and presented.
    /// </summary>
    public static unsafe void RenderFrame(CRender* x, float time)
    {
        IDirect3DDevice9* device = *(IDirect3DDevice9**)x /*device*/;
        CCamera* camera = *(CCamera**)((nint)x + 4) /*camera*/;
        if ((GetAsyncKeyState(37 /*VK_LEFT*/) & 0x8000) != 0)
        {
            TurnLeft(camera, time);
        }

        if ((GetAsyncKeyState(39 /*VK_RIGHT*/) & 0x8000) != 0)
        {
            TurnRight(camera, time);
        }

        if ((GetAsyncKeyState(38 /*VK_UP*/) & 0x8000) != 0)
        {
            MoveForward(camera, time);
        }

        if ((GetAsyncKeyState(40 /*VK_DOWN*/) & 0x8000) != 0)
        {
            MoveBack(camera, time);
        }

        RunLights(x, time);
        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, uint, void*, uint, uint, float, uint, int>)ComMethod(device, 43 /*Clear*/))(
            device, 0U, null, 3U /*D3DCLEAR_TARGET | D3DCLEAR_ZBUFFER*/, 0xFF6496FFU /*sky*/, 1.0F, 0U);
        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, int>)ComMethod(device, 41 /*BeginScene*/))(device);
        SetViewAndProjection(camera);
        Draw(*(C3DStreet**)((nint)x + 8) /*street*/);
        fixed (float* traffic = trafficColours, ped = pedColours)
        {
            for (int i = 0; i < 3; i++)
            {
                Draw(*(C3DLights**)((nint)x + 32 + 4 * i), traffic, 3);
                Draw(*(C3DLights**)((nint)x + 44 + 4 * i), ped, 2);
            }
        }

        Draw(*(CText**)((nint)x + 12) /*text*/);
        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, int>)ComMethod(device, 42 /*EndScene*/))(device);
        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, void*, void*, void*, void*, int>)ComMethod(device, 17 /*Present*/))(device, null, null, null, null);
    }

    /// <summary>
    /// Destructor: deletes what Construct built; the device belongs to CInitD3D.
    /// </summary>
    public static unsafe void Destroy(CRender* x)
    {
        DeletingDestructor(*(CCamera**)((nint)x + 4), 1U);
        Destroy(*(C3DStreet**)((nint)x + 8));
        delete(*(C3DStreet**)((nint)x + 8));
        DeletingDestructor(*(CText**)((nint)x + 12), 1U);
        for (int i = 0; i < 3; i++)
        {
            DeletingDestructor(*(C3DTrafficLight**)((nint)x + 32 + 4 * i), 1U);
            DeletingDestructor(*(C3DPedLight**)((nint)x + 44 + 4 * i), 1U);
        }

        DeleteLight(GetPedWalk(GetSystem1(x)));
        DeleteLight(GetTLightsUpAndDown(GetSystem1(x)));
        Destroy(GetSystem1(x));
        delete(GetSystem1(x));
        DeleteLight(GetPedLeftRight(GetSystem2(x)));
        DeleteLight(GetTLightsLeftRight(GetSystem2(x)));
        DeleteLight(GetPedWalk(GetSystem2(x)));
        DeleteLight(GetTLightsAcross(GetSystem2(x)));
        Destroy(GetSystem2(x));
        delete(GetSystem2(x));
        delete(*(system1Shower**)((nint)x + 16));
        delete(*(system2Shower**)((nint)x + 20));
    }
}
