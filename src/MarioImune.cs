/*
 * Runs the small hero's ten-second invincible form, with the same arrow-key walking, ground ray
 * and jump as the small hero. The background music is swapped for the star track while it lasts.
 * When TempoImune ends, it restores the music, spawns the mario prefab at the current position and
 * destroys itself. This form has no screen-edge limit and no pickup handling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MarioImune : MonoBehaviour
{
    public Animator animacao;
    public float velocida;
    public float forcapulo;
    public float distMax;
    public float distMax2;
    public bool morto;
    public GameObject mario;
    public AudioSource pulo;
    public Rigidbody2D rgb2D;

    public bool descer;
    private CameraSegue camera;
    // Start is called before the first frame update
    void Start()
    {
        camera = FindObjectOfType<CameraSegue>();
        animacao = transform.GetComponent<Animator>();
        // The body is fetched here, so any Rigidbody2D set in the Inspector is replaced by the one
        // on this object.
        rgb2D = transform.GetComponent<Rigidbody2D>();
        StartCoroutine("TempoImune");
        camera.fundo.Stop();
        camera.star.Play();

    }

    // Update is called once per frame
    void Update()
    {

        animacao.SetBool("Nochao", noChao());
        animacao.SetBool("Andar", false);

        descer = false;

        RaycastHit2D ray = Physics2D.Raycast(transform.position, transform.right, distMax2);
        if (morto == false)
        {
            if (Input.GetKey(KeyCode.RightArrow))
            {
                transform.eulerAngles = new Vector2(0, 0);
                if (!ray)
                {
                    transform.Translate(Vector2.right * (velocida * Time.deltaTime));
                }
                animacao.SetBool("Andar", true);

            }
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                // A 180 degree Y turn makes Translate along local right move the hero left, as in
                // the small form.
                transform.eulerAngles = new Vector2(0, 180);
                if (!ray)
                {
                    transform.Translate(Vector2.right * (velocida * Time.deltaTime));
                }
                animacao.SetBool("Andar", true);
            }

            if (noChao())
            {
                if (Input.GetKey(KeyCode.DownArrow))
                {
                    descer = true;
                }
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    pulo.Play();
                    Pular();
                }
            }
        }
    }




    public bool noChao()
    {
        RaycastHit2D ray = Physics2D.Raycast(transform.position, -transform.up, distMax);
        // noChao is false while morto is set, which blocks jumping.
        if (ray && morto == false)
        {
            Debug.DrawLine(transform.position, ray.transform.position, Color.red);
            return true;

        }
        return false;
    }
    public void Pular()
    {
        animacao.SetBool("Nochao", noChao());
        rgb2D.AddForce(transform.up * forcapulo);
    }
    IEnumerator TempoImune()
    {
        // The swap comes after ten seconds no matter what the hero is doing, even mid-jump.
        yield return new WaitForSeconds(10);
        camera.fundo.Play();
        camera.star.Stop();
        Instantiate(mario, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
