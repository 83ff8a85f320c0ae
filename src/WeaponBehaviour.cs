/*
 * Flies a shot through the cube terrain and knocks out the first solid cube it meets. SetEffects
 * hands over an explosion object whose two particle children are reused for every hit, and
 * SetCountry starts a flight from the current position. Update then moves the shot each frame,
 * turns gravity on after a short distance and tests points along the frame's path against the
 * terrain through Helpers. On a hit it plays the particles, hides itself and asks the
 * SpleggGameManager to delete that cube, passing onPlayerPhone through so the manager repeats the
 * deletion on other peers only when that flag was set. Leaving the level bounds also hides the
 * shot.
 */
using UnityEngine;

public class WeaponBehaviour : MonoBehaviour
{

	/// <summary>
	/// StopUpdate leaves gravity on only when this is 6.
	/// </summary>
	public int type = 5;
	private Vector3 startPos;
	private Vector3 previousPos;
	public GameObject explosionPrefab;
	private AnimationController animController;

	private GameObject explosion;
	private GameObject partikliDim;
	private GameObject partikliKomadici;
	private bool enabledObj = false;
	private bool onPlayerPhone;

	private LongiLati longiLati;

	/// <summary>
	/// The explosion and its two children are looked up only on the first call; later calls just
	/// switch the particles off again.
	/// </summary>
	public void SetEffects(GameObject explosionObject)
	{
		if(explosion == null)
		{
			explosion = explosionObject;
			
			partikliDim = explosion.transform.FindChild("spiral").gameObject;
			partikliDim.SetActive(false);
			partikliDim.isStatic = false;
			
			partikliKomadici = explosion.transform.FindChild("opiljci").gameObject;
			partikliKomadici.SetActive(false);
			partikliKomadici.isStatic = false;
		}
		
		if(partikliDim != null)
			partikliDim.SetActive(false);
		
		if(partikliKomadici != null)
			partikliKomadici.SetActive(false);
	}

	public void SetAnimController(AnimationController animCtrl)
	{
		animController = animCtrl;
	}

	/// <summary>
	/// Must run before a flight, since Update does nothing until enabledObj is set. The Rigidbody
	/// and LongiLati are made only when the object has no Rigidbody yet. Gravity starts off and the
	/// mass is kept small.
	/// </summary>
	public void SetCountry(bool isOnPlayerPhone)
	{
		startPos = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
		previousPos = startPos;

		if(this.GetComponent<Rigidbody>() == null)
		{	
			longiLati = new LongiLati();
			this.gameObject.AddComponent<Rigidbody>();
		}

		this.rigidbody.velocity = Vector3.zero;
		this.rigidbody.mass = 0.01f;
		this.rigidbody.useGravity = false;
		onPlayerPhone = isOnPlayerPhone;

		enabledObj = true;
	}

