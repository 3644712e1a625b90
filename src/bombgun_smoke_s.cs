/*
 * Stops its particle emitter at step 50 and destroys itself at step 80, which gives the smoke
 * already emitted time to fade.
 */
using UnityEngine;

[System.Serializable]
public class bombgun_smoke_s : MonoBehaviour {
	ParticleEmitter emit;
	int rel=0;
	// Use this for initialization
	public virtual void Start () {
	
		emit= GetComponent(typeof(ParticleEmitter)) as ParticleEmitter;
	}
	
	public virtual void FixedUpdate () {
	
		rel++;
		if(rel==50) emit.emit=false;
		if(rel==80) Destroy(gameObject);

	}
}
