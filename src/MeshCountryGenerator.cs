using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Mesh Generator generates data for a chunk based on terrain, so that it can be instantiated into scene it checks for solid blocks and also returns texture coordinates with position.
/// </summary>
public class MeshCountryGenerator  {

    //Cube for generating.
    private Cube cube;
    private Mesh countryMesh;

    Creator creator;

	public MeshCountryGenerator ()
	{
	}
	
    /// <summary>
    /// Generates the mesh data for instantiating.
    /// </summary>
    /// <param name='chunk'>
    /// Chunk.
    /// </param>
    /// <param name='create'>
    /// Creator that holds the block uv coordinates.
    /// </param>
    public void GenerateMeshData(Country chunk, Creator create)
    {
        creator = create;
        if (countryMesh == null)
            countryMesh = new Mesh();
        GenerateChunkMeshData(chunk);
    }
    
    /// <summary>
    /// The first func that is executed generates next chunk and adds the position where cube is. 
    /// </summary>
    /// <param name='chunk'>
    /// Chunk.
    /// </param>
	private void GenerateChunkMeshData(Country chunk)
    {
        int index = 0;
        chunk.Vertices = new List<Vector3>();
        chunk.Indices = new List<int>();
        chunk.IndicesWater = new List<int>();
        chunk.Uvs = new List<Vector2>();
        foreach (KeyValuePair<string, int> pair in chunk.data)
        {

            int[] coordinates = Helpers.KeyToInts(pair.Key);
            int x = coordinates[0];
            int y = coordinates[1];
            int z = coordinates[2];

            int up = 0, front = 0, right = 0, down = 0, left = 0, back = 0;
            int cubeType =0;
            cubeType = CanInstantiateMesh(chunk, x, y, z, ref left, ref right, ref front, ref back, ref up, ref down);
            if (cubeType!=0)
                index = CreateDataMeshForBlock(chunk, x, y, z, index, left, right, front, back, up, down);
        }
    }
    
	/// <summary>
	/// Generates temporary mesh data treating solid and liquid blocks if condition is true
	/// </summary>
	/// <returns>
	/// The data mesh for block.
	/// </returns>
	/// <param name='chunk'>
	/// Chunk.
	/// </param>
	/// <param name='x'>
	/// X.
	/// </param>
	/// <param name='y'>
	/// Y.
	/// </param>
	/// <param name='z'>
	/// Z.
	/// </param>
	/// <param name='index'>
	/// Index.
	/// </param>
	/// <param name='left'>
	/// Left.
	/// </param>
	/// <param name='right'>
	/// Right.
	/// </param>
	/// <param name='front'>
	/// Front.
	/// </param>
	/// <param name='back'>
	/// Back.
	/// </param>
	/// <param name='up'>
	/// Up.
	/// </param>
	/// <param name='down'>
	/// Down.
	/// </param>
    private int CreateDataMeshForBlock(Country chunk,
                                int x,
                                int y,
                                int z,
                                int index,
                                int left,
                                int right,
                                int front,
                                int back,
                                int up,
                                int down)
    {
		//get cube type
		int blockType = chunk.GetCube(x,y,z);
  
	        if (Helpers.CanCreateSide(blockType,down))
	        {
	            AddBlockSide(x, y, z + 1,
	                          x, y, z,
	                          x + 1, y, z,
	                          x + 1, y, z + 1, 1.0f  * 0.5f, chunk, index, blockType, 2);
	            index += 4;
	        }

	        if (Helpers.CanCreateSide(blockType,left))
	        {
	            AddBlockSide(x, y, z + 1,
	                          x, y + 1, z + 1,
	                          x, y + 1, z,
	                          x, y, z, 1.0f * 0.8f, chunk, index,blockType , 0);

	            index += 4;
	        }


	        if (Helpers.CanCreateSide(blockType,up))
	        {
	            AddBlockSide(x, y + 1, z,
	                          x, y + 1, z + 1,
	                          x + 1, y + 1, z + 1,
	                          x + 1, y + 1, z, 1.0f * 0.9f, chunk, index,blockType , 1);

	            index += 4;
	        }


	        if (Helpers.CanCreateSide(blockType,right))
	        {
	            AddBlockSide(x + 1, y, z,
	                          x + 1, y + 1, z,
	                          x + 1, y + 1, z + 1,
	                          x + 1, y, z + 1, 1.0f * 0.7f, chunk, index, blockType, 0);

	            index += 4;
	        }

	        if (Helpers.CanCreateSide(blockType,front))
	        {
	            AddBlockSide(x + 1, y, z + 1,
	                          x + 1, y + 1, z + 1,
	                          x, y + 1, z + 1,
	                          x, y, z + 1, 1.0f * 0.4f, chunk, index,blockType , 0);

	            index += 4;
	        }

	        if (Helpers.CanCreateSide(blockType,back))
	        {
	            AddBlockSide(x, y, z,
	                          x, y + 1, z,
	                          x + 1, y + 1, z,
	                          x + 1, y, z, 1.0f * 1.0f, chunk, index, blockType, 0);
	            index += 4;
	        }

        return index;
    }
 
    
    
