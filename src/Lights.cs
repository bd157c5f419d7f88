internal partial class Module
{
    /// <summary>
    /// The light cycle's phases in whole seconds: green, orange, red, then red and orange.
    /// </summary>
    private const int Green = 6, Orange = 2, Red = 6, RedOrange = 2, Cycle = Green + Orange + Red + RedOrange;

    /// <summary>
    /// A new lamp, dark (+0 lit).
    /// </summary>
    public static unsafe Lamp* fe()
    {
        Lamp* x = (Lamp*)@new((uint)sizeof(Lamp));
        *(bool*)x /*lit*/ = false;
        return x;
    }

    /// <summary>
    /// The Device part of a light or system: fa's reset, no shower and its time (+4) at 0.
    /// </summary>
    public static unsafe void fb(Device* x)
    {
        fa(x);
        fd(x);
        *(float*)((nint)x + 4) /*time*/ = 0.0F;
    }

    /// <summary>
    /// Lets the device's shower (+12), if any, show it: the shower's show method is at its +0.
    /// </summary>
    public static unsafe void ff(Device* x)
    {
        Shower* shower = *(Shower**)((nint)x + 12);
        if (shower != null)
        {
            (*(delegate*<Shower*, void>*)shower)(shower);
        }
    }

    public static unsafe TrafficLight* fk(TrafficLight* x, int tplus)
    {
        fb((Device*)x);
        *(Lamp**)((nint)x + 20) /*redlamp*/ = fe();
        *(Lamp**)((nint)x + 24) /*orangelamp*/ = fe();
        *(Lamp**)((nint)x + 28) /*greenlamp*/ = fe();
        *(int*)((nint)x + 32) /*tplus*/ = tplus;
        return x;
    }

    /// <summary>
    /// Sets the time (+4) and lights the lamps of the phase tplus seconds later.
    /// </summary>
    public static unsafe void fm(TrafficLight* x, float time)
    {
        *(float*)((nint)x + 4) /*time*/ = time;
        int phase = ((int)dy((Device*)x) + fs(x)) % Cycle;
        *(bool*)cp(x) = phase >= Green + Orange;
        *(bool*)cr(x) = (phase >= Green && phase < Green + Orange) || phase >= Green + Orange + Red;
        *(bool*)cq(x) = phase < Green;
    }

    /// <summary>
    /// Deletes the traffic light and its lamps.
    /// </summary>
    public static unsafe void gi(TrafficLight* x)
    {
        for (int i = 20; i <= 28; i += 4)
        {
            fg(*(Lamp**)((nint)x + i));
            delete(*(Lamp**)((nint)x + i));
        }

        gl(x);
        delete(x);
    }

    public static unsafe PedestrianLight* fh(PedestrianLight* x, int tplus)
    {
        fb((Device*)x);
        *(Lamp**)((nint)x + 20) /*redlamp*/ = fe();
        *(Lamp**)((nint)x + 24) /*greenlamp*/ = fe();
        *(int*)((nint)x + 28) /*tplus*/ = tplus;
        return x;
    }

    /// <summary>
    /// Sets the time (+4): green only in the red phase tplus seconds later, so with the tplus of the
    /// traffic light that it crosses, only while that one is red.
    /// </summary>
    public static unsafe void fi(PedestrianLight* x, float time)
    {
        *(float*)((nint)x + 4) /*time*/ = time;
        int phase = ((int)dy((Device*)x) + fr(x)) % Cycle;
        bool green = phase >= Green + Orange && phase < Green + Orange + Red;
        *(bool*)cn(x) = !green;
        *(bool*)co(x) = green;
    }

    /// <summary>
    /// Deletes the pedestrian light and its lamps.
    /// </summary>
    public static unsafe void gj(PedestrianLight* x)
    {
        for (int i = 20; i <= 24; i += 4)
        {
            fg(*(Lamp**)((nint)x + i));
            delete(*(Lamp**)((nint)x + i));
        }

        fl(x);
        delete(x);
    }

    /// <summary>
    /// A traffic light and the pedestrian light that crosses it; the system runs tplus seconds ahead.
    /// </summary>
    public static unsafe System1T1P* fn(System1T1P* x, int tplus)
    {
        fb((Device*)x);
        fj((Lightsystem*)x);
        *(PedestrianLight**)((nint)x + 24) /*ped_walk*/ = fh((PedestrianLight*)@new((uint)sizeof(PedestrianLight)), 0);
        *(TrafficLight**)((nint)x + 28) /*tlights_upanddown*/ = fk((TrafficLight*)@new((uint)sizeof(TrafficLight)), 0);
        *(int*)((nint)x + 32) /*tplus*/ = tplus;
        return x;
    }

    /// <summary>
    /// Advances the time (+4) by time seconds and sets the lights to it plus tplus.
    /// </summary>
    public static unsafe void fo(System1T1P* x, float time)
    {
        *(float*)((nint)x + 4) /*time*/ += time;
        float shifted = dy((Device*)x) + ft(x);
        fm(cx(x), shifted);
        fi(cw(x), shifted);
    }

    /// <summary>
    /// Two pairs of a traffic light and the pedestrian light that crosses it, half a cycle apart.
    /// </summary>
    public static unsafe System2T2P* fp(System2T2P* x)
    {
        fb((Device*)x);
        fj((Lightsystem*)x);
        *(PedestrianLight**)((nint)x + 24) /*ped_leftright*/ = fh((PedestrianLight*)@new((uint)sizeof(PedestrianLight)), 0);
        *(TrafficLight**)((nint)x + 28) /*tlights_leftright*/ = fk((TrafficLight*)@new((uint)sizeof(TrafficLight)), 0);
        *(PedestrianLight**)((nint)x + 32) /*ped_walk*/ = fh((PedestrianLight*)@new((uint)sizeof(PedestrianLight)), Cycle / 2);
        *(TrafficLight**)((nint)x + 36) /*tlights_across*/ = fk((TrafficLight*)@new((uint)sizeof(TrafficLight)), Cycle / 2);
        return x;
    }

    /// <summary>
    /// Advances the time (+4) by time seconds and sets the four lights to it.
    /// </summary>
    public static unsafe void fq(System2T2P* x, float time)
    {
        time = *(float*)((nint)x + 4) /*time*/ += time;
        fm(cv(x), time);
        fi(cu(x), time);
        fm(ct(x), time);
        fi(cs(x), time);
    }

    /// <summary>
    /// Shows a System1T1P (+4) on a 3D traffic and pedestrian light (+8, +12); show (en) at +0.
    /// </summary>
    public static unsafe system1Shower* eq(system1Shower* x, System1T1P* system, C3DTrafficLight* traffic, C3DPedLight* ped)
    {
        *(delegate*<Shower*, void>*)x = &en;
        *(System1T1P**)((nint)x + 4) = system;
        *(C3DTrafficLight**)((nint)x + 8) = traffic;
        *(C3DPedLight**)((nint)x + 12) = ped;
        em(x, 0.0F);
        return x;
    }

    /// <summary>
    /// Advances the system by the frame time (+28) and puts its lamps onto the 3D lights.
    /// </summary>
    public static unsafe void en(Shower* x)
    {
        System1T1P* system = *(System1T1P**)((nint)x + 4);
        fo(system, *(float*)((nint)x + 28) /*time*/);
        bx(*(C3DTrafficLight**)((nint)x + 8), *(bool*)cp(cx(system)), *(bool*)cr(cx(system)), *(bool*)cq(cx(system)));
        bs(*(C3DPedLight**)((nint)x + 12), *(bool*)cn(cw(system)), *(bool*)co(cw(system)));
    }

    /// <summary>
    /// Shows a System2T2P (+4) on the 3D lights of its two pairs (+8..+20); show (eo) at +0.
    /// </summary>
    public static unsafe system2Shower* er(system2Shower* x, System2T2P* system, C3DTrafficLight* traffic, C3DPedLight* ped, C3DTrafficLight* trafficAcross, C3DPedLight* pedAcross)
    {
        *(delegate*<Shower*, void>*)x = &eo;
        *(System2T2P**)((nint)x + 4) = system;
        *(C3DTrafficLight**)((nint)x + 8) = traffic;
        *(C3DPedLight**)((nint)x + 12) = ped;
        *(C3DTrafficLight**)((nint)x + 16) = trafficAcross;
        *(C3DPedLight**)((nint)x + 20) = pedAcross;
        ep(x, 0.0F);
        return x;
    }

    /// <summary>
    /// Advances the system by the frame time (+36) and puts its lamps onto the 3D lights.
    /// </summary>
    public static unsafe void eo(Shower* x)
    {
        System2T2P* system = *(System2T2P**)((nint)x + 4);
        fq(system, *(float*)((nint)x + 36) /*time*/);
        bx(*(C3DTrafficLight**)((nint)x + 8), *(bool*)cp(cv(system)), *(bool*)cr(cv(system)), *(bool*)cq(cv(system)));
        bs(*(C3DPedLight**)((nint)x + 12), *(bool*)cn(cu(system)), *(bool*)co(cu(system)));
        bx(*(C3DTrafficLight**)((nint)x + 16), *(bool*)cp(ct(system)), *(bool*)cr(ct(system)), *(bool*)cq(ct(system)));
        bs(*(C3DPedLight**)((nint)x + 20), *(bool*)cn(cs(system)), *(bool*)co(cs(system)));
    }

    /// <summary>
    /// Gives each shower the frame's time seconds and lets each system's shower show it.
    /// </summary>
    public static unsafe void el(CRender* x, float time)
    {
        em(*(system1Shower**)((nint)x + 16) /*shower1*/, time);
        ep(*(system2Shower**)((nint)x + 20) /*shower2*/, time);
        ff((Device*)cz(x));
        ff((Device*)cy(x));
    }
}
