/*
 * Base for a named, typed value registered with a ConfigSync; assigning BoxedValue raises
 * ValueChanged.
 */
using System;

namespace ServerSync;

internal abstract class CustomSyncedValueBase
{
	public readonly string Identifier;
	public readonly Type Type;
	private object boxedValue;
	protected bool localIsOwner;
	public object LocalBaseValue; // Value as serialized on local machine

	public object BoxedValue
	{
		get => boxedValue;
		set
		{
			boxedValue = value;
			ValueChanged?.Invoke();
		}
	}

	public event Action ValueChanged;

	protected CustomSyncedValueBase(ConfigSync configSync, string identifier, Type type)
	{
		Identifier = identifier;
		Type = type;
		configSync.AddCustomValue(this);
		// localIsOwner starts from IsSourceOfTruth and is updated by the SourceOfTruthChanged
		// handler.
		localIsOwner = configSync.IsSourceOfTruth;

		// ReSharper disable once RedundantNameQualifier
		configSync.SourceOfTruthChanged += (bool truth) => localIsOwner = truth;
	}
}