    /// <summary>
    /// Generates one side for triangle. 
    /// </summary>
    /// <param name='x1'>
    /// X1.
    /// </param>
    /// <param name='y1'>
    /// Y1.
    /// </param>
    /// <param name='z1'>
    /// Z1.
    /// </param>
    /// <param name='x2'>
    /// X2.
    /// </param>
    /// <param name='y2'>
    /// Y2.
    /// </param>
    /// <param name='z2'>
    /// Z2.
    /// </param>
    /// <param name='x3'>
    /// X3.
    /// </param>
    /// <param name='y3'>
    /// Y3.
    /// </param>
    /// <param name='z3'>
    /// Z3.
    /// </param>
    /// <param name='x4'>
    /// X4.
    /// </param>
    /// <param name='y4'>
    /// Y4.
    /// </param>
    /// <param name='z4'>
    /// Z4.
    /// </param>
    /// <param name='color'>
    /// Color.
    /// </param>
    /// <param name='chunk'>
    /// Chunk.
    /// </param>
    /// <param name='index'>
    /// Index.
    /// </param>
    /// <param name='blockType'>
    /// Block type.
    /// </param>
	/// <param name='blockFace'>
	/// Block face.
	/// </param>
    private void AddBlockSide(int x1, int y1, int z1,
                              int x2, int y2, int z2,
                              int x3, int y3, int z3,
                              int x4, int y4, int z4, float color, Country chunk, int index, int blockType, int blockFace)
    {

        chunk.Vertices.Add(new Vector3(x1, y1, z1));
        chunk.Vertices.Add(new Vector3(x2, y2, z2));
        chunk.Vertices.Add(new Vector3(x3, y3, z3));
        chunk.Vertices.Add(new Vector3(x4, y4, z4));
        chunk.Indices.Add(index);
        chunk.Indices.Add(index + 1);
        chunk.Indices.Add(index + 2);
        chunk.Indices.Add(index + 2);
        chunk.Indices.Add(index + 3);
        chunk.Indices.Add(index);

        Rect uvCoord = new Rect(0,0,0,0);
        try { uvCoord = creator.BlockUvCoordinates[blockType].BlockFaceUvCoordinates[blockFace]; }
        catch {
            Debug.Log("greska je tu: " + blockType.ToString() + "  " + blockFace.ToString());
        }
        chunk.Uvs.Add(new Vector2(uvCoord.x + 0.001f, uvCoord.y + 0.001f));
        chunk.Uvs.Add(new Vector2(uvCoord.x + 0.001f, uvCoord.y + uvCoord.height - 0.001f));
        chunk.Uvs.Add(new Vector2(uvCoord.x + uvCoord.width - 0.001f, uvCoord.y + uvCoord.height - 0.001f));
        chunk.Uvs.Add(new Vector2(uvCoord.x + uvCoord.width - 0.001f, uvCoord.y + 0.001f));
    }

