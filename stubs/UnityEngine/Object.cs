// Stand-in for the Unity engine: the base of everything the engine owns. A destroyed object, like a
// missing one, equals null and converts to false.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal static List<Object> s_all = new List<Object>();

		internal bool m_destroyed;
		internal bool m_keepOnLoad;

		string m_name = string.Empty;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public Object()
		{
			s_all.Add(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.m_destroyed;
			bool bNull = (object)b == null || b.m_destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object other)
		{
			return other is Object ? this == (Object)other : other == null && !this;
		}

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj)
			{
				Player.s_destroyQueue.Add(obj);
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj)
			{
				obj.OnDestroyed();
			}
		}

		internal virtual void OnDestroyed()
		{
			m_destroyed = true;
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
			if (go)
			{
				// Unity keeps only root objects this way and warns for a child, but this stub
				// flags the root of the child's hierarchy instead.
				go.transform.root.gameObject.m_keepOnLoad = true;
			}
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Clones a GameObject, or a component's GameObject, with its children and components. Fields
		/// are copied, and those that point inside the copied hierarchy point at the copies.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			// Only GameObjects and components are handled. Any other Object, such as a
			// ScriptableObject, fails this cast with InvalidCastException, whereas Unity clones
			// it.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneHierarchy(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is MonoBehaviour)
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			root.SetActive(source.activeSelf);
			return map[original];
		}

		static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name + (source.transform.parent ? "" : "(Clone)"));
			copy.m_active = false;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.m_components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component cc = copy.m_components.Find(x => x.GetType() == c.GetType() && !map.ContainsValue(x)) ?? copy.AddComponent(c.GetType());
				if (!(c is MonoBehaviour))
				{
					CopyFields(c, cc, map);
				}
				map[c] = cc;
			}
			foreach (Transform child in source.transform)
			{
				GameObject childCopy = CloneHierarchy(child.gameObject, map);
				childCopy.transform.SetParent(copy.transform, false);
				childCopy.m_active = child.gameObject.m_active;
			}
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				// Every instance field is copied, private and unmarked ones included, whereas
				// Unity copies only serialized fields. A field Unity would leave at its default
				// keeps the source's value here.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(from);
					Object asObject = value as Object;
					if ((object)asObject != null && map.ContainsKey(asObject))
					{
						value = map[asObject];
					}
					else if (value is Array && typeof(Object).IsAssignableFrom(value.GetType().GetElementType()))
					{
						Array array = (Array)((Array)value).Clone();
						for (int i = 0; i < array.Length; i++)
						{
							Object element = array.GetValue(i) as Object;
							if ((object)element != null && map.ContainsKey(element))
							{
								array.SetValue(map[element], i);
							}
						}
						value = array;
					}
					f.SetValue(to, value);
				}
			}
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Player.Send(so, "Awake", null, false);
			Player.Send(so, "OnEnable", null, false);
			return so;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; set; }

		public TextAsset(string text)
		{
			this.text = text;
		}
	}
}
