using System.Reflection;
using PVPDamageReceivedModifier;
using Xunit;

public class PluginTests
{
    static PluginTests()
    {
        Directory.CreateDirectory("BepInEx/config");
        File.WriteAllText("BepInEx/config/Dalsalor.PVPDamageReceivedModifier.cfg", "[General]\nm_slash = 1.5\n");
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
        Assert.Equal(70, Hit(new Player(), new Player()));
        Assert.Equal(50, Hit(new Player(), null));
        Assert.Equal(50, Hit(new Player(), new Character()));
        Assert.Equal(50, Hit(new Character(), new Player()));
    }
}
