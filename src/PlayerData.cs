/*
 * Serializable so JsonUtility can write and read its public score field.
 */
using UnityEngine;
[System.Serializable]
public class PlayerData
{
    public float score;

}
