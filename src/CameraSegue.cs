/*
 * Each frame, finds the hero by the "Player" tag, or else by "MarioImune", and slides the camera
 * to its x while keeping its own y and z.
 */
using UnityEngine;

public class CameraSegue : MonoBehaviour
{
    public Transform player;
    public AudioSource die;
    public AudioSource fundo;
    public AudioSource star;
    void Update()
    {
        if (GameObject.FindGameObjectWithTag("Player"))   
        {
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        }   
        else if (GameObject.FindGameObjectWithTag("MarioImune"))    
        {
            player = GameObject.FindGameObjectWithTag("MarioImune").GetComponent<Transform>();
        }
        // The camera only moves forward: if the hero walks left of the camera, it stays put.
        if (player.transform.position.x > transform.position.x)
            transform.position = new Vector3(player.transform.position.x, transform.position.y, transform.position.z);
    }
}