	void Update()
	{
		if(enabledObj)
		{

			if(IsIn())
			{

				float len = Vector3.Distance(startPos, this.transform.position);

				// Beyond 6 units from the start the shot begins to drop, so it flies straight at
				// first and then falls in an arc.
				if(len > 6)
				{
					this.rigidbody.useGravity = true;
				}

				// Moves 30 units per second along the shot's own forward axis.
				this.transform.Translate(Vector3.forward * 30.0f * Time.deltaTime);

				int zid = 0;

				// One step can be longer than a cube: at 20 frames per second it is 1.5 units.
				// Testing at one third, two thirds and the end of the step from previousPos keeps
				// the gaps to 0.5 units. For a step from z 10 to 11.5 the points are 10.5, 11 and
				// 11.5, and the first solid one wins.
				Vector3 trecinaUd = previousPos + (this.transform.position - previousPos) / 3.0f; // 1 tacka
				longiLati.SetNoPhzx(trecinaUd.x, trecinaUd.y, trecinaUd.z);
				zid = Helpers.GetCountryCubeId(longiLati.x, longiLati.y, longiLati.z);

				// A nonzero id marks a solid cube. Gravity and velocity are reset before the shot
				// is hidden, so it is still when next enabled.
				if(zid != 0)
				{
					SpleggGameManager gm = GameObject.FindObjectOfType(typeof(SpleggGameManager)) as SpleggGameManager;
					this.rigidbody.useGravity = false;
					enabledObj = false;

					// The effects are placed at the shot's current position, while the deletion
					// uses the sampled point, which may lie behind it.
					ShowEffects();
					Invoke("HideEffects", 1);


					this.rigidbody.velocity = Vector3.zero;
					this.gameObject.SetActive(false);
					
					gm.DeleteBox(trecinaUd, onPlayerPhone);
				}
				else
				{
					Vector3 dveTreciniUd = previousPos + 2.0f * (this.transform.position - previousPos) / 3.0f; // 2 tacka
					longiLati.SetNoPhzx(dveTreciniUd.x, dveTreciniUd.y, dveTreciniUd.z);

					if(Helpers.GetCountryCubeId(longiLati.x, longiLati.y, longiLati.z) != 0)
					{
						SpleggGameManager gm = GameObject.FindObjectOfType(typeof(SpleggGameManager)) as SpleggGameManager;
						this.rigidbody.useGravity = false;
						enabledObj = false;

						ShowEffects();
						Invoke("HideEffects", 1);
						
						this.rigidbody.velocity = Vector3.zero;
						this.gameObject.SetActive(false);
						
						gm.DeleteBox(dveTreciniUd, onPlayerPhone);

					}else{
						longiLati.SetNoPhzx(this.transform.position.x, this.transform.position.y, this.transform.position.z);
						
						if(Helpers.GetCountryCubeId(longiLati.x, longiLati.y, longiLati.z) != 0)
						{
							SpleggGameManager gm = GameObject.FindObjectOfType(typeof(SpleggGameManager)) as SpleggGameManager;
							this.rigidbody.useGravity = false;
							enabledObj = false;
							
							ShowEffects();
							Invoke("HideEffects", 1);

							this.rigidbody.velocity = Vector3.zero;
							this.gameObject.SetActive(false);
							
							gm.DeleteBox(this.transform.position, onPlayerPhone);
						}
					}
				}


				// Stored after every step so the next frame samples from here.
				previousPos = this.transform.position;
			}
		}
	}
	
	/// <summary>
	/// Flight space is x and z from 0 to 50 and y up to 90, with no lower y limit. Outside it the
	/// shot is stopped and hidden, and that frame's terrain checks are skipped.
	/// </summary>
	private bool IsIn()
	{
		if ((this.transform.position.x < 0) || (this.transform.position.x > 50) ||
					(this.transform.position.z < 0) || (this.transform.position.z > 50) || 
					(this.transform.position.y > 90))
		{
			this.rigidbody.velocity = Vector3.zero;
			this.gameObject.SetActive(false);
			return false;
		}
		return true;
	}

	private void StopUpdate()
	{
		this.audio.Stop();

		if(type != 6)
			this.rigidbody.useGravity = false;
		this.gameObject.SetActive(false);
		enabledObj = false;
	}

	/// <summary>
	/// Moves the shared explosion to the shot and replays both particle systems. HideEffects, run a
	/// second later through Invoke, clears and hides them.
	/// </summary>
	private void ShowEffects()
	{
		explosion.transform.position = this.transform.position;
		partikliDim.isStatic = true;
		partikliKomadici.isStatic = true;
		partikliDim.SetActive (true);
		partikliKomadici.SetActive (true);
		partikliDim.particleSystem.Play();
		partikliKomadici.particleSystem.Play();
	}

	private void HideEffects()
	{
		partikliDim.isStatic = false;
		partikliKomadici.isStatic = false;
		partikliDim.particleSystem.Clear();
		partikliKomadici.particleSystem.Clear();
		partikliDim.SetActive (false);
		partikliKomadici.SetActive (false);
	}
}
