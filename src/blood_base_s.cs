/*
 * When weapon_anim_s.graphic_level is at least 3, spawns several blood blobs at this position and
 * passes each one the object named camera.
 */
using UnityEngine;

[System.Serializable]
public class blood_base_s : MonoBehaviour
{
	public GameObject blob;
	int blob_count;
	int i;
	GameObject my_camera;
	weapon_anim_s weapon_anim_s;

	public virtual  void Start ()
	{
		my_camera=GameObject.Find("camera");	
		
		this.weapon_anim_s=GameObject.Find("weapon_box").GetComponent("weapon_anim_s") as weapon_anim_s;
		if (this.weapon_anim_s.graphic_level>=3) {
			// Random.value lies in 0..1, so the cast gives 3 to 6 blobs, and 7 only when value is
			// exactly 1.
			blob_count =(int) (3+Random.value*4);
			i=0;
			while (i<blob_count)
			{
			// SendMessage runs at once, so each blob has its camera before its first FixedUpdate
			// reads it.
			Instantiate(blob, transform.position, transform.rotation).SendMessage("set_camera",my_camera);
			i++;
			}
		}
	}

	public virtual void FixedUpdate ()
	{
		
	}
}
