// Stand-in for UnityEngine.AnimationClip: a named clip placeholder, one second long; it holds no curves.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode = WrapMode.Default;

		public AnimationClip()
		{
		}

		public AnimationClip(string name)
		{
			this.name = name;
		}
	}
}
