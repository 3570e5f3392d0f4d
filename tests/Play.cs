using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh device (no saved prefs, first launch) and plays a scene that the
/// example's builders make; it fails if a script threw.
/// </summary>
public abstract class Play : IDisposable
{
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter log = new StringWriter();

	protected Play()
	{
		Console.SetOut(log);
		Engine.errors.Clear();
		PlayerPrefs.values.Clear();
		GoogleIABManager.purchaseSucceededEvent = null;
		GoogleIABManager.purchaseFailedEvent = null;
		MenuPage.showCharSel = false;
		LoopTrackCs.isStart = true;
		CharacterSelection.charSelected = null;
		PlyerMStright.magnetEnabled = false;
		Input.held = false;
		Input.acceleration = Vector3.zero;
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.Empty(Engine.errors);
	}

	protected static void Wait(float seconds) { Engine.Run(seconds); }

	/// <summary>The scene's object of that name, active or not.</summary>
	protected static GameObject Any(string name) { return Engine.objects.Find(o => o.name == name); }

	protected static float X(string name) { return Any(name).transform.position.x; }
}
