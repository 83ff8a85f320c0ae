/*
 * LoadMission builds the registered terrain prefab, stores each child's name as a cube id under a
 * key made from its local position, and writes Start_N.txt. Load on a new generator reads that
 * file back into an equal map. A mission number with no file loads empty.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Mission files, from a terrain prefab to Start_N.txt under UNITY_DATA and back.
public class MissionTests
{
	[Fact]
	public void LoadMissionWritesTheCellsThatLoadReadsBack()
	{
		World.Start();
		Host.RegisterPrefab("Teren/teren II", () =>
		{
			var root = new GameObject("teren II");
			// (1.4, 0, 2.6) gives key 001000003. The third child at z 0.2 lands on the first
			// child's key 000000000, and the first id, 5, is kept, so the map holds two cells.
			foreach (var c in new[] { ("5", Vector3.zero), ("7", new Vector3(1.4f, 0, 2.6f)), ("9", new Vector3(0, 0, 0.2f)) })
			{
				var cell = new GameObject(c.Item1);
				cell.transform.parent = root.transform;
				cell.transform.localPosition = c.Item2;
			}
			return root;
		});
		var made = new MissionGenerator(2);
		made.LoadMission();
		Assert.Equal(2, made.GetTerrain().Count);
		Assert.Equal(5, made.GetTerrain()["000000000"]);
		Assert.Equal(7, made.GetTerrain()["001000003"]);
		Assert.True(File.Exists(Path.Combine(Application.dataPath, "Start_2.txt")));

		var read = new MissionGenerator(2);
		read.Load();
		Assert.Equal(made.GetTerrain(), read.GetTerrain());
		var none = new MissionGenerator(3);
		none.Load();
		Assert.Empty(none.GetTerrain());
	}

	[Fact]
	public void LoadFromResourcesReadsTheShippedFloor()
	{
		World.Start();
		var mission = new MissionGenerator(1);
		mission.LoadFromResources();
		// The shipped floor holds 400 cells, including the one at 19, 0, 19.
		Assert.Equal(400, mission.GetTerrain().Count);
		Assert.Equal(5, mission.GetTerrain()["019000019"]);
	}
}