    /// <summary>
    /// Generates the sides of a sloped block for the given orientation. 
    /// </summary>
    /// <param name='side'>
    /// Orientation of the slope.
    /// </param>
    /// <param name='chunk'>
    /// Chunk.
    /// </param>
    /// <param name='x'>
    /// X.
    /// </param>
    /// <param name='y'>
    /// Y.
    /// </param>
    /// <param name='z'>
    /// Z.
    /// </param>
    /// <param name='index'>
    /// Index.
    /// </param>
    /// <param name='left'>
    /// Left.
    /// </param>
    /// <param name='right'>
    /// Right.
    /// </param>
    /// <param name='front'>
    /// Front.
    /// </param>
    /// <param name='back'>
    /// Back.
    /// </param>
    /// <param name='up'>
    /// Up.
    /// </param>
    /// <param name='down'>
    /// Down.
    /// </param>
    /// <param name='id'>
    /// Block type.
    /// </param>
	/// <param name='lightAmount'>
	/// Light amount.
	/// </param>
	private int SetSides(int side,Country chunk,int x,int y,int  z,
						 int index,
						 int left,
						 int right,
						 int  front,
						 int back,
						 int up,
						 int  down, int id, byte lightAmount)
	{
		

		switch (side) {
		case 0:  

			if (Helpers.CanCreateSide(id,down))
	        {
	            AddBlockSide(x, y, z + 1,
	                          x, y, z,
	                          x + 1, y, z,
	                          x + 1, y, z + 1, 1.0f  * 0.5f, chunk, index, id, 2);
	            index += 4;
	        }

				if (Helpers.CanCreateSide(id,left))
		        {
		            AddBlockHalfSide(x, y, z + 1,
		                          x, y + 1, z + 1,
		                          x, y, z, 1.0f  * 0.8f, chunk, index,id, 0,true);
		
		            index += 3;
		        }
	        //gora se cita celo
	       AddBlockSide(x, y, z,
	                          x, y + 1, z + 1,
	                          x + 1, y + 1, z + 1,
	                          x + 1, y , z , 1.0f  * 0.9f, chunk, index,id, 1);

	            index += 4;
	        
				if (Helpers.CanCreateSide(id,right))
	        {
				AddBlockHalfSide(x + 1, y, z,
		                          x + 1, y + 1, z + 1,
		                          x + 1, y, z + 1, 1.0f * 0.7f, chunk, index, id, 0,false);
	            index += 3;
	        }
	        
				if (Helpers.CanCreateSide(id,front))
	        {
	            AddBlockSide(x + 1, y, z + 1,
	                          x + 1, y + 1, z + 1,
	                          x, y + 1, z + 1,
	                          x, y, z + 1, 1.0f * 0.4f, chunk, index, id, 0);

	            index += 4;
	        }
		break;
		case 1:
			if (Helpers.CanCreateSide(id,down))
	        {
	            AddBlockSide(x, y, z + 1,
	                          x, y, z,
	                          x + 1, y, z,
	                          x + 1, y, z + 1, 1.0f  * 0.5f, chunk, index, id, 2);
	            index += 4;
	        }
		
	       AddBlockSide(x, y, z + 1,
	                          x + 1, y + 1, z + 1,
	                          x + 1, y +1, z,
	                          x , y, z, 1.0f  * 0.9f, chunk, index,id, 1);

				index += 4;
		
			if (Helpers.CanCreateSide(id,right))
	        {
	            AddBlockSide(x + 1, y, z,
	                          x + 1, y + 1, z,
	                          x + 1, y + 1, z + 1,
	                          x + 1, y, z + 1, 1.0f * 0.7f, chunk, index, id, 0);

	            index += 4;
	        }
			if (Helpers.CanCreateSide(id,front))
	        {
				AddBlockHalfSide(x + 1, y, z + 1,
		                          x + 1, y + 1, z + 1,
		                          x, y, z + 1, 1.0f * 0.4f, chunk, index, id, 0,true);

				index += 3;
	        }
			if (Helpers.CanCreateSide(id,back))
	        {
				AddBlockHalfSide(x, y, z,
		                          x +1, y + 1, z,
		                          x+1, y, z, 1.0f * 0.4f, chunk, index, id, 0,false);

				index += 3;
	        }
		break;
		case 2:
			if (Helpers.CanCreateSide(id,down))
	        {
	            AddBlockSide(x, y, z + 1,
	                          x, y, z,
	                          x + 1, y, z,
	                          x + 1, y, z + 1, 1.0f  * 0.5f, chunk, index,id, 2);
	
			
	            index += 4;
	        }
			if (Helpers.CanCreateSide(id,left))
	        {
				AddBlockHalfSide(x, y, z + 1,
		                          x, y + 1, z,
		                          x, y, z, 1.0f  * 0.8f, chunk, index, id, 0,false);
	            index += 3;
	        }
	       AddBlockSide(x + 1, y, z + 1,
	                          x + 1, y + 1, z,
	                          x, y + 1, z,
	                          x, y, z + 1, 1.0f  * 0.9f, chunk, index,id, 1);
		
			index += 4;
		
			if (Helpers.CanCreateSide(id,right))
	        {
				AddBlockHalfSide(x + 1, y, z,
		                         x + 1, y + 1, z,
		                         x + 1, y, z + 1, 1.0f * 0.7f, chunk, index, id, 0,true);
	            index += 3;
	        }
			if (Helpers.CanCreateSide(id,back))
	        {
				
	            AddBlockSide(x, y, z,
	                          x, y + 1, z,
	                          x + 1, y + 1, z,
	                          x + 1, y, z, 1.0f * 0.4f, chunk, index, id, 0);
	            index += 4;
	        }
			
		break;
		case 3:
			if (Helpers.CanCreateSide(id,down))
	        {
	            AddBlockSide(x, y, z + 1,
	                          x, y, z,
	                          x + 1, y, z,
	                          x + 1, y, z + 1, 1.0f  * 0.5f, chunk, index,id, 2);

	            index += 4;

	        }
			if (Helpers.CanCreateSide(id,left))
	        {
	            AddBlockSide(x, y, z + 1,
	                          x, y + 1, z + 1,
	                          x, y + 1, z,
	                          x, y, z, 1.0f * 0.8f, chunk, index,id, 0);

	            index += 4;
	        }
		
	        AddBlockSide(x + 1, y, z,
	                          x, y + 1, z,
	                          x, y + 1, z + 1,
	                          x + 1, y, z + 1, 1.0f  * 0.9f, chunk, index,id, 1);
	
			index += 4;
			if (Helpers.CanCreateSide(id,front))
	        {
				AddBlockHalfSide(x + 1, y, z + 1,
		                         x, y + 1, z + 1,
		                         x, y, z + 1, 1.0f * 0.4f, chunk, index, id, 0,false);

	            index += 3;
	        }
			if (Helpers.CanCreateSide(id,back))
	        {
				AddBlockHalfSide(x, y, z,
		                          x, y + 1, z,
		                          x + 1, y, z, 1.0f * 0.4f, chunk, index, id, 0,true);
	            index += 3;
	        }
				
		break;
		
		}

        return index;
    }
	

