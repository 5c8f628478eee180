using UnityEngine;

/// <summary>
/// One item in the inventory display at the top of the screen
/// Shows the icon and the amount of said item the player has
/// </summary>
[AddComponentMenu("GUI/Inventory/Inventory Display Item")]
public class InventoryDisplayItem : MonoBehaviour
{
	public Sprite m_icon;
	public Sprite m_glow;
	public float m_smallShrinkFactor = 0.5f;
	public Color m_usableGlowColor;
	public Color m_findableGlowColor;
	public float m_colorFadeTime = 0.5f;
	public Sprite m_numeratorSprite;
	public Sprite m_denominatorSprite;
	public Sprite m_separatorSprite;
	public SpriteUV m_separatorSpriteUV;
	public Transform m_numeratorAlonePos;
	public Transform m_numeratorWithDenomPos;
	public Color m_silhouetteTint;
	
	bool m_large;
	protected bool m_forceAppearanceUpdate = false;
	bool m_sparklingBlue;
	bool m_sparklingRed;
	
	public SpriteUV[] m_quantitySpriteUVs;
	
	protected bool m_shown;
	protected InventoryItem m_item;
	protected int m_numerator = 0;
	protected int m_denominator = 0;
	
	protected float m_largeRadius;
	
	// for tween transition to a new color
	Color m_oldGlowColor;
	Color m_desiredGlowColor;
	float m_glowFadeStartTime;
	
	/// <summary>
	/// Gets or sets the item used to populate the sprites
	/// </summary>
	public InventoryItem Item
	{
		get { return m_item; }
		set
		{
			m_item = value;
			if (m_shown)
			{
				m_icon.SetSpriteUV(m_item.m_icon);
				m_glow.SetSpriteUV(m_item.m_glowIcon);
				m_glow.renderer.material.color = Color.clear;
			}	
		}
	}
	
	public float TargetHorizontalPosition { get; set; }

	public ItemUser AutoUser { get; set; }

	public bool NeedsFullPositionUpdate { get; set; }
	
	public ItemManager.ItemStatus Usability { get; set; }
	
	public ItemManager.ItemStatus Availability { get; set; }

    public Color IconColor
    {
        set { m_icon.renderer.material.color = value; }
    }
    
    public Color CountColor
    {
        set
        {
            m_numeratorSprite.renderer.material.color = value;
            m_denominatorSprite.renderer.material.color = value;
            m_separatorSprite.renderer.material.color = value;
        }
    }
    
    
	/// <summary>
	/// Sets the size of the sprite to the inventory item's icon
	/// </summary>
	public void UpdateSize()
	{
		float largeSizeFactor = 0;
		
		if (Large)
		{
			largeSizeFactor = Mathf.Min(InventoryTab.LargeItemSizeParameter, InventoryTab.LargeItemSizeParameterClamp);
		}
		
		// Scale runs from m_smallShrinkFactor when small up to 1; e.g. factor 0.5 with a size
		// parameter of 0.4 gives 0.5 + 0.5 * 0.4 = 0.7.
		float realScale = Mathf.Lerp(m_smallShrinkFactor, 1f, largeSizeFactor);
		
		transform.localScale = new Vector3(realScale, realScale, 1);
		// The collider radius is scaled from the radius captured in Awake, so the hit area tracks
		// the visible size instead of compounding each call.
		gameObject.GetComponent<SphereCollider>().radius = m_largeRadius * realScale;
	}
	
	/// <summary>
	/// Update the position of the item in the list
	/// </summary>
	public void UpdatePosition()
	{
		if (NeedsFullPositionUpdate)
		{
			// Snaps straight to the target once, for cases where easing in from the old position
			// is unwanted.
			transform.localPosition = new Vector3(TargetHorizontalPosition, 0, 0);
			NeedsFullPositionUpdate = false;
		}
		else
		{
			// Moves a fraction of the remaining gap each frame, so it eases in and never
			// overshoots while deltaTime * rate stays below 1; e.g. rate 10 at 0.016 s closes 16%
			// of the gap.
			transform.localPosition = new Vector3(transform.localPosition.x + (TargetHorizontalPosition - transform.localPosition.x) * Time.deltaTime * m_itemPositionSeekRate, 0, 0);
		}
	}
	
	[SerializeField]
	protected float m_itemPositionSeekRate = 10;
	
	public float DisplayWidth
	{
		// Uses the same clamped size parameter as UpdateSize so layout width matches the drawn
		// scale.
		get { return GetDisplayWidth(Mathf.Min(InventoryTab.LargeItemSizeParameter, InventoryTab.LargeItemSizeParameterClamp)); }
	}
	
	public bool Large
	{
		get {return m_large;}
		set {m_large = value;}
	}
	
