/*
 * Each frame, stores in the static escolher which hero form is in the scene, found by object name.
 * Later scenes use it to spawn the same form from their marios arrays.
 */
using UnityEngine;

public class Controlador : MonoBehaviour
{
    public static int escolher;
    void Update()
    {
        // If no name matches, escolher keeps its last value.
        if (GameObject.Find("Mario") || GameObject.Find("Mario(Clone)"))
        {
            escolher = 0;
        }
        else if(GameObject.Find("BigMario(Clone)"))
        {
            escolher = 1;
        }
        else if(GameObject.Find("MarioImune(Clone)"))
        {
            escolher = 2;
        }
        else if(GameObject.Find("BigMarioImune(Clone)"))
        {
            escolher = 3;
        }
        else if (GameObject.Find("BigMarioF(Clone)"))
        {
            escolher = 4;
        }
    }
}
