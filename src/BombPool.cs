/*
 * Keeps pre-built pools of bombs for the local player and of larger copies for bombs thrown by
 * other players, each paired with its own break effect and all parented under this object. Start
 * must run first: it loads the three prefabs and builds twenty of each kind. GetBomb hands out an
 * inactive local bomb, growing the pool when none is free, and sends its pose to the other peers
 * through the network view. On those peers, SetBombOn places a large copy at that pose and
 * activates it. An object counts as free only while it is inactive, so SetBombOff returns a bomb
 * to its pool.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class BombPool : MonoBehaviour 
{
	private GameObject bombPrefab;
	private GameObject bombPrefabLarge;
	private GameObject breakEffectsPrefab;
	private ArrayList bombs = new ArrayList();
	private ArrayList eggsOthers = new ArrayList();
	private ArrayList breakEffects = new ArrayList();
	/// <summary>
	/// Starting size of each pool; both pools grow past it on demand, so it is not a hard cap.
	/// </summary>
	private int nMax = 20;
	// Use this for initialization
	void Start ()
	{
		transform.position = Vector3.zero;
		bombPrefab = (GameObject)Resources.Load("Weapons/Frag_Grenade", typeof(GameObject));
		bombPrefabLarge = (GameObject)Resources.Load("Weapons/Frag_GrenadeLarge", typeof(GameObject));
		breakEffectsPrefab = (GameObject)Resources.Load("Multiplayer/BreakEffect", typeof(GameObject));

		for (int i=0; i<nMax; i++)
		{
			GameObject tempGO = (GameObject)Instantiate(bombPrefab, Vector3.zero, Quaternion.identity);
			GameObject tempEffect = (GameObject)Instantiate(breakEffectsPrefab, Vector3.zero, Quaternion.identity);
			bombs.Add(tempGO);
			breakEffects.Add(tempEffect);
			tempGO.SetActive(false);
			tempGO.GetComponent<WeaponBehaviour>().SetEffects(tempEffect);
			tempGO.transform.parent = transform;
			tempEffect.transform.parent = transform;

			// Strips the seven-character "(Clone)" suffix that Unity appends to instantiated
			// copies, so local bombs carry the prefab's own name.
			tempGO.name = tempGO.name.Remove(tempGO.name.Length-7);
		}
		for (int j=0; j<nMax; j++)
		{
			GameObject tempGO = (GameObject)Instantiate(bombPrefabLarge, Vector3.zero, Quaternion.identity);
			GameObject tempEffect = (GameObject)Instantiate(breakEffectsPrefab, Vector3.zero, Quaternion.identity);
			eggsOthers.Add(tempGO);
			breakEffects.Add(tempEffect);
			tempGO.SetActive(false);
			tempGO.GetComponent<WeaponBehaviour>().SetEffects(tempEffect);
			tempGO.transform.parent = transform;
			tempEffect.transform.parent = transform;

			// Remote copies made here all share this one fixed name.
			tempGO.name = "eggOthers";
		}
	}
	
	public GameObject GetBomb(Transform bombPos)
	{
		GameObject bomb = null;
		// Takes the first bomb that is not active in the hierarchy. The bomb is returned without
		// being activated here, so it still counts as free until something activates it.
		foreach(GameObject temp in bombs.Cast<GameObject>().Where(b => !b.activeInHierarchy))
		{
			bomb = temp;
			break;
		}
		// When no bomb is free, the pool grows by one, with its own break effect, rather than
		// failing.
		if (bomb == null)
		{
			bomb = (GameObject)Instantiate(bombPrefab, bombPos.position, bombPos.rotation);
			bombs.Add(bomb);
			bomb.transform.parent = transform;
			GameObject tempEffect = (GameObject)Instantiate(breakEffectsPrefab, Vector3.zero, Quaternion.identity);
			breakEffects.Add(tempEffect);
			bomb.GetComponent<WeaponBehaviour>().SetEffects(tempEffect);
			tempEffect.transform.parent = transform;
		}
		bomb.transform.position = bombPos.position;
		bomb.transform.rotation = bombPos.rotation;
		// The pose goes out as a JSON object of six floats, position plus Euler angles in degrees,
		// and only the other peers receive it.
		string json;
		var data = new System.Collections.Generic.Dictionary<string, object>();
		data["posX"] = bomb.transform.position.x;
		data["posY"] = bomb.transform.position.y;
		data["posZ"] = bomb.transform.position.z;
		data["rotX"] = bomb.transform.eulerAngles.x;
		data["rotY"] = bomb.transform.eulerAngles.y;
		data["rotZ"] = bomb.transform.eulerAngles.z;
		json = MiniJSON.Json.Serialize(data);
		networkView.RPC("SetBombOn", RPCMode.Others, json);
		return bomb;
	}

	[RPC]
	private void SetBombOn(string bombData)
	{
		float posX = 0.0f; float posY = 0.0f; float posZ = 0.0f; 
		float rotX = 0.0f; float rotY = 0.0f; float rotZ = 0.0f;
		// Any of the six keys missing from the message leaves that value at zero.
		var data = (System.Collections.Generic.Dictionary<string, object>)MiniJSON.Json.Deserialize(bombData);
		if (data.ContainsKey("posX")) posX = float.Parse(data["posX"].ToString());
		if (data.ContainsKey("posY")) posY = float.Parse(data["posY"].ToString());
		if (data.ContainsKey("posZ")) posZ = float.Parse(data["posZ"].ToString());
		if (data.ContainsKey("rotX")) rotX = float.Parse(data["rotX"].ToString());
		if (data.ContainsKey("rotY")) rotY = float.Parse(data["rotY"].ToString());
		if (data.ContainsKey("rotZ")) rotZ = float.Parse(data["rotZ"].ToString());
		GameObject egg = null;
		// Same reuse rule as GetBomb: the first inactive remote copy is taken, or a new one is
		// added below.
		foreach(GameObject temp in eggsOthers.Cast<GameObject>().Where(e => !e.activeInHierarchy))
		{
			egg = temp;
			break;
		}
		if (egg == null)
		{
			egg = (GameObject)Instantiate(bombPrefabLarge, new Vector3(posX, posY, posZ), new Quaternion(rotX, rotY, rotZ, 0));
			eggsOthers.Add(egg);
			egg.transform.parent = transform;
			egg.name = egg.name.Remove(egg.name.Length-7);
			GameObject tempEffect = (GameObject)Instantiate(breakEffectsPrefab, Vector3.zero, Quaternion.identity);
			breakEffects.Add(tempEffect);
			egg.GetComponent<WeaponBehaviour>().SetEffects(tempEffect);
			tempEffect.transform.parent = transform;
		}
		// The pose is applied even to a reused copy, overwriting wherever it last was.
		egg.transform.position = new Vector3(posX, posY, posZ);
		egg.transform.eulerAngles = new Vector3(rotX, rotY, rotZ);
		egg.SetActive(true);
		egg.GetComponent<WeaponBehaviour>().enabled = true;
		egg.GetComponent<WeaponBehaviour>().SetCountry(false);
	}

	public void SetBombOff(GameObject oneBomb)
	{
		// Deactivating is all it takes to release a bomb, since both pools treat inactive objects
		// as free.
		oneBomb.SetActive(false);
	}

	public void SetCamOnAllEnemies(GameObject cam)
	{
		// Visits every remote copy, active or not, and expects each one to have a first child
		// carrying EggRotaation.
		foreach (GameObject temp in eggsOthers)
		{
			temp.transform.GetChild(0).GetComponent<EggRotaation>().SetCamera(cam);
		}
	}

	[RPC]
	private void BombOff()
	{
	}
}
