using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the start's scene as a fresh process would: its own data folder, the statics'
// first values, the printed output captured.
public abstract class GameTest : IDisposable
{
	static readonly List<KeyValuePair<FieldInfo, object>> statics = typeof(Refs).Assembly.GetTypes().Concat(typeof(Host).Assembly.GetTypes())
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();
	readonly string folder = Path.Combine(Path.GetTempPath(), "cube-test-" + Guid.NewGuid());
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();
	protected Scene scene;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
		Environment.SetEnvironmentVariable("HEYZAP_NO_FILL", null);
		Console.SetOut(log);
		Launch();
	}

	// Starts the app again, with what it saved.
	protected void Launch(bool firstFrame = true)
	{
		foreach (var s in statics) s.Key.SetValue(null, s.Value);
		scene = Scene.Build();
		if (firstFrame) Host.Frame();
	}

	protected static MapGenerator map { get { return MapGenerator.Instance; } }
	protected static CubeControl cube { get { return CubeControl.Instance; } }
	protected static Refs refs { get { return Refs.Instance; } }
	protected static UIEndButtonsIdle end { get { return refs.UIEnd.GetComponent<UIEndButtonsIdle>(); } }
	protected static string folderPath { get { return Application.persistentDataPath; } }

	// Runs the commands and returns what they printed.
	protected string Run(params string[] commands)
	{
		int from = log.GetStringBuilder().Length;
		foreach (string c in commands) scene.Run(c);
		return log.ToString().Substring(from);
	}
	protected string Log { get { return log.ToString(); } }

	protected static void Prefs(params object[] pairs)
	{
		for (int i = 0; i < pairs.Length; i += 2) PlayerPrefs.SetInt((string)pairs[i], (int)pairs[i + 1]);
		PlayerPrefs.Save();
	}

	// Puts a clone of a map template in place of a tile of a line.
	protected static GameObject Replace(int line, int index, GameObject template)
	{
		Transform l = map.lines[line].transform;
		List<Transform> rest = Enumerable.Range(index, l.childCount - index).Select(l.GetChild).ToList();
		var clone = (GameObject)UnityEngine.Object.Instantiate(template, rest[0].position, rest[0].rotation);
		foreach (Transform t in rest) t.parent = null;
		UnityEngine.Object.Destroy(rest[0].gameObject);
		clone.transform.parent = l;
		foreach (Transform t in rest.Skip(1)) t.parent = l;
		return clone;
	}

	// Plays a game of one roll that ends on an empty tile, up to the end screen.
	protected string PlayAndFall()
	{
		string played = Run("tap play", "right");
		Replace(12, 2, map.tiles[4]);
		return played + Run("left", "wait 3");
	}

	protected static object Private(object target, string field)
	{
		return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	protected static bool Tappable(string name)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.UI.Button)).Cast<UnityEngine.UI.Button>().Any(b => b.name == name && b.interactable);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(folder, true);
	}
}
