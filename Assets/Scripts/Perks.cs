/*
 * Runs three consumable power-ups (slow motion, a prop-pulling magnet and lights) and their store.
 * The store methods spend cubeCurrency on the Persistence object to buy charges or raise a perk's
 * level, and the in-game Turn methods spend a charge to start a timed effect. Each perk keeps its
 * level, duration, count and active flag in static fields of its nested class, so every Perks
 * instance and subclass shares one copy. Each frame, Update copies the saved levels from
 * Persistence into those statics and counts down each active perk. On expiry it undoes the effect,
 * hides the timer, re-enables the button if charges remain and refills the duration for the
 * current level.
 */
using UnityEngine;
using UnityEngine.UI;

public class Perks : MonoBehaviour
{    
    /// <summary>
    /// Static slow-motion state. duration is the live countdown, and duration1 to duration5 are the
    /// full lengths for levels 1 to 5 (15s to 35s in 5s steps). level has no initializer, so it is
    /// 0 until Start or Update assigns it.
    /// </summary>
    public class SlowMotion : Perks
    { 
        public static int amount = 0;
        public static float duration1 = 15f;
        public static float duration2 = 20f;
        public static float duration3 = 25f;
        public static float duration4 = 30f;
        public static float duration5 = 35f;
        public static float duration = 15f; 
        public static bool active = false;
        public static int maxLevel = 5;
        public static int level;

        /// <summary>
        /// Halves game speed and marks the perk active. Update then runs the countdown and restores
        /// timeScale to 1 once duration drops below zero.
        /// </summary>
        public void Activate() {
            Time.timeScale = 0.5f;
            active = true;            
        }
    }

    /// <summary>
    /// Static magnet state, laid out like SlowMotion, with lengths of 10s to 30s. The pull radius
    /// is the instance field maxDistance, not a static here.
    /// </summary>
    public class Magnet : Perks
    {
        public static int amount = 0;
        public static float duration1 = 10f;
        public static float duration2 = 15f;
        public static float duration3 = 20f;
        public static float duration4 = 25f;
        public static float duration5 = 30f;
        public static float duration = 10f;
        public static bool active = false;
        public static int level = 1;
        public static int maxLevel = 5;      

        public void Activate()
        {            
            active = true;
        }
    }

    /// <summary>
    /// Static lights state, with lengths of 25s to 45s for levels 1 to 5.
    /// </summary>
    public class Lights : Perks
    {
        public static int amount = 0;
        public static float duration1 = 25f;
        public static float duration2 = 30f;
        public static float duration3 = 35f;
        public static float duration4 = 40f;
        public static float duration5 = 45f;
        public static float duration = 25f;
        public static bool active = false;
        public static int level = 1;
        public static int maxLevel = 5;

        public void Activate()
        {
            // Needs a GameManager on the same GameObject. Clearing invisibleMode is the perk's
            // effect, and Update sets it back to true when the countdown falls below zero.
            this.gameObject.GetComponent<GameManager>().invisibleMode = false;
            active = true;
        }
    }

    /// <summary>
    /// Found by name in Start and hidden there. Update shows it again while the magnet is active.
    /// </summary>
    public GameObject MagnetPerk;
    /// <summary>
    /// Radius within which props are pulled. Each magnet level sets it to level + 0.5, e.g. level 3
    /// gives 3.5.
    /// </summary>
    public float maxDistance = 1.5f;
    /// <summary>
    /// Pull speed in units per second. At 15 and a 0.02s frame, a prop moves at most 0.3 units that
    /// frame.
    /// </summary>
    public float magnetizeValue = 15f;
    /// <summary>
    /// Copy of the slow-motion time left, refreshed every frame while slow motion runs.
    /// </summary>
    public float MDuration = 0f;
    /// <summary>
    /// Price of one level-up in LevelUp. The Buy methods take their own price as a parameter
    /// instead.
    /// </summary>
    private int cost = 200;
    public int MLevelCurrenct = 1;

