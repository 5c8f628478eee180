using UnityEngine;

/// <summary>
/// Button on the inventory display elements. Allows you to index through the items one at a time
/// </summary>
[AddComponentMenu("GUI/Inventory/Inventory Scroll Button")]
public class InventoryScrollButton : MonoBehaviour
{
	public int m_adjustment;	///< the amount by which to adjust the scrolling pointer (+1 for right button, -1 for left)
	public Sprite m_sprite;		///< the sprite component of this button (with the arrow drawn on it)
	public SpriteUV m_regularUV;	///< the UV of the arrow on the button
	public SpriteUV m_hoverUV;		///< the UV of the arrow when the mouse is hovering over it
	
	public bool Hidden { get; set; }
	
	protected void OnInputUp()
	{
		InventoryDisplay.AdjustScrollTarget(m_adjustment);
	}
	
	protected void Update()
	{
		// Layer 2 is Unity's built-in Ignore Raycast layer, so the button cannot be clicked while
		// hidden or while the GUI is not interactive.
		gameObject.layer = (!GameGUIManager.Interactive || Hidden || InventoryDisplay.Hidden) ? Layer.kIgnoreRaycast : Layer.kDefault;
		
		if(Hidden || InventoryDisplay.Hidden || !GameGUIManager.Visible)
		{
			m_sprite.SetSpriteUV(null);
		}
		else if(HybridInput.LastHovered == gameObject && m_sprite.GetSpriteUV() != m_hoverUV)
		{
			m_sprite.SetSpriteUV(m_hoverUV);
		}
		else if(HybridInput.LastHovered != gameObject && m_sprite.GetSpriteUV() != m_regularUV)
		{
			m_sprite.SetSpriteUV(m_regularUV);
		}
	}
}
