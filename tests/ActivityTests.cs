using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ActivityTests : GameTest
{
	/// <summary>Counts the releases that reach its object.</summary>
	public class Tapped : MonoBehaviour
	{
		public int Count;

		void OnInputUp()
		{
			Count++;
		}
	}

	StateBool m_done = Asset<StateBool>("Done");
	BellSequencePuzzle m_puzzle;

	static AudioClip Clip(float length)
	{
		return new AudioClip { length = length };
	}

	BellSequenceBell[] Bells(StateBool reachable)
	{
		MainCamera();
		SpriteSequence ring = Asset<SpriteSequence>("Ring", "m_frames", new[] { Asset<SpriteUV>("Ring0"), Asset<SpriteUV>("Ring1") });
		BellSequenceBell[] bells = new BellSequenceBell[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject go = Clickable("Bell" + i, 200 * i - 200, 0);
			go.AddComponent<SpriteAnimation>().m_sequence = i < 2 ? ring : Asset<SpriteSequence>("Silent", "m_frames", new SpriteUV[0]);
			bells[i] = go.AddComponent<BellSequenceBell>();
			bells[i].RingAnim = go.GetComponent<SpriteAnimation>();
			bells[i].Particles = go.AddComponent<ParticleEmitter>();
			bells[i].RingSound = Clip(1);
		}
		bells[2].ActiveVar = reachable;
		GameObject puzzle = Inactive("Puzzle");
		m_puzzle = Add<BellSequencePuzzle>(puzzle, "GoalSequence", bells, "RingDelay", 0.5f, "RequiredVars", new StateBool[0], "CompleteVar", m_done);
		puzzle.SetActive(true);
		Player.Frame();
		return bells;
	}

	[Fact]
	public void BellsRungInTheGoalOrderCompleteThePuzzle()
	{
		StateBool reachable = Asset<StateBool>("Reachable");
		BellSequenceBell[] bells = Bells(reachable);
		Click(bells[0]);
		Click(bells[1]);
		Assert.True(bells[0].Particles.emit);
		Assert.False(bells[1].Particles.emit);
		Assert.Same(bells[0].RingAnim.GetComponent<Sprite>().GetSpriteUV(), bells[0].RingAnim.m_sequence.m_frames[0]);

		Player.Run(0.5f);
		Click(bells[1]);
		Player.Run(0.5f);
		Click(bells[0]);
		Assert.False(bells[0].Particles.emit || bells[1].Particles.emit);
		Player.Run(0.5f);

		foreach (BellSequenceBell bell in bells)
		{
			Click(bell);
			Player.Run(0.5f);
		}
		Assert.False(bells[2].Particles.emit);
		Assert.False(m_done.Value);

		reachable.Value = true;
		Click(bells[2]);
		Player.Run(0.5f);
		Assert.True(m_done.Value);
		Assert.False(m_puzzle.Active);
	}

	[Fact]
	public void SkipRingsTheRestAndCompletes()
	{
		BellSequenceBell[] bells = Bells(null);
		Click(bells[0]);
		Player.Run(0.5f);
		m_puzzle.Skip();
		Assert.True(SkippableLockout.Active);
		Player.Run(1.1f);
		Assert.True(bells[1].Particles.emit && bells[2].Particles.emit);
		Assert.True(m_done.Value);
		Assert.False(SkippableLockout.Active);
	}

	[Fact]
	public void MorphingObjectFlipsFallsWhenClickedAndStaysFound()
	{
		MainCamera();
		SpriteUV moth = Asset<SpriteUV>("Moth");
		SpriteUV leaf = Asset<SpriteUV>("Leaf");
		GameObject go = Clickable("Moth", 0, 0);
		go.SetActive(false);
		Add<MorphingObject>(go, "FirstSprite", moth, "SecondSprite", leaf, "AverageChangeTime", 1f, "FadeTime", 0.4f, "FlyDownSpeed", 100f, "FoundVar", m_done);
		go.SetActive(true);
		Player.Frame();
		Sprite sprite = go.GetComponent<Sprite>();
		Assert.Same(moth, sprite.GetSpriteUV());
		Player.Run(1.4f);
		Assert.Same(leaf, sprite.GetSpriteUV());

		Click(go.transform);
		Assert.False(m_done.Value);
		Player.Run(0.5f);
		Assert.True(m_done.Value);
		Assert.True(go == null);

		GameObject again = new GameObject("Moth", typeof(MorphingObject));
		again.GetComponent<MorphingObject>().FoundVar = m_done;
		Player.Frame();
		Assert.True(again == null);
	}

	[Fact]
	public void HiddenObjectsAreFoundOnceAndRapidClicksAreAbsorbed()
	{
		MainCamera();
		List<HiddenObject> objects = new List<HiddenObject>();
		foreach (float x in new[] { -200f, 200f })
		{
			GameObject go = Clickable("Object", x, 0, -1);
			objects.Add(go.AddComponent<HiddenObject>());
			go.animation.clip = new AnimationClip { length = 1 };
		}
		GameObject scene = Inactive("Scene");
		Add<HiddenObjectScene>(scene, "m_objects", new List<HiddenObject>(objects), "m_completeVar", m_done);
		GameObject absorber = Clickable("Absorber", 0, 0);
		absorber.transform.localScale = new Vector3(10, 10, 1);
		absorber.SetActive(false);
		Sprite cursor = new GameObject("Cursor", typeof(Sprite)).GetComponent<Sprite>();
		Add<HiddenObjectClickAbsorber>(absorber, "emitter", new GameObject("Sparks").AddComponent<ParticleEmitter>(), "clickypantsCursor", cursor, "m_clip", Clip(1));
		scene.SetActive(true);
		absorber.SetActive(true);
		Player.Frame();

		Click(objects[0]);
		Click(objects[0]);
		Assert.True(objects[0].animation.isPlaying);
		Assert.False(m_done.Value);

		for (int i = 0; i < 3; i++)
		{
			Player.Press(512, 684);
			Player.Release(512, 684);
		}
		Assert.False(Screen.showCursor);
		Assert.True(cursor.renderer.enabled);
		Assert.Equal(1, absorber.GetComponent<HiddenObjectClickAbsorber>().emitter.bursts);
		Click(objects[1]);
		Assert.False(m_done.Value);

		Player.Run(4);
		Assert.True(Screen.showCursor);
		Click(objects[1]);
		Assert.True(m_done.Value);
	}

	[Fact]
	public void ListScrollerDragsWithinBoundsAndLetsTapsThrough()
	{
		MainCamera();
		GameObject list = Clickable("List", 0, -300, -2);
		list.transform.localScale = new Vector3(10, 1, 1);
		list.SetActive(false);
		Transform content = new GameObject("Content").transform;
		Tapped entry = Clickable("Entry", 0, -300).AddComponent<Tapped>();
		HOListTouchScroller scroller = Add<HOListTouchScroller>(list, "m_scrolled", content, "m_moveThreshold", 10f, "m_minimum", -200f, "m_maximum", 0f);
		list.SetActive(true);
		Click(entry);
		Assert.Equal(1, entry.Count);

		Player.Press(512, 84);
		Player.Move(462, 84);
		Player.Move(412, 84);
		Player.Release(412, 84);
		Assert.Equal(-100, content.localPosition.x, 3);
		Assert.Equal(1, entry.Count);

		Player.Press(512, 84);
		Player.Move(212, 84);
		Player.Release(212, 84);
		Assert.Equal(-200, content.localPosition.x, 3);

		Player.Press(512, 84);
		Player.Move(562, 84);
		Player.Release(592, 84);
		float flung = content.localPosition.x;
		Player.Frame();
		float step = content.localPosition.x - flung;
		Player.Run(1);
		Assert.True(step > 20 && content.localPosition.x - flung > step);
		Assert.True(content.localPosition.x - flung < 300);

		scroller.ScrollToShow(new Vector3(150, 0, 0));
		Player.Run(0.5f);
		Assert.Equal(-150, content.localPosition.x, 0);
	}

	[Fact]
	public void ItemParadeShowsCollectsAndLeavesForTheExitNode()
	{
		StateBool keyVar = Asset<StateBool>("GotKey");
		StateBool pageVar = Asset<StateBool>("GotPage");
		InventoryItem key = Asset<InventoryItem>("Key", "m_enablers", new[] { keyVar });
		GameObject bar = Inactive("Bar");
		Add<InventoryDisplay>(bar, "m_itemList", Asset<InventoryItemList>("Items"));
		bar.SetActive(true);
		new GameObject("Journal", typeof(BookButton));
		GameObject prefab = Inactive("ParadeItem");
		prefab.AddComponent<BoxCollider>();
		prefab.AddComponent<Animation>().clip = new AnimationClip { length = 0.5f };
		Add<ItemParadeItem>(prefab);
		GameObject parade = Inactive("Parade");
		GameObject banner = new GameObject("Banner");
		parade.AddComponent<Animation>().clip = new AnimationClip { length = 1 };
		Add<ItemParade>(parade, "m_items", new[]
			{
				new ItemParadePair { item = key, largeSprite = Asset<SpriteUV>("BigKey", "size", new Vector2(400, 100)), m_stateVariable = keyVar },
				new ItemParadePair { largeSprite = Asset<SpriteUV>("Page", "size", new Vector2(100, 100)), m_stateVariable = pageVar },
			},
			"m_setToTrueWhenDone", new[] { m_done }, "m_exitNode", "Museum", "m_itemPrefab", Player.Prefab(prefab).AddComponent<Sprite>(), "m_children", new[] { banner },
			"m_subtitle", Asset<SubtitledAudio>("Speech", "m_audio", Clip(3)), "m_appearSFX", new[] { Clip(1) }, "m_maxItemSpriteSize", new Vector2(200, 200));
		parade.SetActive(true);
		Assert.False(banner.activeSelf);

		ItemParade.StartItemParade();
		Assert.True(banner.activeSelf && SkippableLockout.Active && Subtitles.IsPlaying);
		Player.Run(1.2f);
		GameObject first = GameObject.Find("ParadeItem(Clone)");
		Assert.Equal(100, first.GetComponent<BoxCollider>().size.y);
		Assert.Equal(0.5f, first.transform.lossyScale.x, 3);
		Player.Run(1.6f);
		Assert.Equal(0.5f, first.transform.lossyScale.x, 3);
		Assert.True(keyVar.Value);
		Assert.False(pageVar.Value);
		Assert.NotNull(GameObject.Find("Key Acquisition"));
		Player.Run(0.5f);
		Assert.True(pageVar.Value);
		Assert.NotNull(GameObject.Find("Journal Page"));
		Assert.False(m_done.Value);

		Player.Run(5);
		Assert.True(m_done.Value);
		Assert.False(SkippableLockout.Active);
		Assert.Equal("Museum", Application.loadedLevelName);
	}
}
