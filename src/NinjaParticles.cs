/*
 * Emits trail particles only while the parent Ninja approaches an attack, using the renderer's
 * starting material when the model faces right and the left material otherwise. Toggle switches
 * emission and this script together.
 */
using UnityEngine;

public class NinjaParticles : MonoBehaviour {

   
    Ninja ninja;
    public Transform ninjaModel;
    public Material left;
    Material right;

    void Start()
    {
        ninja = transform.parent.GetComponent<Ninja>();
        right = GetComponent<ParticleSystem>().GetComponent<Renderer>().material;
    }

    void FixedUpdate()
    {
        GetComponent<ParticleSystem>().enableEmission = ninja.GoingForAttack;
        if (ninja.GoingForAttack)
            GetComponent<ParticleSystem>().GetComponent<Renderer>().material = ninjaModel.right.x > 0 ? right : left;
    }

    public void Toggle(bool value)
    {
        GetComponent<ParticleSystem>().enableEmission = value;
        enabled = value;
    }
}
