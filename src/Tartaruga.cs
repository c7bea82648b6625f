/*
 * Drives a turtle enemy that waits until a hero comes within 3 units, then walks. It turns back
 * when its forward ray hits anything but another turtle, and it kills the small hero it runs into.
 * A Player touching its trigger turns it into a sliding shell. The invincible form or a fireball
 * flips it over and destroys it a second later.
 */
using UnityEngine;

public class Tartaruga : MonoBehaviour
{
    public float angulo;
    public float distMax;
    public float v;
    public float vCasco;
    private Animator animacao;
    public bool modoCasco;
    public bool andar;
    public bool a;
    int count;

    private BoxCollider2D box;
    public GameObject player;
    public GameObject marioImune;
    private Mario mario;
    public AudioSource chute;

    private Rigidbody2D rgb2D;
    public Vector2 forcaR;
    // Start is called before the first frame update
    void Start()
    {
        animacao = transform.GetComponent<Animator>();
        box = transform.GetComponent<BoxCollider2D>();
        mario = FindObjectOfType<Mario>();
        rgb2D = transform.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Looked up every frame because powerups swap the hero object for another kind.
        mario = FindObjectOfType<Mario>();
        if (GameObject.FindGameObjectWithTag("Player"))
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }

        if (GameObject.FindGameObjectWithTag("MarioImune"))
        {
            marioImune = GameObject.FindGameObjectWithTag("MarioImune");
        }

        // a is never reset, so once a hero has come within 3 units the turtle keeps moving after
        // the hero leaves.
        if (player && Vector2.Distance(player.transform.position, transform.position) < 3f)
        {
            a = true;
        }
        if (marioImune && Vector2.Distance(marioImune.transform.position, transform.position) < 3f)
        {
            a = true;
        }

        animacao.SetBool("Casco", modoCasco);

        RaycastHit2D ray = Physics2D.Raycast(transform.position, transform.right, distMax);
        // This acts on the small hero only; the other forms are not hurt by the ray.
        if (ray && ray.collider.gameObject.tag.Equals("Player") && mario && mario.morto == false)
        {
            // A resting shell does no harm; only a moving shell or a walking turtle kills the
            // small hero.
            if (modoCasco && andar == true)
            {
                mario.Morto();
            }
            else if (!modoCasco && mario.morto == false)
            {
                mario.Morto();
            }
        }
        // Any ray hit except another turtle, including walls and the hero, toggles the heading
        // between 0 and 180. Other angle values are left as they are.
        if (ray && ray.collider.gameObject.tag.Equals("Tartaruga") == false)
        {
            Debug.DrawLine(transform.position, ray.transform.position, Color.red);
            if (angulo == 0)
            {
                angulo = 180;
            }
            else if (angulo == 180)
            {
                angulo = 0;
            }
        }

        if (!modoCasco && a == true)
        {

            // The step runs before the new angle is applied, so a reversal shows on the next
            // frame's step.
            transform.Translate(Vector2.right * v * Time.deltaTime);
            transform.eulerAngles = new Vector2(0, angulo);
        }
        else if (modoCasco && andar == true && a == true)
        {
            transform.Translate(Vector2.right * vCasco * Time.deltaTime);
            transform.eulerAngles = new Vector2(0, angulo);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            count++;
            // The first touch makes a shell, and the next check also sets andar, so the shell
            // starts sliding at once.
            if (count == 1 && (!mario || mario.morto == false))
            {
                chute.Play();
                modoCasco = true;
                box.size = new Vector2(0.16f, 0.09253514f);
                box.offset = new Vector2(0, -0.004851462f);

            }
            if (count >= 1)
            {
                andar = true;
            }
        }

    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag.Equals("MarioImune"))
        {
            MortoImune();
        }

        if (col.gameObject.tag.Equals("Fireball"))
        {
            // A mostly sideways contact sets the push to -20 or 20 across and 80 up. Any other
            // contact keeps the previous forcaR.
            if (col.contacts[0].normal.x < -0.9)
            {
                forcaR = new Vector2(-20, 80);
            }
            else if (col.contacts[0].normal.x > 0.9)
            {
                forcaR = new Vector2(20, 80);
            }
            MortoImune();
            chute.Play();
        }
    }
    public void MortoImune()
    {
        box.size = new Vector2(0.16f, 0.1208061f);
        box.offset = new Vector2(0, -0.01897975f);
        modoCasco = true;
        // The negative Y scale turns the turtle upside down. With its collider made a trigger, it
        // falls through the level before it is destroyed after one second.
        transform.localScale = new Vector2(transform.localScale.x, -0.8284302f);
        rgb2D.AddRelativeForce(forcaR);
        box.isTrigger = true;
        Destroy(gameObject, 1f);
    }
}
