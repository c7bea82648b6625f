/*
 * A power-up first rises from its spawn point along curve in Sample. It then becomes dynamic and
 * walks, flipping direction whenever its forward ray hits something within distMax. Touching a
 * hero spawns the ponto object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cogumelo : MonoBehaviour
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
        // Dividing deltaTime by v stretches the rise: with v = 2, it takes twice the last key's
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
        RaycastHit2D rayFrente = Physics2D.Raycast(transform.position, transform.right, distMax);
        if (podeAndar)
        {
            if(rayFrente)
            {
                // Toggles the y rotation between 0 and 180 degrees; since Translate moves along
                // local right, the flip reverses the direction of travel.
                if(angulo == 180)
                {
                    angulo = 0;
                }
                else if(angulo == 0)
                {
                    angulo = 180;
                }
            }
            // Movement waits for podeAndar, which is set only when the rise ends.
            transform.Translate(Vector2.right * (velocidade * Time.deltaTime));
            transform.eulerAngles = new Vector2(0, angulo);
        }
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag.Equals("Player") || col.gameObject.tag.Equals("MarioImune"))
        {
            Instantiate(ponto, transform.position, Quaternion.identity);
        }
    }
}
