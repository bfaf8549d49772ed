// Stand-in for UnityEngine.SerializeField: a private field that is serialized like a public one.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
