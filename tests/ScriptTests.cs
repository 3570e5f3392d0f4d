/*
 * Tests the scripts on objects each test builds itself in an empty scene, letting them settle with
 * Wait or Engine.Frame before checking positions and angles. The constructor registers a scene
 * builder that adds nothing and loads it, so only a test's own objects are present. Near compares
 * vectors by distance, with a tolerance that tests can tighten.
 */
using UnityEngine;
using Xunit;

/// <summary>The scripts that no scene loads, on objects the test makes as the engine's part.</summary>
public class ScriptTests : Play
{
	public ScriptTests()
	{
		Engine.scenes["Empty"] = () => { };
		Engine.Load("Empty");
	}

	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.05f)
	{
		// The check passes only when the distance is below the tolerance, and a failure shows both
		// vectors.
		Assert.True(Vector3.Distance(expected, actual) < tolerance, expected + " but was " + actual);
	}

	[Fact]
	public void CameraFollowFramesTheTargetShakesAndResets()
	{
		Transform target = new GameObject("Target").transform;
		target.position = new Vector3(2, 0, 5);
		CameraFollow follow = new GameObject("Camera").AddComponent<CameraFollow>();
		follow.target = target;
		Wait(3);
		Assert.Same(follow, CameraFollow.instance);
		// For a target at (2, 0, 5), the camera settles at (2, 2.5, 1), which is 2.5 up and 4
		// behind.
		Near(new Vector3(2, 2.5f, 1), follow.transform.position);

		follow.ActiveShake();
		Engine.Frame();
		// A shake moves x off 2, but x still rounds to 2, and two seconds later the camera is back
		// in its place.
		Assert.NotEqual(2, follow.transform.position.x);
		Assert.Equal(2, follow.transform.position.x, 0);
		Wait(2);
		Near(new Vector3(2, 2.5f, 1), follow.transform.position);

		target.position = new Vector3(2, 0, -1);
		Wait(3);
		// With the target moved to (2, 0, -1), the camera settles at (0, 2.5, -4), and Reset puts
		// it there exactly.
		Near(new Vector3(0, 2.5f, -4), follow.transform.position);
		target.position = new Vector3(2, 0, 5);
		Wait(3);
		follow.Reset();
		Near(new Vector3(0, 2.5f, -4), follow.transform.position, 0.001f);
	}

	[Fact]
	public void PlayerCameraTurnsTowardItsTarget()
	{
		PlayerCamera look = new GameObject("Camera").AddComponent<PlayerCamera>();
		look.target = new GameObject("Target").transform;
		look.target.position = new Vector3(10, 0, 10);
		Engine.Frame();
		Engine.Frame();
		// After two frames the camera has turned only partly toward the target. Within three
		// seconds it faces (10, 0, 10).
		Assert.True(look.transform.forward.x > 0.01f && look.transform.forward.x < 0.6f);
		Wait(3);
		Near(new Vector3(10, 0, 10).normalized, look.transform.forward, 0.001f);
	}

	[Fact]
	public void RotateAndTestCircleLoopSpinTheirObject()
	{
		Rotate spin = new GameObject("Spin").AddComponent<Rotate>();
		spin.speed = 90;
		TestCircleLoop loop = new GameObject("Loop").AddComponent<TestCircleLoop>();
		Engine.Frame();
		Near(new Vector3(0, 1.5f, 359), spin.transform.eulerAngles, 0.01f);
		for (int i = 1; i < 100; i++) Engine.Frame();
		// TestCircleLoop's z angle reaches 3 degrees after 100 frames.
		Assert.Equal(3, loop.transform.eulerAngles.z, 2);
	}

	[Fact]
	public void MeshKeysMatchOnMaterialAndStaticFlag()
	{
		var stone = new Material("stone");
		var key = new FS_MeshKey(stone, true);
		Assert.True(key.Equals(new FS_MeshKey(stone, true)));
		Assert.Equal(key.GetHashCode(), new FS_MeshKey(stone, true).GetHashCode());
		// Keys are equal only for the same Material instance and the same static flag; another
		// material with the same name does not match.
		Assert.False(key.Equals(new FS_MeshKey(new Material("stone"), true)));
		Assert.False(key.Equals(new FS_MeshKey(stone, false)));
		Assert.False(key.Equals(stone));
	}
}
