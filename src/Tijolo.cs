/*
 * Bounces a block along an animation curve when a Player- or MarioImune-tagged object hits it with
 * a near-vertical contact normal, spawning a coin per hit if one is set. After a bounce, once hits
 * reach qtd, the solid-block prefab replaces it; BigMario or BigMarioImune hitters swap it for
 * tijoloQ immediately.
 */
using UnityEngine;
using System.Collections;

public class Tijolo : MonoBehaviour {

	Vector2 pos;

    public AnimationCurve curve;

    public float v;

    public float distMax;

    public GameObject moeda;

    public GameObject blocosolido;

    public GameObject tijoloQ;

    int count = 0;

    public int qtd;

    public int escolher;

    public BlocoSolido b;

    void Start () {
        if (blocosolido)
        {
            b = blocosolido.GetComponent<BlocoSolido>();
        }
        pos = transform.position;
	}
	
	void Update () {
		
	}

    void OnCollisionEnter2D(Collision2D col) {
        // Only the first contact's normal is tested.
        if (col.contacts[0].normal.y > 0.9f)
        {
            if (col.gameObject.tag.Equals("Player") || col.gameObject.tag.Equals("MarioImune"))
            {
                if (moeda)
                {
                    // Counts only coin-spawning hits; with no moeda, count stays zero.
                    count++;
                    StartCoroutine("sample");
                    Instantiate(moeda, transform.position, Quaternion.identity);
                }
                else { 
                    StartCoroutine("sample");
                }
            }
            if (col.gameObject.GetComponent<BigMario>() || col.gameObject.GetComponent<BigMarioImune>())
            {
                if (tijoloQ)
                {
                    Instantiate(tijoloQ, transform.position, Quaternion.identity);
                    Destroy(gameObject);
                }
            }
        }
    }

    IEnumerator sample()
    {
        // With the last key at 0.5 and v = 2, the bounce lasts about 0.25 seconds.
        for (float i = 0f; i < curve.keys[curve.length - 1].time; i += Time.deltaTime * v)
        {
            transform.position = new Vector2(pos.x, pos.y + curve.Evaluate(i));
            yield return null;
        }
        // Restores the exact start position the curve moved away from.
        transform.position = pos;
        if (count >= qtd && blocosolido)
        {
            if (b)
            {
                b.escolha = escolher;
            }
            Instantiate(blocosolido, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }

}
