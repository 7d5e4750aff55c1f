using UnityEngine;

public class collision : MonoBehaviour
{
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
     /// <summary>
     /// Kills the player on contact with the object this is attached to, using the same flags and
     /// effects as Enemy.
     /// </summary>
     void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Player.dead = true;
            Cam.isDead = true;
            deathSound.Play();
            Instantiate(playerDeath, other.gameObject.transform.position, Quaternion.identity);
            Destroy(other.gameObject); //destroy player if plaer collides with stair

        }
    }
}
