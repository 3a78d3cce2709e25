/*
 * Configures the plugin once from a config file with m_slash at 1.5, then checks damage scaling
 * and config sync. The sync test plays the server itself: it accepts the client's socket on its
 * own listener, sends a version plus m_pierce set to 2, and pumps the client until it drops the
 * peer or takes the value.
 */
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using PVPDamageReceivedModifier;
using Xunit;

public class PluginTests
{
    static PluginTests()
    {
        Directory.CreateDirectory("BepInEx/config");
        // The file has to exist before Awake binds, because Bind lets a stored value replace the
        // default.
        File.WriteAllText($"BepInEx/config/{Plugin.PluginGUID}.cfg", "[General]\nm_slash = 1.5\n");
        typeof(Plugin).GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new Plugin(), null);
    }

    private static float Hit(Character victim, Character attacker)
    {
        HitData hit = new();
        hit.m_damage.m_slash = 40;
        hit.m_damage.m_fire = 10;
        hit.SetAttacker(attacker);
        victim.ApplyDamage(hit);
        return 100 - victim.m_health;
    }

    [Fact]
    public void OnlyPlayerHitsOnPlayersAreScaled()
    {
        // 70 is 40 slash scaled by 1.5 plus 10 fire; each unscaled case stays at 40 + 10 = 50.
        Assert.Equal(70, Hit(new Player(), new Player()));
        Assert.Equal(50, Hit(new Player(), null));
        Assert.Equal(50, Hit(new Player(), new Character()));
        Assert.Equal(50, Hit(new Character(), new Player()));
    }

    private static void JoinServer(TcpListener listener, string version)
    {
        new ZNet("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        ZPackage package = new();
        package.Write(version);
        package.Write("m_pierce");
        package.Write("2");
        new ZRpc(listener.AcceptSocket()).Invoke(Plugin.PluginGUID + " ConfigSync", package);
        // Stops once the client has dropped the server or m_pierce has left 1, or after 5 seconds.
        SpinWait.SpinUntil(() => { ZNet.instance.Update(); return ZNet.instance.m_peers.Count == 0 || Plugin.m_pierce.Value != 1; }, 5000);
    }

    [Fact]
    public void ClientTakesServerValuesOnlyFromASupportedVersion()
    {
        TcpListener listener = new(IPAddress.Loopback, 0);
        listener.Start();
        JoinServer(listener, "0.9.0");
        Assert.Empty(ZNet.instance.m_peers);
        Assert.Equal(1, Plugin.m_pierce.Value);
        JoinServer(listener, Plugin.Version);
        Assert.Equal(2, Plugin.m_pierce.Value);
    }
}
