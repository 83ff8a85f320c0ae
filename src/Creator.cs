/*
 * Builds the playable terrain. It packs block textures into one atlas and maps each block type to
 * atlas rectangles for top, side and bottom faces. It then loads terrain blocks, adds blocks
 * created while entering the world, groups them by country ID and gives each country one mesh game
 * object under a child of the object tagged "Teren". Texture setup runs first in both constructors
 * because mesh building reads WorldTextureAtlas and the UV table. For each country,
 * MeshCountryGenerator fills the vertex, UV and index lists on the Country, and
 * CreateChunkGameObjectMesh turns those lists into a Unity mesh.
 */
using System.Collections.Generic;
using UnityEngine;

public class Creator
{
	/// <summary>
	/// One generator instance is reused for every country mesh this creator builds, and it is
	/// handed this Creator on each call.
	/// </summary>
	MeshCountryGenerator meshGenerator;//slika country mesh-a 
	public Texture2D WorldTextureAtlas;
	/// <summary>
	/// Both materials are copies made in the constructor, so atlas assignments never touch the
	/// source materials passed in.
	/// </summary>
	Material chunkMaterial;
	Material waterMaterial;
	/// <summary>
	/// Scratch references that each CreateChunkGameObjectMesh call overwrites; after a build they
	/// point at the components of the last country processed.
	/// </summary>
	MeshFilter m_MeshFilter;
	MeshRenderer m_MeshRenderer;
	public Texture Texture;
	/// <summary>
	/// terenParent is the tagged scene object; terenChild is created under it and becomes the
	/// parent of every country chunk.
	/// </summary>
	GameObject terenParent;
	GameObject terenChild;

	/// <summary>
	/// Set only in CreateTerrain: 20 for the free and normal builds, 40 for premium, and left
	/// unchanged for any other build value.
	/// </summary>
	int numOfBlocks;
	/// <summary>
	/// Keyed by the BlockType value cast to int. It is filled with Add, so a key can be filled only
	/// once per Creator instance.
	/// </summary>
	readonly Dictionary<int, BlockUVCoordinates> m_BlockUVCoordinates = new Dictionary<int, BlockUVCoordinates>();

	/// <summary>
	/// One Rect per packed texture, in the same order as the array passed to PackTextures, so entry
	/// i holds the atlas area of textures[i].
	/// </summary>
	public Rect[] WorldTextureAtlasUvs { get; set; }

	public Dictionary<int, BlockUVCoordinates> BlockUvCoordinates { get { return m_BlockUVCoordinates; } }

	/// <summary>
	/// The order matters: the atlas and UV table must exist before CreateTerrain builds meshes, and
	/// terenChild must exist before chunks are parented to it.
	/// </summary>
	public Creator(int worldId, Material sourceChunkMaterial, Material sourceWaterMaterial)
	{
		chunkMaterial = new Material(sourceChunkMaterial);
		waterMaterial = new Material(sourceWaterMaterial);
		InitializeTextures();
		meshGenerator = new MeshCountryGenerator();
		// FindGameObjectWithTag returns null when no object has the tag, and the parent assignment
		// below would then throw.
		terenParent = GameObject.FindGameObjectWithTag("Teren");

		terenChild = new GameObject();
		terenChild.name = "TerenChild";
		terenChild.transform.parent = terenParent.transform;
		CreateTerrain(worldId);

	}

