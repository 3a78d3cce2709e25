/*
 * Harmony prefix on Character.ApplyDamage that rescales a hit's damage types by the configured
 * multipliers before the damage is applied, but only when both the victim and the attacker are
 * players.
 */
using HarmonyLib;

namespace PVPDamageReceivedModifier;

[HarmonyPatch]
internal class Patches
{
    [HarmonyPatch(typeof(Character), nameof(Character.ApplyDamage))]
    public static class OnDamaged
    {
        private static void Prefix(Character __instance, HitData hit)
        {
            // The guards run in this order so that GetAttacker() is known to be non-null before
            // IsPlayer() is called on it; hits from creatures or the environment leave the prefix
            // untouched.
            if (!__instance) return;
            if (hit == null) return;
            if (hit.GetAttacker() == null) return;
            if (!__instance.IsPlayer()) return;
            if (!hit.GetAttacker().IsPlayer()) return;

            // HitData is changed in place, so ApplyDamage uses these scaled values; for example,
            // with m_slash set to 0.5, a slash value of 40 becomes 20.
            hit.m_damage.m_blunt *= Plugin.m_blunt.Value;
            hit.m_damage.m_chop *= Plugin.m_chop.Value;
            hit.m_damage.m_fire *= Plugin.m_fire.Value;
            hit.m_damage.m_damage *= Plugin.m_damage.Value;
            hit.m_damage.m_frost *= Plugin.m_frost.Value;
            hit.m_damage.m_lightning *= Plugin.m_lightning.Value;
            hit.m_damage.m_pickaxe *= Plugin.m_pickaxe.Value;
            hit.m_damage.m_pierce *= Plugin.m_pierce.Value;
            hit.m_damage.m_poison *= Plugin.m_poison.Value;
            hit.m_damage.m_slash *= Plugin.m_slash.Value;
            hit.m_damage.m_spirit *= Plugin.m_spirit.Value;
        }
    }
}
