/*
 * Holds integer cube IDs for one block of cubes in a dictionary whose string keys come from
 * Helpers.KeyCountry(x, y, z). It also holds lists for mesh indices, water indices, UVs, vertices
 * and colours, which callers read and replace through properties. A coordinate with no entry reads
 * as 0, setting inserts or overwrites, and destroying removes the entry and records its key in a
 * change list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Country
{
	private string key;
	private ArrayList countryTableChanges = new ArrayList();
	public GameObject chunkGO;
	
	public Dictionary<string, int> data = new Dictionary<string, int>();
	private static int m_Id;
	private int m_ArrayX;
	private int m_ArrayY;
	private int m_ArrayZ;
	private List<int> m_Indices = new List<int>();
	private List<int> m_IndicesWater = new List<int>();
	private List<Vector2> m_Uvs = new List<Vector2>();
	private List<Vector3> m_Vertices = new List<Vector3>();
	private List<Color> m_Colors = new List<Color>();

	/// <summary>
	/// Returns 0 for any coordinate with no entry, so 0 doubles as the empty value; GetCubeID below
	/// behaves the same.
	/// </summary>
	public int GetCube(int x, int y, int z){
		int cubeValue = 0;
		if (data.ContainsKey(Helpers.KeyCountry(x,y,z)))
			cubeValue = data[Helpers.KeyCountry(x,y,z)];
		return cubeValue;
	}
	
	public int GetCubeID(int x, int y, int z){
		int cubeValue = 0;
		if (data.ContainsKey(Helpers.KeyCountry(x,y,z)))
			cubeValue = data[Helpers.KeyCountry(x,y,z)];
		return cubeValue;
	}
	
	public void SetCube(int x, int y, int z, int id){
		string key = Helpers.KeyCountry(x,y,z);
		if (data.ContainsKey(key))
			data[key] = id;
		else
			data.Add(key, id);
	}
	
	/// <summary>
	/// Only a key that was present goes into the change list; a missing one is just logged to the
	/// console, so repeating a destroy adds no duplicate.
	/// </summary>
	public void DestroyCube(int x, int y, int z){
		string key = Helpers.KeyCountry(x,y,z);
		if (data.ContainsKey(key)){
			data.Remove(key);
			countryTableChanges.Add(key);
		}
		else
			Debug.Log("Out of range" + x + y + z);
	}

	public int ArrayX {
		get {
			return m_ArrayX;
		}
		set {
			m_ArrayX = value;
		}
	}

	public int ArrayY {
		get {
			return m_ArrayY;
		}
		set {
			m_ArrayY = value;
		}
	}

	public int ArrayZ {
		get {
			return m_ArrayZ;
		}
		set {
			m_ArrayZ = value;
		}
	}

	public List<int> Indices {
		get {
			return m_Indices;
		}
		set {
			m_Indices = value;
		}
	}

	public List<int> IndicesWater {
		get {
			return m_IndicesWater;
		}
		set {
			m_IndicesWater = value;
		}
	}
	
	public List<Vector2> Uvs {
		get {
			return m_Uvs;
		}
		set {
			m_Uvs = value;
		}
	}
	
	public List<Vector3> Vertices {
		get {
			return m_Vertices;
		}
		set {
			m_Vertices = value;
		}
	}
}