	/// <summary>
	/// Builds the same scene setup but applies a JSON change set on top of the loaded blocks before
	/// meshing. It does its own grouping instead of calling CreateTerrain, so numOfBlocks is not
	/// set and the shooter's SetCountry is not called.
	/// </summary>
	public Creator(int worldId, Material sourceChunkMaterial, Material sourceWaterMaterial, string allChanges)
	{
		chunkMaterial = new Material(sourceChunkMaterial);
		waterMaterial = new Material(sourceWaterMaterial);
		InitializeTextures();
		meshGenerator = new MeshCountryGenerator();
		terenParent = GameObject.FindGameObjectWithTag("Teren");


		terenChild = new GameObject();
		terenChild.name = "TerenChild";
		terenChild.transform.parent = terenParent.transform;

		Dictionary<string, int> blocks = new Dictionary<string, int>();

		Dictionary<string, Country> BlockPerCountry = new Dictionary<string, Country>();
		// Terrain is loaded for the given worldId here.
		MissionGenerator missionGenerator = new MissionGenerator(worldId);
		missionGenerator.LoadFromResources();

		blocks = missionGenerator.GetTerrain();


		SpleggGameManager mng = GameObject.FindObjectOfType<SpleggGameManager>();
		Dictionary<string, int> CreatedWhileEnteringWorld = mng.GetCreatedListWhileEntering();
		// Blocks already in the loaded terrain win; only new keys are added. Example: terrain
		// {a:3} and entering list {a:5, b:2} give {a:3, b:2}.
		foreach (string key in CreatedWhileEnteringWorld.Keys)
		{
			if (!blocks.ContainsKey(key))
			{
				blocks.Add(key, CreatedWhileEnteringWorld[key]);
			}
		}


		if (blocks != null)
		{
			// Expects allChanges to be a JSON object whose values are objects holding "kljuc"
			// (block key) and "value" (block type); any other shape fails the casts.
			Dictionary<string, object> changes = (Dictionary<string, object>)MiniJSON.Json.Deserialize(allChanges);

			// The outer keys only drive iteration. When two entries name the same block, the one
			// enumerated later overwrites the earlier one.
			foreach (string broj in changes.Keys)
			{
				Dictionary<string, object> brojkaDict = (Dictionary<string, object>)changes[broj];
				// If an entry lacks a field, these defaults are written instead: the empty key, or
				// type 0.
				string vertexKey = string.Empty;
				int type = 0;
				if (brojkaDict.ContainsKey("kljuc"))
				{
					vertexKey = brojkaDict["kljuc"].ToString();
				}
				if (brojkaDict.ContainsKey("value"))
				{
					// The value is parsed through its text form, so a number and a numeric string
					// both work, while a fractional or non-numeric value makes int.Parse throw.
					type = int.Parse(brojkaDict["value"].ToString());
				}
				// The indexer adds or replaces, so saved changes override both the mission terrain
				// and the blocks created on entry.
				blocks[vertexKey] = type;
			}



			// Groups blocks by the country ID derived from each block key. Example: if k1 and k2
			// both map to "c", one Country is created on k1 and k2 is added to its data.
			foreach (string key in blocks.Keys)
			{
				string newkey = Helpers.GetCountryID(key);

				if (!BlockPerCountry.ContainsKey(newkey))
				{
					Country newCountry = new Country();
					newCountry.data.Add(key, blocks[key]);
					BlockPerCountry.Add(newkey, newCountry);
				}
				else
				{
					BlockPerCountry[newkey].data.Add(key, blocks[key]);
				}
			}
			// Meshing runs only after grouping is complete, because each mesh needs the full block
			// set of its country.
			foreach (string key in BlockPerCountry.Keys)
			{
				CreateMesh(BlockPerCountry[key]);

			}
			Helpers.SetTerenData(BlockPerCountry);
		}

	}
	/// <summary>
	/// Loads terrain from a MissionGenerator built with 1, merges entry-time blocks, groups them by
	/// country and builds one mesh per country. It then stores the grouping through Helpers and
	/// refreshes the shooter's country.
	/// </summary>
	public void CreateTerrain(int tableID)
	{
		Dictionary<string, int> blocks = new Dictionary<string, int>();

		Dictionary<string, Country> BlockPerCountry = new Dictionary<string, Country>();


		MissionGenerator missionGenerator = new MissionGenerator(1);
		missionGenerator.LoadFromResources();

		blocks = missionGenerator.GetTerrain();
		// Chooses numOfBlocks from the build version; BIT_FREE and BIT_NORMAL fall through to the
		// same value.
		switch (Constants.BUILD_IT_VERSION)
		{
			case (int)BUILD_IT_VERSION.BIT_FREE:
			case (int)BUILD_IT_VERSION.BIT_NORMAL:
				numOfBlocks = 20;
				break;
			case (int)BUILD_IT_VERSION.BIT_PREMIUM:
				numOfBlocks = 40;
				break;
			default:
				break;
		}


		SpleggGameManager mng = GameObject.FindObjectOfType<SpleggGameManager>();
		Dictionary<string, int> CreatedWhileEnteringWorld = mng.GetCreatedListWhileEntering();
		foreach (string key in CreatedWhileEnteringWorld.Keys)
		{
			if (!blocks.ContainsKey(key))
			{
				blocks.Add(key, CreatedWhileEnteringWorld[key]);
			}
		}


		if (blocks != null)
		{


			foreach (string key in blocks.Keys)
			{
				string newkey = Helpers.GetCountryID(key);

				if (!BlockPerCountry.ContainsKey(newkey))
				{
					Country newCountry = new Country();
					newCountry.data.Add(key, blocks[key]);
					BlockPerCountry.Add(newkey, newCountry);
				}
				else
				{
					BlockPerCountry[newkey].data.Add(key, blocks[key]);
				}
			}
			foreach (string key in BlockPerCountry.Keys)
			{
				CreateMesh(BlockPerCountry[key]);

			}
			Helpers.SetTerenData(BlockPerCountry);
			// Runs after SetTerenData, so SetCountry sees the newly built terrain. The shooter
			// must carry an AnimationController, or the call throws.
			if (Helpers.GetShooter() != null)
			{
				Helpers.GetShooter().GetComponent<AnimationController>().SetCountry();

			} 
		}
	}

