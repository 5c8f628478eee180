using System;
using UnityEngine;

[Serializable]
public class ItemMerge
{	public InventoryItem[] m_itemsRequired;///< These items vanish when activated.
	public InventoryItem m_itemGranted;///< This item is gained if all required items are present.
	public StateBool m_boolSet;///< Set this if the grant is given.
	public SubtitledAudio m_sayThis;///< Speak this.
}
