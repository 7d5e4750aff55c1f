/*
 * Builds the two scenes in code for Host: Register maps each name to a builder that Host.Frame
 * runs once a load takes effect. The menu holds a single Menu object. Level creates the floor, the
 * player, the camera, the stair and enemy prefabs, the spawner and the high-score object, and sets
 * their fields. The stair and enemy prefabs share one DeathEffect particle prefab, and the spawner
 * receives both prefabs to copy.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes "menu" and "lvl1", built in code and wired as the editor would.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.scenes["menu"] = () => new GameObject("Menu").AddComponent<Menu>();
        Host.scenes["lvl1"] = Level;
    }

    static void Level()
    {
        ParticleSystem death = Prefab("DeathEffect", "Untagged").AddComponent<ParticleSystem>();

        GameObject floor = new GameObject("Floor") { tag = "Floor" };
        floor.transform.position = new Vector3(0, -1, 0);
        floor.AddComponent<Collider2D>();

        GameObject player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(0, 0, 0); //standing on the first floor
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        Player p = player.AddComponent<Player>();
        p.speed = 5;
        p.jumpForce = 10;
        p.Trail = player.AddComponent<ParticleSystem>();
        p.textScore = new GameObject("Score").AddComponent<Text>();

        Cam cam = new GameObject("Camera").AddComponent<Cam>();
        // The camera starts 10 units behind the player at the origin, and the tests expect that
        // offset to be kept as the player moves.
        cam.transform.position = new Vector3(0, 0, -10);
        cam.player = player;
        cam.DeathScreen = new GameObject("DeathScreen");
        cam.DeathScreen.SetActive(false);

        // Stairs carry the Floor tag, the same tag as the ground object.
        GameObject stair = Prefab("Stair", "Floor");
        stair.AddComponent<Collider2D>();
        collision hazard = stair.AddComponent<collision>();
        hazard.playerDeath = death;
        hazard.deathSound = stair.AddComponent<AudioSource>();

        Enemy enemy = Prefab("Enemy", "Untagged").AddComponent<Enemy>();
        enemy.gameObject.AddComponent<Collider2D>();
        enemy.playerDeath = death;
        enemy.deathSound = enemy.gameObject.AddComponent<AudioSource>();

        SpawnStairs spawn = new GameObject("Spawner").AddComponent<SpawnStairs>();
        spawn.player = player.transform;
        spawn.firstFloor = floor.transform;
        spawn.stairPrefab = stair;
        spawn.enemyPrefab = enemy.gameObject;

        HighScore best = new GameObject("HighScore").AddComponent<HighScore>();
        best.dataManager = best.gameObject.AddComponent<DataManager>();
        best.hScore = new GameObject("BestText").AddComponent<Text>();
    }

    // Prefabs stay out of the scene until they are instantiated.
    static GameObject Prefab(string name, string tag)
    {
        GameObject prefab = new GameObject(name) { tag = tag };
        // The GameObject constructor adds every new object to Host.objects, so removing it here
        // keeps Start and the updates from running on the prefab and keeps FindObjectOfType from
        // returning it.
        Host.objects.Remove(prefab);
        return prefab;
    }
}
