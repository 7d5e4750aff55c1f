using UnityEngine;

public class SpawnStairs : MonoBehaviour
{

    public GameObject stairPrefab;
    public GameObject enemyPrefab;
    public Transform player;
    public Transform firstFloor; //references

    float y;
    float x; //data
    float startEnemyY;
    float eY;
    float eX;
    

    // Start is called before the first frame update
    void Start()
    {
        startEnemyY = 10; //used for the first spawn
        // Next stair height; each stair is one unit higher than the last.
        y = firstFloor.position.y + 1;//where I want the first floor to spawn
        eY = 5;
        x = 25;
    }
    void SpawnStair()
    {
        // Example: x starts at 25, so the first stair lands between 40 and 59 because the int
        // Range excludes 35.
        x += Random.Range(15, 35); //spawns stairs horizal, a distance apart from eachother
        // Stairs are destroyed after 30 seconds, so the ones left behind do not pile up.
        Destroy(Instantiate(stairPrefab, new Vector3(x, y, 0), Quaternion.identity),30); //spawn floor
        y += 1; //change the height

    }
    void SpawnEnemy()
    {
        // Placed 50 units ahead of the player at that moment, giving time to see the charge.
        eX = 50 + player.position.x; //positions the enemy ahead of the player, used to charge at the player
        // Spawns 5 above the threshold that triggered it; e.g. eY = 5 puts the first enemy at
        // height 10.
        Destroy(Instantiate(enemyPrefab, new Vector3(eX, eY + 5, 0), Quaternion.identity),30); //spawn enemy
        eY += 5;//increse the range where the enemy spawns
    }

    // Update is called once per frame
    void Update()
    {
        if (player == null) //destroyed when it dies
        {
            return;
        }
        // Each frame at most one stair spawns, staying one step above the player's current reach.
        if (player.position.y >= y - 1)//when the player reaches the stair
        {
            SpawnStair();
        }
        if (player.position.y >= eY) //when the player reaches the range
        {
            SpawnEnemy();
        }
           

    }

}
