using System.Collections;
using UnityEngine;

/// <summary>
/// An in-game panel that opens and closes: Open and Close run the PlayOpen and PlayClose routines,
/// which play the panel's open and close clips on its animation.
/// </summary>
public abstract class MenuElement : MonoBehaviour
{
	[SerializeField] protected Animation m_openCloseAnimation;
	[SerializeField] protected AnimationClip m_openClip;
	[SerializeField] protected AnimationClip m_closeClip;
	
	/// <summary>
	/// How long the panel takes to open: its open clip's length.
	/// </summary>
	public float OpenTime
	{
		get { return m_openClip ? m_openClip.length : 0; }
	}
	
	public void Open()
	{
		StartCoroutine(PlayOpen());
	}
	
	public void Close()
	{
		StartCoroutine(PlayClose());
	}
	
	protected virtual void Awake()
	{
	}
	
	protected virtual void Start()
	{
	}
	
	protected virtual IEnumerator PlayOpen()
	{
		return PlayClip(m_openClip);
	}
	
	protected virtual IEnumerator PlayClose()
	{
		return PlayClip(m_closeClip);
	}
	
	private IEnumerator PlayClip(AnimationClip clip)
	{
		if (m_openCloseAnimation && clip)
		{
			m_openCloseAnimation.clip = clip;
			m_openCloseAnimation.Play();
			yield return new WaitForSeconds(clip.length);
		}
	}
}
