/*
 * Renders the listed mask objects through a private orthographic camera into a render texture that
 * covers a rectangular bounds. It shows that texture on a generated quad with a premultiplied
 * alpha or additive shader. Start does all setup. The bounds come from m_boundingRenderer when one
 * is set, otherwise from the serialized m_bounds. OnDestroy frees the texture, mesh and material
 * made in Start, and the gizmo draws the bounds in the editor.
 */
using UnityEngine;

[AddComponentMenu("Scripts/KindleMaskWorkaround")]
public class KindleMaskWorkaround : MonoBehaviour
{
	[SerializeField]
	protected bool m_additive;
	
	[SerializeField]
	protected Renderer m_boundingRenderer;
	[SerializeField]
	protected Bounds m_bounds;
	
	[SerializeField]
	protected GameObject[] m_maskObjects;
	
	[SerializeField]
	protected bool m_changeMaskLayerRecursively;
	
	[SerializeField]
	protected bool m_renderWithDepthBuffer;
	
	[SerializeField]
	protected int m_reductionFactor = 2;
	[SerializeField]
	protected float m_depthTolerance = 1.0f;
	
	protected Camera m_camera;
	protected RenderTexture m_buffer;
	protected MeshRenderer m_sprite;
	
	protected void Start()
	{
		int objectLayer = gameObject.layer;
		
		// Layers 8 to 11 count as a zoomup. In that case the mask objects are detached from their
		// parents further down.
		bool inZoomup = objectLayer == 8 || objectLayer == 9 || objectLayer == 10 || objectLayer == 11;
		bool maskHoldsBoundingRenderer = false;
		if(inZoomup)
		{
			if(m_boundingRenderer)
			{
				// This walks from the bounding renderer up through its ancestors. If any of them
				// is a mask object, detaching it would carry the bounding renderer away too, so
				// the camera and quad are parented to this object instead.
				for(Transform current = m_boundingRenderer.transform; current != null; current = current.parent)
				{
					foreach(GameObject obj in m_maskObjects)
						if(current == obj.transform)
							maskHoldsBoundingRenderer = true;
				}
			}
		}
		
		if(m_boundingRenderer)
			m_bounds = m_boundingRenderer.bounds;
		
		if(inZoomup)
		{
			string message = "Kindle workaround is in a zoomup. Mask-related objects will be removed from the zoomup hierarchy.";
			if(maskHoldsBoundingRenderer)
				message += " Since this will result in the bounding renderer being removed, the camera and proxy sprite will be made children of the workaround object instead.";
			Debug.Log(message, this);
		}
		
		GameObject cameraObj = new GameObject("Kindle Mask Camera (" + name + ")", typeof(Camera));
		
		m_camera = cameraObj.camera;
		m_camera.orthographic = true;
		// Half the height as orthographic size, with width over height as aspect, makes the view
		// match the bounds. A 400x200 bounds gives a size of 100 and an aspect of 2.
		m_camera.orthographicSize = m_bounds.size.y / 2;
		m_camera.aspect = m_bounds.size.x / m_bounds.size.y;
		
		// A clear background leaves pixels outside the masks transparent in the texture.
		m_camera.depth = -100;
		m_camera.backgroundColor = Color.clear;
		
		// The camera sees only layer 16, which is where the loop below moves the mask objects.
		m_camera.cullingMask = Layer.Mask(16);
		
		// Integer division shrinks the texture. For example, 400x200 bounds with a factor of 2
		// gives 200x100. A 16-bit depth buffer is added only when m_renderWithDepthBuffer is set.
		m_buffer = new RenderTexture((int)m_bounds.size.x / m_reductionFactor, (int)m_bounds.size.y / m_reductionFactor, m_renderWithDepthBuffer ? 16 : 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
		
		m_camera.targetTexture = m_buffer;
		
		// These track the nearest and farthest mask pivot along z, not their renderer extents.
		float minZ = float.MaxValue, maxZ = float.MinValue;
		
		foreach(GameObject maskObj in m_maskObjects)
		{
			if(m_changeMaskLayerRecursively)
				Layer.SetLayerRecursive(maskObj, 16);
			else
				maskObj.layer = 16;
			if(maskObj.transform.position.z < minZ)
				minZ = maskObj.transform.position.z;
			if(maskObj.transform.position.z > maxZ)
				maxZ = maskObj.transform.position.z;
			
			if(inZoomup)
				maskObj.transform.parent = null;
		}
		
		Vector3 newCameraPos = m_bounds.center;
		// For example, masks at z 10 to 30 with a tolerance of 1 put the camera at z 9 with a far
		// plane of 22, which reaches z 31.
		newCameraPos.z = minZ - m_depthTolerance;
		m_camera.transform.position = newCameraPos;
		
		if(m_boundingRenderer && !maskHoldsBoundingRenderer)
			m_camera.transform.parent = m_boundingRenderer.transform;
		else
			m_camera.transform.parent = transform;
		
		m_camera.farClipPlane = Mathf.Abs(maxZ - minZ) + m_depthTolerance * 2;
		
		GameObject spriteObj = new GameObject("Kindle Mask Proxy (" + name + ")", typeof(MeshRenderer), typeof(MeshFilter));
		m_sprite = spriteObj.GetComponent<MeshRenderer>();
		m_sprite.gameObject.layer = objectLayer;
		m_sprite.transform.position = m_bounds.center;
		if(m_boundingRenderer && !maskHoldsBoundingRenderer)
			m_sprite.transform.parent = m_boundingRenderer.transform;
		else
			m_sprite.transform.parent = transform;
		
		// The quad is centred on its own origin and sized to the bounds. Its UVs span the whole
		// texture across two triangles.
		Mesh spriteMesh = new Mesh();
		spriteMesh.vertices = new Vector3[]
		{
			new Vector3(-0.5f * m_bounds.size.x, -0.5f * m_bounds.size.y, 0),
			new Vector3( 0.5f * m_bounds.size.x, -0.5f * m_bounds.size.y, 0),
			new Vector3(-0.5f * m_bounds.size.x,  0.5f * m_bounds.size.y, 0),
			new Vector3( 0.5f * m_bounds.size.x,  0.5f * m_bounds.size.y, 0),
		};
		spriteMesh.uv = new Vector2[]
		{
			new Vector2(0, 0),
			new Vector2(1, 0),
			new Vector2(0, 1),
			new Vector2(1, 1),
		};
		spriteMesh.triangles = new int[]
		{
			0, 2, 1,
			3, 1, 2,
		};
		
		spriteObj.GetComponent<MeshFilter>().mesh = spriteMesh;
		m_sprite.material = new Material(Shader.Find(m_additive ? "Hidden/Premultiplied Additive" : "Hidden/Premultiplied Alpha"));
		m_sprite.material.mainTexture = m_buffer;
	}
	
	/// <summary>
	/// The buffer, mesh and material were all created in Start, so they are destroyed here.
	/// </summary>
	protected void OnDestroy()
	{
		if(m_buffer)
			Destroy(m_buffer);
		
		if(m_sprite)
		{
			MeshFilter spriteMeshFilter = m_sprite.GetComponent<MeshFilter>();
			if(spriteMeshFilter && spriteMeshFilter.mesh)
				Destroy(spriteMeshFilter.mesh);
			
			if(m_sprite.material)
				Destroy(m_sprite.material);
		}
	}
	
	protected void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireCube(m_bounds.center, m_bounds.size);
	}
}
