// Stand-in for UnityEngine.Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		internal bool started;

		// OnEnable/OnDisable run when the change matters (awake, object active).
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
				{
					return;
				}
				m_enabled = value;
				if (awoken && !destroyed && m_gameObject.activeInHierarchy)
				{
					Messages.Call(this, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}
}
