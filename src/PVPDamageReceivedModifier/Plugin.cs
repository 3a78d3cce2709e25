/*
 * BepInEx plugin that binds one float multiplier per damage type, registers each with ServerSync,
 * and then installs the Harmony patches. The patch prefix reads these values on every
 * player-versus-player hit.
 */
using BepInEx;
using HarmonyLib;
using ServerSync; 
using BepInEx.Configuration;
using System;

namespace PVPDamageReceivedModifier
{
    [BepInPlugin(PluginGUID, "PVPDamageReceivedModifier", Version)]

    public class Plugin : BaseUnityPlugin
    {
        public const string PluginGUID = "Dalsalor.PVPDamageReceivedModifier";
        public const string Version = "1.0.0";

        Harmony harmony = new Harmony(PluginGUID);
        /// <summary>
        /// Current and minimum required version are both set to the single Version constant.
        /// </summary>
        ConfigSync configSync = new ConfigSync(PluginGUID) { DisplayName = "PVPDamageReceivedModifier", CurrentVersion = Version, MinimumRequiredVersion = Version };

        /// <summary>
        /// Static so the patch prefix can read them without a plugin instance; they remain null
        /// until Awake runs.
        /// </summary>
        public static ConfigEntry<float> m_chop,
            m_blunt,
            m_fire,
            m_damage,
            m_frost,
            m_lightning,
            m_pickaxe,
            m_pierce,
            m_poison,
            m_slash,
            m_spirit;

        /// <summary>
        /// Binds the entry in the plugin's config file and registers it with configSync;
        /// synchronizedSetting sets the SynchronizedConfig flag, which defaults to true.
        /// </summary>
        private ConfigEntry<T> config<T>(string group, string name, T value, ConfigDescription description, bool synchronizedSetting = true)
        {
            ConfigEntry<T> configEntry = Config.Bind(group, name, value, description);

            configSync.AddConfigEntry(configEntry).SynchronizedConfig = synchronizedSetting;

            return configEntry;
        }

        /// <summary>
        /// Wraps a plain description string in a ConfigDescription and forwards it to the overload
        /// above.
        /// </summary>
        private ConfigEntry<T> config<T>(string group, string name, T value, string description, bool synchronizedSetting = true) => config(group, name, value, new ConfigDescription(description), synchronizedSetting);

        void Awake()
        {
            // A default of 1F leaves that damage type unchanged, because multiplying by one keeps
            // the value.
            m_blunt = config("General", "m_blunt", 1F, "Change Damage Modifier");
            m_chop = config("General", "m_chop", 1F, "Change Damage Modifier");
            m_fire = config("General", "m_fire", 1F, "Change Damage Modifier");
            m_damage = config("General", "m_damage", 1F, "Change Damage Modifier");
            m_frost = config("General", "m_frost", 1F, "Change Damage Modifier");
            m_lightning = config("General", "m_lightning", 1F, "Change Damage Modifier");
            m_pickaxe = config("General", "m_pickaxe", 1F, "Change Damage Modifier");
            m_pierce = config("General", "m_pierce", 1F, "Change Damage Modifier");
            m_poison = config("General", "m_poison", 1F, "Change Damage Modifier");
            m_slash = config("General", "m_slash", 1F, "Change Damage Modifier");
            m_spirit = config("General", "m_spirit", 1F, "Change Damage Modifier");
            // PatchAll runs after every entry is bound, so the prefix never reads an unassigned
            // static field.
            harmony.PatchAll();
        }
    }
}
