/*
 * Receives the messages sent to the camera objects. off and on, which quality_controller_s sends
 * to camera2, disable and enable this object's Camera. set_eff, which weapon_anim_s sends to the
 * main camera on frozenizer, fire gun, shocker and spear shots, restarts every electro overlay
 * under this camera through start_ef.
 */
using UnityEngine;

[System.Serializable]
public class camera_s : MonoBehaviour
{
	public virtual void off()
	{
		((Camera)GetComponent(typeof(Camera))).enabled = false;
	}

	public virtual void on()
	{
		((Camera)GetComponent(typeof(Camera))).enabled = true;
	}

	public virtual void set_eff()
	{
		Component[] all_ef = gameObject.GetComponentsInChildren(typeof(shocker_electro_ef_s));
		for (int i = 0; i < all_ef.Length; i++)
			((shocker_electro_ef_s)all_ef[i]).start_ef();
	}
}
