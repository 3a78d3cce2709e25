// Does the loader's part (creates the plugin and calls its Awake) and the game's (a player hits a player, then a fall).
using System.Reflection;
using PVPDamageReceivedModifier;

typeof(Plugin).GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new Plugin(), null);
Hit(new Player());
Hit(null);

static void Hit(Character attacker)
{
    Player victim = new();
    HitData hit = new();
    hit.m_damage.m_slash = 40;
    hit.m_damage.m_fire = 10;
    hit.SetAttacker(attacker);
    victim.ApplyDamage(hit);
    Console.WriteLine(victim.m_health);
}
