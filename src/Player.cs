using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Static so Enemy, collision and HighScore can set or read it without a reference.
    /// </summary>
    public static bool dead; //Used to see if the player is dead or not

    public float speed;
    public float jumpForce;//Data
    public bool isGrounded;
    public ParticleSystem Trail;
    Rigidbody2D rb2d; //references
    Vector3 movement; //player movement

    /// <summary>
    /// Static so HighScore reads it directly; reset in Start because statics outlive a scene
    /// reload.
    /// </summary>
    public static float Score;//score the player has
    public Text textScore; //text to show the score (in-game)

    /// <summary>
    /// Score at the last speed-up; starts at 0, so the first step comes once Score passes 5.
    /// </summary>
    float lastSpeedUp; //used to speedup the player
    // Start is called before the first frame update
    void Start()
    {
        Score = 0; //sets score a 0
        dead = false; //shows the player is alive
        Enemy.speed = 5; //enemies start each run at 5
        rb2d = GetComponent<Rigidbody2D>(); //sets the rb2d reference

    }
    void FixedUpdate()
    {
        movement = new Vector3(1, 0, 0); //player movement (to the right)
        transform.position += movement * speed * Time.deltaTime;

        //When space or the left mouse button is held
        if (Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.Mouse0))
        {
            if (isGrounded)
            {
                // Force is added on every physics step while the key is held and the player is
                // grounded, so jump height depends on how long contact lasts.
                rb2d.AddForce(new Vector2(0,1) *jumpForce * Time.deltaTime); //jump
            }

        }
    }


    // Update is called once per frame
    void Update()
    {
        //When the player has reached a new height, change score
        if (Score < transform.position.y)
        {
            Score = transform.position.y; 
        }
        textScore.text = Score.ToString("0"); //change text to score
        // Example: lastSpeedUp = 0, Score reaches 5.1, speed goes up by 1 and lastSpeedUp becomes 5.1,
        // so the next step needs Score above 10.1.
        if (Score > lastSpeedUp + 5) //speed the player up every 5 points
        {
            speed += 1; 
            Enemy.speed += 1; //speed up the enemy (charge)
            lastSpeedUp = Score; //set the score to Score
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "Floor" ) //floor tag
        {
            Trail.Play(); //shows the trail
            // Grounded only on objects tagged Floor; any other contact leaves the flag unchanged.
            isGrounded = true; //if the player hits the ground
        }

    }
    void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.tag == "Floor")
        {
            Trail.Stop(); //hides the trail
            isGrounded = false; //if the player exits the ground
        }

    }
}