    private void AddBlockHalfSide(int x1, int y1, int z1,
                          int x2, int y2, int z2,
                          int x3, int y3, int z3, float color, Country chunk, int index, int blockType,int blockFace,bool isBackorFront)
    {

        chunk.Vertices.Add(new Vector3(x1, y1, z1));
        chunk.Vertices.Add(new Vector3(x2, y2, z2));
        chunk.Vertices.Add(new Vector3(x3, y3, z3));

        chunk.Indices.Add(index);
        chunk.Indices.Add(index + 1);
        chunk.Indices.Add(index + 2);

        Rect uvCoord = new Rect(0, 0, 0, 0);
        try { uvCoord = creator.BlockUvCoordinates[blockType].BlockFaceUvCoordinates[blockFace]; }
        catch {
            Debug.Log("greska je tu: " + blockType.ToString() + "  " + blockFace.ToString());
        }
		if(isBackorFront)
		{
        chunk.Uvs.Add(new Vector2(uvCoord.x + 0.001f, uvCoord.y + 0.001f));
        chunk.Uvs.Add(new Vector2(uvCoord.x + 0.001f, uvCoord.y + uvCoord.height - 0.001f));
        chunk.Uvs.Add(new Vector2(uvCoord.x + uvCoord.width - 0.001f, uvCoord.y + 0.001f));
		}
		else
		{
			 chunk.Uvs.Add(new Vector2(uvCoord.x + uvCoord.width - 0.001f, uvCoord.y + 0.001f));
			 chunk.Uvs.Add(new Vector2(uvCoord.x + 0.001f, uvCoord.y + uvCoord.height - 0.001f));
			 chunk.Uvs.Add(new Vector2(uvCoord.x + 0.001f, uvCoord.y + 0.001f));
		}
    }
	
	
    private void AddBlockSide(float x1, float y1, float z1,
                          float x2, float y2, float z2,
                          float x3, float y3, float z3,
                          float x4, float y4, float z4, float color, Country chunk, int index, int blockType, int blockFace)
    {

        chunk.Vertices.Add(new Vector3(x1, y1, z1));
        chunk.Vertices.Add(new Vector3(x2, y2, z2));
        chunk.Vertices.Add(new Vector3(x3, y3, z3));
        chunk.Vertices.Add(new Vector3(x4, y4, z4));
        chunk.Indices.Add(index);
        chunk.Indices.Add(index + 1);
        chunk.Indices.Add(index + 2);
        chunk.Indices.Add(index + 2);
        chunk.Indices.Add(index + 3);
        chunk.Indices.Add(index);

        Rect uvCoord = new Rect(0, 0, 0, 0);
        try { uvCoord = creator.BlockUvCoordinates[blockType].BlockFaceUvCoordinates[blockFace]; }
        catch {
            Debug.Log("greska je tu: " + blockType.ToString() + "  " + blockFace.ToString());
        }
        chunk.Uvs.Add(new Vector2(uvCoord.x + 0.001f, uvCoord.y + 0.001f));
        chunk.Uvs.Add(new Vector2(uvCoord.x + 0.001f, uvCoord.y + uvCoord.height - 0.001f));
        chunk.Uvs.Add(new Vector2(uvCoord.x + uvCoord.width - 0.001f, uvCoord.y + uvCoord.height - 0.001f));
        chunk.Uvs.Add(new Vector2(uvCoord.x + uvCoord.width - 0.001f, uvCoord.y + 0.001f));
    }


