using UnityEngine;
using Xunit;

public class InventoryTests : GameTest
{
	SpriteUV[] m_digits = new SpriteUV[10];
	StateBool m_seekKey = Asset<StateBool>("SeekKey");
	StateBool[] m_keyVars = { Asset<StateBool>("Key1"), Asset<StateBool>("Key2") };
	StateBool m_lampVar = Asset<StateBool>("Lamp1");
	InventoryItem m_key, m_lamp;
	InventoryDisplayItem m_keySlot, m_lampSlot;
	Color m_tint = new Color(0, 0, 0, 0.5f);
	Color m_usable = new Color(0, 0, 1);
	Color m_findable = new Color(1, 0, 0);

	public InventoryTests()
	{
		for (int i = 0; i < 10; i++)
		{
			m_digits[i] = Asset<SpriteUV>("Digit" + i);
		}
		m_key = Asset<InventoryItem>("Key", "m_enablers", m_keyVars, "m_seekers", new[] { m_seekKey }, "m_icon", Asset<SpriteUV>("KeyIcon", "size", new Vector2(60, 60)));
		m_lamp = Asset<InventoryItem>("Lamp", "m_enablers", new[] { m_lampVar }, "m_icon", Asset<SpriteUV>("LampIcon", "size", new Vector2(60, 60)));
		Player.Register("InventoryItemBundles/bundle0", Asset<InventoryItemBundle>("b0", "m_items", new[] { m_key, m_lamp }));
		SystemGUI.SetStateStack();
		MainCamera();
		new GameObject("Items", typeof(ItemManager));

		GameObject slot = Inactive("Slot");
		slot.AddComponent<SphereCollider>().radius = 40;
		Add<InventoryDisplayItem>(slot, "m_icon", Part(slot, "Icon"), "m_glow", Part(slot, "Glow"), "m_numeratorSprite", Part(slot, "Numerator"),
			"m_denominatorSprite", Part(slot, "Denominator"), "m_separatorSprite", Part(slot, "Separator"), "m_separatorSpriteUV", Asset<SpriteUV>("Slash"),
			"m_numeratorAlonePos", Part(slot, "Alone").transform, "m_numeratorWithDenomPos", Part(slot, "WithDenom").transform, "m_quantitySpriteUVs", m_digits,
			"m_silhouetteTint", m_tint, "m_usableGlowColor", m_usable, "m_findableGlowColor", m_findable);
		slot.transform.Find("Alone").localPosition = new Vector3(20, -20, 0);
		GameObject bar = Inactive("Bar");
		bar.transform.position = new Vector3(-300, 300, 0);
		Add<InventoryDisplay>(bar, "m_itemList", Asset<InventoryItemList>("Items", "m_numBundles", 1), "m_itemPrefab", Player.Prefab(slot).GetComponent<InventoryDisplayItem>());
		bar.SetActive(true);
		m_keySlot = bar.transform.GetChild(0).GetComponent<InventoryDisplayItem>();
		m_lampSlot = bar.transform.GetChild(1).GetComponent<InventoryDisplayItem>();
	}

	static Sprite Part(GameObject slot, string name)
	{
		GameObject part = new GameObject(name, typeof(Sprite));
		part.transform.parent = slot.transform;
		return part.GetComponent<Sprite>();
	}

	static SpriteUV Shown(InventoryDisplayItem slot, string part)
	{
		Sprite sprite = slot.transform.Find(part).GetComponent<Sprite>();
		return sprite.renderer.enabled ? sprite.GetSpriteUV() : null;
	}

