/*
 * Destroys this effect after 3 seconds. At Start it removes impuls when graphic_level is 1 and
 * smoke when the level is 2 or less.
 */
using UnityEngine;

[System.Serializable]
public class machinegun_ef_s : MonoBehaviour {
	public GameObject impuls;
	public GameObject smoke;
	int graphic_level;
	// Use this for initialization
	public virtual void Start () {
		Destroy(gameObject,3);
		if(graphic_level==1) Destroy(impuls);
		if(graphic_level<=2) Destroy(smoke);
	}

	/// <summary>
	/// This setter changes nothing unless it is called before Start. With the default level of 0,
	/// the smoke is removed.
	/// </summary>
	public virtual void set_graphic_level(int value){
		graphic_level=value;
	}
}
