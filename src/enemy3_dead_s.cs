/*
 * Controls remains that wait 300 physics steps, then sink 0.01 per step until below y = −1, when
 * they are destroyed.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class enemy3_dead_s : MonoBehaviour
{
	private int rel;
	
	public virtual void  Start (){
	}
	
	public virtual void  FixedUpdate (){
		rel++;
		if (rel > 300) {
			var position = transform.position;
			position.y -= 0.01f;
			transform.position = position;
			if (!(transform.position.y >= -1)) {
				Destroy(gameObject);
			}
		}
	}
	
	/// <summary>
	/// It accepts hits sent to the remains but does nothing with them.
	/// </summary>
	public virtual void  set_damage ( int value  ){
	}
}
