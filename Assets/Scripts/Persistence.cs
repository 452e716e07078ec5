/*
 * Keeps one instance of the player's progress alive across scene loads and mirrors it to a JSON
 * file. Awake makes the first instance the static persistence reference and marks it
 * DontDestroyOnLoad. Start then calls Load, which copies the saved fields from gameSave.dat under
 * the persistent data path back onto the instance and passes the rating flag to RateInit on
 * GameManager. Save does the reverse through the nested PlayerData class, and runs on each frame
 * the F key is held.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using System.IO;

public class Persistence : MonoBehaviour
{
    public static Persistence persistence;

    public int cubeCurrency;

    /// <summary>
    /// One slot per level, 45 in all. Load replaces both arrays with the ones read from the file,
    /// so after that their length follows the save, not this initializer.
    /// </summary>
    public bool[] levelscompleted = new bool[45];
    public int[] levelstars = new int[45];
    
    /// <summary>
    /// These starting counts and the levels below hold only until Load finds a save file, which
    /// overwrites them.
    /// </summary>
    public int SlowMoAm = 3;
    public int LightsAm = 3;
    public int MagnetAm = 3;

    public int SlowMoLevel = 1;
    public int LightsLevel = 1;
    public int MagnetLevel = 1;

    public bool canAskForRate;

    void Awake()
    {
        if (persistence == null)
        {
            DontDestroyOnLoad(gameObject);
            persistence = this;
        }
        else if (persistence != this)
        {
            // Any later instance removes its own GameObject, so the first one stays the only
            // persistent copy.
            Destroy(gameObject);
        }
    }

    void Start()
    {
        Load();
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.F))
        {
            // Save runs on every frame the key is held, not only on the press.
            Save();
        }
    }

    #region Save and Load Functions

    public void Save ()
    {
        // File.Create truncates an existing save, so each call rewrites the whole state.
        FileStream file = File.Create(Application.persistentDataPath + "/gameSave.dat");

        PlayerData data = new PlayerData();
        data.levelscompleted = levelscompleted;
        data.levelstars = levelstars;
        data.cubeCurrency = cubeCurrency;
        data.SlowMoAm = SlowMoAm;
        data.LightsAm = LightsAm;
        data.MagnetAm = MagnetAm;
        data.SlowMoLevel = SlowMoLevel;
        data.LightsLevel = LightsLevel;
        data.MagnetLevel = MagnetLevel;
        data.canAskForRate = canAskForRate;
        StreamWriter writer = new StreamWriter(file);
        writer.Write(JsonUtility.ToJson(data));
        // Closing the writer also closes the FileStream it wraps.
        writer.Close();

    }

    [Serializable]
    class PlayerData
    {
        public bool[] levelscompleted = new bool[45];
        public int[] levelstars = new int[45];
        public int cubeCurrency;

        public int SlowMoAm, MagnetAm, LightsAm;
        public int SlowMoLevel, LightsLevel, MagnetLevel;

        public bool canAskForRate;
	}

    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/gameSave.dat"))
        {
            FileStream file = File.Open(Application.persistentDataPath + "/gameSave.dat", FileMode.Open);

            StreamReader reader = new StreamReader(file);
            string json = reader.ReadToEnd();
            reader.Close();
            // JsonUtility builds a new PlayerData from the text, and its fields are then copied
            // onto this instance one by one.
            PlayerData data = JsonUtility.FromJson<PlayerData>(json);

            levelscompleted = data.levelscompleted;
            levelstars = data.levelstars;
            cubeCurrency = data.cubeCurrency;
            SlowMoAm = data.SlowMoAm;
            LightsAm = data.LightsAm;
            MagnetAm = data.MagnetAm;
            SlowMoLevel = data.SlowMoLevel;
            LightsLevel = data.LightsLevel;
            MagnetLevel = data.MagnetLevel;

            canAskForRate = data.canAskForRate;

            // Needs an object named GameManager with a RateInit component in the scene. Find
            // returns null otherwise, and this line throws.
            GameObject.Find("GameManager").GetComponent<RateInit>().canAskForRate = canAskForRate;

        }

    }
    #endregion
}