	/// <summary>
	/// The generator must run first, because CreateChunkGameObjectMesh reads the Vertices, Uvs,
	/// Indices and IndicesWater lists it fills on the Country. Calling this for one country
	/// rebuilds only that country's chunk.
	/// </summary>
	public void CreateMesh(Country country)
	{

		meshGenerator.GenerateMeshData(country, this);
		CreateChunkGameObjectMesh(country);
	}
	/// <summary>
	/// Reuses an existing chunk object and its components when present, so rebuilding a country
	/// updates its mesh in place rather than adding objects.
	/// </summary>
	void CreateChunkGameObjectMesh(Country country)
	{
		if (country.chunkGO == null)
		{
			country.chunkGO = new GameObject();
			// Parenting under terenChild keeps every chunk beneath terenParent, which
			// DeleteTerrain empties.
			country.chunkGO.transform.parent = terenChild.transform;
		}

		if (country.chunkGO.GetComponent<MeshFilter>() == null)
		{
			country.chunkGO.AddComponent<MeshFilter>();
		}
		m_MeshFilter = country.chunkGO.GetComponent<MeshFilter>();

		if (country.chunkGO.GetComponent<MeshRenderer>() == null)
		{
			country.chunkGO.AddComponent<MeshRenderer>();
		}
		m_MeshRenderer = country.chunkGO.GetComponent<MeshRenderer>();
		// Reading .mesh gives this renderer its own mesh instance, so the sharedMesh accesses
		// below refer to that same instance. Clearing first lets a smaller vertex array be
		// assigned without old triangles pointing past its end.
		m_MeshFilter.mesh.Clear();

		// Vertices are set before UVs and triangles because UV count must match vertex count and
		// every triangle index must fall inside the vertex array.
		m_MeshFilter.sharedMesh.vertices = country.Vertices.ToArray();

		m_MeshFilter.sharedMesh.uv = country.Uvs.ToArray();

		m_MeshRenderer.material = chunkMaterial;
		m_MeshFilter.mesh.SetTriangles(country.Indices.ToArray(), 0);

		m_MeshRenderer.material.mainTexture = WorldTextureAtlas;

		// Submesh 0 holds land triangles and submesh 1 holds water triangles; the materials array
		// below follows the same index order.
		m_MeshFilter.mesh.subMeshCount = 2;
		Material[] mats = new Material[2];
		mats[0] = chunkMaterial;
		mats[1] = waterMaterial;
		// Submesh 0 is filled again after the count change, so both submeshes hold current
		// triangle lists when drawing.
		m_MeshRenderer.materials = mats;
		m_MeshFilter.mesh.SetTriangles(country.Indices.ToArray(), 0);
		m_MeshFilter.mesh.SetTriangles(country.IndicesWater.ToArray(), 1);
		// Reading materials returns the renderer's own instances, so the atlas is set on those
		// rather than on chunkMaterial or waterMaterial.
		m_MeshRenderer.materials[0].mainTexture = WorldTextureAtlas;
		m_MeshRenderer.materials[1].mainTexture = WorldTextureAtlas;
		// Resets the lists the generator fills, so the next GenerateMeshData call for this country
		// starts empty.
		country.Vertices = new List<Vector3>();
		country.Uvs = new List<Vector2>();
		country.Indices = new List<int>();
	}

