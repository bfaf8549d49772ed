// Stand-in for UnityEngine.AnimationBlendMode: how an animation state mixes with the others.
namespace UnityEngine
{
	public enum AnimationBlendMode
	{
		Blend = 0,
		Additive = 1
	}
}