    //******************** WATER METHODS ************************************
    /// <summary>
    /// Creates Mesh data only for liquid block type.
    /// </summary>
    /// <param name="x1"></param>
    /// <param name="y1"></param>
    /// <param name="z1"></param>
    /// <param name="x2"></param>
    /// <param name="y2"></param>
    /// <param name="z2"></param>
    /// <param name="x3"></param>
    /// <param name="y3"></param>
    /// <param name="z3"></param>
    /// <param name="x4"></param>
    /// <param name="y4"></param>
    /// <param name="z4"></param>
    /// <param name="color"></param>
    /// <param name="chunk"></param>
    /// <param name="index"></param>
    /// <param name="blockType"></param>
    /// <param name="blockFace"></param>

    private void AddBlockSideWater(float x1, float y1, float z1,
                          float x2, float y2, float z2,
                          float x3, float y3, float z3,
                          float x4, float y4, float z4, float color, Country chunk, int index, int blockType, int blockFace)
    {

        chunk.Vertices.Add(new Vector3(x1, y1, z1));
        chunk.Vertices.Add(new Vector3(x2, y2, z2));
        chunk.Vertices.Add(new Vector3(x3, y3, z3));
        chunk.Vertices.Add(new Vector3(x4, y4, z4));
        chunk.IndicesWater.Add(index);
        chunk.IndicesWater.Add(index + 1);
        chunk.IndicesWater.Add(index + 2);
        chunk.IndicesWater.Add(index + 2);
        chunk.IndicesWater.Add(index + 3);
        chunk.IndicesWater.Add(index);

        Rect uvCoord = new Rect(0, 0, 0, 0);
        try { uvCoord = creator.BlockUvCoordinates[blockType].BlockFaceUvCoordinates[blockFace]; }
        catch
        {
            Debug.Log("greska je tu: " + blockType.ToString() + "  " + blockFace.ToString());
        }
        chunk.Uvs.Add(new Vector2(uvCoord.x + 0.001f, uvCoord.y + 0.001f));
        chunk.Uvs.Add(new Vector2(uvCoord.x + 0.001f, uvCoord.y + uvCoord.height - 0.001f));
        chunk.Uvs.Add(new Vector2(uvCoord.x + uvCoord.width - 0.001f, uvCoord.y + uvCoord.height - 0.001f));
        chunk.Uvs.Add(new Vector2(uvCoord.x + uvCoord.width - 0.001f, uvCoord.y + 0.001f));
    }


    
 //******************** TRANSPARENT METHODS ************************************
    /// <summary>
    /// Creates Mesh data only for transparent liquid block type.
    /// </summary>
    /// <param name="x1"></param>
    /// <param name="y1"></param>
    /// <param name="z1"></param>
    /// <param name="x2"></param>
    /// <param name="y2"></param>
    /// <param name="z2"></param>
    /// <param name="x3"></param>
    /// <param name="y3"></param>
    /// <param name="z3"></param>
    /// <param name="x4"></param>
    /// <param name="y4"></param>
    /// <param name="z4"></param>
    /// <param name="color"></param>
    /// <param name="chunk"></param>
    /// <param name="index"></param>
    /// <param name="blockType"></param>
    /// <param name="blockFace"></param>
    private void AddBlockSideTransparent(float x1, float y1, float z1,
                      float x2, float y2, float z2,
                      float x3, float y3, float z3,
                      float x4, float y4, float z4, float color, Country chunk, int index, int blockType, int blockFace)
    {

        chunk.Vertices.Add(new Vector3(x1, y1, z1));
        chunk.Vertices.Add(new Vector3(x2, y2, z2));
        chunk.Vertices.Add(new Vector3(x3, y3, z3));
        chunk.Vertices.Add(new Vector3(x4, y4, z4));
        chunk.IndicesWater.Add(index);
        chunk.IndicesWater.Add(index + 1);
        chunk.IndicesWater.Add(index + 2);
        chunk.IndicesWater.Add(index + 2);
        chunk.IndicesWater.Add(index + 3);
        chunk.IndicesWater.Add(index);

        Rect uvCoord = new Rect(0, 0, 0, 0);
        try { uvCoord = creator.BlockUvCoordinates[blockType].BlockFaceUvCoordinates[blockFace]; }
        catch
        {
            Debug.Log("greska je tu: " + blockType.ToString() + "  " + blockFace.ToString());
        }
        chunk.Uvs.Add(new Vector2(uvCoord.x + 0.001f, uvCoord.y + 0.001f));
        chunk.Uvs.Add(new Vector2(uvCoord.x + 0.001f, uvCoord.y + uvCoord.height - 0.001f));
        chunk.Uvs.Add(new Vector2(uvCoord.x + uvCoord.width - 0.001f, uvCoord.y + uvCoord.height - 0.001f));
        chunk.Uvs.Add(new Vector2(uvCoord.x + uvCoord.width - 0.001f, uvCoord.y + 0.001f));
    }