	public bool SparklingBlue {
		get { return m_sparklingBlue;}
		set {
			// An unchanged value is skipped unless m_forceAppearanceUpdate is set, which Awake
			// uses to push the initial glow state.
			if (SparklingBlue == value && !m_forceAppearanceUpdate)
				return;
			// Without an item the flag is left unchanged and no glow update happens.
			if (Item) {
				m_sparklingBlue = value;
				// Blue and red sparkle are mutually exclusive; turning one on clears the other.
				if (value)
					m_sparklingRed = false;
				UpdateGlowColor();
			}
		}
	}
	public bool SparklingRed {
		get { return m_sparklingRed;}
		set {
			if (SparklingRed == value && !m_forceAppearanceUpdate)
				return;
			if (Item) {
				m_sparklingRed = value;
				if (value)
					m_sparklingBlue = false;
				UpdateGlowColor();
			}
		}
	}
	
	public bool CollectableHere
	{ get { return Availability == ItemManager.ItemStatus.Immediate || Availability == ItemManager.ItemStatus.Eventual; }}
	
	public float GetDisplayWidth(float largeItemSizeParameter)
	{
		if (Item == null)
			return 0;
		
		if (Large)
		{
			// Width follows the icon's own size, scaled the same way UpdateSize scales the
			// transform.
			return Item.m_icon.size.x * Mathf.Lerp(m_smallShrinkFactor, 1f, largeItemSizeParameter);
		}
		
		return Item.m_icon.size.x * m_smallShrinkFactor;
	}
	
	
	bool GlowFading()
	{
		return m_glow.renderer.sharedMaterial == m_glow.m_spriteUV.atlas.GetMaterial(m_glow.m_material);
	}
	
	/// <summary>
	/// Hide this in the inventory
	/// </summary>
	public void Hide()
	{
		if (m_shown)
		{
			m_shown = false;			

			// Clear all sprites
			m_icon.SetSpriteUV(null);
			m_numeratorSprite.SetSpriteUV(null);
			m_denominatorSprite.SetSpriteUV(null);
			m_separatorSprite.SetSpriteUV(null);
			m_glow.SetSpriteUV(null);
		}
	}
	
	/// <summary>
	/// Show this in the inventory
	/// </summary>
	public void Show()
	{
		if (!m_shown)
		{
			m_shown = true;

			// Populate sprite from display
			m_icon.SetSpriteUV(m_item.m_icon);
			m_glow.SetSpriteUV(m_item.m_glowIcon);
			m_glow.renderer.material.color = Color.clear;

			UpdateQuantitySprites();
		}
	}
	
	
	/// <summary>
	/// Gets or sets whether this item is collapsed down (i.e. assembled)
	/// </summary>
	public bool Collapsed { get; set; }
	
	protected void Awake()
	{
		// Read before any rescaling so it stays the full-size radius that UpdateSize scales from.
		m_largeRadius = gameObject.GetComponent<SphereCollider>().radius;
		// Forces the setters to run even though the flags already hold false, so the glow target
		// gets set on startup.
		m_forceAppearanceUpdate = true;
		Large = false;
		SparklingBlue = false;
		SparklingRed = false;
		m_forceAppearanceUpdate = false;
	}
	
	protected void OnLevelWasLoaded()
	{
		Large = false;
		SparklingBlue = false;
		SparklingRed = false;
	}
	
	/// <summary>
	/// Sets the numerator and denominator to display, showing or hiding the needed portions
	/// </summary>
	public void SetQuantityDisplayed(int numerator, int denominator)
	{
		// Sprites are rebuilt only when either value changes.
		if (numerator != m_numerator || denominator != m_denominator)
		{
			m_numerator = numerator;
			m_denominator = denominator;
			
			UpdateQuantitySprites();
		}
	}
	
	
	/// <summary>
	/// Updates the quantity sprites. Factored out to call on the initial 'Show'
	/// </summary>
	protected void UpdateQuantitySprites()
	{
		// The denominator and separator show while the item is sought
		bool withDenominator = m_shown && m_denominator != 0;
		m_denominatorSprite.SetSpriteUV(withDenominator ? QuantitySpriteUV(m_denominator) : null);
		m_separatorSprite.SetSpriteUV(withDenominator ? m_separatorSpriteUV : null);
		
		// The numerator shows beside the denominator, or alone when more than one is held
		m_numeratorSprite.SetSpriteUV(withDenominator || (m_shown && m_numerator > 1) ? QuantitySpriteUV(m_numerator) : null);
		m_numeratorSprite.transform.position = (withDenominator ? m_numeratorWithDenomPos : m_numeratorAlonePos).position;

		// Silhouette.
		if (m_denominator != 0)
			Silhouette = (m_numerator == 0);

		// Sparkle.
		UpdateGlowColor();
	}
	
