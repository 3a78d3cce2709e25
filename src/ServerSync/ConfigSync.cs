using BepInEx.Configuration;

namespace ServerSync;

internal class SyncedConfigEntry<T>(ConfigEntry<T> sourceConfig) : OwnConfigEntryBase
{
	public override ConfigEntryBase BaseConfig => sourceConfig;
}

internal class ConfigSync(string name)
{
	public readonly string Name = name;
	public string DisplayName;
	public string CurrentVersion;
	public string MinimumRequiredVersion;
	public bool IsSourceOfTruth { get; private set; } = true;
	public event Action<bool> SourceOfTruthChanged;

	private readonly List<OwnConfigEntryBase> allConfigs = new();
	private readonly List<CustomSyncedValueBase> allCustomValues = new();

	public SyncedConfigEntry<T> AddConfigEntry<T>(ConfigEntry<T> configEntry)
	{
		SyncedConfigEntry<T> syncedEntry = new(configEntry);
		allConfigs.Add(syncedEntry);
		return syncedEntry;
	}

	public void AddCustomValue(CustomSyncedValueBase customValue) => allCustomValues.Add(customValue);
}
