/*
 * Drives one scripted run of the game through Host. It registers the scenes, presses Play in the
 * menu, holds Space on the floor, then plays frames until an enemy reaches the player's x,
 * printing each speed change. Finally it triggers the death, restarts with R and leaves with
 * Escape. Time advances only by Host.Frame, called directly or through Load and Frames.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

// The host's part: loads "menu", then plays one run, giving the keys and the contacts and printing
// what the game shows.
Scenes.Register();
Load("menu");
Object.FindObjectOfType<Menu>().Play();
Console.Write("Play -> ");
// Play only requests the load; Load(null) plays the two frames that apply it and start lvl1.
Load(null);
Player player = Object.FindObjectOfType<Player>();
GameObject floor = Host.objects.First(o => o.name == "Floor");
Host.Collide(player.gameObject, floor);
Input.held.Add(KeyCode.Space);
// 25 frames of 0.02 s are half a second of game time.
Frames(25);
Host.Collide(player.gameObject, floor, false);
Input.held.Clear();
Console.WriteLine("Space held on the floor: climbing at " + player.GetComponent<Rigidbody2D>().velocity.y.ToString("0") + " units/s");

float speed = player.speed;
Enemy enemy = null;
while (enemy == null || enemy.transform.position.x > player.transform.position.x)
{
    Host.Frame();
    if (player.speed != speed)
    {
        speed = player.speed;
        Console.WriteLine("score " + player.textScore.text + ": speed " + speed + ", enemy speed " + Enemy.speed
            + ", stairs " + Host.objects.Count(o => o.name == "Stair") + ", enemies " + Host.objects.Count(o => o.name == "Enemy"));
    }
    // The first enemy found is kept, so the loop follows that one enemy.
    enemy = enemy ?? Object.FindObjectOfType<Enemy>();
}
Host.Trigger(enemy.gameObject, player.gameObject);
Host.Frame();
Console.WriteLine("an enemy reaches the player: dead " + Player.dead + ", death screen " + Object.FindObjectOfType<Cam>().DeathScreen.activeSelf
    + ", saved " + System.IO.File.ReadAllText(Application.persistentDataPath + "/save.txt"));
// R stays in the down set for one frame only, since Host.Frame clears that set at its end.
Input.down.Add(KeyCode.R);
Console.Write("R -> ");
Load(null);
Console.WriteLine("  score " + Player.Score + ", dead " + Player.dead + ", death screen " + Object.FindObjectOfType<Cam>().DeathScreen.activeSelf);
Input.held.Add(KeyCode.Escape);
Console.Write("Escape -> ");
Load(null);

// Plays the frame in which a scene load takes effect and the first frame of the new scene.
void Load(string scene)
{
    if (scene != null)
    {
        SceneManager.LoadScene(scene);
    }
    Frames(2);
    HighScore best = Object.FindObjectOfType<HighScore>();
    Console.WriteLine("scene " + SceneManager.GetActiveScene().name + (best == null ? "" : ", best height " + best.hScore.text));
}

void Frames(int n)
{
    for (int i = 0; i < n; i++)
    {
        Host.Frame();
    }
}
