/*
 * An enemy that stays still until a hero comes within 3 units, then walks along its local right,
 * turning when its right ray hits a non-hero. Its side rays call Morto on a small or big hero.
 * Being entered as a trigger squashes it. A collision with an immune hero knocks it off. The flags
 * perto, parado and morto hold its state across frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Goomba : MonoBehaviour
{
    public float v;
    public float distMax;
    public float angulo;
    Animator animacao;
    BoxCollider2D box;
    Mario mario;
    public GameObject player;
    public GameObject marioImune;
    public float tempo;
    Vector2 forcaR;
    Rigidbody2D rgb2D;
    public GameObject ponto;
    bool perto, parado, morto;
    // Start is called before the first frame update
    void Start()
    {
        animacao = transform.GetComponent<Animator>();
        box = transform.GetComponent<BoxCollider2D>();
        rgb2D = transform.GetComponent<Rigidbody2D>();
    }
    // Update is called once per frame
    void Update()
    {
        // A reference is refreshed only when a hero is found; otherwise the last one stays.
        if (GameObject.FindGameObjectWithTag("Player"))
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        if (GameObject.FindGameObjectWithTag("MarioImune"))
        {
            marioImune = GameObject.FindGameObjectWithTag("MarioImune");
        }
        // perto is never cleared, so once woken the Goomba keeps walking.
        if (player && Vector2.Distance(player.transform.position, transform.position) < 3)
        {
            perto = true;
        }
        if(marioImune && Vector2.Distance(marioImune.transform.position, transform.position) < 3)
        {
            perto = true;
        }
        // Rays on both sides look for a hero within distMax for the side kill.
        RaycastHit2D hitR = Physics2D.Raycast(transform.position, transform.right, distMax);
        RaycastHit2D hitL = Physics2D.Raycast(transform.position, -transform.right, distMax);
        if (hitR)
        {
            if (hitR.collider.gameObject.tag.Equals("Player") && parado == false && morto == false)
            {
                if (hitR.collider.gameObject.GetComponent<Mario>())
                {
                    // parado stops the Goomba after it kills a small hero; a big hero gets Morto
                    // but the Goomba keeps walking.
                    parado = true;
                    hitR.collider.gameObject.GetComponent<Mario>().Morto();
                }
                else if (hitR.collider.gameObject.GetComponent<BigMario>())
                {
                    hitR.collider.gameObject.GetComponent<BigMario>().Morto();
                }
                
            }
        }
        if (hitL)
        {
            if (hitL.collider.gameObject.tag.Equals("Player") && parado == false && morto == false)
            {
                if (hitL.collider.gameObject.GetComponent<Mario>())
                {
                    parado = true;
                    hitL.collider.gameObject.GetComponent<Mario>().Morto();
                }
                else if (hitL.collider.gameObject.GetComponent<BigMario>())
                {
                    hitL.collider.gameObject.GetComponent<BigMario>().Morto();
                }
                
            }
        }
        // Only the right ray turns it; since transform.right follows the y rotation, that ray
        // always points the way it walks.
        if (hitR && !hitR.collider.gameObject.tag.Equals("Player"))
        {
            Debug.DrawLine(transform.position, hitR.transform.position, Color.red);
            if(angulo == 0)
            {
                angulo = 180;
            }
            else if (angulo == 180)
            {
                angulo = 0;
            }
        }
        if (perto == true && parado == false)
        {
            transform.Translate(Vector2.right * v * Time.deltaTime);
            transform.eulerAngles = new Vector2(0, angulo);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The squash counts unless the small hero is dying; the other forms have no Mario.
        mario = FindObjectOfType<Mario>();
        if (collision.gameObject.tag.Equals("Player") && (!mario || mario.morto == false))
        {
            // Setting morto keeps the side rays from hurting a hero during the squash delay.
            morto = true;
            StartCoroutine("sample");
            Instantiate(ponto, transform.position, Quaternion.identity);
        }
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag.Equals("MarioImune"))
        {
            // The side of the hit sets the knock direction: a normal x below -0.9 pushes left and
            // one above 0.9 pushes right, both with 80 upward. A top or bottom hit leaves forcaR
            // at its last value, which is zero if it was never set.
            if(col.contacts[0].normal.x < -0.9)
            {
                forcaR = new Vector2(-20, 80);
            }
            else if(col.contacts[0].normal.x > 0.9)
            {
                forcaR = new Vector2(20, 80);
            }
            MorteImune();
        }
    }
    /// <summary>
    /// Flips the Goomba upside down with a negative y scale and applies the push. Its box becomes a
    /// trigger so it falls through the ground, and it is removed after one second.
    /// </summary>
    public void MorteImune()
    {
        transform.localScale = new Vector2(transform.localScale.x, -1);
        rgb2D.AddRelativeForce(forcaR);
        box.isTrigger = true;
        Destroy(gameObject, 1);
    }
    IEnumerator sample()
    {
        if (!mario || mario.morto == false)
        {
            // Sets a flatter box that fits the squashed pose.
            box.size = new Vector2(0.16f, 0.06762766f);
            box.offset = new Vector2(0, 0.009866569f);
            animacao.SetBool("Esmagado", true);
        }
        // Removal happens after tempo seconds even when the squash is skipped.
        yield return new WaitForSeconds(tempo);
        Destroy(gameObject);
    }
}
