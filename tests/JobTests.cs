// One short test for each job in JOBS.md, on the example's levels as the program joins them.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame();
	}

	static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	[Fact]
	public void MoveAndDodge()
	{
		Levels.Load("Level1");
		Input.Hold("W");
		Run(25);
		Vector3 p = GameObject.Find("Player").transform.position;
		Assert.Equal(2.5f, p.x, 0.01f);
		Assert.Equal(2.5f, p.z, 0.01f);
		Assert.Equal(1, Get<Animator>("Player").GetInteger("Direction"));
	}
}
