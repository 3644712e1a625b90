/*
 * Throws a body part away from the camera with a random sideways spread and spin. It ignores
 * collisions with gg_collider, and after 190 physics steps its collider becomes a trigger.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class enemy_death_part_s : MonoBehaviour
{
    private float rot;
    private Vector3 dir;
    private Rigidbody my_rigid;
    private float move;
    private GameObject my_camera;
    private float grave;
    private float up;
    private float side;
    private float rand;
    private int rel;
    private UnityEngine.GameObject gg_collider;

    public enemy_death_part_s()
    {
        move = 10;
    }

    public virtual void Start()
    {
        // The initial spin is 0–14 degrees per step on each axis. It decays by 1/60 per step, so
        // it multiplies by 59/60 each time.
        rot = UnityEngine.Random.value * 14;
        rand = 0.7f + UnityEngine.Random.value * 0.3f;
        my_rigid = (Rigidbody)GetComponent(typeof(Rigidbody));
        my_camera = GameObject.Find("camera");
        up = 1 + UnityEngine.Random.value * 4;
        side = -5;
        side += UnityEngine.Random.value * 10;
        // The force is the camera's forward plus (side, 4, 0), where side is between −5 and 5,
        // scaled by 7000 to 10000.
        my_rigid.AddForce((my_camera.transform.forward + new Vector3(side, 4, 0)) * (10000 * rand));
        gg_collider = GameObject.Find("gg_collider");
        Physics.IgnoreCollision(gameObject.GetComponent<Collider>(), gg_collider.GetComponent<Collider>());
    }

    public virtual void FixedUpdate()
    {
        rel++;
        if (rel == 190)
            ((Collider)gameObject.GetComponent(typeof(Collider))).isTrigger = true;
        rot -= rot / 60;
        transform.Rotate(rot, rot, rot);
    }
}
