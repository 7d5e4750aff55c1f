using UnityEngine;

public class Enemy : MonoBehaviour
{
    /// <summary>
    /// Static and shared by every enemy, so the speed-up in Player reaches all of them at once.
    /// </summary>
    public static float speed;
    Vector3 movement;
    public ParticleSystem playerDeath;
    public AudioSource deathSound;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void FixedUpdate()
    {
        movement = new Vector3(-1, 0, 0);
        transform.position += movement * speed * Time.deltaTime; //move

    }
    /// <summary>
    /// Same kill sequence as collision.cs; the static flags drive the death screen and the save.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Player.dead = true;
            Cam.isDead = true;
            deathSound.Play();
            Instantiate(playerDeath, other.gameObject.transform.position, Quaternion.identity); //player death effect
            Destroy(other.gameObject); //destroy player

        }
    }
}
