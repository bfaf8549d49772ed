// Stand-in for UnityEngine.HideInInspector: the field is not shown, so a scene build leaves it alone.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
