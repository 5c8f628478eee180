// Stand-in for the Unity engine: a scene object holding its components. A component added to an
// active object wakes at once (Awake, then OnEnable); on an inactive one it wakes when the object
// is activated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_active = true;

		public Transform transform { get; private set; }
		public int layer { get; set; }
		public string tag { get; set; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Player.s_objects.Add(this);
			transform = new Transform();
			transform.m_gameObject = this;
			m_components.Add(transform);
			foreach (Type type in components)
			{
				AddComponent(type);
			}
		}

		public bool activeSelf { get { return m_active; } }

		public bool activeInHierarchy
		{
			get { return m_active && !m_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == m_active)
			{
				return;
			}
			if (!value)
			{
				Propagate(false);
			}
			m_active = value;
			if (value)
			{
				Propagate(true);
			}
		}

		/// <summary>Wakes or puts to sleep the components below that are active in the hierarchy.</summary>
		internal void Propagate(bool wake)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (Component c in m_components.ToArray())
			{
				if (wake)
				{
					c.Wake();
				}
				else
				{
					c.Sleep();
				}
			}
			foreach (Transform child in transform)
			{
				child.gameObject.Propagate(wake);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type required in require.m_types)
				{
					if (GetComponent(required) == null)
					{
						AddComponent(required);
					}
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			if (activeInHierarchy)
			{
				c.Wake();
			}
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			return GetComponent(typeof(T)) as T;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
			{
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			return Array.ConvertAll(GetComponents(typeof(T)), c => c as T);
		}

		public Component[] GetComponents(Type type)
		{
			return m_components.FindAll(c => type.IsInstanceOfType(c) && !c.m_destroyed).ToArray();
		}

		/// <summary>Calls the named method, with the value or with no parameter, on every script here.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in m_components.ToArray())
			{
				if (c is MonoBehaviour)
				{
					Player.Send(c, methodName, value, true);
				}
			}
		}

		public static GameObject Find(string name)
		{
			return Player.s_objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		internal override void OnDestroyed()
		{
			Propagate(false);
			// The object's own scripts get OnDestroy while its children are still there
			foreach (Component c in m_components.ToArray())
			{
				c.Release();
			}
			foreach (Transform child in new List<Transform>(transform.Children))
			{
				child.gameObject.OnDestroyed();
			}
			transform.SetParent(null, true);
			Player.s_objects.Remove(this);
			base.OnDestroyed();
		}
	}
}