    private bool CheckTrans(int cubeId, int cubeTempId)
    {
        bool isTrans = false;
        if (!Helpers.IsTransparentCube(cubeId))
        {
            if (Helpers.IsTransparentCube(cubeTempId))
                isTrans = true;
        }
        else if (Helpers.IsTransparentCube(cubeTempId) && cubeId != cubeTempId)
            isTrans = true;

        return isTrans;
    }

	 /// <summary>
    /// Reads the six neighbouring cubes so that the proper sides can be generated, and returns the type of the cube itself. 
    /// </summary>
    /// <param name='chunk'>
    /// Chunk.
	/// </param>
	/// <param name='x'>
	/// X.
	/// </param>
	/// <param name='y'>
	/// Y.
	/// </param>
	/// <param name='z'>
	/// Z.
	/// </param>
    /// <param name="left"></param>
    /// <param name="right"></param>
    /// <param name="front"></param>
    /// <param name="back"></param>
    /// <param name="up"></param>
    /// <param name="down"></param>
    public int CanInstantiateMesh(Country chunk, int x, int y, int z, ref int left, ref int right, ref int front, ref int back, ref int up, ref int down)
    {
		
		 bool shouldCreate = false;
        int cubeType = chunk.GetCube(x, y, z);
		int cubeTempType ;
        if (cubeType != 0)
        {
			//UP
			cubeTempType = chunk.GetCube(x, y + 1, z);
			if (cubeTempType == 0 ) 
			{
				 shouldCreate = true;
			 }
			else
			{
				 shouldCreate = false;
				up = cubeTempType;
			
			}   
			//FRONT
			cubeTempType = chunk.GetCube(x, y , z+1);   
			if (cubeTempType == 0 ) 
			{
				shouldCreate = true;
			 }
			else
			{
				 shouldCreate = false;
				front = cubeTempType;
			}
			//RIGHT
			cubeTempType = chunk.GetCube(x+1, y , z);   
			if (cubeTempType == 0 ) 
			{
				 shouldCreate = true;
			 }
			else
			{
				 shouldCreate = false;
				right = cubeTempType;
			}
			//DOWN
			cubeTempType = chunk.GetCube(x, y-1, z);   
			if ((cubeTempType == 0)) 
			{
				 shouldCreate = true;
			 }
			else
			{
				 shouldCreate = false;
				 down = cubeTempType;
			}
			//LEFT
			cubeTempType = chunk.GetCube(x-1, y , z);   
			if (cubeTempType == 0) 
			{
				shouldCreate = true;
			 }
			else
			{
				 shouldCreate = false;
				left = cubeTempType;
			}
			//BACK
			cubeTempType = chunk.GetCube(x, y , z-1);   
			if (cubeTempType == 0) 
			{
				 shouldCreate = true; 
			}
			else
			{
				 shouldCreate = false;
				back = cubeTempType;
			}        
		}
       return cubeType;
    }
}