	/// <summary>
	/// Destroys every child of terenParent, including terenChild and with it every country chunk.
	/// Unity's Destroy takes effect at the end of the frame.
	/// </summary>
	public void DeleteTerrain()
	{
		foreach (Transform child in terenParent.transform)
			UnityEngine.Object.Destroy(child.gameObject);
	}
		/// <summary>
		/// Loads 103 textures, packs them into one atlas and builds the UV table. Slot 0 holds
		/// BlockTextures/120, while slots 1 to 102 hold the files with the matching numbers.
		/// </summary>
		void InitializeTextures()
	{
		Texture2D[] textures = new Texture2D[103];

		textures[0] = (Texture2D)Resources.Load("BlockTextures/120", typeof(Texture2D));
		textures[1] = (Texture2D)Resources.Load("BlockTextures/1", typeof(Texture2D));
		textures[2] = (Texture2D)Resources.Load("BlockTextures/2", typeof(Texture2D));
		textures[3] = (Texture2D)Resources.Load("BlockTextures/3", typeof(Texture2D));
		textures[4] = (Texture2D)Resources.Load("BlockTextures/4", typeof(Texture2D));
		textures[5] = (Texture2D)Resources.Load("BlockTextures/5", typeof(Texture2D));
		textures[6] = (Texture2D)Resources.Load("BlockTextures/6", typeof(Texture2D));
		textures[7] = (Texture2D)Resources.Load("BlockTextures/7", typeof(Texture2D));
		textures[8] = (Texture2D)Resources.Load("BlockTextures/8", typeof(Texture2D));
		textures[9] = (Texture2D)Resources.Load("BlockTextures/9", typeof(Texture2D));
		textures[10] = (Texture2D)Resources.Load("BlockTextures/10", typeof(Texture2D));
		textures[11] = (Texture2D)Resources.Load("BlockTextures/11", typeof(Texture2D));
		textures[12] = (Texture2D)Resources.Load("BlockTextures/12", typeof(Texture2D));
		textures[13] = (Texture2D)Resources.Load("BlockTextures/13", typeof(Texture2D));
		textures[14] = (Texture2D)Resources.Load("BlockTextures/14", typeof(Texture2D));
		textures[15] = (Texture2D)Resources.Load("BlockTextures/15", typeof(Texture2D));
		textures[16] = (Texture2D)Resources.Load("BlockTextures/16", typeof(Texture2D));
		textures[17] = (Texture2D)Resources.Load("BlockTextures/17", typeof(Texture2D));
		textures[18] = (Texture2D)Resources.Load("BlockTextures/18", typeof(Texture2D));
		textures[19] = (Texture2D)Resources.Load("BlockTextures/19", typeof(Texture2D));
		textures[20] = (Texture2D)Resources.Load("BlockTextures/20", typeof(Texture2D));
		textures[21] = (Texture2D)Resources.Load("BlockTextures/21", typeof(Texture2D));
		textures[22] = (Texture2D)Resources.Load("BlockTextures/22", typeof(Texture2D));
		textures[23] = (Texture2D)Resources.Load("BlockTextures/23", typeof(Texture2D));
		textures[24] = (Texture2D)Resources.Load("BlockTextures/24", typeof(Texture2D));
		textures[25] = (Texture2D)Resources.Load("BlockTextures/25", typeof(Texture2D));
		textures[26] = (Texture2D)Resources.Load("BlockTextures/26", typeof(Texture2D));
		textures[27] = (Texture2D)Resources.Load("BlockTextures/27", typeof(Texture2D));
		textures[28] = (Texture2D)Resources.Load("BlockTextures/28", typeof(Texture2D));
		textures[29] = (Texture2D)Resources.Load("BlockTextures/29", typeof(Texture2D));
		textures[30] = (Texture2D)Resources.Load("BlockTextures/30", typeof(Texture2D));
		textures[31] = (Texture2D)Resources.Load("BlockTextures/31", typeof(Texture2D));
		textures[32] = (Texture2D)Resources.Load("BlockTextures/32", typeof(Texture2D));
		textures[33] = (Texture2D)Resources.Load("BlockTextures/33", typeof(Texture2D));
		textures[34] = (Texture2D)Resources.Load("BlockTextures/34", typeof(Texture2D));
		textures[35] = (Texture2D)Resources.Load("BlockTextures/35", typeof(Texture2D));
		textures[36] = (Texture2D)Resources.Load("BlockTextures/36", typeof(Texture2D));
		textures[37] = (Texture2D)Resources.Load("BlockTextures/37", typeof(Texture2D));
		textures[38] = (Texture2D)Resources.Load("BlockTextures/38", typeof(Texture2D));
		textures[39] = (Texture2D)Resources.Load("BlockTextures/39", typeof(Texture2D));
		textures[40] = (Texture2D)Resources.Load("BlockTextures/40", typeof(Texture2D));
		textures[41] = (Texture2D)Resources.Load("BlockTextures/41", typeof(Texture2D));
		textures[42] = (Texture2D)Resources.Load("BlockTextures/42", typeof(Texture2D));
		textures[43] = (Texture2D)Resources.Load("BlockTextures/43", typeof(Texture2D));
		textures[44] = (Texture2D)Resources.Load("BlockTextures/44", typeof(Texture2D));
		textures[45] = (Texture2D)Resources.Load("BlockTextures/45", typeof(Texture2D));
		textures[46] = (Texture2D)Resources.Load("BlockTextures/46", typeof(Texture2D));
		textures[47] = (Texture2D)Resources.Load("BlockTextures/47", typeof(Texture2D));
		textures[48] = (Texture2D)Resources.Load("BlockTextures/48", typeof(Texture2D));
		textures[49] = (Texture2D)Resources.Load("BlockTextures/49", typeof(Texture2D));
		textures[50] = (Texture2D)Resources.Load("BlockTextures/50", typeof(Texture2D));
		textures[51] = (Texture2D)Resources.Load("BlockTextures/51", typeof(Texture2D));
		textures[52] = (Texture2D)Resources.Load("BlockTextures/52", typeof(Texture2D));
		textures[53] = (Texture2D)Resources.Load("BlockTextures/53", typeof(Texture2D));
		textures[54] = (Texture2D)Resources.Load("BlockTextures/54", typeof(Texture2D));
		textures[55] = (Texture2D)Resources.Load("BlockTextures/55", typeof(Texture2D));
		textures[56] = (Texture2D)Resources.Load("BlockTextures/56", typeof(Texture2D));
		textures[57] = (Texture2D)Resources.Load("BlockTextures/57", typeof(Texture2D));
		textures[58] = (Texture2D)Resources.Load("BlockTextures/58", typeof(Texture2D));
		textures[59] = (Texture2D)Resources.Load("BlockTextures/59", typeof(Texture2D));
		textures[60] = (Texture2D)Resources.Load("BlockTextures/60", typeof(Texture2D));
		textures[61] = (Texture2D)Resources.Load("BlockTextures/61", typeof(Texture2D));
		textures[62] = (Texture2D)Resources.Load("BlockTextures/62", typeof(Texture2D));
		textures[63] = (Texture2D)Resources.Load("BlockTextures/63", typeof(Texture2D));
		textures[64] = (Texture2D)Resources.Load("BlockTextures/64", typeof(Texture2D));
		textures[65] = (Texture2D)Resources.Load("BlockTextures/65", typeof(Texture2D));
		textures[66] = (Texture2D)Resources.Load("BlockTextures/66", typeof(Texture2D));
		textures[67] = (Texture2D)Resources.Load("BlockTextures/67", typeof(Texture2D));
		textures[68] = (Texture2D)Resources.Load("BlockTextures/68", typeof(Texture2D));
		textures[69] = (Texture2D)Resources.Load("BlockTextures/69", typeof(Texture2D));
		textures[70] = (Texture2D)Resources.Load("BlockTextures/70", typeof(Texture2D));
		textures[71] = (Texture2D)Resources.Load("BlockTextures/71", typeof(Texture2D));
		textures[72] = (Texture2D)Resources.Load("BlockTextures/72", typeof(Texture2D));
		textures[73] = (Texture2D)Resources.Load("BlockTextures/73", typeof(Texture2D));
		textures[74] = (Texture2D)Resources.Load("BlockTextures/74", typeof(Texture2D));
		textures[75] = (Texture2D)Resources.Load("BlockTextures/75", typeof(Texture2D));
		textures[76] = (Texture2D)Resources.Load("BlockTextures/76", typeof(Texture2D));
		textures[77] = (Texture2D)Resources.Load("BlockTextures/77", typeof(Texture2D));
		textures[78] = (Texture2D)Resources.Load("BlockTextures/78", typeof(Texture2D));
		textures[79] = (Texture2D)Resources.Load("BlockTextures/79", typeof(Texture2D));
		textures[80] = (Texture2D)Resources.Load("BlockTextures/80", typeof(Texture2D));
		textures[81] = (Texture2D)Resources.Load("BlockTextures/81", typeof(Texture2D));
		textures[82] = (Texture2D)Resources.Load("BlockTextures/82", typeof(Texture2D));
		textures[83] = (Texture2D)Resources.Load("BlockTextures/83", typeof(Texture2D));
		textures[84] = (Texture2D)Resources.Load("BlockTextures/84", typeof(Texture2D));
		textures[85] = (Texture2D)Resources.Load("BlockTextures/85", typeof(Texture2D));
		textures[86] = (Texture2D)Resources.Load("BlockTextures/86", typeof(Texture2D));
		textures[87] = (Texture2D)Resources.Load("BlockTextures/87", typeof(Texture2D));
		textures[88] = (Texture2D)Resources.Load("BlockTextures/88", typeof(Texture2D));
		textures[89] = (Texture2D)Resources.Load("BlockTextures/89", typeof(Texture2D));
		textures[90] = (Texture2D)Resources.Load("BlockTextures/90", typeof(Texture2D));
		textures[91] = (Texture2D)Resources.Load("BlockTextures/91", typeof(Texture2D));
		textures[92] = (Texture2D)Resources.Load("BlockTextures/92", typeof(Texture2D));
		textures[93] = (Texture2D)Resources.Load("BlockTextures/93", typeof(Texture2D));
		textures[94] = (Texture2D)Resources.Load("BlockTextures/94", typeof(Texture2D));
		textures[95] = (Texture2D)Resources.Load("BlockTextures/95", typeof(Texture2D));
		textures[96] = (Texture2D)Resources.Load("BlockTextures/96", typeof(Texture2D));
		textures[97] = (Texture2D)Resources.Load("BlockTextures/97", typeof(Texture2D));
		textures[98] = (Texture2D)Resources.Load("BlockTextures/98", typeof(Texture2D));
		textures[99] = (Texture2D)Resources.Load("BlockTextures/99", typeof(Texture2D));
		textures[100] = (Texture2D)Resources.Load("BlockTextures/100", typeof(Texture2D));
		textures[101] = (Texture2D)Resources.Load("BlockTextures/101", typeof(Texture2D));
		textures[102] = (Texture2D)Resources.Load("BlockTextures/102", typeof(Texture2D));

		// PackTextures limits the atlas to 2048 pixels per side by default and scales the inputs
		// down when they do not fit. The true flag creates mipmaps.
		WorldTextureAtlas = new Texture2D(2048, 2048, TextureFormat.RGBA32, true);
		// With zero padding the tiles sit edge to edge. The returned Rects are in normalized 0 to
		// 1 UV space.
		WorldTextureAtlasUvs = WorldTextureAtlas.PackTextures(textures, 0);
		// Point filtering keeps each texel sharp and avoids blending the colors of neighbouring
		// texels.
		WorldTextureAtlas.filterMode = FilterMode.Point;
		WorldTextureAtlas.anisoLevel = 9;
		WorldTextureAtlas.Apply();

		textures = null;

		// Dropping the array lets the loaded source textures be freed when nothing else references
		// them, since meshes only sample the atlas.
		Resources.UnloadUnusedAssets();

		// Must come after PackTextures, because every mapping indexes WorldTextureAtlasUvs.
		GenerateUVCoordinatesForAllBlocks();
	}

