/*
 * Saves and loads a PlayerData object as JSON in a file under Unity's persistent data path; Load
 * replaces data with a new object before overwriting its fields from the file's text.
 */
using System.IO;
using UnityEngine;

public class DataManager : MonoBehaviour
{
    string file = "save.txt";
    public PlayerData data;
    public void Save()
    {
        string json = JsonUtility.ToJson(data);
        WriteToFile(file, json);


    }
    public void Load()
    {
        data = new PlayerData();
        JsonUtility.FromJsonOverwrite(ReadFromFile(file), data);


    }

    #region Private Methods
   private void WriteToFile(string fileName, string json)
    {
        string path = GetFilePath(fileName);
        // FileMode.Create truncates any existing save, so each Save replaces the whole file;
        // disposing the writer also closes this stream.
        FileStream fileStream = new FileStream(path, FileMode.Create);
        using (StreamWriter writer = new StreamWriter(fileStream))
        {
            writer.Write(json);
        }
        
    }
   private string ReadFromFile(string fileName)
    {

        string path = GetFilePath(fileName);
        if (File.Exists(path))
        {
            using (StreamReader reader = new StreamReader(path))
            {
                return reader.ReadToEnd();
            }
        }
        else
        {
            Debug.LogWarning("File not Found!");
            // Returns an empty string instead of throwing when no save exists yet.
            return "";
        }
        

    }

    private string GetFilePath(string fileName)
    {
        return Application.persistentDataPath + "/" + fileName;
    }
    #endregion
}
