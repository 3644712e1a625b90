    /*
     * Moves a particle that rises, falls under growing gravity and drifts backward along its own
     * axis, then fades it out and destroys it. Start picks random speeds and a random heading.
     * Each fixed step applies the motion and the fade, and turns the mesh to face the camera.
     */
    using UnityEngine;

[System.Serializable]
public class acid_particle2_s : MonoBehaviour
{

    float rand;
    float grave;
    float up;
    public float angle;
    float sp;
    float alpha = 1;
    Renderer my_rend;
    float dir;
    public GameObject my_camera;
    int rel;
    public GameObject mesh;

    public virtual void Start()
    {

        sp += 0.01f + Random.value * 0.004f;
        // up is both the constant rise per step and a one-time addition to the scale, so faster
        // particles start larger.
        up = 0.02f + Random.value * 0.05f;

        transform.Rotate(0f, 0, angle);

        my_rend = mesh.GetComponent(typeof(Renderer)) as Renderer;

        dir = Random.value;

        Quaternion rotation = transform.rotation;
        Vector3 euler = rotation.eulerAngles;
        euler.y = Random.value * 360;
        rotation.eulerAngles = euler;
        transform.rotation = rotation;
        transform.localScale += new Vector3(up, up, up);

     

    }



    public virtual void FixedUpdate()
    {

        sp += 0.001f;

        // Gravity grows by 0.004 per step while up stays constant, so the particle rises at first
        // and then falls; with up at 0.05, it falls after about 13 steps.
        grave += 0.004f;
        Vector3 position = transform.position;
        position.y -= grave;
        transform.position = position;

        position = transform.position;
        position.y += up;
        transform.position = position;
        transform.Translate(-Vector3.forward * sp);

        rel += 1;
        // The fade starts after 10 steps and removes 0.05 alpha per step, so the object is
        // destroyed about 20 steps later.
        if (rel > 10)
        {
            alpha -= 0.05f;

            my_rend.material.SetColor("_TintColor", new Color(0.5f, 1, 0.5f, alpha));

            if (alpha <= 0)
            {
                Destroy(gameObject);
            }
        }

        // Copies the camera rotation so the mesh always faces the camera.
        mesh.transform.rotation = my_camera.transform.rotation;

    }
}
