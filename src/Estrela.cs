using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Star that rises out of a block, then bounces, keeping at least v.y of vertical speed.
/// </summary>
public class Estrela : MonoBehaviour
{
    public Rigidbody2D rgb2D;
    public Vector2 v;
    float x;
    public float distMax;
    public AnimationCurve curve;
    Vector2 pos;
    // Start is called before the first frame update
    void Start()
    {
        pos = transform.position;
        StartCoroutine("Sample");
        rgb2D = transform.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Any vertical speed below v.y is reset to v, so it rises at a constant speed.
        if (rgb2D.velocity.y < v.y)
        {
            rgb2D.velocity = v;
        }
    }
    IEnumerator Sample()
    {
        for (float i = 0; i < curve.keys[curve.length - 1].time; i += Time.deltaTime)
        {
            transform.position = new Vector2(pos.x, pos.y + curve.Evaluate(i));
            yield return null;
        }
        rgb2D.bodyType = RigidbodyType2D.Dynamic;
        // The x speed takes the sign of the local x scale, so a flipped star goes the other way.
        rgb2D.velocity = new Vector2(v.x * transform.localScale.x, v.y);
        x = v.x;
        v.x *= transform.localScale.x;
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        // Every collision sends it downward at v.y, so the check in Update turns it back upward on
        // the next frame.
        rgb2D.velocity = new Vector2(v.x, -v.y);
        RaycastHit2D hitR = Physics2D.Raycast(transform.position, transform.right, distMax);
        RaycastHit2D hitL = Physics2D.Raycast(transform.position, -transform.right, distMax);
        if (hitR)
        {
            // A hit on the right sends it left, unless it is a hero or an enemy.
            if (!hitR.collider.gameObject.tag.Equals("Player") && !hitR.collider.gameObject.tag.Equals("Goomba") && !hitR.collider.gameObject.tag.Equals("Tartaruga"))
            {
                print("BateuD");
                v.x = -x;
            }
        }
        if (hitL)
        {
            if (!hitL.collider.gameObject.tag.Equals("Player") && !hitL.collider.gameObject.tag.Equals("Goomba") && !hitL.collider.gameObject.tag.Equals("Tartaruga"))
            {
                print("BateuE");
                v.x = x;
            }
        }
    }
}
