using BepInEx.Configuration;

namespace ServerSync;

internal abstract class OwnConfigEntryBase
{
	public object LocalBaseValue; // Value as serialized on local machine

	public abstract ConfigEntryBase BaseConfig { get; }

	/// <summary>
	/// True by default. The Plugin config helper overwrites it per entry.
	/// </summary>
	public bool SynchronizedConfig = true;
}
