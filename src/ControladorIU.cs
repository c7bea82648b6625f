using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// On-screen counters; the static fields carry score, coins, time and lives from one scene to the
/// next.
/// </summary>
public class ControladorIU : MonoBehaviour
{
    //UI
    public Text pont;
    public Text moeda;
    public Text tempo;
    float t; 
    public static int vida = 3;
    public static string totalPontS;
    public static string totalMoedas;
    public static float totaltime;
    void Start()
    {
        //verificar se é um nivel ou nao vendo na interface da scene se ha o tempo
        if (tempo)
        {
            // Throws if the time text is not a number.
            t = float.Parse(tempo.text);
        }
        //se for um nivel e o tempo for menor que 400 guarda-o 
        if (tempo && float.Parse(tempo.text) < 400)
        {
            // A starting value under 400 means the level was entered from another scene, so the
            // saved time replaces it.
            t = totaltime;
        }
        //guardar as moedas e pontos para a outra scene
        if (totalMoedas != null)
        {
            moeda.text = totalMoedas;
        }
        if(totalPontS != null)
        {
            pont.text = totalPontS;
        }
    }
    // Update is called once per frame
    void Update()
    {
        //vida inicial = 3
        if(vida < 1)
        {
            // Started every frame while lives are below 1, so the game-over load may be requested
            // more than once.
            StartCoroutine("Esperar");
        }
        if (tempo)
        {
            Timer();
        }
    }
    public void Timer()
    {
        t -= Time.deltaTime;
        // totaltime is the rounded value, so a level re-entered gets whole seconds only.
        tempo.text = Mathf.RoundToInt(t).ToString();
        totaltime = Mathf.RoundToInt(t);
    }
    //aumentar os pontos 
    public void Pontuacao(int numero)
    {
        string stringPonto;
        // The score is read back from the text, so that text must always hold a plain integer.
        int totalPontotemp = int.Parse(pont.text) + numero;
        stringPonto = totalPontotemp.ToString();
        // Pads to six digits: 150 becomes "000150". Padding stops at three zeros, so 50 becomes
        // "00050", and more than six digits are left as they are.
        int faltam = 6 - stringPonto.Length;
        switch (faltam)
        {
            case 1:
                stringPonto = "0" + stringPonto;
                break;
            case 2:
                stringPonto = "00" + stringPonto;
                break;
            case 3:
                stringPonto = "000" + stringPonto;
                break;
        }
        pont.text = stringPonto;
        totalPontS = pont.text;
    }
    public void Moedas()
    {
        string stringMoeda;
        int totalMoedatemp = int.Parse(moeda.text) + 1;
        // Pads to two digits: 7 becomes "07"; 100 and up are left as they are.
        int faltam = 2 - totalMoedatemp.ToString().Length;
        stringMoeda = totalMoedatemp.ToString();
        if (faltam == 1)
        {
            stringMoeda = "0" + stringMoeda;
        }
        moeda.text = stringMoeda;
        totalMoedas = stringMoeda;
    }
    public static void AddVida()
    {
        vida += 1;
    }
    /// <summary>
    /// Waits one second so the death can play out before the game-over scene.
    /// </summary>
    IEnumerator Esperar()
    {
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("GameOver");
    }
}
