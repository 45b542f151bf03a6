/*
 * Keeps one GameData for the session, creates it in Awake stamped with this device's identifier,
 * then fills it from the XML save file through XmlSaver. A loaded copy replaces the defaults only
 * when its stored device identifier matches. When no file exists, the defaults are written at once
 * so later loads find one. Save serializes the whole object and overwrites the same file.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;

public class GameDataManager : MonoBehaviour
{
    public GameData gameData;
    string datFileName = "tankyWarData.dat";
    XmlSaver xsaver = new XmlSaver();

    public void Awake()
    {
        gameData = new GameData();
		gameData.deviceid = SystemInfo.deviceUniqueIdentifier;
        Load();
    }

    public void Save()
    {
        string filePath = GetDataPath() + "/" + datFileName;
        string xmlStr = xsaver.SerializeObject(gameData, typeof(GameData));
        xsaver.CreateXML(filePath, xmlStr);
    }

    public void Load()
    {
        string filePath = GetDataPath() + "/" + datFileName;
        if (xsaver.hasFile(filePath))
        {
            string loadStr = xsaver.LoadXML(filePath);
            GameData tempGameData = xsaver.DeserializeObject(loadStr, typeof(GameData)) as GameData;
			// A file written on another device is ignored, and the defaults stay in memory until
			// the next Save overwrites it.
			if(tempGameData.deviceid == gameData.deviceid)
	            gameData = tempGameData;
        }
        else if(gameData != null)
        {
            //save file if there isn't.
            Save();
        }
    }
    
    static string GetDataPath()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Trims five characters and then the last path segment from dataPath before adding
            // Documents, e.g. "/a/b/App.app/Data" becomes "/a/b/App.app", then "/a/b", then
            // "/a/b/Documents".
            string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            path = path.Substring(0, path.LastIndexOf('/'));
            return path + "/Documents";
        }

        return Application.persistentDataPath;
    }
}
