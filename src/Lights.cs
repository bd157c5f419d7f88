internal partial class Module
{
    /// <summary>
    /// The light cycle's phases in whole seconds: green, orange, red, then red and orange.
    /// </summary>
    private const int Green = 6, Orange = 2, Red = 6, RedOrange = 2, Cycle = Green + Orange + Red + RedOrange;

    /// <summary>
    /// A new lamp, dark (+0 lit).
    /// </summary>
    public static unsafe Lamp* NewLamp()
    {
        Lamp* x = (Lamp*)@new((uint)sizeof(Lamp));
        *(bool*)x /*lit*/ = false;
        return x;
    }

    /// <summary>
    /// The Device part of a light or system: Reset, no shower and its time (+4) at 0.
    /// </summary>
    public static unsafe void Construct(Device* x)
    {
        Reset(x);
        ClearShower(x);
        *(float*)((nint)x + 4) /*time*/ = 0.0F;
    }

    /// <summary>
    /// Lets the device's shower (+12), if any, show it: the shower's show method is at its +0.
    /// </summary>
    public static unsafe void Show(Device* x)
    {
        Shower* shower = *(Shower**)((nint)x + 12);
        if (shower != null)
        {
            (*(delegate*<Shower*, void>*)shower)(shower);
        }
    }

    public static unsafe TrafficLight* Construct(TrafficLight* x, int tplus)
    {
        Construct((Device*)x);
        *(Lamp**)((nint)x + 20) /*redlamp*/ = NewLamp();
        *(Lamp**)((nint)x + 24) /*orangelamp*/ = NewLamp();
        *(Lamp**)((nint)x + 28) /*greenlamp*/ = NewLamp();
        *(int*)((nint)x + 32) /*tplus*/ = tplus;
        return x;
    }

    /// <summary>
    /// Sets the time (+4) and lights the lamps of the phase tplus seconds later.
    /// </summary>
    public static unsafe void SetTime(TrafficLight* x, float time)
    {
        *(float*)((nint)x + 4) /*time*/ = time;
        int phase = ((int)GetTime((Device*)x) + GetTPlus(x)) % Cycle;
        *(bool*)GetRedLamp(x) = phase >= Green + Orange;
        *(bool*)GetOrangeLamp(x) = (phase >= Green && phase < Green + Orange) || phase >= Green + Orange + Red;
        *(bool*)GetGreenLamp(x) = phase < Green;
    }

    /// <summary>
    /// Deletes the traffic light and its lamps.
    /// </summary>
    public static unsafe void DeleteLight(TrafficLight* x)
    {
        for (int i = 20; i <= 28; i += 4)
        {
            Destroy(*(Lamp**)((nint)x + i));
            delete(*(Lamp**)((nint)x + i));
        }

        Destroy(x);
        delete(x);
    }

    public static unsafe PedestrianLight* Construct(PedestrianLight* x, int tplus)
    {
        Construct((Device*)x);
        *(Lamp**)((nint)x + 20) /*redlamp*/ = NewLamp();
        *(Lamp**)((nint)x + 24) /*greenlamp*/ = NewLamp();
        *(int*)((nint)x + 28) /*tplus*/ = tplus;
        return x;
    }

    /// <summary>
    /// Sets the time (+4): green only in the red phase tplus seconds later, so with the tplus of the
    /// traffic light that it crosses, only while that one is red.
    /// </summary>
    public static unsafe void SetTime(PedestrianLight* x, float time)
    {
        *(float*)((nint)x + 4) /*time*/ = time;
        int phase = ((int)GetTime((Device*)x) + GetTPlus(x)) % Cycle;
        bool green = phase >= Green + Orange && phase < Green + Orange + Red;
        *(bool*)GetRedLamp(x) = !green;
        *(bool*)GetGreenLamp(x) = green;
    }

    /// <summary>
    /// Deletes the pedestrian light and its lamps.
    /// </summary>
    public static unsafe void DeleteLight(PedestrianLight* x)
    {
        for (int i = 20; i <= 24; i += 4)
        {
            Destroy(*(Lamp**)((nint)x + i));
            delete(*(Lamp**)((nint)x + i));
        }

        Destroy(x);
        delete(x);
    }

    /// <summary>
    /// A traffic light and the pedestrian light that crosses it; the system runs tplus seconds ahead.
    /// </summary>
    public static unsafe System1T1P* Construct(System1T1P* x, int tplus)
    {
        Construct((Device*)x);
        Construct((Lightsystem*)x);
        *(PedestrianLight**)((nint)x + 24) /*ped_walk*/ = Construct((PedestrianLight*)@new((uint)sizeof(PedestrianLight)), 0);
        *(TrafficLight**)((nint)x + 28) /*tlights_upanddown*/ = Construct((TrafficLight*)@new((uint)sizeof(TrafficLight)), 0);
        *(int*)((nint)x + 32) /*tplus*/ = tplus;
        return x;
    }

    /// <summary>
    /// Advances the time (+4) by time seconds and sets the lights to it plus tplus.
    /// </summary>
    public static unsafe void Advance(System1T1P* x, float time)
    {
        *(float*)((nint)x + 4) /*time*/ += time;
        float shifted = GetTime((Device*)x) + GetTPlus(x);
        SetTime(GetTLightsUpAndDown(x), shifted);
        SetTime(GetPedWalk(x), shifted);
    }

    /// <summary>
    /// Two pairs of a traffic light and the pedestrian light that crosses it, half a cycle apart.
    /// </summary>
    public static unsafe System2T2P* Construct(System2T2P* x)
    {
        Construct((Device*)x);
        Construct((Lightsystem*)x);
        *(PedestrianLight**)((nint)x + 24) /*ped_leftright*/ = Construct((PedestrianLight*)@new((uint)sizeof(PedestrianLight)), 0);
        *(TrafficLight**)((nint)x + 28) /*tlights_leftright*/ = Construct((TrafficLight*)@new((uint)sizeof(TrafficLight)), 0);
        *(PedestrianLight**)((nint)x + 32) /*ped_walk*/ = Construct((PedestrianLight*)@new((uint)sizeof(PedestrianLight)), Cycle / 2);
        *(TrafficLight**)((nint)x + 36) /*tlights_across*/ = Construct((TrafficLight*)@new((uint)sizeof(TrafficLight)), Cycle / 2);
        return x;
    }

    /// <summary>
    /// Advances the time (+4) by time seconds and sets the four lights to it.
    /// </summary>
    public static unsafe void Advance(System2T2P* x, float time)
    {
        time = *(float*)((nint)x + 4) /*time*/ += time;
        SetTime(GetTLightsLeftRight(x), time);
        SetTime(GetPedLeftRight(x), time);
        SetTime(GetTLightsAcross(x), time);
        SetTime(GetPedWalk(x), time);
    }

    /// <summary>
    /// Shows a System1T1P (+4) on a 3D traffic and pedestrian light (+8, +12); ShowSystem1T1P at +0.
    /// </summary>
    public static unsafe system1Shower* Construct(system1Shower* x, System1T1P* system, C3DTrafficLight* traffic, C3DPedLight* ped)
    {
        *(delegate*<Shower*, void>*)x = &ShowSystem1T1P;
        *(System1T1P**)((nint)x + 4) = system;
        *(C3DTrafficLight**)((nint)x + 8) = traffic;
        *(C3DPedLight**)((nint)x + 12) = ped;
        SetTime(x, 0.0F);
        return x;
    }

    /// <summary>
    /// Advances the system by the frame time (+28) and puts its lamps onto the 3D lights.
    /// </summary>
    public static unsafe void ShowSystem1T1P(Shower* x)
    {
        System1T1P* system = *(System1T1P**)((nint)x + 4);
        Advance(system, *(float*)((nint)x + 28) /*time*/);
        SetLamps(*(C3DTrafficLight**)((nint)x + 8), *(bool*)GetRedLamp(GetTLightsUpAndDown(system)), *(bool*)GetOrangeLamp(GetTLightsUpAndDown(system)), *(bool*)GetGreenLamp(GetTLightsUpAndDown(system)));
        SetLamps(*(C3DPedLight**)((nint)x + 12), *(bool*)GetRedLamp(GetPedWalk(system)), *(bool*)GetGreenLamp(GetPedWalk(system)));
    }

    /// <summary>
    /// Shows a System2T2P (+4) on the 3D lights of its two pairs (+8..+20); ShowSystem2T2P at +0.
    /// </summary>
    public static unsafe system2Shower* Construct(system2Shower* x, System2T2P* system, C3DTrafficLight* traffic, C3DPedLight* ped, C3DTrafficLight* trafficAcross, C3DPedLight* pedAcross)
    {
        *(delegate*<Shower*, void>*)x = &ShowSystem2T2P;
        *(System2T2P**)((nint)x + 4) = system;
        *(C3DTrafficLight**)((nint)x + 8) = traffic;
        *(C3DPedLight**)((nint)x + 12) = ped;
        *(C3DTrafficLight**)((nint)x + 16) = trafficAcross;
        *(C3DPedLight**)((nint)x + 20) = pedAcross;
        SetTime(x, 0.0F);
        return x;
    }

    /// <summary>
    /// Advances the system by the frame time (+36) and puts its lamps onto the 3D lights.
    /// </summary>
    public static unsafe void ShowSystem2T2P(Shower* x)
    {
        System2T2P* system = *(System2T2P**)((nint)x + 4);
        Advance(system, *(float*)((nint)x + 36) /*time*/);
        SetLamps(*(C3DTrafficLight**)((nint)x + 8), *(bool*)GetRedLamp(GetTLightsLeftRight(system)), *(bool*)GetOrangeLamp(GetTLightsLeftRight(system)), *(bool*)GetGreenLamp(GetTLightsLeftRight(system)));
        SetLamps(*(C3DPedLight**)((nint)x + 12), *(bool*)GetRedLamp(GetPedLeftRight(system)), *(bool*)GetGreenLamp(GetPedLeftRight(system)));
        SetLamps(*(C3DTrafficLight**)((nint)x + 16), *(bool*)GetRedLamp(GetTLightsAcross(system)), *(bool*)GetOrangeLamp(GetTLightsAcross(system)), *(bool*)GetGreenLamp(GetTLightsAcross(system)));
        SetLamps(*(C3DPedLight**)((nint)x + 20), *(bool*)GetRedLamp(GetPedWalk(system)), *(bool*)GetGreenLamp(GetPedWalk(system)));
    }

    /// <summary>
    /// Gives each shower the frame's time seconds and lets each system's shower show it.
    /// </summary>
    public static unsafe void RunLights(CRender* x, float time)
    {
        SetTime(*(system1Shower**)((nint)x + 16) /*shower1*/, time);
        SetTime(*(system2Shower**)((nint)x + 20) /*shower2*/, time);
        Show((Device*)GetSystem1(x));
        Show((Device*)GetSystem2(x));
    }
}