	[Fact]
	public void BarShowsHeldAndSoughtItemsWithQuantityAndStatus()
	{
		new GameObject("Hints", typeof(HOHintGiver));
		Player.Frame();
		Assert.Null(Shown(m_keySlot, "Icon"));

		m_seekKey.Value = true;
		ItemManager.BroadcastAvailability(m_key, null, ItemManager.ItemStatus.Immediate);
		Player.Run(1);
		Assert.Same(m_key.m_icon, Shown(m_keySlot, "Icon"));
		Assert.True(m_keySlot.Silhouette);
		Assert.Equal(new[] { m_digits[0], m_digits[1] }, new[] { Shown(m_keySlot, "Numerator"), Shown(m_keySlot, "Denominator") });
		Assert.Equal(m_findable, m_keySlot.m_glow.renderer.material.color);
		Assert.Equal(1, m_keySlot.transform.localScale.x);

		m_keyVars[0].Value = m_keyVars[1].Value = m_lampVar.Value = true;
		InventoryDisplay.AnimateItemAcquisition(m_lamp, m_keySlot.transform, m_lamp.m_icon, default(SpriteMaterial), m_lampVar);
		Player.Run(0.7f);
		Assert.Equal(m_lampSlot.transform.position.x, GameObject.Find("Lamp Acquisition").transform.position.x, 5f);
		ItemManager.BroadcastUsability(m_lamp, new GameObject("User").AddComponent<ItemUser>(), ItemManager.ItemStatus.Immediate);
		Player.Run(1);
		Assert.False(m_keySlot.Silhouette);
		Assert.Equal("Digit2", Shown(m_keySlot, "Numerator").name);
		Assert.Null(Shown(m_lampSlot, "Numerator"));
		Assert.Null(Shown(m_lampSlot, "Separator"));
		Assert.Equal(m_usable, m_lampSlot.m_glow.renderer.material.color);
		Assert.True(m_lampSlot.transform.position.x > m_keySlot.transform.position.x);

		GameObject scroll = Clickable("Scroll", 300, 0);
		Sprite arrow = Part(scroll, "Arrow");
		InventoryScrollButton button = scroll.AddComponent<InventoryScrollButton>();
		button.m_adjustment = 1;
		button.m_sprite = arrow;
		button.m_regularUV = Asset<SpriteUV>("Arrow");
		button.m_hoverUV = Asset<SpriteUV>("ArrowLit");
		Player.Frame();
		Assert.Same(button.m_regularUV, arrow.GetSpriteUV());
		Press(scroll.transform);
		Assert.Same(button.m_hoverUV, arrow.GetSpriteUV());
		Release(scroll.transform);
		Player.Run(1);
		Assert.Equal(-300, m_lampSlot.transform.position.x - m_lamp.m_icon.size.x / 2, 1);

		InventoryTab.ForceHide = true;
		Player.Frame();
		InventoryTab.ForceHide = false;
		Assert.Null(Shown(m_keySlot, "Icon"));
		Assert.Null(Shown(m_lampSlot, "Icon"));
		Assert.Null(arrow.GetSpriteUV());
	}

	[Fact]
	public void CatchersTakeTheItemsTheyWantWhenDroppedOrAutomatically()
	{
		StateBool opened = Asset<StateBool>("ChestOpened");
		StateBool lit = Asset<StateBool>("LampLit");
		m_keyVars[0].Value = m_lampVar.Value = true;
		GameObject chest = Clickable("Chest", 0, -200);
		chest.SetActive(false);
		Add<ItemCatcher>(chest);
		Add<CaughtItemUser>(chest, "m_desiredItems", new[] { m_key }, "m_usedVar", opened);
		GameObject stand = Clickable("Stand", 200, -200);
		stand.SetActive(false);
		Add<ItemCatcher>(stand, "Automatic", true);
		Add<CaughtItemUser>(stand, "m_desiredItems", new[] { m_lamp }, "m_usedVar", lit);
		chest.SetActive(true);
		stand.SetActive(true);
		Player.Frame();
		Assert.Equal(Layer.kIgnoreRaycast, chest.layer);

		Press(m_keySlot);
		Assert.Same(m_key, InventoryDisplay.CurrentlySelectedItem);
		Assert.Equal(0, chest.layer);
		Release(stand.transform);
		Assert.False(lit.Value);
		Assert.Null(InventoryDisplay.CurrentlySelectedItem);
		Assert.Equal(Layer.kIgnoreRaycast, chest.layer);

		Press(m_keySlot);
		Release(chest.transform);
		Assert.True(opened.Value);
		Assert.False(InventoryDisplay.UsedSelectedItem);

		Press(m_lampSlot);
		Assert.True(lit.Value);
		Assert.Null(InventoryDisplay.CurrentlySelectedItem);
	}
}
