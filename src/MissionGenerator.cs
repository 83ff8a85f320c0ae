/*
 * Builds, saves and reloads a mission's start layout as a map from position keys to integer
 * values. LoadMission picks a terrain prefab from Resources by mission number, BreakStart turns
 * each child's rounded local position into a key and its name into the value, and Flush writes the
 * map as JSON to the start file. Load and LoadFromResources read that JSON back into the same
 * missionStart dictionary, either from disk or from a Resources text asset.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using MiniJSON;
public class MissionGenerator  {
	
	public System.Collections.ArrayList missionObjectiveGO;
	//*********************************************************
	/// <summary>
	/// Mission- niska int od 1 do 11. 
	/// </summary>
	private int missionNumber = 1;
	/// <summary>
	/// Name of the mission start file.
	/// </summary>
	private string fileMissionStart = string.Empty;
	/// <summary>
	/// Dictionary of Mission start and end
	/// </summary>
	public Dictionary<string,int> missionStart = new Dictionary<string, int>();
	/// <summary>
	/// Initializes a new instance of the <see cref="MissionGenerator"/> class.
	/// </summary>
	/// <param name='numberOfMission'>
    /// Number of the mission, 1 to 11.
	/// </param>
	public MissionGenerator(int numberOfMission)
	{
		missionNumber = numberOfMission;
		// The default path is Start_<n>.txt directly under Application.dataPath, so mission 3
		// gives .../Start_3.txt; Flush writes to whatever this field holds.
		fileMissionStart = Application.dataPath + "/"+ "Start_"+missionNumber + ".txt";
		
	}
	
	//Loads mission.
	public void LoadMission()
	{
		
        // Rebuilt here because LoadFromResources replaces the field with a Resources path; without
        // this, a Flush after that call would not target the file in the data folder.
        fileMissionStart = Application.dataPath + "/"+ "Start_"+missionNumber + ".txt";
	
		GameObject missionStartGO = null;
		switch (missionNumber)
		{
			
		case 1:
			missionStartGO = (GameObject)Resources.Load("Teren/teren I", typeof(GameObject));
			break;
		case 2:
			missionStartGO = (GameObject)Resources.Load("Teren/teren II", typeof(GameObject));
			break;
		case 3:
			missionStartGO = (GameObject)Resources.Load("Teren/teren III", typeof(GameObject));
			break;
		case 4:
			missionStartGO = (GameObject)Resources.Load("Teren/teren IV", typeof(GameObject));
			break;
		case 5:
			missionStartGO = (GameObject)Resources.Load("Teren/teren V", typeof(GameObject));
			break;
		case 6:
			missionStartGO = (GameObject)Resources.Load("Teren/teren VI", typeof(GameObject));
			break;	
		case 7:
			missionStartGO = (GameObject)Resources.Load("Teren/teren VII", typeof(GameObject));
			break;
		case 8:
			missionStartGO = (GameObject)Resources.Load("Teren/teren VIII", typeof(GameObject));
			break;
		case 9:
			missionStartGO = (GameObject)Resources.Load("Teren/teren IX", typeof(GameObject));
			break;	
		case 10:
			missionStartGO = (GameObject)Resources.Load("Teren/teren X", typeof(GameObject));
			break;
		case 11:
			// Mission 11 uses an Arabic numeral in the asset name, while missions 1 to 10 use
			// Roman numerals.
			missionStartGO = (GameObject)Resources.Load("Teren/teren 11", typeof(GameObject));
			break;
		default:
			break;
		}
		
		// The map must be filled before Flush serialises it, so the file on disk mirrors the
		// prefab's children.
		BreakStart(missionStartGO);
		Flush();
	}
	private void BreakStart(GameObject missionStartGO)
	{
		int childCount = missionStartGO.transform.childCount;
	
		 for (int index = 0; index <childCount; index++)
		 {
			 GameObject child = missionStartGO.transform.GetChild(index).gameObject;
			 // Positions are rounded to whole units, so a child at (2.4, 0.6, -1.5) gives key
			 // parts 2, 1 and -2, since Mathf.RoundToInt rounds halves to the even number.
			 string key =Helpers.KeyCountry(Mathf.RoundToInt(child.transform.localPosition.x),Mathf.RoundToInt(child.transform.localPosition.y),Mathf.RoundToInt(child.transform.localPosition.z));
			 // When two children round to the same key, the first in child order is kept; each
			 // child name must parse as an int or int.Parse throws.
			 if (!missionStart.ContainsKey(key))
				 missionStart.Add(key,int.Parse(child.name));
		}
	}
	public Dictionary<string,int> GetTerrain()
	{
		// Returns the live dictionary rather than a copy, so changes made by callers show up in
		// the next Flush.
		return missionStart;
	}
	/// <summary>
	/// Load this instance.
	/// </summary>
	public void Load()
	 {
		 
		StreamReader missionStartSR = null; 
		string line = string.Empty;
		
		Debug.Log(string.Empty + fileMissionStart);
		if (File.Exists(fileMissionStart))
		{
			missionStartSR = new StreamReader(fileMissionStart);
			// Only the first line is read, which matches Flush writing the whole map as a single
			// line.
			line = missionStartSR.ReadLine();
			
			Dictionary<string, object> dict = (Dictionary<string, object>)MiniJSON.Json.Deserialize(line);
            missionStartSR.Close();

			foreach (string missionKey in dict.Keys)
			{
				Dictionary<string,object> missionItem = (Dictionary<string,object>)dict[missionKey];
				string key = string.Empty;
            	int value = 0;
				if (missionItem.ContainsKey("key"))
					key = missionItem["key"].ToString();
				if ( missionItem.ContainsKey("value"))
					value = int.Parse(missionItem["value"].ToString());
            
				// Dictionary.Add throws on a key that is already present, so loading into a map
				// that already holds the same key fails; an entry without "value" is stored as 0.
				missionStart.Add(key, value);
			}
		}
		}
	
	/// <summary>
	/// Loads start file via resources directive instead of via file directly. Used also for web platform because only way to find data.
	/// </summary>
	public void LoadFromResources()
	 {
		 
		// Resources paths omit the file extension, so this loads the asset TerenData/Start_<n>
		// from a Resources folder.
		fileMissionStart = "TerenData/Start_" +missionNumber ;
		TextAsset missionStartTA = Resources.Load(fileMissionStart,
                                          typeof(TextAsset)) as TextAsset; 
		string line = string.Empty;
		
		if (missionStartTA != null)
		{
			line = missionStartTA.text;
			
		
		
		Dictionary<string, object> dict = (Dictionary<string, object>)MiniJSON.Json.Deserialize(line);
		
		foreach (string missionKey in dict.Keys)
		{
			
			Dictionary<string,object> missionItem = (Dictionary<string,object>)dict[missionKey];
			string key = string.Empty;
            int value = 0;
			if (missionItem.ContainsKey("key"))
				key = missionItem["key"].ToString();
			if ( missionItem.ContainsKey("value"))
				value = int.Parse(missionItem["value"].ToString());
			
            missionStart.Add(key, value);
		}
		line = string.Empty;
		missionStartTA = null;
		}
		// The text asset's contents are already copied into missionStart and its reference cleared
		// above, so it can be freed here.
		Resources.UnloadUnusedAssets();

	}
	
	public void Flush()
	{	
		if (missionStart != null)
		{
			StreamWriter missionStartSW = null; 
			// File.CreateText replaces any existing start file with the new contents.
			missionStartSW = File.CreateText(fileMissionStart); 
			
			if (missionStartSW == null)
				Debug.LogWarning("Opening file for writing failed: " + missionNumber);   
			Dictionary<string,object> dict = new Dictionary<string, object>();
			Dictionary<string,object> dictItem = new Dictionary<string, object>();		
			
			int index =0;
			foreach (KeyValuePair<string, int>  item in missionStart)
		    { 
				dictItem = new Dictionary<string, object>();
				dictItem["key"] = item.Key;
            	dictItem["value"] = item.Value.ToString();
				// Each entry is stored under a running index, giving
				// {"0":{"key":...,"value":"7"},...}; values are written as strings and turned back
				// into ints by int.Parse when loading.
				dict.Add(index.ToString(),dictItem);
				index++;
			}

			string line = MiniJSON.Json.Serialize(dict);
			missionStartSW.WriteLine(line);
			missionStartSW.Close();
			
		}
	}
			
		
	}
