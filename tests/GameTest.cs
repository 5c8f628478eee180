using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its scene as the host would, with a profile folder of its own, and clears the
/// Player when it ends.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
	}

	public void Dispose()
	{
		Player.Reset();
	}

	/// <summary>Adds a component to an inactive object and sets its fields, given as name, value pairs.</summary>
	protected static T Add<T>(GameObject go, params object[] fields) where T : Component
	{
		T c = go.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2)
		{
			Player.Set(c, (string)fields[i], fields[i + 1]);
		}
		return c;
	}

	protected static GameObject Inactive(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	protected static T Asset<T>(string name, params object[] fields) where T : ScriptableObject
	{
		T asset = ScriptableObject.CreateInstance<T>();
		asset.name = name;
		for (int i = 0; i < fields.Length; i += 2)
		{
			Player.Set(asset, (string)fields[i], fields[i + 1]);
		}
		return asset;
	}

	/// <summary>Registers the variables as two bundles and starts a StateManager over them.</summary>
	protected static StateManager States(params StateVariable[] vars)
	{
		int half = vars.Length / 2;
		Player.Register("StateVarBundles/bundle0", Asset<StateVariableBundle>("bundle0", "m_vars", vars[..half]));
		Player.Register("StateVarBundles/bundle1", Asset<StateVariableBundle>("bundle1", "m_vars", vars[half..]));
		Player.Register("StateVarBundles/StateVariableBundler", Asset<StateVariableBundler>("StateVariableBundler", "m_numBundles", 2));
		GameObject go = Inactive("StateManager");
		StateManager manager = Add<StateManager>(go, "m_profileHOSeedVar", Array.Find(vars, v => v is StateInt), "m_profileLocationVar", Array.Find(vars, v => v is StateString));
		go.SetActive(true);
		return manager;
	}

	/// <summary>An orthographic main camera with HybridInput, one unit a pixel, centred on the origin.</summary>
	protected static void MainCamera()
	{
		GameObject camera = new GameObject("Camera", typeof(Camera), typeof(HybridInput));
		camera.tag = "MainCamera";
		camera.camera.orthographicSize = 384;
		camera.transform.position = new Vector3(0, 0, -5000);
	}

	/// <summary>An object with a 100 unit box collider at that place.</summary>
	protected static GameObject Clickable(string name, float x, float y, float z = 0)
	{
		GameObject go = new GameObject(name, typeof(BoxCollider));
		go.transform.position = new Vector3(x, y, z);
		go.GetComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		return go;
	}

	protected static void Press(Component c)
	{
		Player.Press(512 + c.transform.position.x, 384 + c.transform.position.y);
	}

	protected static void Release(Component c)
	{
		Player.Release(512 + c.transform.position.x, 384 + c.transform.position.y);
	}

	protected static void Click(Component c)
	{
		Press(c);
		Release(c);
	}

	protected static bool Logged(string text)
	{
		return Logs(text) > 0;
	}

	protected static int Logs(string text)
	{
		return Player.Log.Count(line => line.Contains(text));
	}
}

/// <summary>Counts the changes it is told of.</summary>
public class CountingListener : IStateListener
{
	public int Count;

	public void OnStateChange()
	{
		Count++;
	}
}