    //Button methods for store
    public void LevelUp(string s)
    {
        //SlowMotion
        if (s == "SlowMotion")
        {
            // The level rises only while it is below 5 and the balance covers 200. Otherwise the
            // block is skipped, but the code below still redraws the labels and saves the
            // unchanged level. Example: 450 currency at level 2 becomes 250 currency at level 3.
            if (Perks.SlowMotion.level < 5 && GameObject.Find("Persistence").GetComponent<Persistence>().cubeCurrency >= cost)
            {                
                // Currency is taken from Persistence, and the store label is redrawn from that
                // same value so the shown balance matches the stored one.
                GameObject.Find("Persistence").GetComponent<Persistence>().cubeCurrency -= cost;
                GameObject.Find("cubeCurrencyStore").GetComponent<Text>().text = GameObject.Find("Persistence").GetComponent<Persistence>().cubeCurrency.ToString();
                SlowMotion.level += 1;
            }

            // For a level from 1 to 5, exactly one of these blocks matches and sets the countdown
            // length and the label. For example, level 3 gives duration3 = 25s and "Level: 3/5".
            if (SlowMotion.level == 1)
            {
                SlowMotion.duration = SlowMotion.duration1;                
                GameObject.Find("SlowMoUText").GetComponent<Text>().text = "Level: 1/5";
            }

            if (SlowMotion.level == 2)
            {
                SlowMotion.duration = SlowMotion.duration2;
                GameObject.Find("SlowMoUText").GetComponent<Text>().text = "Level: 2/5";
            }
            if (SlowMotion.level == 3)
            {
                SlowMotion.duration = SlowMotion.duration3;
                GameObject.Find("SlowMoUText").GetComponent<Text>().text = "Level: 3/5";
            }
            if (SlowMotion.level == 4)
            {
                SlowMotion.duration = SlowMotion.duration4;
                GameObject.Find("SlowMoUText").GetComponent<Text>().text = "Level: 4/5";
            }
            if (SlowMotion.level == 5)
            {
                GameObject.Find("SlowMoUText").GetComponent<Text>().text = "Level: MAX";
                SlowMotion.duration = SlowMotion.duration5;
            }

            //upgrade display text
            GameObject.Find("SlowMoDuration").GetComponent<Text>().text = SlowMotion.duration.ToString() + "s";

            // Writing the level to Persistence is what makes it stick. Update reloads all three
            // static levels from Persistence every frame, so a level set only on the static would
            // be overwritten on the next frame.
            GameObject.Find("Persistence").GetComponent<Persistence>().SlowMoLevel = Perks.SlowMotion.level;
            GameObject.Find("Persistence").GetComponent<Persistence>().Save();
        }
        
        //Magnet
        if (s == "Magnet")
        {            
            // Same purchase rule as slow motion, at the shared cost of 200.
            if (Perks.Magnet.level < 5 && GameObject.Find("Persistence").GetComponent<Persistence>().cubeCurrency >= cost)
            {
                GameObject.Find("Persistence").GetComponent<Persistence>().cubeCurrency -= cost;
                GameObject.Find("cubeCurrencyStore").GetComponent<Text>().text = GameObject.Find("Persistence").GetComponent<Persistence>().cubeCurrency.ToString();
                Magnet.level += 1;
            }
            // Besides the duration, each level sets maxDistance to level + 0.5 and a label pairing
            // duration with unit count. For example, level 2 gives 15s and a radius of 2.5.
            if (Magnet.level == 1)
            {
                Magnet.duration = Magnet.duration1;
                maxDistance = 1.5f;
                GameObject.Find("MagnetUText").GetComponent<Text>().text = "Level: 1/5";

                //upgrade display text
                GameObject.Find("MagnetDurationNUnits").GetComponent<Text>().text = "10s/1 unit";
            }
            if (Magnet.level == 2)
            {
                maxDistance = 2.5f;                
                Magnet.duration = Magnet.duration2;
                GameObject.Find("MagnetUText").GetComponent<Text>().text = "Level: 2/5";

                //upgrade display text
                GameObject.Find("MagnetDurationNUnits").GetComponent<Text>().text = "15s/2units";
            }
            if (Magnet.level == 3)
            {
                maxDistance = 3.5f;
                Magnet.duration = Magnet.duration3;
                GameObject.Find("MagnetUText").GetComponent<Text>().text = "Level: 3/5";

                //upgrade display text
                GameObject.Find("MagnetDurationNUnits").GetComponent<Text>().text = "20s/3units";
            }
            if (Magnet.level == 4)
            {
                maxDistance = 4.5f;
                Magnet.duration = Magnet.duration4;
                GameObject.Find("MagnetUText").GetComponent<Text>().text = "Level: 4/5";

                //upgrade display text
                GameObject.Find("MagnetDurationNUnits").GetComponent<Text>().text = "25s/4units";
            }
            if (Magnet.level == 5)
            {
                maxDistance = 5.5f;
                Magnet.duration = Magnet.duration5;
                GameObject.Find("MagnetUText").GetComponent<Text>().text = "Level: MAX";

                //upgrade display text
                GameObject.Find("MagnetDurationNUnits").GetComponent<Text>().text = "30s/5units";
            }
            // Saved for the same reason as the slow-motion level, since Update reloads MagnetLevel
            // every frame.
            GameObject.Find("Persistence").GetComponent<Persistence>().MagnetLevel = Perks.Magnet.level;
            GameObject.Find("Persistence").GetComponent<Persistence>().Save();
        }

        //Lights
        if (s == "Lights")
        {
            // Same purchase rule and label refresh as the other two perks. Lights levels map to
            // 25s through 45s.
            if (Perks.Lights.level < 5 && GameObject.Find("Persistence").GetComponent<Persistence>().cubeCurrency >= cost)
            {
                GameObject.Find("Persistence").GetComponent<Persistence>().cubeCurrency -= cost;
                GameObject.Find("cubeCurrencyStore").GetComponent<Text>().text = GameObject.Find("Persistence").GetComponent<Persistence>().cubeCurrency.ToString();
                Lights.level += 1;
            }

            if (Lights.level == 1)
            {
                Lights.duration = Lights.duration1;
                GameObject.Find("LightsUText").GetComponent<Text>().text = "Level: 1/5";
            }
            if (Lights.level == 2)
            {
                Lights.duration = Lights.duration2;
                GameObject.Find("LightsUText").GetComponent<Text>().text = "Level: 2/5";
            }
            if (Lights.level == 3)
            {
                Lights.duration = Lights.duration3;
                GameObject.Find("LightsUText").GetComponent<Text>().text = "Level: 3/5";
            }
            if (Lights.level == 4)
            {
                Lights.duration = Lights.duration4;
                GameObject.Find("LightsUText").GetComponent<Text>().text = "Level: 4/5";
            }
            if (Lights.level == 5)
            {
                Lights.duration = Lights.duration5;
                GameObject.Find("LightsUText").GetComponent<Text>().text = "Level: MAX";
            }

            //upgrade display text
            GameObject.Find("LightsDuration").GetComponent<Text>().text = Lights.duration.ToString() + "s";

            // Stored for Update to read back into Lights.level on the next frame.
            GameObject.Find("Persistence").GetComponent<Persistence>().LightsLevel = Perks.Lights.level;

            GameObject.Find("Persistence").GetComponent<Persistence>().Save();

        }
    }

