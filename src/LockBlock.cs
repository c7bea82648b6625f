using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Block that bobs along a curve when the player hits it from below. It can spawn an item on each
/// bump, and after qtd bumps it is replaced by nextPrefab.
/// </summary>
public class LockBlock : MonoBehaviour
{

    private Vector2 pos;
    public AnimationCurve curve;
    public float v;
    public float distMax;
    public GameObject nextPrefab;
    public GameObject spawnPrefab;
    public int escolher;
    public int qtd;
    int count;
    bool batendo;
    public BlocoSolido b;

    // Start is called before the first frame update
    void Start()
    {
        // This reads the component on the prefab asset, not on a spawned instance, so values
        // written to b are carried into every later Instantiate of nextPrefab.
        if (nextPrefab)
        {
            b = nextPrefab.GetComponent<BlocoSolido>();
        }
        pos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // A bump counts only when a Player or MarioImune object is within distMax straight below
        // the block and the block is not already bouncing.
        RaycastHit2D ray = Physics2D.Raycast(transform.position, -transform.up, distMax);
        if (ray && !batendo)
        {

            if (ray.collider.gameObject.tag.Equals("Player") || ray.collider.gameObject.tag.Equals("MarioImune"))
            {
                count++;
                StartCoroutine("sample");
            }
        }
    }
    IEnumerator sample()
    {
        batendo = true;
        // The curve plays from 0 to the time of its last key. v scales the speed, so with v = 2 a
        // one-second curve ends after about half a second.
        for (float i = 0; i < curve.keys[curve.length - 1].time; i += Time.deltaTime * v)
        {
            transform.position = new Vector2(pos.x, pos.y + curve.Evaluate(i));
            yield return null;

        }
        transform.position = pos;
        batendo = false;
        if (spawnPrefab)
        {
            Instantiate(spawnPrefab, transform.position, Quaternion.identity);
        }
        // count is the number of bumps. With qtd = 3, the third finished bounce swaps this block
        // for nextPrefab.
        if (count >= qtd && nextPrefab)
        {
            if (nextPrefab.GetComponent<BlocoSolido>())
            {
                b.escolha = escolher;
            }
            Instantiate(nextPrefab, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
