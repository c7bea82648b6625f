/*
 * A power-up flower that, once spawned, rises from its spawn point by following curve over time
 * and then stays where it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Flor : MonoBehaviour
{

    public AnimationCurve curve;
    Vector2 pos;
    void Start()
    {
        pos = transform.position;
        StartCoroutine("Sample");
    }
    IEnumerator Sample()
    {       
            for (float i = 0; i < curve.keys[curve.length - 1].time; i += Time.deltaTime)
            {
                transform.position = new Vector2(pos.x, pos.y + curve.Evaluate(i));
                yield return null;
            }  
    }
    // Update is called once per frame
    void Update()
    {
    }
}
