// Stand-in for the Unity engine: components, behaviours and scripts, with the Unity 4 shortcuts to
// their neighbours and the messages the player loop sends them.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

		public Renderer renderer { get { return m_gameObject.renderer; } }
		public Animation animation { get { return m_gameObject.animation; } }
		public Camera camera { get { return m_gameObject.camera; } }

		public T GetComponent<T>() where T : class
		{
			return m_gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return m_gameObject.GetComponent(type);
		}

		public T[] GetComponents<T>() where T : class
		{
			return m_gameObject.GetComponents<T>();
		}

		public Component[] GetComponents(Type type)
		{
			return m_gameObject.GetComponents(type);
		}

		public void SendMessage(string methodName, object value = null)
		{
			m_gameObject.SendMessage(methodName, value);
		}

		internal virtual void Wake()
		{
		}

		internal virtual void Sleep()
		{
		}

		internal virtual void Release()
		{
			m_destroyed = true;
		}

		internal override void OnDestroyed()
		{
			if (m_gameObject.activeInHierarchy)
			{
				Sleep();
			}
			Release();
			m_gameObject.m_components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		internal bool m_awoken;
		internal bool m_started;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (value != m_enabled)
				{
					if (!value && gameObject.activeInHierarchy)
					{
						Sleep();
					}
					m_enabled = value;
					if (value && gameObject.activeInHierarchy)
					{
						Wake();
					}
				}
			}
		}

		/// <summary>Whether the player loop calls this behaviour.</summary>
		internal bool Running { get { return m_enabled && m_awoken && !m_destroyed && gameObject.activeInHierarchy; } }

		internal override void Wake()
		{
			if (!m_awoken)
			{
				m_awoken = true;
				Player.Send(this, "Awake", null, false);
			}
			if (m_enabled)
			{
				Player.Send(this, "OnEnable", null, false);
			}
		}

		internal override void Sleep()
		{
			if (m_enabled && m_awoken)
			{
				Player.Send(this, "OnDisable", null, false);
			}
		}

		internal override void Release()
		{
			if (m_awoken)
			{
				Player.Send(this, "OnDestroy", null, false);
			}
			base.Release();
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine to its first yield at once, then on with the frames.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// Unity refuses to start a coroutine on an inactive object and logs an error, but this
			// stub starts it whatever the object's state.
			Coroutine coroutine = new Coroutine(this, routine);
			coroutine.Step();
			if (!coroutine.m_done)
			{
				Player.s_coroutines.Add(coroutine);
			}
			return coroutine;
		}
	}
}
