/*
 * Converts objects to and from bytes with BinaryFormatter, from a byte array or a file. The file
 * methods put Application.persistentDataPath in front of the name unless told not to. Exceptions
 * are logged, not thrown, so a failed load returns null and a failed save is silent to the caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Debug = UnityEngine.Debug;

public static class FileManager
{
    public static T Deserialize<T>(byte[] data) where T : class
    {
        var formatter = new BinaryFormatter();
        var stream = new MemoryStream(data);
        // "as T" yields null if the stored object is not a T.
        var result = formatter.Deserialize(stream) as T;
        return result;
    }

    public static T LoadFromFile<T>(string filename, bool usePersistentDataPath = true) where T : class
    {
        if(usePersistentDataPath)
        {
            // Example: "save.dat" becomes persistentDataPath + "/save.dat".
            filename = Application.persistentDataPath + "/" + filename;
        }

        Debug.Log("Loading from file: " + filename);
        T data = null;
        FileStream file = null;
        try
        {
            var formatter = new BinaryFormatter();
            // FileMode.Open throws on a missing file, and data stays null.
            file = new FileStream(filename, FileMode.Open);
            data = formatter.Deserialize(file) as T;
        }
        catch (Exception e)
        {
            Debug.LogException(e);
            Debug.Log(e.StackTrace);
        }
        finally
        {
            // file is still null if opening threw.
            if (file != null)
            {
                file.Close();
            }
        }
        return data;
    }
    public static void SaveToFile<T>(T data, string filename, bool usePersistentDataPath = true) where T : class
    {
        if(usePersistentDataPath)
        {
            filename = Application.persistentDataPath + "/" + filename;
        }
        FileStream file = null;
        try
        {
            var formatter = new BinaryFormatter();
            // FileMode.Create overwrites any existing file.
            file = new FileStream(filename, FileMode.Create);
            formatter.Serialize(file, data);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
            Debug.Log(e.StackTrace);
        }
        finally
        {
            if (file != null)
            {
                file.Close();
            }
        }
    }
}
