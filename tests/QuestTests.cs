/*
 * Tests ChallengeGraph, which parses tab-separated text into challenge nodes and reports the
 * current challenge as state variables change. In kGraph, task declares a named string, and each
 * begin/end block holds single-letter lines: r names a parent node, c a completion variable with
 * an optional integer, l the location, t the task and h the hint. Escaped \n and \t in text become
 * real newlines and tabs.
 */
using UnityEngine;
using Xunit;

public class QuestTests : GameTest
{
	const string kGraph =
		"task\tfind\tFind the key\\nin the hall\n" +
		"begin\tStart\nc\tHasKey\nl\tHall\nt\tfind\nh\tLook\\tunder the mat\nend\n" +
		"\n" +
		"begin\tOpen\nr\tStart\nc\tDoorOpen\nc\tHOSeed\t3\nl\tHall\nend\n" +
		"begin\tBad\nr\tMissing\nx\nc\tHasKey\ttwo\nbegin\tAgain\nend\nend\n";

	StateBool m_key = Asset<StateBool>("HasKey");
	StateBool m_door = Asset<StateBool>("DoorOpen");
	StateInt m_seed = Asset<StateInt>("HOSeed");

	[Fact]
	public void ChallengesFollowCompletionAsVariablesChange()
	{
		States(m_key, m_door, m_seed, Asset<StateString>("Location"));
		// Nothing is set yet, so Start is current, and Hall holds Start then Open in declaration
		// order, while Attic holds none.
		ChallengeGraph.Initialize(new TextAsset(kGraph));
		Assert.Equal("Start", ChallengeGraph.GetChallenge().Name);
		Assert.Equal("Start", ChallengeGraph.GetChallengeForLocation("Hall").Name);
		Assert.Equal(new[] { "Start", "Open" }, ChallengeGraph.GetAllChallengesForLocation("Hall").ConvertAll(n => n.Name));
		Assert.Empty(ChallengeGraph.GetAllChallengesForLocation("Attic"));
		Assert.Null(ChallengeGraph.GetChallengeForLocation("Attic"));

		// HasKey completes the root, so Open becomes current, and asking with the unmatched Attic
		// still yields Open. Vars lists Open's c lines in order.
		m_key.Value = true;
		Assert.True(ChallengeGraph.Root.Complete);
		Assert.Equal("Open", ChallengeGraph.GetChallenge().Name);
		Assert.Equal("Open", ChallengeGraph.GetChallenge("Attic").Name);
		Assert.Equal(new[] { "DoorOpen", "HOSeed" }, ChallengeGraph.GetChallengeForLocation("Hall").Vars);

		// DoorOpen alone leaves Open incomplete because HOSeed must also equal 3. ForceComplete
		// sets the seed to 3, after which no challenge remains.
		m_door.Value = true;
		Assert.Equal("Open", ChallengeGraph.GetChallenge("Hall").Name);
		ChallengeGraph.GetChallenge().ForceComplete();
		Assert.Equal(3, m_seed.Value);
		Assert.Null(ChallengeGraph.GetChallenge());
		Assert.Null(ChallengeGraph.GetChallengeForLocation("Hall", false));
	}

	[Fact]
	public void TaskAndHintAreLocalizedAndMalformedLinesReportedByNumber()
	{
		States(m_key, m_door, m_seed, Asset<StateString>("Location"));
		// A table line holds the source, a tab and the translation, with escaped newlines and a
		// CRLF ending.
		Player.Register("Localization/English", new TextAsset("Find the key\\nin the hall\tTrouvez la clé\\ndans le hall\r\n"));
		ChallengeGraph.Initialize(new TextAsset(kGraph));
		ChallengeNode start = ChallengeGraph.Root;
		Assert.Equal("Trouvez la clé\ndans le hall", start.Task);
		Assert.Equal("Look\tunder the mat", start.Hint);
		// Open has no t line, so its task is empty.
		Assert.Equal(string.Empty, start.Children[0].Task);

		// With localization off, Task returns the unescaped source text.
		LocalizationSettings.Mode = LocalizationMode.Off;
		Assert.Equal("Find the key\nin the hall", start.Task);
		LocalizationSettings.Mode = LocalizationMode.On;

		Assert.True(Logged("Error: Challenge Graph: Cannot 'r\tMissing' on line 16: That challenge node not yet declared"));
		Assert.True(Logged("Error: Challenge Graph: Cannot 'x' on line 17: Did not know how to handle symbol"));
		Assert.True(Logged("Error: Challenge Graph: Cannot 'c\tHasKey\ttwo' on line 18: Could not parse 3rd field as an integer value"));
		Assert.True(Logged("Error: Challenge Graph: Cannot 'begin' on line 19: Previous block not ended"));
		Assert.True(Logged("Error: Challenge Graph: Cannot 'end' on line 21: Block not yet begun"));
		Assert.True(Logged("Warning: No location specified for challenge Bad"));
	}
}
