// Stand-in for the Unity engine: renderers, cameras and animations are plain holders; nothing draws.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material m_sharedMaterial;
		bool m_instanced;

		public bool enabled = true;

		public Material sharedMaterial
		{
			get { return m_sharedMaterial; }
			set { m_sharedMaterial = value; m_instanced = false; }
		}

		/// <summary>The renderer's own copy of the shared material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (!m_instanced)
				{
					m_sharedMaterial = m_sharedMaterial ? new Material(m_sharedMaterial) : new Material((Shader)null);
					m_instanced = true;
				}
				return m_sharedMaterial;
			}
			set { m_sharedMaterial = value; m_instanced = true; }
		}

		/// <summary>The unit square at the object's place, at its scale.</summary>
		public Bounds bounds
		{
			get { return new Bounds(transform.position, transform.lossyScale); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float aspect = 4f / 3;
		public float depth;
		public float farClipPlane = 1000;
		public int cullingMask = -1;
		public Color backgroundColor;
		public RenderTexture targetTexture;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject go = Player.s_objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy && o.camera);
				return go ? go.camera : null;
			}
		}

		/// <summary>The ray from a screen point, for an orthographic camera: it looks along z.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float unitsPerPixel = orthographicSize * 2 / Screen.height;
			Vector3 offset = new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, 0) * unitsPerPixel;
			return new Ray { origin = transform.position + offset, direction = new Vector3(0, 0, 1) };
		}
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	/// <summary>Plays its clip: it is playing for the clip's length.</summary>
	public class Animation : Behaviour
	{
		float m_end = -1;

		public AnimationClip clip { get; set; }
		public bool isPlaying { get { return Time.time < m_end; } }

		public bool Play()
		{
			m_end = clip ? Time.time + clip.length : -1;
			return clip;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	/// <summary>Plays its clip: it is playing for the clip's length, or until stopped.</summary>
	public class AudioSource : Behaviour
	{
		float m_end = -1;

		public AudioClip clip { get; set; }
		public bool isPlaying { get { return Time.time < m_end; } }

		public void Play()
		{
			m_end = clip ? Time.time + clip.length : -1;
		}

		public void Stop()
		{
			m_end = -1;
		}
	}

	/// <summary>Emits while emit is set; Emit() counts a burst.</summary>
	public class ParticleEmitter : Component
	{
		public bool emit;
		public int bursts;

		public void Emit()
		{
			bursts++;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public Texture mainTexture;

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			shader = source.shader;
			mainTexture = source.mainTexture;
		}
	}

	public class Shader : Object
	{
		/// <summary>A shader of that name; every name is found.</summary>
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public enum RenderTextureFormat
	{
		ARGB32
	}

	public enum RenderTextureReadWrite
	{
		Default
	}

	public class RenderTexture : Texture
	{
		public int depth;

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector2[] uv;
		public int[] triangles;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Font font;
	}

	/// <summary>Editor drawing: nothing draws.</summary>
	public static class Gizmos
	{
		public static Color color;

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}
	}
}