	/// <summary>
	/// Each call takes the block type followed by atlas slots for the top, side and bottom faces,
	/// where a slot is a position in the textures array and not a file name. Example: UNBREAKABLE
	/// uses slot 0 (BlockTextures/120) on all faces; GRASS uses slot 5 on top, 55 on the sides and
	/// 9 below. Because SetBlockUVCoordinates uses Add, a second call on the same Creator throws
	/// for duplicate keys.
	/// </summary>
	public void GenerateUVCoordinatesForAllBlocks()
	{
		SetBlockUVCoordinates((int)BlockType.FREE, 1, 51, 51);
		SetBlockUVCoordinates((int)BlockType.TREE, 2, 52, 52);
		SetBlockUVCoordinates((int)BlockType.ROCK, 3, 53, 53);

		SetBlockUVCoordinates((int)BlockType.WATER, 4, 101, 4);
		SetBlockUVCoordinates((int)BlockType.GRASS, 5, 55, 9);
		SetBlockUVCoordinates((int)BlockType.SAND, 6, 56, 56);
		SetBlockUVCoordinates((int)BlockType.QUARTZ, 7, 57, 57);
		SetBlockUVCoordinates((int)BlockType.STONE, 8, 58, 58);
		SetBlockUVCoordinates((int)BlockType.TIMBER, 9, 59, 59);
		SetBlockUVCoordinates((int)BlockType.VINE, 10, 60, 60);
		SetBlockUVCoordinates((int)BlockType.SANDSTONE, 11, 61, 61);
		SetBlockUVCoordinates((int)BlockType.NETHER, 12, 62, 62);
		SetBlockUVCoordinates((int)BlockType.GLASS_BLUE, 13, 63, 63);
		SetBlockUVCoordinates((int)BlockType.GLASS_GREEN, 14, 64, 64);
		SetBlockUVCoordinates((int)BlockType.GLASS_ORANGE, 15, 65, 65);
		SetBlockUVCoordinates((int)BlockType.GLASS_PINK, 16, 66, 66);
		SetBlockUVCoordinates((int)BlockType.GLASS_RED, 17, 67, 67);
		SetBlockUVCoordinates((int)BlockType.GLASS_YELLOW, 18, 68, 68);
		SetBlockUVCoordinates((int)BlockType.GLASS_PURPLE, 19, 69, 69);
		SetBlockUVCoordinates((int)BlockType.GLASS_DARKBLUE, 20, 70, 70);
		SetBlockUVCoordinates((int)BlockType.GLASS_DARKGREEN, 21, 71, 71);
		SetBlockUVCoordinates((int)BlockType.COLOR_PURPLE, 22, 72, 72);
		SetBlockUVCoordinates((int)BlockType.COLOR_BLUE, 23, 73, 73);
		SetBlockUVCoordinates((int)BlockType.COLOR_GREEN, 24, 74, 74);
		SetBlockUVCoordinates((int)BlockType.COLOR_YELLOW, 25, 75, 75);
		SetBlockUVCoordinates((int)BlockType.COLOR_ORANGE, 26, 76, 76);
		SetBlockUVCoordinates((int)BlockType.COLOR_RED, 27, 77, 77);
		SetBlockUVCoordinates((int)BlockType.FABRIC_BLUE, 28, 78, 78);
		SetBlockUVCoordinates((int)BlockType.FABRIC_GREEN, 29, 79, 79);
		SetBlockUVCoordinates((int)BlockType.FABRIC_ORANGE, 30, 80, 80);
		SetBlockUVCoordinates((int)BlockType.FABRIC_PURPLE, 31, 81, 81);
		SetBlockUVCoordinates((int)BlockType.FABRIC_RED, 32, 82, 82);
		SetBlockUVCoordinates((int)BlockType.FABRIC_YELLOW, 33, 83, 83);
		SetBlockUVCoordinates((int)BlockType.TIMBER_BLUE, 34, 84, 84);
		SetBlockUVCoordinates((int)BlockType.TIMBER_GREEN, 35, 85, 85);
		SetBlockUVCoordinates((int)BlockType.TIMBER_ORANGE, 36, 86, 86);
		SetBlockUVCoordinates((int)BlockType.TIMBER_PURPLE, 37, 87, 87);
		SetBlockUVCoordinates((int)BlockType.TIMBER_RED, 38, 88, 88);
		SetBlockUVCoordinates((int)BlockType.TIMBER_YELLOW, 39, 89, 89);
		SetBlockUVCoordinates((int)BlockType.BRICK_RED, 40, 90, 90);
		SetBlockUVCoordinates((int)BlockType.BRICK_SAND, 41, 91, 91);
		SetBlockUVCoordinates((int)BlockType.BRICK_YELLOW, 42, 92, 92);
		SetBlockUVCoordinates((int)BlockType.CONCRETE_PURPLE, 43, 93, 93);
		SetBlockUVCoordinates((int)BlockType.CONCRETE_YELLOW, 44, 94, 94);
		SetBlockUVCoordinates((int)BlockType.CONCRETE_RED, 45, 95, 95);
		SetBlockUVCoordinates((int)BlockType.PLASTIC_BLUE, 46, 96, 96);
		SetBlockUVCoordinates((int)BlockType.PLASTIC_GREEN, 47, 97, 97);
		SetBlockUVCoordinates((int)BlockType.PLASTIC_ORANGE, 48, 98, 98);
		SetBlockUVCoordinates((int)BlockType.PLASTIC_RED, 49, 99, 99);
		SetBlockUVCoordinates((int)BlockType.PLASTIC_PURPLE, 50, 100, 100);
		SetBlockUVCoordinates((int)BlockType.TRANSPARENT_BLOCK, 102, 102, 102);

		SetBlockUVCoordinates((int)BlockType.UNBREAKABLE, 0, 0, 0);
	}

	/// <summary>
	/// Unlike SetBlockUVCoordinates, the indexer either replaces an existing mapping or adds a new
	/// one. Each slot must be below the count of packed textures.
	/// </summary>
	void ChangeBlockUVCoordinates(int blockType, int topIndex, int sideIndex, int bottomIndex)
	{
		BlockUvCoordinates[blockType] = new BlockUVCoordinates(
			WorldTextureAtlasUvs[topIndex],
			WorldTextureAtlasUvs[sideIndex],
			WorldTextureAtlasUvs[bottomIndex]);
	}

	/// <summary>
	/// Add throws ArgumentException when the block type is already mapped, and a slot of 103 or
	/// more throws IndexOutOfRangeException.
	/// </summary>
	void SetBlockUVCoordinates(int blockType, int topIndex, int sideIndex, int bottomIndex)
	{
		BlockUvCoordinates.Add(blockType, new BlockUVCoordinates(
			WorldTextureAtlasUvs[topIndex],
			WorldTextureAtlasUvs[sideIndex],
			WorldTextureAtlasUvs[bottomIndex]));
	}
}
