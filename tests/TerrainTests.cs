using System.Linq;
using UnityEngine;
using Xunit;

// The level built from TerenData/Start_1 into one mesh per country, with atlas UVs.
public class TerrainTests
{
	static bool Inside(Vector2 uv, Rect r) { return uv.x > r.x && uv.x < r.x + r.width && uv.y > r.y && uv.y < r.y + r.height; }

	[Fact]
	public void JoiningBuildsOneMeshPerCountryWithTheBlocksAtlasFaces()
	{
		var run = World.Start();
		run.Run("click btnSinglePlayer", "wait 3", "click Splash", "wait 1", "click bntJoinDMGame", "wait 0.1");
		var splegg = World.Find<SpleggGameManager>();
		var chunks = GameObject.FindGameObjectWithTag("Teren").GetComponentsInChildren<MeshFilter>();
		// 20 x 20 grass cells: countries end at 15, so 16 x 16, 4 x 16, 16 x 4 and 4 x 4 cells, each
		// with its top, bottom and outer sides.
		Assert.Equal(new[] { 192, 672, 672, 2304 }, chunks.Select(c => c.sharedMesh.vertices.Length).OrderBy(n => n));
		var atlas = splegg.Creator.WorldTextureAtlasUvs;
		var big = chunks.Single(c => c.sharedMesh.vertices.Length == 2304).sharedMesh;
		Vector3[] v = big.vertices;
		Vector2[] uv = big.uv;
		for (int q = 0; q < v.Length; q += 4)
		{
			var ys = v.Skip(q).Take(4).Select(p => p.y).Distinct().ToArray();
			Rect face = ys.Length == 2 ? atlas[55] : ys[0] == 1 ? atlas[5] : atlas[9];
			Assert.True(uv.Skip(q).Take(4).All(t => Inside(t, face)), "quad " + q);
		}
		Assert.Equal(256, Enumerable.Range(0, v.Length / 4).Count(q => v.Skip(q * 4).Take(4).All(p => p.y == 1)));
		Assert.Same(splegg.Creator.WorldTextureAtlas, chunks[0].GetComponent<MeshRenderer>().materials[0].mainTexture);
		Assert.Equal(5, Helpers.GetCountryCubeId(19, 0, 19));
		Assert.True(Constants.CAN_SHOOT);
		Assert.Equal("SPLEGG_NT1_muzika_master1", Helpers.GetMainCameraGO().GetComponent<CameraAudio>().backgroundAudioSource.clip.name);

		// Built once until cleared: a second request (a portal) leaves the level as it is.
		splegg.CreateLevel(2);
		Host.Step();
		Assert.Equal(1, Constants.level_Number);
		Assert.Single(Host.Objects, o => o.name == "TerenChild");
	}
}
