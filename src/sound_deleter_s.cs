    /*
     * Counts time down by one each fixed step and destroys its object when it reaches exactly
     * zero.
     */
    using UnityEngine;

[System.Serializable]
public class sound_deleter_s : MonoBehaviour
{

    public int time = 30;

    public virtual void Start()
    {

    }
 

    public virtual void FixedUpdate()
    {
        time -= 1;
        if (time == 0)
        {
            Destroy(gameObject);
        }
    }
}
