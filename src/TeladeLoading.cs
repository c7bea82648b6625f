/*
 * A loading screen that shows the lives left in the static ControladorIU.vida. After three seconds
 * it loads World-1 in place of the current scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TeladeLoading : MonoBehaviour
{
    public Text vida;
    // Start is called before the first frame update
    void Start()
    {
        vida.text = "" + ControladorIU.vida;
        StartCoroutine("Esperar");
    }
    IEnumerator Esperar()
    {
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("World-1", LoadSceneMode.Single);
        
    }
}
