/*
 * Writes GameData to a single binary file in Application.persistentDataPath and reads it back.
 * Save overwrites the file each time. Load returns null when no file exists and otherwise
 * deserializes through SaveDataBinder.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
 
public class SaveLoad : MonoBehaviour
{
    /// <summary>
    /// Limits deserialization to GameData, EpisodeData and EpisodeData[]. Any other type name in
    /// the file makes BindToType throw SerializationException, which Load does not catch.
    /// </summary>
    private sealed class SaveDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if(typeName == typeof(GamePlay.GameData).FullName)
                return typeof(GamePlay.GameData);
            if(typeName == typeof(GamePlay.EpisodeData).FullName)
                return typeof(GamePlay.EpisodeData);
            if(typeName == typeof(GamePlay.EpisodeData[]).FullName)
                return typeof(GamePlay.EpisodeData[]);
            throw new SerializationException("Unexpected type in save data: " + typeName);
        }
    }
 
    void Start ()
    {
    }
 
    public static void Save (object obj)
    {
		BinaryFormatter binaryFormatter = new BinaryFormatter ();
		using FileStream file = File.Create (Application.persistentDataPath + "/changingLanes2.dat");
		binaryFormatter.Serialize (file, obj);
		Debug.Log ("Saving data to: " + Application.persistentDataPath + "/changingLanes2.dat");
				
		file.Close ();
    }
    
    public static object Load ()
    {
		if (File.Exists (Application.persistentDataPath + "/changingLanes2.dat"))
		{
            BinaryFormatter binaryFormatter = new BinaryFormatter ();
            binaryFormatter.Binder = new SaveDataBinder ();
            using FileStream file = File.Open (Application.persistentDataPath + "/changingLanes2.dat", FileMode.Open);
            object obj = binaryFormatter.Deserialize (file);
            file.Close ();
            
            return obj;
        }
        
        return null;
    }
}
