/*
 * A side pipe sends a hero who touches it into the exit scene. Update keeps references to
 * whichever hero forms exist. OnCollisionEnter2D acts on a hero contact whose normal has a
 * positive x: it captures the hero in puxa, makes it a trigger and kinematic, and starts Subir.
 * Subir slides the hero sideways along curve from pos and then loads the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CanoSubir : MonoBehaviour
{
    public AnimationCurve curve;
    public float distMax;
    Mario mario;
    BigMario bigMario;
    BigMarioImune bigMarioImune;
    MarioImune marioImune;
    GameObject puxa;
    public Transform pos;
    public AudioSource pipe;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        mario = FindObjectOfType<Mario>();
        marioImune = FindObjectOfType<MarioImune>();
        bigMario = FindObjectOfType<BigMario>();
        bigMarioImune = FindObjectOfType<BigMarioImune>();
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        print(col.contacts[0].normal.x);
        if (col.gameObject.tag.Equals("Player") || col.gameObject.tag.Equals("MarioImune"))
        {
            // Only a first contact normal with positive x counts, so a hero landing on top, with a
            // normal x near 0, is ignored.
            if(col.contacts[0].normal.x > 0)
            {
                // All four branches do the same capture; one of the four forms must exist for any
                // of them to run.
                if (mario)
                {
                    puxa = col.gameObject;
                    puxa.GetComponent<CapsuleCollider2D>().isTrigger = true;
                    puxa.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                    StartCoroutine("Subir");
                }
                else if (marioImune)
                {
                    puxa = col.gameObject;
                    puxa.GetComponent<CapsuleCollider2D>().isTrigger = true;
                    puxa.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                    StartCoroutine("Subir");
                }
                else if (bigMario)
                {
                    puxa = col.gameObject;
                    puxa.GetComponent<CapsuleCollider2D>().isTrigger = true;
                    puxa.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                    StartCoroutine("Subir");
                }
                else if (bigMarioImune)
                {
                    puxa = col.gameObject;
                    puxa.GetComponent<CapsuleCollider2D>().isTrigger = true;
                    puxa.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                    StartCoroutine("Subir");
                }
            }
        }
    }
    /// <summary>
    /// Sets x to pos.x plus the curve value at time i and keeps y at pos.y, until the last key's
    /// time. The curve's values are therefore horizontal offsets.
    /// </summary>
    IEnumerator Subir()
    {
        pipe.Play();
        for (float i = 0; i < curve.keys[curve.length - 1].time; i += Time.deltaTime)
        {
            puxa.transform.position = new Vector2(pos.transform.position.x+ curve.Evaluate(i), pos.transform.position.y);
            yield return null;
        }
        SceneManager.LoadScene("World-1 Saida do cano");
    }
}
