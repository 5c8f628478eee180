/*
 * Shows the current quest text while this menu element is open. On open, it hides the inventory
 * tab and fills the TextMesh. It then picks the with-text or plain open clip and waits for its
 * length. Close shows the tab again and picks the matching close clip.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("GUI/Task Display")]
public class TaskDisplay : MenuElement
{
	[SerializeField] protected AnimationClip m_openAnimation;
	[SerializeField] protected AnimationClip m_openWithTextAnimation;
	[SerializeField] protected AnimationClip m_closeAnimation;
	[SerializeField] protected AnimationClip m_closeWithTextAnimation;
	[SerializeField] protected TextMesh TaskText;
	
	private Font m_originalFont;
	
	protected override void Awake()
	{
		// This is saved before base.Awake, so substitution always starts from the authored font
		// and never from an earlier substitute.
		m_originalFont = TaskText.font;
		base.Awake();
	}
	
	override protected IEnumerator PlayOpen()
	{
		InventoryTab.ForceHide = true;
		
		TaggedText tt = QuestBar.CurrentText;
			
		if(tt != null) {
			TaskText.text = LocalText.Get(tt.text.InterpretEscapeStrings());
			TaskText.font = FontManager.GetSubstituteFont(m_originalFont);
			// The texture is kept in step with the substituted font so the glyphs render.
			TaskText.renderer.material.mainTexture = TaskText.font.material.mainTexture;
			animation.clip = m_openWithTextAnimation;
		}
		else
		{
			TaskText.text = string.Empty;
			animation.clip = m_openAnimation;
		}
		animation.Play();
			
		yield return new WaitForSeconds(animation.clip.length);
	}

	override protected IEnumerator PlayClose()
	{
		InventoryTab.ForceHide = false;
		
		// An empty text, set when there was no quest text, selects the plain close clip.
		if(TaskText.text == string.Empty)
			animation.clip = m_closeAnimation;
		else
			animation.clip = m_closeWithTextAnimation;
		animation.Play();
			
		yield return new WaitForSeconds(animation.clip.length);
	}
}
