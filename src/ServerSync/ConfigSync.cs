/*
 * Keeps every named sync group in a static list and, through a Harmony postfix on
 * ZNet.OnNewConnection, registers a "<Name> ConfigSync" RPC for each group on each new peer. A
 * client sends its CurrentVersion at once, and whichever side receives a version below its
 * MinimumRequiredVersion drops the peer. Otherwise the server answers with its version followed by
 * key and value pairs of its synchronized entries, and the client applies them and stops being the
 * source of truth.
 */
using BepInEx.Configuration;
using HarmonyLib;

namespace ServerSync;

internal class SyncedConfigEntry<T>(ConfigEntry<T> sourceConfig) : OwnConfigEntryBase
{
	public override ConfigEntryBase BaseConfig => sourceConfig;
}

internal class ConfigSync
{
	/// <summary>
	/// Groups have to be constructed before a connection opens, because the postfix only registers
	/// the ones already in this list.
	/// </summary>
	private static readonly List<ConfigSync> configSyncs = new();

	public readonly string Name;
	public string DisplayName;
	public string CurrentVersion;
	public string MinimumRequiredVersion;
	public bool IsSourceOfTruth { get; private set; } = true;
	public event Action<bool> SourceOfTruthChanged;

	private readonly List<OwnConfigEntryBase> allConfigs = new();
	private readonly List<CustomSyncedValueBase> allCustomValues = new();

	public ConfigSync(string name)
	{
		Name = name;
		configSyncs.Add(this);
	}

	public SyncedConfigEntry<T> AddConfigEntry<T>(ConfigEntry<T> configEntry)
	{
		SyncedConfigEntry<T> syncedEntry = new(configEntry);
		allConfigs.Add(syncedEntry);
		return syncedEntry;
	}

	public void AddCustomValue(CustomSyncedValueBase customValue) => allCustomValues.Add(customValue);

	private ZPackage VersionPackage()
	{
		ZPackage package = new();
		package.Write(CurrentVersion);
		// A client's package holds only its version, so the server's Receive reads nothing past
		// it.
		if (ZNet.instance.IsServer())
		{
			foreach (OwnConfigEntryBase entry in allConfigs.Where(entry => entry.SynchronizedConfig))
			{
				package.Write(entry.BaseConfig.Key);
				package.Write(entry.BaseConfig.GetSerializedValue());
			}
		}
		return package;
	}

	private void Receive(ZNetPeer peer, ZPackage package)
	{
		if (new Version(package.ReadString()) < new Version(MinimumRequiredVersion))
		{
			ZNet.instance.Disconnect(peer);
			return;
		}
		if (ZNet.instance.IsServer())
		{
			peer.m_rpc.Invoke(Name + " ConfigSync", VersionPackage());
			return;
		}
		// Reads key and value pairs until the package ends; a key with no synchronized entry is
		// skipped, and for a repeated key only the first match is set.
		while (package.GetPos() < package.Size())
		{
			string key = package.ReadString(), value = package.ReadString();
			allConfigs.FirstOrDefault(entry => entry.SynchronizedConfig && entry.BaseConfig.Key == key)?.BaseConfig.SetSerializedValue(value);
		}
		IsSourceOfTruth = false;
		SourceOfTruthChanged?.Invoke(false);
	}

	[HarmonyPatch(typeof(ZNet), nameof(ZNet.OnNewConnection))]
	private static class RegisterRPCPatch
	{
		private static void Postfix(ZNetPeer peer)
		{
			foreach (ConfigSync configSync in configSyncs)
			{
				peer.m_rpc.Register<ZPackage>(configSync.Name + " ConfigSync", (_, package) => configSync.Receive(peer, package));
				if (!ZNet.instance.IsServer()) peer.m_rpc.Invoke(configSync.Name + " ConfigSync", configSync.VersionPackage());
			}
		}
	}
}
