/*
 * A projectile that lives at most three seconds and keeps bouncing by restoring its launch
 * velocity. It destroys any Goomba it hits and explodes on a side hit or on a Tartaruga.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fireball : MonoBehaviour
{
    public Rigidbody2D rgb2D;
    public Vector2 v;
    public Animator animacao;
    public float tempo;
    public AudioSource soltar;
    public AudioSource explodir;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 3);
        rgb2D = transform.GetComponent<Rigidbody2D>();
        // v keeps the velocity the body has at Start, and both the bounce and the speed restore
        // reuse it.
        v = rgb2D.velocity;
        animacao = transform.GetComponent<Animator>();
        soltar.Play();
    }

    // Update is called once per frame
    void Update()
    {
        // Once the fall gets faster than the stored y, the launch velocity is put back.
        if (rgb2D.velocity.y < v.y)
        {
            rgb2D.velocity = v;
        }
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        rgb2D.velocity = new Vector2(v.x, -v.y);
        if (col.collider.gameObject.tag.Equals("Goomba"))
        {
            Destroy(col.gameObject);
        }
        // An x normal of exactly 1 or -1 means a flat wall; a floor gives 0 and only bounces.
        if(col.contacts[0].normal.x == 1 || col.contacts[0].normal.x == -1 || col.collider.gameObject.tag.Equals("Tartaruga"))
        {
            StartCoroutine("Explosao");
            
        }
    }
    IEnumerator Explosao()
    {
        animacao.SetBool("Explodir", true);
        explodir.Play();
        yield return new WaitForSeconds(tempo);
        Destroy(gameObject);
    }
}
