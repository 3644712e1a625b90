/*
 * Controls remains that sink out of the scene. On start, it turns off emission on every
 * ParticleEmitter in its children when the graphic_level read from weapon_anim_s is 2 or lower.
 * After 200 physics steps it lowers itself 0.01 per step and destroys itself once below y = −1.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class dead_mesh_s : MonoBehaviour
{
    private int rel;
    private UnityEngine.Component[] all_emit;
    private int i;
    private int graphic_level;
    private weapon_anim_s weapon_anim_s;

    public virtual void Start()
    {
        all_emit = gameObject.GetComponentsInChildren(typeof(ParticleEmitter));
        this.weapon_anim_s = (weapon_anim_s)GameObject.Find("weapon_box").GetComponent("weapon_anim_s");
        graphic_level = this.weapon_anim_s.graphic_level;
        // The level is read once, so later changes do not affect remains that already exist.
        if (graphic_level <= 2)
        {
            i = 0;
            for (; i < all_emit.Length; i++)
                ((ParticleEmitter)all_emit[i].GetComponent(typeof(ParticleEmitter))).emit = false;
        }
    }

    public virtual void FixedUpdate()
    {
        rel++;
        // For example, starting at y = 0, sinking begins at step 201 and the object is destroyed
        // about 100 steps later.
        if (rel > 200)
        {
            Vector3 position = transform.position;
            position.y -= 0.01f;
            transform.position = position;
            if (!(transform.position.y >= -1))
                Destroy(gameObject);
        }
    }
}
