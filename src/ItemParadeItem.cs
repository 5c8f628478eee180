/*
 * Handles collection of one spawned parade sprite. It sets its state bool, animates into the
 * inventory, or into the journal when no inventory item is set, and reports the pickup.
 */
using UnityEngine;

[AddComponentMenu("GUI/Inventory/Item Parade Item")]
public class ItemParadeItem : MonoBehaviour
{
	public InventoryItem m_item;
	public Sprite m_sprite;
	public StateBool m_stateVariable;
	
	protected bool m_collected;
	
	public void Collect()
	{
		// This guard makes repeat calls do nothing, so ItemParade counts each item only once.
		if(!m_collected)
		{
			m_collected = true;
			SpriteUV spriteUV = m_sprite.GetSpriteUV();
			SpriteMaterial spriteMaterial = m_sprite.SpriteMaterial;
			m_stateVariable.Value = true;
			
			if(m_item != null)
				InventoryDisplay.AnimateItemAcquisition(m_item, m_sprite.transform, spriteUV, spriteMaterial, m_stateVariable);
			else
				BookButton.CollectJournalItem(m_sprite.transform, spriteUV, spriteMaterial);
			
			ItemParade.PickedUpItem();
			
			renderer.enabled = false;
		}
	}
}
