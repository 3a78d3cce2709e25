/*
 * Starts the plugin, optionally hosts or joins a session named by the arguments, then prints a
 * player's health after a 50-point hit by a player and by no one.
 */
using System.Reflection;
using PVPDamageReceivedModifier;

typeof(Plugin).GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new Plugin(), null);
if (args.FirstOrDefault() == "server") new ZNet(int.Parse(args[1]));
if (args.FirstOrDefault() == "client") new ZNet(args[1], int.Parse(args[2]));
// Servers keep pumping while ZNet.instance is set; clients stop after 100 passes of 10 ms.
for (int i = 0; ZNet.instance != null && (ZNet.instance.IsServer() || i < 100); i++)
{
    ZNet.instance.Update();
    Thread.Sleep(10);
}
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
