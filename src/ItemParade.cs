/*
 * Runs a one-off reward sequence. StartItemParade shows the hidden children and starts Appear.
 * Appear plays the intro animation, spawns one sprite per m_items entry in a centred row, and
 * plays each sprite's animation in turn. It then collects every item automatically, and
 * LeaveSceneWhenReady loads m_exitNode once every item has been picked up. PickedUpItem, called by
 * each collected item, drives the count and timing that gate the exit. A single static instance,
 * set in Awake and cleared in OnDisable, links the static calls to the component.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("GUI/Inventory/Item Parade")]
public class ItemParade : MonoBehaviour
{
	protected static ItemParade m_instance;
	
	public static bool ItemParadeExists
	{
		// Relies on UnityEngine.Object's bool conversion, so this is false for a null or destroyed
		// instance.
		get { return m_instance; }
	}
	
	public float m_spread = 200;
	public float m_exitNodeDelay = 4;
	public float m_itemVerticalPosition = -40;
	public const float m_initialAutoCollectDelay = 0.6f;
	public const float m_perItemAutoCollectDelay = 0.5f;
	
	public StateBool[] m_setToTrueWhenDone;
	public Vector2 m_maxItemSpriteSize;
	public ItemParadePair[] m_items;
	public string m_exitNode;
	public Sprite m_itemPrefab;
	public GameObject[] m_children;
	public SubtitledAudio m_subtitle;
	public AudioClip[] m_appearSFX;
	
	protected int m_currentSFX;
	protected int m_itemsPickedUp;
	protected float m_itemsFinishedTime;

	public static void StartItemParade()
	{
		if(!m_instance)
		{
			Debug.LogError("Asked for Item Parade when there is none.");
			return;
		}

		for(int i = 0; i < m_instance.m_children.Length; i++)
		{
			m_instance.m_children[i].SetActive(true);
		}

		m_instance.StartCoroutine(m_instance.Appear());
	}
	
	/// <summary>
	/// When the count reaches m_items.Length, the time is stored and starts the m_exitNodeDelay
	/// countdown checked in LeaveSceneWhenReady.
	/// </summary>
	public static void PickedUpItem()
	{
		++ m_instance.m_itemsPickedUp;
		if(m_instance.m_itemsPickedUp >= m_instance.m_items.Length)
		{
			m_instance.m_itemsFinishedTime = Time.time;
		}
	}

	/// <summary>
	/// Polls every frame until all items are picked up, m_exitNodeDelay seconds have passed since
	/// the last pickup, and no subtitle is playing. It then releases the lockout taken in Appear.
	/// </summary>
	protected static IEnumerator LeaveSceneWhenReady()
	{
		while(m_instance.m_itemsPickedUp < m_instance.m_items.Length || Time.time < m_instance.m_itemsFinishedTime + m_instance.m_exitNodeDelay || Subtitles.IsPlaying)
			yield return 0;
		
		for(int i=0; i<m_instance.m_setToTrueWhenDone.Length; i++)
			m_instance.m_setToTrueWhenDone[i].Value = true;
		
		SkippableLockout.Subtract();
		SceneLoader.LoadSceneThroughBlack(m_instance.m_exitNode);
	}
	
	protected void Awake()
	{
		// The last component to wake becomes the instance, and its children stay hidden until
		// StartItemParade.
		m_instance = this;
		for(int i = 0; i < m_children.Length; i++)
		{
			m_children[i].SetActive(false);
		}
	}
	
	protected void OnDisable()
	{
		m_instance = null;
	}
	
	protected IEnumerator Appear()
	{
		SkippableLockout.Add();
		
		if(m_subtitle)
			Subtitles.PlaySubtitle(m_subtitle);
		
		float introStartTime = Time.time;
		
		animation.Play();
		yield return new WaitForSeconds(animation.clip.length);
		
		Sprite[] collectables = new Sprite[m_items.Length];
		
		for(int i = 0; i < m_items.Length; i++)
		{
			// This centres the row on x = 0. For example, with 3 items and a spread of 200, the
			// first x is (1-3)/2*200 = -200, giving -200, 0 and 200.
			Vector3 itemPosition = new Vector3((1 - m_items.Length) / 2f * m_spread + i * m_spread, m_itemVerticalPosition, -2200);
			Sprite itemSprite = Instantiate(m_itemPrefab, itemPosition, Quaternion.identity) as Sprite;
			collectables[i] = itemSprite;
			itemSprite.SetSpriteUV(m_items[i].largeSprite);
			itemSprite.AlignToScreen();
			ItemParadeItem itemParadeItem = itemSprite.GetComponent<ItemParadeItem>();
			itemParadeItem.m_item = m_items[i].item;
			itemParadeItem.m_sprite = itemSprite;
			itemParadeItem.m_stateVariable = m_items[i].m_stateVariable;
			// The sprite cannot be raycast while it animates in, and it becomes clickable at the
			// default layer below.
			itemSprite.gameObject.layer = Layer.kIgnoreRaycast;
			BoxCollider itemCollider = itemSprite.GetComponent<BoxCollider>();
			itemCollider.size = new Vector3(itemSprite.m_spriteUV.size.x, itemSprite.m_spriteUV.size.y, 0);

			// The ratio is the larger axis overshoot. For example, a 300x100 sprite with a 150x150
			// maximum gives max(2, 0.67) = 2, so the holder scales it by 0.5. Setting
			// transform.parent keeps the world transform, so the sprite stays that size once the
			// holder is destroyed.
			float oversizeRatio = Mathf.Max(itemSprite.m_spriteUV.size.x/m_maxItemSpriteSize.x, itemSprite.m_spriteUV.size.y/m_maxItemSpriteSize.y);
			GameObject spriteScaler = null;
			if(oversizeRatio > 1)
			{
				spriteScaler = new GameObject(itemSprite.name + " Holder");
				itemSprite.transform.parent = spriteScaler.transform;
				spriteScaler.transform.localScale = new Vector3(1/oversizeRatio, 1/oversizeRatio, 1);
			}

			itemSprite.animation.Play();
			
			if(m_appearSFX.Length > 0)
				AudioManager.PlaySFX(m_appearSFX[m_currentSFX++ % m_appearSFX.Length]);
			
			while(itemSprite.animation.isPlaying)
			{
				yield return 0;
			}

			if(spriteScaler)
			{
				itemSprite.transform.parent = null;
				Destroy(spriteScaler);
			}

			itemSprite.gameObject.layer = Layer.kDefault;
		}
		
		float introEndTime = Time.time;
		
		if(m_subtitle)
		{
			// For example, a 20 s subtitle with a 6 s intro, 3 items and a 4 s exit delay waits
			// 20-6-0.6-1.5-4 = 7.9 s. The wait never drops below 0.6 s.
			yield return new WaitForSeconds(Mathf.Max(m_initialAutoCollectDelay, m_subtitle.Duration() - (introEndTime - introStartTime) - m_initialAutoCollectDelay - m_perItemAutoCollectDelay * m_items.Length - m_exitNodeDelay));
		}
		else
		{
			yield return new WaitForSeconds(m_initialAutoCollectDelay);
		}
		
		for(int i = 0; i < collectables.Length; i++)
		{
			// Collect ignores items that are already collected, so items clicked earlier are
			// skipped here.
			collectables[i].GetComponent<ItemParadeItem>().Collect();
			yield return new WaitForSeconds(m_perItemAutoCollectDelay);
		}
		
		StartCoroutine(LeaveSceneWhenReady());
	}
}

/// <summary>
/// Per-item settings for the parade: the inventory item, the large sprite shown, and the state bool
/// that Collect sets.
/// </summary>
[System.Serializable]
public class ItemParadePair
{
	public InventoryItem item;
	public SpriteUV largeSprite;
	public StateBool m_stateVariable;
	public bool m_takeToScroll;
}
