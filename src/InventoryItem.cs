/*
 * Describes one inventory item whose held and sought counts are computed from state variables each
 * time they are read, not stored. Bool and int enablers add to the held count, seekers add to the
 * sought count, and disablers subtract from both. VarQuantityEffect reports how many of the bool
 * and int enablers are the given variable.
 */
using UnityEngine;
using System;

public class InventoryItem : ScriptableObject
{
	public string m_name;
	public string m_seekName;
	public string m_description;
	public SpriteUV m_icon;
	public SpriteUV m_glowIcon;
	public StateBool[] m_enablers;
	public StateBool[] m_disablers;
	public StateBool[] m_seekers;
	
	public StateInt[] m_intEnablers;
	public StateInt[] m_intDisablers;
	public StateInt[] m_intSeekers;
	
	/// <summary>
	/// Zero-length arrays let the counting loops run even when no state variables have been
	/// assigned.
	/// </summary>
	public InventoryItem()
	{
		m_name = String.Empty;
		m_description = String.Empty;
		m_enablers = new StateBool[0];
		m_disablers = new StateBool[0];
		m_seekers = new StateBool[0];
		m_intEnablers = new StateInt[0];
		m_intDisablers= new StateInt[0];
		m_intSeekers = new StateInt[0];
	}
	
	/// <summary>
	/// Example: two true bool enablers, an int enabler of 3 and one true bool disabler give 2 + 3 -
	/// 1 = 4. A negative total is logged and reported as 0.
	/// </summary>
	public int Quantity
	{
		get
		{
			int quantity = 0;
			for(int i = 0; i < m_enablers.Length; ++i)
			{
				quantity += (m_enablers[i].Value ? 1 : 0);
			}
			for(int i = 0; i < m_intEnablers.Length; ++i)
			{
				quantity += m_intEnablers[i].Value;
			}
			for(int i = 0; i < m_disablers.Length; ++i)
			{
				quantity -= (m_disablers[i].Value ? 1 : 0);
			}
			for(int i = 0; i < m_intDisablers.Length; ++i)
			{
				quantity -= m_intDisablers[i].Value;
			}
			
			if(quantity < 0)
			{
				Debug.LogWarning("According to en/dis-ablers for InventoryItem " + m_name + ", player should have " + quantity + " of them.");
				return 0;
			}
			
			return quantity;
		}
	}

	/// <summary>
	/// One true seeker and one true disabler give 0; negative totals clamp to 0 without a warning.
	/// </summary>
	public int Seeking
	{
		get
		{
			int quantity = 0;
			for (int i = 0; i < m_seekers.Length; ++i)
			{
				quantity += (m_seekers[i].Value ? 1 : 0);
			}
			for (int i = 0; i < m_intSeekers.Length; ++i)
			{
				quantity += m_intSeekers[i].Value;
			}
			for (int i = 0; i < m_disablers.Length; ++i)
			{
				quantity -= (m_disablers[i].Value ? 1 : 0);
			}
			for (int i = 0; i < m_intDisablers.Length; ++i)
			{
				quantity -= m_intDisablers[i].Value;
			}

			if (quantity < 0)
			{
				return 0;
			}

			return quantity;
		}
	}
	
	/// <summary>
	/// Each matching enabler adds 1, whatever its current value; disablers are not considered, so a
	/// variable that is not an enabler gives 0.
	/// </summary>
	public int VarQuantityEffect(StateVariable stateVar)
	{
		int altQuantityChange = 0;
		
		foreach (StateBool possibleBool in m_enablers)
		{
			if (possibleBool == stateVar)
				altQuantityChange += 1;
		}
		foreach (StateInt possibleInt in m_intEnablers)
		{
			if (possibleInt == stateVar)
				++altQuantityChange;
		}
		
		return altQuantityChange;
	}

}
