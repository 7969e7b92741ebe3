/*
 * Swipe-thrown ball: while ready is true, Update reads the first touch, and a swipe held at least
 * 0.2 s that rises 200 or more pixels lowers the manager's ball count, saves it to PlayerPrefs and
 * sets directionChosen. FixedUpdate turns that flag into one impulse and starts the spin. Hitting
 * a MainCamera-tagged trigger returns the ball to PokeballPos, or hides it when none remain.
 * Hitting EnemyCollider freezes it and runs a 2.5 s coroutine that plays effects, calls
 * managerGame.Catched and resets the ball.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class PocketBall : MonoBehaviour
{
    /// <summary>
    /// Seconds the current touch has lasted, counted only while inTimeTouch is true.
    /// </summary>
    float timeTouch;
    public backgroundCamera bc;
    public moveCamera mc;
    public GameObject mainCamera;
    public bool directionChosen;
    bool inTimeTouch;
    public bool ready;
    public bool barra;
    public bool activa;
    bool rotateNow;
    private Rigidbody rb;
    public Transform PokeballPos;
    public Transform enemy;
    public GameObject boom;
    public Text consola;

    private Vector2 startPos;
    private Vector2 direction;
    public Vector3 pokePos;

    private ManagerGame managerGame;
    // Use this for initialization
    void Start () {
        activa = true;
        rb = gameObject.GetComponent<Rigidbody>();
        rb.useGravity = false;
        directionChosen = false;
        // Needs an object tagged "Code" that carries ManagerGame, or this lookup throws at start.
        managerGame = GameObject.FindGameObjectWithTag("Code").GetComponent<ManagerGame>();
        inTimeTouch = false;
        ready = false;
    }

    // Update is called once per frame
    void Update () {
        if (ready)
        {
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        directionChosen = false;
                        startPos = touch.position;
                        direction = Vector2.zero;
                        timeTouch = 0;
                        inTimeTouch = true;
                        break;
                    case TouchPhase.Moved:
                        // Measured from where the touch began, not from the last frame, so a drag
                        // from y 300 to y 650 gives y 350.
                        direction = touch.position - startPos;
                        break;
                    case TouchPhase.Ended:
                        // A 0.3 s swipe rising 250 pixels throws. A faster or shorter one is
                        // ignored and the ball stays ready.
                        if ((timeTouch >= .2f && direction.y >= 200))
                        {
                            inTimeTouch = false;
                            directionChosen = true;
                            managerGame.pokeballCount--;
                            PlayerPrefs.SetInt("PocketBall", managerGame.pokeballCount);
                            ready = false;
                        }
                        break;
                }
            }
        }

        // Jump throws even when ready is false and leaves the ball count unchanged. barra selects
        // the fixed-force branch below.
        if (Input.GetButtonDown("Jump"))
        {
            barra = true;
            directionChosen = true;
        }

        if (inTimeTouch == true)
            timeTouch += Time.deltaTime;

        if (rotateNow == true)
            gameObject.transform.Rotate(Vector3.right * Random.Range(0f, 15f));
    }
    private void FixedUpdate()
    {
        if (directionChosen == true)
        {
            rb.useGravity = true;
            rb.isKinematic = false;
            if (barra == true)
                rb.AddRelativeForce(direction.x*0.01f,Random.Range(12f,18f), 8, ForceMode.Impulse);
            else
                rb.AddRelativeForce(direction.x*0.01f,direction.y*0.02f,Mathf.Abs(gameObject.transform.position.z - enemy.transform.position.z)*2.5f, ForceMode.Impulse);
            // Cleared at once so the impulse is applied only once per throw.
            directionChosen = false;
            rotateNow = true;
        }

    }
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("MainCamera"))
        {
            
            rb.useGravity = false;
            rb.isKinematic = true;
            rotateNow = false;
            barra = false;
            // The count was already lowered at the throw, so at zero the morePocketBall component
            // is enabled and the ball is deactivated.
            if(managerGame.pokeballCount > 0)
            { 
                gameObject.transform.position = PokeballPos.position;
                gameObject.transform.rotation = PokeballPos.rotation;
            }
            else
            {
                managerGame.morePocketBall.enabled = true;
                gameObject.transform.position = PokeballPos.position;
                gameObject.transform.rotation = PokeballPos.rotation;
                gameObject.SetActive(false);
            }
        }

        if (col.gameObject.CompareTag("EnemyCollider"))
            {
            activa = false;
            barra = false;
            // Stores where the ball was when it hit.
            pokePos = gameObject.transform.position;
            rb.useGravity = false;
            rb.isKinematic = true;
            rotateNow = false;
            mc.touched = true;
            gameObject.transform.rotation = PokeballPos.rotation;
            StartCoroutine(Catched());
        }
    }
    IEnumerator Catched()
    {
        gameObject.GetComponent<Animation>().Play();
        GameObject g = Instantiate(boom, gameObject.transform.position, Quaternion.identity);
        g.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        activa = false;
        gameObject.GetComponent<AudioSource>().Play();
        managerGame.inAnim = true;
        // inAnim stays true for these 2.5 s, until Catched has run.
        yield return new WaitForSeconds(2.5f);
        managerGame.Catched();
        managerGame.inAnim = false;
        Destroy(g.gameObject);
        gameObject.transform.position = PokeballPos.position;
        gameObject.transform.rotation = PokeballPos.rotation;
        mc.touched = false;
        activa = true;
        yield return 0;

    }
}
