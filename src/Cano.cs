/*
 * A pipe entrance casts a ray upward from itself each frame. When a hero within distMax is
 * standing on it and that hero form's descer is set, the pipe captures the hero in puxa. It makes
 * the hero's capsule a trigger and its body kinematic so physics no longer moves it. Descer then
 * carries the hero down along curve and loads the secret scene. While puxa is set, no second
 * capture starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cano : MonoBehaviour
{
    RaycastHit2D ray;
    public AnimationCurve curve;
    public float distMax;
    Mario mario;
    BigMario bigMario;
    BigMarioImune bigMarioImune;
    MarioImune marioImune;
    GameObject puxa;
    public Transform pos;
    public AudioSource pipe;

    // Update is called once per frame
    void Update()
    {
        // Each frame, looks up one instance of each hero form. The branches below use the first
        // form found, in the order Mario, MarioImune, BigMario, BigMarioImune, and read its descer
        // flag.
        mario = FindObjectOfType<Mario>();
        marioImune = FindObjectOfType<MarioImune>();
        bigMario = FindObjectOfType<BigMario>();
        bigMarioImune = FindObjectOfType<BigMarioImune>();
        // The ray goes up from the pipe by distMax, so only something standing above the pipe
        // within that reach is caught. Once a hero is being pulled down, no other descent starts.
        ray = Physics2D.Raycast(transform.position, transform.up, distMax);
        if(ray && !puxa)
        {
            if(ray.collider.gameObject.tag.Equals("Player") || ray.collider.gameObject.tag.Equals("MarioImune"))
            {
                if(mario)
                {
                    if (mario.descer == true)
                    {
                        puxa = ray.collider.gameObject;
                        puxa.GetComponent<CapsuleCollider2D>().isTrigger = true;
                        puxa.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                        StartCoroutine("Descer");
                    }
                }
                else if (marioImune)
                {
                    if (marioImune.descer == true)
                    {
                        puxa = ray.collider.gameObject;
                        puxa.GetComponent<CapsuleCollider2D>().isTrigger = true;
                        puxa.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                        StartCoroutine("Descer");
                    }
                }
                else if (bigMario)
                {
                    if (bigMario.descer == true)
                    {
                        puxa = ray.collider.gameObject;
                        puxa.GetComponent<CapsuleCollider2D>().isTrigger = true;
                        puxa.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                        StartCoroutine("Descer");
                    }
                }
                else if (bigMarioImune)
                {
                    if (bigMarioImune.descer == true)
                    {
                        puxa = ray.collider.gameObject;
                        puxa.GetComponent<CapsuleCollider2D>().isTrigger = true;
                        puxa.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                        StartCoroutine("Descer");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Plays the pipe sound, then each frame places the hero at pos.x and at pos.y plus the curve
    /// value at elapsed time i, until i reaches the last key's time. For example, a curve going
    /// from 0 at 0s to -1 at 1s sinks the hero one unit over one second.
    /// </summary>
    IEnumerator Descer()
    {
        pipe.Play();
        for (float i = 0; i < curve.keys[curve.length - 1].time; i += Time.deltaTime)
        {
            puxa.transform.position = new Vector2(pos.transform.position.x, pos.transform.position.y + curve.Evaluate(i));
            yield return null;
        }
        // The scene loads only after the whole descent has played.
        SceneManager.LoadScene("World-1-Secreto");
    }
}
