/*
 * A coin that pops out of a block. On spawn it is pushed up by forca and plays its sound. At 0.68
 * seconds it spawns the points prefab and counts a coin, just before the 0.7 second self-destroy
 * would stop that coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PegarMoeda : MonoBehaviour
{
    public Rigidbody2D rgb2D;
    public float forca;
    public AudioSource coin;
    public GameObject pontos;
    private ControladorIU cIU;
    // Start is called before the first frame update
    void Start()
    {
        cIU = FindObjectOfType<ControladorIU>();
        rgb2D = transform.GetComponent<Rigidbody2D>();
        rgb2D.AddForce(Vector3.up * forca);
        coin.Play();
        StartCoroutine("Pontos");
        
        Destroy(gameObject, 0.7f);
    }

    IEnumerator Pontos()
    {
        yield return new WaitForSeconds(0.68f);
        Instantiate(pontos, transform.position, Quaternion.identity);
        cIU.Moedas();
        
    }
}
