/*
 * Checks the game scripts against the Unity stub with xUnit. The constructor runs before every
 * test: it registers the scenes, points persistentDataPath at a new random folder, clears input
 * and the running objects, and loads lvl1 through two frames. Each test then moves objects, sets
 * keys or sends collisions and triggers through Host, plays frames of 0.02 s, and asserts on
 * positions, speeds, texts and the scripts' static fields.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The scripts share statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        Scenes.Register();
        // A new folder per test keeps a save written in one test from being read in the next, and
        // two tests depend on what save.txt holds.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Input.held.Clear();
        Input.down.Clear();
        Host.objects.Clear(); //the last test's scene goes before it can save to the new folder
        Load("lvl1");
    }

    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Frames(2);
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Host.Frame();
        }
    }

    static Player player { get { return Object.FindObjectOfType<Player>(); } }

    static GameObject Find(string name) { return Host.objects.FirstOrDefault(o => o.name == name); }

    static Enemy NewEnemy()
    {
        GameObject prefab = Object.FindObjectOfType<SpawnStairs>().enemyPrefab;
        // The copy starts at x 20 on the player's row, 20 units to the right of the player's start
        // at the origin.
        return Object.Instantiate(prefab, new Vector3(20, 0, 0), Quaternion.identity).GetComponent<Enemy>();
    }

    static void AssertKilled(Vector3 at, AudioSource sound)
    {
        Assert.True(Player.dead && Cam.isDead && sound.isPlaying);
        Assert.Null(player);
        Vector3 effect = Find("DeathEffect").transform.position;
        Assert.Equal((at.x, at.y), (effect.x, effect.y));
        Host.Frame(); //the scene goes on without it
    }

    [Fact]
    public void MenuPlayLoadsTheLevel()
    {
        Load("menu");
        Object.FindObjectOfType<Menu>().Play();
        Host.Frame();
        Assert.Equal("lvl1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PlayerRunsAndJumpsWhileGroundedOnlyByTheFloor()
    {
        Player p = player;
        GameObject wall = new GameObject("Wall");
        float x = p.transform.position.x;
        Input.held.Add(KeyCode.Space);
        Host.Collide(p.gameObject, wall);
        Host.Frame();
        // One frame at speed 5 moves x by 5 × 0.02 = 0.1, while Space gives no jump, since the
        // only contact is the wall.
        Assert.Equal((x + 5 * 0.02f, 0f), (p.transform.position.x, p.GetComponent<Rigidbody2D>().velocity.y));
        Host.Collide(p.gameObject, Find("Floor"));
        Host.Collide(p.gameObject, wall, false);
        Assert.True(p.isGrounded && p.Trail.isPlaying);
        Input.held.Clear();
        Input.held.Add(KeyCode.Mouse0);
        Host.Frame();
        // One grounded frame with Mouse0 held gives a vertical velocity of 10 × 0.02 = 0.2.
        Assert.Equal(10 * 0.02f, p.GetComponent<Rigidbody2D>().velocity.y, 4);
        Host.Collide(p.gameObject, Find("Floor"), false);
        Assert.False(p.isGrounded || p.Trail.isPlaying);
    }

    [Fact]
    public void ScoreKeepsTheBestHeightAndSpeedsUpPastEachStep()
    {
        Player p = player;
        p.transform.position = new Vector3(0, 5.4f, 0);
        Host.Frame();
        // A height of 5.4 shows a score of 5 and raises both speeds from 5 to 6.
        Assert.Equal(("5", 6f, 6f), (p.textScore.text, p.speed, Enemy.speed));
        p.transform.position = new Vector3(0, 10.3f, 0);
        Host.Frame();
        p.transform.position = new Vector3(0, 2, 0);
        Host.Frame();
        // Falling back to 2 keeps the text at 10 and Player.Score at the best height, 10.3, with
        // the speed still 6.
        Assert.Equal(("10", 6f, 10.3f), (p.textScore.text, p.speed, Player.Score));
        p.transform.position = new Vector3(0, 10.5f, 0);
        Host.Frame();
        Assert.Equal((7f, 7f), (p.speed, Enemy.speed));
    }

    [Fact]
    public void SpeedUpsOutlastNewEnemiesAndARestartBeginsThemAt5()
    {
        player.transform.position = new Vector3(0, 5.4f, 0);
        Frames(2);
        Assert.NotNull(Find("Enemy"));
        // Enemy.speed is static, so the spawned enemy shares the raised value; after Restart and
        // two frames it is back at 5.
        Assert.Equal(6, Enemy.speed);
        Object.FindObjectOfType<Cam>().Restart();
        Frames(2);
        Assert.Equal(5, Enemy.speed);
    }

    [Fact]
    public void CameraKeepsItsStartingOffset()
    {
        Transform cam = Object.FindObjectOfType<Cam>().transform;
        player.transform.position = new Vector3(7, 3, 0);
        Host.Frame();
        Vector3 offset = cam.position - player.transform.position;
        Assert.Equal((0f, 0f, -10f), (offset.x, offset.y, offset.z));
    }

    [Fact]
    public void RestartGivesAFreshRunAndEscapeOrMenuOpenTheMenu()
    {
        player.transform.position = new Vector3(0, 8, 0);
        Host.Trigger(Find("Stair"), player.gameObject);
        Host.Frame();
        Input.down.Add(KeyCode.R);
        Frames(2);
        // R is pressed after the death frame; of the two frames, the first applies the reload and
        // the second starts the new run.
        Assert.Equal((0f, false, false), (Player.Score, Player.dead, Object.FindObjectOfType<Cam>().DeathScreen.activeSelf));
        Object.FindObjectOfType<Cam>().Menu();
        Host.Frame();
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        Load("lvl1");
        Input.held.Add(KeyCode.Escape);
        Host.Frame();
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DeathScreenIsShownWhileIsDead()
    {
        GameObject screen = Object.FindObjectOfType<Cam>().DeathScreen;
        Cam.isDead = true;
        Host.Frame();
        Assert.True(screen.activeSelf);
        Cam.isDead = false;
        Host.Frame();
        Assert.False(screen.activeSelf);
    }

    [Fact]
    public void EnemyChargesAndKillsThePlayer()
    {
        Enemy enemy = NewEnemy();
        Frames(2);
        // Two frames at 5 × 0.02 each take x from 20 to 19.8.
        Assert.Equal(20 - 2 * 5 * 0.02f, enemy.transform.position.x, 4);
        Vector3 at = player.transform.position;
        Host.Trigger(player.gameObject, enemy.gameObject);
        AssertKilled(at, enemy.deathSound);
    }

    [Fact]
    public void StairHazardKillsThePlayer()
    {
        Vector3 at = player.transform.position;
        GameObject stair = Find("Stair");
        Host.Trigger(stair, player.gameObject);
        AssertKilled(at, stair.GetComponent<collision>().deathSound);
    }

    [Fact]
    public void EnemiesAndHazardsIgnoreAllButThePlayer()
    {
        Host.Trigger(Find("Stair"), NewEnemy().gameObject);
        Assert.False(Player.dead || Cam.isDead);
        Assert.NotNull(player);
        Assert.Null(Find("DeathEffect"));
    }

    [Fact]
    public void StairsAndEnemiesSpawnAheadAndGoAfter30Seconds()
    {
        Host.Frame();
        Vector3[] stairs = Host.objects.Where(o => o.name == "Stair").Select(o => o.transform.position).ToArray();
        Assert.Equal(new float[] { 0, 1 }, stairs.Select(s => s.y));
        // InRange includes both ends, so the second stair is 15 to 34 units to the right of the
        // first.
        Assert.InRange(stairs[1].x - stairs[0].x, 15, 34);
        player.transform.position = new Vector3(3, 5, 0);
        Host.Frame();
        Vector3 enemy = Find("Enemy").transform.position;
        Assert.Equal((53.1f, 10f), (enemy.x, enemy.y));
        // 1400 frames of 0.02 s are 28 s, and the 150 more below bring it to 31 s, past the 30 s
        // in the test's name.
        Frames(1400);
        Assert.NotNull(Find("Enemy"));
        Frames(150);
        Assert.Null(Find("Enemy") ?? Find("Stair"));
    }

    [Fact]
    public void BestHeightLoadsFollowsTheScoreUpwardAndIsSavedOnDeath()
    {
        // The reload after writing this save must show 12 as the best height.
        File.WriteAllText(Application.persistentDataPath + "/save.txt", "{\"score\":12}");
        Load("lvl1");
        HighScore best = Object.FindObjectOfType<HighScore>();
        Assert.Equal("12", best.hScore.text);
        player.transform.position = new Vector3(0, 20, 0);
        Host.Frame();
        Assert.Equal("20", best.hScore.text);
        Host.Trigger(Find("Stair"), player.gameObject);
        // The death gets one frame before the reload, and the new lvl1 must then show 20.
        Host.Frame();
        Load("lvl1");
        Assert.Equal("20", Object.FindObjectOfType<HighScore>().hScore.text);
    }

    [Fact]
    public void WithNoSaveTheBestHeightIsZeroAndTheMissingFileIsLogged()
    {
        StringWriter log = new StringWriter();
        // Console output is captured, since the stub's Debug.LogWarning writes there.
        System.Console.SetOut(log);
        Load("lvl1");
        Assert.Equal("0", Object.FindObjectOfType<HighScore>().hScore.text);
        Assert.Contains("File not Found!", log.ToString());
    }
}
