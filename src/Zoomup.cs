using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A close-up view on a layer of its own (8 to 11). The zoomup opened last is in front; opening and
/// closing one moves the front layer and raises OnZoomupOpened or OnZoomupClosed.
/// </summary>
[AddComponentMenu("Game Building/Zoomup")]
public class Zoomup : MonoBehaviour
{
	[SerializeField] protected int m_layer = 8;
	
	private static List<Zoomup> s_open = new List<Zoomup>();
	
	public static event Action OnZoomupOpened;
	public static event Action OnZoomupClosed;
	
	public int ZoomupLayer
	{
		get { return m_layer; }
	}
	
	/// <summary>
	/// The layer in front: the last open zoomup's, else the scene's, 0.
	/// </summary>
	public static int FrontLayer
	{
		get
		{
			s_open.RemoveAll(z => !z);
			return s_open.Count > 0 ? s_open[s_open.Count - 1].m_layer : 0;
		}
	}
	
	public void Open()
	{
		if (!s_open.Contains(this))
		{
			s_open.Add(this);
			if (OnZoomupOpened != null)
			{
				OnZoomupOpened();
			}
		}
	}
	
	public void Close()
	{
		if (s_open.Remove(this) && OnZoomupClosed != null)
		{
			OnZoomupClosed();
		}
	}
}
