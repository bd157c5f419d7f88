/*
 * Builds the render scene in memory and steps its lights with RunLights, then turns each lamp into
 * a digit, one space-led group of five per light. One test checks the sequence of the three
 * systems second by second. The other checks that the 3D lights show the same lamps as the systems
 * behind them.
 */
using Xunit;
using static Module;

public unsafe class LightTests
{
    /// <summary>
    /// The scene as WinMain builds it, on the stand-in's device.
    /// </summary>
    private static CRender* Scene()
    {
        // The scene's art paths are relative, so they resolve from the project folder.
        System.Environment.CurrentDirectory = StartTests.Root;
        // @new gives raw memory of the struct's size and Construct fills it; the Direct3D setup
        // gets a null window and an 800 by 600 size.
        return Construct((CRender*)@new((uint)sizeof(CRender)), Construct((CInitD3D*)@new((uint)sizeof(CInitD3D)), null, 800, 600));
    }

    /// <summary>
    /// The lamps red, orange and green of a traffic light, then red and green of its pedestrian light.
    /// </summary>
    private static string Lamps(TrafficLight* traffic, PedestrianLight* ped)
    {
        Lamp*[] lamps = { GetRedLamp(traffic), GetOrangeLamp(traffic), GetGreenLamp(traffic), GetRedLamp(ped), GetGreenLamp(ped) };
        // Each call adds six characters, a space and five digits, so each second adds six
        // characters to each string.
        string text = " ";
        foreach (Lamp* lamp in lamps)
        {
            text += *(bool*)lamp ? "1" : "0";
        }

        return text;
    }

    [Fact]
    public void SystemsCycleWithPedestriansGreenOnlyWhileTheirTrafficIsRed()
    {
        CRender* render = Scene();
        string system1 = "", leftRight = "", across = "";
        for (int second = 0; second < 16; second++)
        {
            // The first step of half a second puts every sample mid-second, at 0.5, 1.5 and so on,
            // between the changes that fall on whole seconds.
            RunLights(render, second == 0 ? 0.5F : 1.0F);
            system1 += Lamps(GetTLightsUpAndDown(GetSystem1(render)), GetPedWalk(GetSystem1(render)));
            leftRight += Lamps(GetTLightsLeftRight(GetSystem2(render)), GetPedLeftRight(GetSystem2(render)));
            across += Lamps(GetTLightsAcross(GetSystem2(render)), GetPedWalk(GetSystem2(render)));
        }

        // Second by second: green 6, orange 2, red 6, red and orange 2; System1T1P 4 seconds on, the
        // across pair 8.
        Assert.Equal(" 00110 00110 00110 00110 00110 00110 01010 01010 10001 10001 10001 10001 10001 10001 11010 11010", leftRight);
        // Six characters a second make 48 equal 8 seconds: the across pair shows now what
        // left-right shows 8 seconds later.
        Assert.Equal(leftRight.Substring(48) + leftRight.Substring(0, 48), across);
        Assert.Equal(leftRight.Substring(24) + leftRight.Substring(0, 24), system1);
    }

    [Fact]
    public void The3DLightsShowTheLampsOfTheirSystems()
    {
        CRender* render = Scene();
        // One 9-second step has to give the same lamps as many small ones.
        RunLights(render, 9.0F);
        string shown = "";
        for (int i = 0; i < 3; i++)
        {
            byte* traffic = *(byte**)((nint)render + 32 + 4 * i) + 24, ped = *(byte**)((nint)render + 44 + 4 * i) + 24;
            shown += $" {traffic[0]}{traffic[1]}{traffic[2]}{ped[0]}{ped[1]}";
        }

        // The 3D lights must follow the order system 1, left-right, across.
        Assert.Equal(Lamps(GetTLightsUpAndDown(GetSystem1(render)), GetPedWalk(GetSystem1(render))) + Lamps(GetTLightsLeftRight(GetSystem2(render)), GetPedLeftRight(GetSystem2(render))) + Lamps(GetTLightsAcross(GetSystem2(render)), GetPedWalk(GetSystem2(render))), shown);
    }
}
