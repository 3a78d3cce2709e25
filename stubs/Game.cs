// Stand-in for the game: the characters and hit data that the plugin's patch reads and scales.
using System.Runtime.CompilerServices;

public class Character
{
    public float m_health = 100;

    public virtual bool IsPlayer() => false;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ApplyDamage(HitData hit) => m_health -= hit.GetTotalDamage();

    public static implicit operator bool(Character character) => character is not null;
}

public class Player : Character
{
    public override bool IsPlayer() => true;
}

public class HitData
{
    public struct DamageTypes
    {
        public float m_damage, m_blunt, m_slash, m_pierce, m_chop, m_pickaxe, m_fire, m_frost, m_lightning, m_poison, m_spirit;
    }

    public DamageTypes m_damage;
    private Character attacker;

    public void SetAttacker(Character character) => attacker = character;

    public Character GetAttacker() => attacker;

    public float GetTotalDamage()
    {
        DamageTypes d = m_damage;
        return d.m_damage + d.m_blunt + d.m_slash + d.m_pierce + d.m_chop + d.m_pickaxe + d.m_fire + d.m_frost + d.m_lightning + d.m_poison + d.m_spirit;
    }
}
