/*
 * Plays the game-over sound, resets the carried score text to zeros, and returns to the Menu scene
 * after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class GameOver : MonoBehaviour
{
    public AudioSource gameover;
    void Start()
    {
        StartCoroutine("Emorreu");
        gameover.Play();
        ControladorIU.totalPontS = "000000";
    }
    IEnumerator Emorreu()
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene("Menu");
    }
}
