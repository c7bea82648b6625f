/*
 * A pipe exit spawns the hero prefab chosen by Controlador.escolher at its own position. It holds
 * the hero kinematic while Subir raises it along curve, then hands it back to physics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CanoSaida : MonoBehaviour
{
    public GameObject[] marios;
    GameObject mario;
    public AnimationCurve curve;
    public AudioSource pipe;
    // Start is called before the first frame update
    void Start()
    {
        mario = Instantiate(marios[Controlador.escolher], transform.position, Quaternion.identity);
        mario.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        StartCoroutine("Subir");
    }
    IEnumerator Subir()
    {
        pipe.Play();
        for (float i = 0; i < curve.keys[curve.length - 1].time; i += Time.deltaTime)
        {
            mario.transform.position = new Vector2(transform.position.x, transform.position.y + curve.Evaluate(i));
            yield return null;
        }
        // The body turns dynamic again only after the last curve key's time has passed.
        mario.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
    }
}
