/*
 * Checks, with a fresh engine for each test, three small behaviours: a sound object's countdown to
 * self-destruction, the splash object's switch to the menu scene, and Instantiate pointing a
 * script's reference at the clone's own child.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CoreTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test starts from Engine.Reset; the
	/// assembly attribute keeps tests from running in parallel on this shared static engine.
	/// </summary>
	public CoreTests() { Engine.Reset(); }

	[Fact]
	public void SoundDeleterDestroysItsObjectOnTheStepItsTimeReachesZero()
	{
		var sound = new GameObject("snd");
		sound.AddComponent<sound_deleter_s>().time = 3;
		Engine.Run(2);
		Assert.NotNull(GameObject.Find("snd"));
		Engine.Step();
		// With time 3, the object survives two steps and is destroyed on the third.
		Assert.True(sound == null);
		Assert.Null(GameObject.Find("snd"));
	}

	[Fact]
	public void GametopLoadsTheMenuOnceItsFadeIsBackAboveOne()
	{
		new GameObject("splash").AddComponent<gametop_s>();
		Engine.Run(198);
		Assert.NotEqual("scene_menu", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("splash"));
		Engine.Step();
		Assert.Equal("scene_menu", Application.loadedLevelName);
		Assert.Null(GameObject.Find("splash"));
	}

	[Fact]
	public void AClonePointsAtItsOwnChildNotThePrefabs()
	{
		var root = new GameObject("enemy");
		var mesh = new GameObject("mesh");
		mesh.transform.parent = root.transform;
		mesh.AddComponent<Renderer>();
		root.AddComponent<shocker_lighting_s>().mesh = mesh;
		Engine.Prefab(root);
		Assert.Null(GameObject.Find("enemy"));

		var clone = Object.Instantiate(root, new Vector3(1, 2, 3), Quaternion.identity);
		Assert.Equal("enemy(Clone)", clone.name);
		var script = clone.GetComponent<shocker_lighting_s>();
		Assert.NotSame(mesh, script.mesh);
		Assert.Same(clone.transform, script.mesh.transform.parent);
		Assert.Equal(new Vector3(1, 2, 3), script.mesh.transform.position);
		Engine.Step();
		Assert.NotEqual(Color.white, script.mesh.GetComponent<Renderer>().material.GetColor("_TintColor"));
	}
}
