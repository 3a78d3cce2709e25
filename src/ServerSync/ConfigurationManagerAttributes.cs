using JetBrains.Annotations;

namespace ServerSync;

// ReSharper disable InconsistentNaming
// ReSharper disable once ClassNeverInstantiated.Local
internal class ConfigurationManagerAttributes
{
	// ReSharper disable once UnusedMember.Local
	[UsedImplicitly] public bool? ReadOnly = false;
}
