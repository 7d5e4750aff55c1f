/*
 * Follows the player at the offset captured in Start, restarts the scene or returns to the menu on
 * key presses, and shows the death screen whenever the static isDead flag is true, which the enemy
 * and stair hazard scripts set on a fatal hit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cam : MonoBehaviour
{
    public GameObject player;
    Vector3 offset;
    public static bool isDead;
    public GameObject DeathScreen;

    void Start()
    {
       
        // A static flag survives a scene reload, so it is reset here or the death screen would
        // stay up after Restart.
        isDead = false; 
        //set camera to player's location, taking into account offset
        offset = transform.position - player.transform.position; 

    }
    private void LateUpdate()
    {

        //move camera every frame
        if (player != null)
        {
            transform.position = player.transform.position + offset;
        }

    }

    // Update is called once per frame
    void Update()
    {
        
        if (Input.GetKeyDown(KeyCode.R)) //restart
        {

            Restart();
        }
        if(Input.GetKey(KeyCode.Escape))// escape menu
        {
            SceneManager.LoadScene("menu");

        }
        if (isDead)
        {
            DeathScreen.SetActive(true);
        }
            else
        {
            DeathScreen.SetActive(false);
        }
       

    }
    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    }
    public void Menu()
    {
        SceneManager.LoadScene("menu");

    }
       

}