	SpriteUV QuantitySpriteUV(int quantity)
	{
		return m_quantitySpriteUVs[Mathf.Clamp(quantity, 0, m_quantitySpriteUVs.Length - 1)];
	}
	
	public bool OnLeft
	{
		// Items with none held count as being on the left.
		get { return m_numerator == 0; }
	}
	
	public bool Silhouette
	{
		get { return m_icon.renderer.material.color == m_silhouetteTint; }
		set
		{
            if (value)
                m_icon.renderer.material.color = m_silhouetteTint;
            else
                m_icon.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		}
	}
	
	public void SetItemUsability(InventoryItem item, ItemUser user, ItemManager.ItemStatus status)
	{
		AutoUser = null;
        // Usability is recorded and applied only while the player holds at least one; otherwise
        // the previous state stays.
        if (Item.Quantity > 0)
        {
            Usability = status;
		
            switch (status)
            {
                    case ItemManager.ItemStatus.Immediate:
    			    Large = true;
    			    SparklingBlue = true;
    			
    			    // Only an immediate, automatic user is remembered; AutoUser is cleared first
    			    // so a stale user never survives a status change.
    			    if (user.Automatic)
    				    AutoUser = user;
    			
    			    break;
                    case ItemManager.ItemStatus.Eventual:
    			    Large = true;
    			    SparklingBlue = false;
                    SparklingRed = false;
    			    break;
                    case ItemManager.ItemStatus.None:
                    Large = false;
                    SparklingBlue = false;
                    SparklingRed = false;
                    break;
                    default: 
                    break;

            }
        }
	}
	
	// Finds need to update separately from "can use" because we don't want to grey out "can't use" when in complex assembly cases, and vice versa.
	public void SetItemAvailability(InventoryItem item, ItemDispenser dispenser, ItemManager.ItemStatus status)
	{
		switch (status)
		{
			case ItemManager.ItemStatus.Immediate:
				// The find hint shows only when none are held and at least one hint giver exists.
				if (Item && Item.Quantity == 0 && HOHintGiver.InstanceCount > 0) {
					Large = true;
					SparklingRed = true;
				}
				else {
					Large = false;
					SparklingRed = false;
				}
				break;
			case ItemManager.ItemStatus.Eventual:
				if (Item && Item.Quantity == 0 && HOHintGiver.InstanceCount > 0) {
					Large = true;
					SparklingBlue = false;
					SparklingRed = false;
				}
				else {
					Large = false;
					SparklingBlue = false;
					SparklingRed = false;
				}
				break;
			case ItemManager.ItemStatus.None:
				// A None status changes appearance only for items not held, so a held item keeps
				// any usability glow.
				if (Item && Item.Quantity == 0) {
					Large = false;
					SparklingBlue = false;
					SparklingRed = false;
				}
				break;
			default:
				break;
		}
		
		// Stored after the switch, so CollectableHere reflects the new status from this point on.
		Availability = status;
	}
	
	void UpdateGlowColor()
	{
		// Inactive objects keep their old glow target.
		if (gameObject.activeInHierarchy)
		{
			m_oldGlowColor = m_glow.renderer.material.color;
			
			if (GameGUIManager.Visible)
			{
				// Gray for missing items wins over blue, but a red find hint overrides it.
				if (m_numerator <= 0 && !SparklingRed) // missing and not hinted? gray
					m_desiredGlowColor = Color.gray;
				else if (SparklingRed) // hint: find this?
					m_desiredGlowColor = m_findableGlowColor;
				else if (SparklingBlue) //can use/collect this?
					m_desiredGlowColor = m_usableGlowColor;
				else
					m_desiredGlowColor = Color.clear;
			}
			else
			{
				m_desiredGlowColor = Color.clear;
			}
			
			// Starts a new fade from the current color; Update blends over m_colorFadeTime
			// seconds.
			m_glowFadeStartTime = Time.time;
		}
	}
	
	void Update()
	{
		// fade to that color
		if (m_glow.renderer.material.color != m_desiredGlowColor)
		{
			// Once the fade time has passed the target is set exactly, so the loop stops when
			// colors match.
			if (Time.time >= m_glowFadeStartTime + m_colorFadeTime)
			{
				m_glow.renderer.material.color = m_desiredGlowColor;	
			}
			else
			{
				m_glow.renderer.material.color = Color.Lerp(m_oldGlowColor, m_desiredGlowColor, (Time.time - m_glowFadeStartTime) / m_colorFadeTime);
			}
		}
	}
	
	public int AcquirementOrder
	{ get; set; }
}
