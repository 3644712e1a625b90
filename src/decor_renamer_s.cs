/*
 * Renames every object in this object's hierarchy, itself included, to decor_part once at start,
 * leaving only objects named decor or gate unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class decor_renamer_s : MonoBehaviour
{
	private int i;

	private Component[] all_obj;

	public virtual void Start()
	{
		this.all_obj = this.gameObject.GetComponentsInChildren(typeof(Transform));
		this.i = 0;
		while (this.i < this.all_obj.Length)
		{
			if (this.all_obj[this.i].gameObject.name != "decor" && this.all_obj[this.i].gameObject.name != "gate")
			{
				this.all_obj[this.i].gameObject.name = "decor_part";
			}
			this.i++;
		}
	}

	public virtual void FixedUpdate()
	{
	}
}
