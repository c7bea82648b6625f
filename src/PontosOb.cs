/*
 * A floating score popup that rises along curve from its spawn point and is destroyed after 0.8
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PontosOb : MonoBehaviour
{
    Vector2 pos;
    public AnimationCurve curve;
    public int ponto;
    private ControladorIU cIU;
    // Start is called before the first frame update
    void Start()
    {
        pos = transform.position;
        Destroy(gameObject, 0.8f);
        StartCoroutine("sample");
        cIU = FindObjectOfType<ControladorIU>();
        // Values under 100 only show the popup; a ponto of 50, for example, adds no score.
        if(ponto >= 100)
        {
            cIU.Pontuacao(ponto);
        } 
    }
    IEnumerator sample()
    {
        // Curve time advances one unit per second of play.
        for(float i = 0; i < curve.keys[curve.length - 1].time; i += Time.deltaTime)
        {
            transform.position = new Vector2(pos.x, pos.y + curve.Evaluate(i));
            yield return null;  
            
        }
        
    }
}
