/*
 * Rises from its spawn point along curve, slowed by v, then becomes dynamic and walks, turning at
 * obstacles within distMax. Touching a hero spawns ponto and adds a life through the static
 * ControladorIU.AddVida.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CogumeloVerde : MonoBehaviour
{
    public AnimationCurve curve;
    public float v;
    public float distMax;
    public float velocidade;
    Vector2 pos;
    bool podeAndar;
    int angulo;
    Rigidbody2D rgb2d;
    public GameObject ponto;

    void Start()
    {
        pos = transform.position;
        StartCoroutine("Sample");
        rgb2d = transform.GetComponent<Rigidbody2D>();
    }
    IEnumerator Sample()
    {
        // Each frame i grows by deltaTime / v, so v = 0.5 finishes the rise in half the last key's
        // time.
        for (float i = 0; i < curve.keys[curve.length - 1].time; i += Time.deltaTime / v)
        {
            transform.position = new Vector2(pos.x, pos.y + curve.Evaluate(i));
            yield return null;
        }
        podeAndar = true;
        rgb2d.bodyType = RigidbodyType2D.Dynamic;
    }
    // Update is called once per frame
    void Update()
    {
        // The ray is cast every frame, even during the rise, but it only acts once podeAndar is
        // set.
        RaycastHit2D rayFrente = Physics2D.Raycast(transform.position, transform.right, distMax);

        if (podeAndar)
        {
            if (rayFrente)
            {
                if (angulo == 180)
                {
                    angulo = 0;
                }
                else if (angulo == 0)
                {
                    angulo = 180;
                }
            }
            transform.Translate(Vector2.right * (velocidade * Time.deltaTime));
            transform.eulerAngles = new Vector2(0, angulo);
        }
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag.Equals("Player") || col.gameObject.tag.Equals("MarioImune"))
        {
            Instantiate(ponto, transform.position, Quaternion.identity);
            // vida is static, so the extra life carries into later scenes.
            ControladorIU.AddVida();
        }
    }
}
