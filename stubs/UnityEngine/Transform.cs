// Stand-in for the Unity engine: position and hierarchy. Rotation is held but not applied: the
// game's 2D scenes never turn their objects.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform m_parent;
		internal List<Transform> Children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; }
		public Quaternion rotation { get; set; }

		public Transform()
		{
			localScale = Vector3.one;
		}

		public Vector3 lossyScale
		{
			get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, localPosition); }
			set { localPosition = m_parent == null ? value : Vector3.Unscale(value - m_parent.position, m_parent.lossyScale); }
		}

		/// <summary>Setting the parent keeps the world position and scale, as in Unity.</summary>
		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		internal void SetParent(Transform value, bool keepWorld)
		{
			Vector3 world = position;
			Vector3 worldScale = lossyScale;
			if (m_parent != null)
			{
				m_parent.Children.Remove(this);
			}
			m_parent = value;
			if (value != null)
			{
				value.Children.Add(this);
			}
			if (keepWorld)
			{
				position = world;
				localScale = value == null ? worldScale : Vector3.Unscale(worldScale, value.lossyScale);
			}
		}

		public Transform root { get { return m_parent == null ? this : m_parent.root; } }

		public Transform GetChild(int index)
		{
			return Children[index];
		}

		public Transform Find(string name)
		{
			return Children.Find(child => child.name == name);
		}

		public IEnumerator GetEnumerator()
		{
			return Children.ToArray().GetEnumerator();
		}

		public void Translate(Vector3 translation)
		{
			position += translation;
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}
	}
}