    //Activate methods
    public void TurnSlowMo()
    {
        // Spends one slow-motion charge. It halves timeScale, shows the timer by making its text
        // opaque and plays the timer's sound. Update makes the button interactable again after
        // expiry if charges remain.
        SlowMotion.active = true;
        Time.timeScale = 0.5f;
        GameObject.Find("SlowMoTime").GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f);
        GameObject.Find("SlowMoTime").GetComponent<AudioSource>().Play();        
        // The count is changed on Persistence and saved at once, so the charge stays spent even if
        // the effect is cut short.
        GameObject.Find("Persistence").GetComponent<Persistence>().SlowMoAm -= 1;
        GameObject.Find("slowMoAmountGame").GetComponent<Text>().text = GameObject.Find("Persistence").GetComponent<Persistence>().SlowMoAm.ToString();
        GameObject.Find("Persistence").GetComponent<Persistence>().Save();
        // Blocks a second activation while this one runs. The expiry block in Update is the only
        // shown place that turns the button back on.
        GameObject.Find("SlowMo").GetComponent<Button>().interactable = false;
    }

    public void TurnLights()
    {
        // Needs a GameManager on this GameObject. The effect lasts until Update sees
        // Lights.duration below zero and sets invisibleMode back to true.
        this.gameObject.GetComponent<GameManager>().invisibleMode = false;
        Lights.active = true;
        GameObject.Find("LightsTime").GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f);
        GameObject.Find("LightsTime").GetComponent<AudioSource>().Play();
        // Like slow motion, the charge is taken from Persistence and saved immediately, and the
        // in-game counter is redrawn from the stored value.
        GameObject.Find("Persistence").GetComponent<Persistence>().LightsAm -= 1;
        GameObject.Find("lightsAmountGame").GetComponent<Text>().text = GameObject.Find("Persistence").GetComponent<Persistence>().LightsAm.ToString();        
        GameObject.Find("Persistence").GetComponent<Persistence>().Save();
        GameObject.Find("Lights").GetComponent<Button>().interactable = false;
    }
    public void TurnMagnet()
    {
        // Only the flag is set here. While it stays true, Update shows the magnet object, pulls
        // props and counts down.
        Magnet.active = true;
        GameObject.Find("MagnetTime").GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f);
        GameObject.Find("MagnetTime").GetComponent<AudioSource>().Play();        
        GameObject.Find("Persistence").GetComponent<Persistence>().MagnetAm -= 1;
        GameObject.Find("magnetAmountGame").GetComponent<Text>().text = GameObject.Find("Persistence").GetComponent<Persistence>().MagnetAm.ToString();
        GameObject.Find("Persistence").GetComponent<Persistence>().Save();
        GameObject.Find("Magnet").GetComponent<Button>().interactable = false;
    }


    void Start()
    {
        // GameObject.Find returns only active objects, so CubeMagnet must be active when Start
        // runs. The reference is kept so Update can show it again after it is hidden.
        MagnetPerk = GameObject.Find("CubeMagnet");
        MagnetPerk.SetActive(false);
        // Default levels. Update replaces them from Persistence every frame, so these only hold
        // until the first Update.
        SlowMotion.level = 1;
        Magnet.level = 1;
        Lights.level = 1;
    }

    /// <summary>
    /// Reapplies the level-derived values without touching the UI. Durations are 10 + 5×level for
    /// SlowMotion, 5 + 5×level for Magnet and 20 + 5×level for Lights, and maxDistance is level +
    /// 0.5. For a level outside 1 to 5, that perk's values are left unchanged.
    /// </summary>
    public void RenewPerkParams()
    {
        //magnet   
        if (Magnet.level == 1)
        {
           
            Magnet.duration = Magnet.duration1;
            maxDistance = 1.5f;
        }
        if (Magnet.level == 2)
        {
            maxDistance = 2.5f;
            Magnet.duration = Magnet.duration2;
        }
        if (Magnet.level == 3)
        {
            maxDistance = 3.5f;
            Magnet.duration = Magnet.duration3;
        }
        if (Magnet.level == 4)
        {
            maxDistance = 4.5f;
            Magnet.duration = Magnet.duration4;
        }
        if (Magnet.level == 5)
        {
            maxDistance = 5.5f;
            Magnet.duration = Magnet.duration5;
        }
        //lights
        if (Lights.level == 1)
        {
            Lights.duration = Lights.duration1;
        }
        if (Lights.level == 2)
        {
            Lights.duration = Lights.duration2;
        }
        if (Lights.level == 3)
        {
            Lights.duration = Lights.duration3;
        }
        if (Lights.level == 4)
        {
            Lights.duration = Lights.duration4;
        }
        if (Lights.level == 5)
        {
            Lights.duration = Lights.duration5;
        }
        //slowmo
        if (SlowMotion.level == 1)
        {
            SlowMotion.duration = SlowMotion.duration1;
        }
        if (SlowMotion.level == 2)
        {
            SlowMotion.duration = SlowMotion.duration2;
        }
        if (SlowMotion.level == 3)
        {
            SlowMotion.duration = SlowMotion.duration3;
        }
        if (SlowMotion.level == 4)
        {
            SlowMotion.duration = SlowMotion.duration4;
        }
        if (SlowMotion.level == 5)
        {
            SlowMotion.duration = SlowMotion.duration5;
        }
    }

    /// <summary>
    /// Called from Update each frame while the magnet is active, and needs an object named Player.
    /// Each Prop-tagged object within range moves toward the player by at most magnetizeValue ×
    /// deltaTime. MoveTowards does not overshoot, so a prop 0.1 away with a 0.3 step lands exactly
    /// on the player.
    /// </summary>
    void Magnetize()
    {
        GameObject player = GameObject.Find("Player");
 
        GameObject[] objects = GameObject.FindGameObjectsWithTag("Prop");

        foreach (GameObject obj in objects)
        {
            float distance = Vector3.Distance(player.transform.position, obj.transform.position);

            // The comparison is strict, so a prop exactly at maxDistance is not pulled.
            if (distance < maxDistance)
            {
                obj.transform.position = Vector3.MoveTowards(obj.transform.position, player.transform.position, magnetizeValue * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// The cost parameter hides the cost field, so the price comes from the caller. Example: with
    /// 300 currency and a cost of 100, the balance becomes 200 and SlowMoAm goes from 2 to 3. With
    /// too little money, only a log line is written.
    /// </summary>
    public void BuySlowMo(int cost)
    {
        if (GameObject.Find("Persistence").GetComponent<Persistence>().cubeCurrency >= cost)
        {
            GameObject.Find("StorePanel").GetComponent<AudioSource>().Play();
            GameObject.Find("Persistence").GetComponent<Persistence>().cubeCurrency -= cost;
            GameObject.Find("cubeCurrencyStore").GetComponent<Text>().text = GameObject.Find("Persistence").GetComponent<Persistence>().cubeCurrency.ToString();
            // The count is read from Persistence, incremented and written back, so Persistence
            // stays the source of truth and the static amount is only a working copy.
            SlowMotion.amount = GameObject.Find("Persistence").GetComponent<Persistence>().SlowMoAm;
            SlowMotion.amount +=1;
            GameObject.Find("SlowMoAText").GetComponent<Text>().text = SlowMotion.amount.ToString();
            GameObject.Find("Persistence").GetComponent<Persistence>().SlowMoAm = SlowMotion.amount;
            GameObject.Find("Persistence").GetComponent<Persistence>().Save();
        }
        else Debug.Log("Not Enough Money to buy this");
    }
    /// <summary>
    /// Same flow as BuySlowMo, applied to MagnetAm and the magnet count label.
    /// </summary>
    public void BuyMagnet(int cost)
    {
        if (GameObject.Find("Persistence").GetComponent<Persistence>().cubeCurrency >= cost)
        {
            GameObject.Find("StorePanel").GetComponent<AudioSource>().Play();
            GameObject.Find("Persistence").GetComponent<Persistence>().cubeCurrency -= cost;
            GameObject.Find("cubeCurrencyStore").GetComponent<Text>().text = GameObject.Find("Persistence").GetComponent<Persistence>().cubeCurrency.ToString();
            Magnet.amount = GameObject.Find("Persistence").GetComponent<Persistence>().MagnetAm;
            Magnet.amount += 1;
            GameObject.Find("MagnetAText").GetComponent<Text>().text = Magnet.amount.ToString();
            GameObject.Find("Persistence").GetComponent<Persistence>().MagnetAm = Magnet.amount;
            GameObject.Find("Persistence").GetComponent<Persistence>().Save();
        }
        else Debug.Log("Not Enough Money to buy this");
    }

    /// <summary>
    /// Same flow as BuySlowMo, applied to LightsAm and the lights count label.
    /// </summary>
    public void BuyLights(int cost)
    {
        if (GameObject.Find("Persistence").GetComponent<Persistence>().cubeCurrency >= cost)
        {
            GameObject.Find("StorePanel").GetComponent<AudioSource>().Play();
            GameObject.Find("Persistence").GetComponent<Persistence>().cubeCurrency -= cost;
            GameObject.Find("cubeCurrencyStore").GetComponent<Text>().text = GameObject.Find("Persistence").GetComponent<Persistence>().cubeCurrency.ToString();
            Lights.amount = GameObject.Find("Persistence").GetComponent<Persistence>().LightsAm;
            Lights.amount += 1;
            GameObject.Find("LightsAText").GetComponent<Text>().text = Lights.amount.ToString();
            GameObject.Find("Persistence").GetComponent<Persistence>().LightsAm = Lights.amount;
            GameObject.Find("Persistence").GetComponent<Persistence>().Save();


        }
        else Debug.Log("Not Enough Money to buy this");
    }

    /// <summary>
    /// Redraws the store's level labels from the current static levels, plus the magnet's
    /// duration-and-units label. It changes no currency or saved data. The slow-motion level 5 case
    /// also resets SlowMotion.duration to 35s.
    /// </summary>
    public void TextUpdateStore()
    {
        //magnet

        if (Magnet.level == 1)
        {
            GameObject.Find("MagnetUText").GetComponent<Text>().text = "Level: 1/5";

            GameObject.Find("MagnetDurationNUnits").GetComponent<Text>().text = "10s/1 unit";
        }
        if (Magnet.level == 2)
        {
            GameObject.Find("MagnetUText").GetComponent<Text>().text = "Level: 2/5";

            //upgrade display text
            GameObject.Find("MagnetDurationNUnits").GetComponent<Text>().text = "15s/2units";
        }
        if (Magnet.level == 3)
        {
            GameObject.Find("MagnetUText").GetComponent<Text>().text = "Level: 3/5";

            //upgrade display text
            GameObject.Find("MagnetDurationNUnits").GetComponent<Text>().text = "20s/3units";
        }
        if (Magnet.level == 4)
        {
            GameObject.Find("MagnetUText").GetComponent<Text>().text = "Level: 4/5";

            //upgrade display text
            GameObject.Find("MagnetDurationNUnits").GetComponent<Text>().text = "25s/4units";
        }
        if (Magnet.level == 5)
        {
            GameObject.Find("MagnetUText").GetComponent<Text>().text = "Level: MAX";

            //upgrade display text
            GameObject.Find("MagnetDurationNUnits").GetComponent<Text>().text = "30s/5units";
        }

        //lights
        if (Lights.level == 1)
        {
            GameObject.Find("LightsUText").GetComponent<Text>().text = "Level: 1/5";
        }
        if (Lights.level == 2)
        {
            GameObject.Find("LightsUText").GetComponent<Text>().text = "Level: 2/5";
        }
        if (Lights.level == 3)
        {
            GameObject.Find("LightsUText").GetComponent<Text>().text = "Level: 3/5";
        }
        if (Lights.level == 4)
        {
            GameObject.Find("LightsUText").GetComponent<Text>().text = "Level: 4/5";
        }
        if (Lights.level == 5)
        {
            GameObject.Find("LightsUText").GetComponent<Text>().text = "Level: MAX";
        }
        //slowmo
        if (SlowMotion.level == 1)
        {
            GameObject.Find("SlowMoUText").GetComponent<Text>().text = "Level: 1/5";
        }

        if (SlowMotion.level == 2)
        {
            GameObject.Find("SlowMoUText").GetComponent<Text>().text = "Level: 2/5";
        }
        if (SlowMotion.level == 3)
        {
            GameObject.Find("SlowMoUText").GetComponent<Text>().text = "Level: 3/5";
        }
        if (SlowMotion.level == 4)
        {
            GameObject.Find("SlowMoUText").GetComponent<Text>().text = "Level: 4/5";
        }
        if (SlowMotion.level == 5)
        {
            GameObject.Find("SlowMoUText").GetComponent<Text>().text = "Level: MAX";
            SlowMotion.duration = SlowMotion.duration5;
        }
    }

    void Update()
    {
        // Levels are reloaded from Persistence on every frame, so Persistence holds the real
        // level. Anything assigned to these statics elsewhere lasts only until this point.
        Magnet.level = GameObject.Find("Persistence").GetComponent<Persistence>().MagnetLevel;
        Lights.level = GameObject.Find("Persistence").GetComponent<Persistence>().LightsLevel;
        SlowMotion.level = GameObject.Find("Persistence").GetComponent<Persistence>().SlowMoLevel;

        if (SlowMotion.active == true)
        {
            // Unity scales deltaTime by timeScale, which slow motion sets to 0.5. Subtracting
            // twice deltaTime therefore counts down in roughly real seconds, so 15 units last
            // about 15 seconds of wall time.
            SlowMotion.duration -= 2f * Time.deltaTime;
            // MDuration follows the timer only while the perk is active and keeps its last value
            // afterwards.
            MDuration = SlowMotion.duration;

            // When the level completes, resets or returns to the main menu, the timer is forced to
            // 0 and then just below it. The expiry check further down then ends the perk in this
            // same frame.
            if (GameObject.Find("SceneCompletePanel").GetComponent<Animator>().GetBool("LevelCompleted") || GameObject.Find("Canvas").GetComponent<Animator>().GetBool("ResetLevel") || GameObject.Find("Canvas").GetComponent<Animator>().GetBool("SelectToMain"))
            {
                SlowMotion.duration = 0f;
                SlowMotion.duration -= Time.deltaTime;
            }

            // ToString("00") rounds to at least two digits, so 7.6 shows as 08 and 0.3 as 00.
            if(GameObject.Find("SlowMoTime").activeInHierarchy)
                GameObject.Find("SlowMoTime").GetComponent<Text>().text = SlowMotion.duration.ToString("00");
        }

        // This check runs whether or not the perk is active. On expiry it restores normal speed,
        // hides the timer with zero alpha and re-enables the button only if charges remain. It
        // also refills duration from the current level so the next use starts full, but only for
        // levels 1 to 5.
        if (SlowMotion.duration < 0f)
        {            
            Time.timeScale = 1f;
            SlowMotion.active = false;
            GameObject.Find("SlowMoTime").GetComponent<Text>().color = new Color(1f, 1f, 1f, 0f);
            if (GameObject.Find("Persistence").GetComponent<Persistence>().SlowMoAm > 0)
            {
                GameObject.Find("SlowMo").GetComponent<Button>().interactable = true;
            }

            if (SlowMotion.level == 1)
                SlowMotion.duration = SlowMotion.duration1;
            if (SlowMotion.level == 2)
                SlowMotion.duration = SlowMotion.duration2;
            if (SlowMotion.level == 3)
                SlowMotion.duration = SlowMotion.duration3;
            if (SlowMotion.level == 4)
                SlowMotion.duration = SlowMotion.duration4;
            if (SlowMotion.level == 5)
                SlowMotion.duration = SlowMotion.duration5;

        }

        // Counts down at 1 per scaled second, unlike slow motion's doubled rate. While slow motion
        // is also running, this timer therefore runs at half real speed.
        if (Lights.active == true)
        {
            Lights.duration -= Time.deltaTime;
            if (GameObject.Find("SceneCompletePanel").GetComponent<Animator>().GetBool("LevelCompleted") || GameObject.Find("Canvas").GetComponent<Animator>().GetBool("ResetLevel") || GameObject.Find("Canvas").GetComponent<Animator>().GetBool("SelectToMain"))
            {
                Lights.duration = 0f;
                Lights.duration -= Time.deltaTime;
            }

            if (GameObject.Find("LightsTime").activeInHierarchy)
                GameObject.Find("LightsTime").GetComponent<Text>().text = Lights.duration.ToString("00");
        }

        // Expiry mirrors slow motion. invisibleMode goes back to true, the timer is hidden, and
        // the duration refills from the level.
        if (Lights.duration < 0f)
        {
            this.gameObject.GetComponent<GameManager>().invisibleMode = true;
            Lights.active = false;
            GameObject.Find("LightsTime").GetComponent<Text>().color = new Color(1f, 1f, 1f, 0f);
            if (GameObject.Find("Persistence").GetComponent<Persistence>().LightsAm > 0)
            {
                GameObject.Find("Lights").GetComponent<Button>().interactable = true;
            }

            if (Lights.level == 1)
                Lights.duration = Lights.duration1;
            if (Lights.level == 2)
                Lights.duration = Lights.duration2;
            if (Lights.level == 3)
                Lights.duration = Lights.duration3;
            if (Lights.level == 4)
                Lights.duration = Lights.duration4;
            if (Lights.level == 5)
                Lights.duration = Lights.duration5;

        }

        // While active, the magnet object is shown and nearby props are pulled. CubeMagnet is also
        // placed maxDistance along its local x axis, so its position reflects the current radius.
        if (Magnet.active == true)
        {
            MagnetPerk.SetActive(true);
            Magnetize();
            GameObject.Find("CubeMagnet").transform.localPosition = new Vector3(maxDistance, 0f, 0f);

            // Counts down in scaled time like Lights, with the same forced end on level
            // completion, reset or return to the menu.
            Magnet.duration -= Time.deltaTime;
            if (GameObject.Find("SceneCompletePanel").GetComponent<Animator>().GetBool("LevelCompleted") || GameObject.Find("Canvas").GetComponent<Animator>().GetBool("ResetLevel") || GameObject.Find("Canvas").GetComponent<Animator>().GetBool("SelectToMain"))
            {
                Magnet.duration = 0f;
                Magnet.duration -= Time.deltaTime;
            }

            if (GameObject.Find("MagnetTime").activeInHierarchy)
                GameObject.Find("MagnetTime").GetComponent<Text>().text = Magnet.duration.ToString("00");
        }

        // On expiry the flag clears and the button returns if MagnetAm is above 0. The duration
        // refills from the level, and CubeMagnet is hidden again until the next activation.
        if (Magnet.duration < 0f)
        {
            Magnet.active = false;
            GameObject.Find("MagnetTime").GetComponent<Text>().color = new Color(1f, 1f, 1f, 0f);
            if (GameObject.Find("Persistence").GetComponent<Persistence>().MagnetAm > 0)
            {
                GameObject.Find("Magnet").GetComponent<Button>().interactable = true;
            }
            if (Magnet.level == 1)
            {
                Magnet.duration = Magnet.duration1;
            }
            if (Magnet.level == 2)
            {
                Magnet.duration = Magnet.duration2;
            }
            if (Magnet.level == 3)
            {
                Magnet.duration = Magnet.duration3;
            }
            if (Magnet.level == 4)
            {
                Magnet.duration = Magnet.duration4;
            }
            if (Magnet.level == 5)
            {
                Magnet.duration = Magnet.duration5;
            }
            GameObject.Find("CubeMagnet").SetActive(false);
        }
    }    
}
