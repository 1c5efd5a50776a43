/*
 * Singleton store of the player's progress: Awake reads static tables (dogs, items, gacha prizes,
 * rate texts) from components on the Google2uDatabase object, overlays values saved in P31Prefs,
 * and writes everything back through saveAllData. Each dog becomes a Character in availableDogs,
 * and its list index is the id taken by the id-based methods. A dog with a level below zero is
 * treated as not yet owned. For cloud saves, getByteData packs the same keys into SerialFiller
 * bytes, and processSavedBytes reads them back and saves them locally.
 */
using UnityEngine;
using System.Collections.Generic;
using Google2u;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SceneManagement;
using Prime31;



public class PlayerData : MonoBehaviour
{
    /// <summary>
    /// Set in setInstance: the first PlayerData to wake keeps it, and later copies destroy their
    /// GameObject.
    /// </summary>
    public static PlayerData _instance;

    /// <summary>
    /// Holds every dog row from the table, owned or locked, in row order, so an index here is a
    /// character id.
    /// </summary>
    public List<Character> availableDogs;
    /// <summary>
    /// Only added to in memory; saveAllData does not write it.
    /// </summary>
    public List<string> availableItems;
    /// <summary>
    /// Stored as one comma-joined string under the key "hatList"; addNewHat skips ids already
    /// present.
    /// </summary>
    public List<string> hatList;
    /// <summary>
    /// Holds one entry per unit of a prize's odds, so a prize with odds 3 appears three times and
    /// is drawn three times as often as one with odds 1.
    /// </summary>
    public List<GachaPrize> gachaList;
    public GameObject dataHolder;
    Dogs dogsData;
    Items itemData;
    Gacha gachaData;
    public string currentHatId;
    public string currentBoardId;
    public string currentSpecialId;

    public string startingCharacter;

    /// <summary>
    /// Index into availableDogs used by every method that works on the current character.
    /// </summary>
    public int currentCharacterId;
    public int playerRuns;
    public bool showSplash;
    public int startWarp;
    public bool shownGameOver;
    public bool tutorialCompleted;
    /// <summary>
    /// Awake replaces this with the saved value, or with 100 when nothing is saved.
    /// </summary>
    public int coins = 200;
    /// <summary>
    /// Multiplied by playerRuns in getContinuePrice.
    /// </summary>
    public int continueCost = 30;
    public int gachaCost = 100;
    /// <summary>
    /// Awarded on every processLevelUp call.
    /// </summary>
    public int levelUpCoinAmount = 50;


    /// <summary>
    /// Filled by setRates according to the row type; only gameOverRateStack entries carry a numeric
    /// threshold.
    /// </summary>
    List<GameOverRate> gameOverRateStack;
    List<GameOverRate> collectRateStack;
    List<GameOverRate> splashRatesStack;
    List<GameOverRate> hintStack;
    public int overallBestDistance;
    public bool soundOn;
    public bool musicOn;

    public int coinMultiplier;
    /// <summary>
    /// getRandomMultiplierData picks from this array, so it must hold at least one value.
    /// </summary>
    public int[] multiplierStack;

    public bool fg;
    public bool firstRun;
    public bool adWaiting;
    public bool crateOpened;

    /// <summary>
    /// Order matters: findComponents stores the table components that setGachalist and
    /// setCharacterData read, and setGlobalPlayerData creates hatList before saveAllData joins it.
    /// </summary>
    void Awake()
    {
        Application.targetFrameRate = 60;
        setInstance();
        findComponents();
        setGachalist();
        setGlobalPlayerData();
        setCharacterData();
        setRates();
        saveAllData();
    }

    void Start()
    {
        saveAllData();
    }

    /// <summary>
    /// Restores progress from bytes in getByteData's layout. MakeDataFill with Replace builds the
    /// entry list, and each key is looked up by id with its first match cast to the stored type.
    /// The restored values are then written to local prefs. If a search finds no entry, indexing
    /// [0] throws, and fields assigned up to that point stay changed in memory but are not saved.
    /// </summary>
    public void processSavedBytes(byte[] dataToProcess) 
    {
        Debug.Log("^^^^^ BYTE DATA RETURNED FROM GOOGLE CLOUD ^^^^^");
        List<SerialFillerData> newData = SerialFiller.MakeDataFill(dataToProcess, SerialFiller.MakeType.Replace);
        List<SerialFillerData> coinData = SerialFiller.SearchDataFill("coins", newData);
        List<SerialFillerData>startWarpData = SerialFiller.SearchDataFill("startWarp", newData);
        List<SerialFillerData> tutorialCompletedData = SerialFiller.SearchDataFill("tutorialCompleted", newData);
        List<SerialFillerData> overallDistanceData = SerialFiller.SearchDataFill("overallBestDistance", newData);
        List<SerialFillerData> coinMultiplierData = SerialFiller.SearchDataFill("coinMultiplier", newData);
        // Sound, music and the flags packed by getByteData are not read back here and keep their
        // local values.
        List<SerialFillerData> hatData = SerialFiller.SearchDataFill("hatList", newData);

        // Each cast must match the type getByteData stored: int for the counters and bool for
        // tutorialCompleted.
        coins = (int)coinData[0].Value;
        startWarp = (int)startWarpData[0].Value;
        tutorialCompleted = (bool)tutorialCompletedData[0].Value;
        overallBestDistance = (int)overallDistanceData[0].Value;
        coinMultiplier = (int)coinMultiplierData[0].Value;

        string hatListAsString = (string)hatData[0].Value;
        // Splits on the comma character and drops empty pieces, so "cap,crown" gives two hats and
        // an empty string gives none.
        string[] stringToArr = hatListAsString.Split(","[0]);

        hatList = new List<string>();

        for (int i = 0; i < stringToArr.Length; i++) 
        {
            if (stringToArr[i] != string.Empty) 
            {
                hatList.Add(stringToArr[i]);
            }
        }

        // Per-dog keys are the dog name plus a suffix, for example "rex_level". Only dogs in the
        // local table are read, so saved entries for other names are ignored.
        for (int i = 0; i < availableDogs.Count; i++) 
        {
            Character charData = availableDogs[i];
            List<SerialFillerData> levelData = SerialFiller.SearchDataFill(charData.name + "_level", newData);
            List<SerialFillerData> xpData = SerialFiller.SearchDataFill(charData.name + "_xp", newData);
            List<SerialFillerData> bestDistanceData = SerialFiller.SearchDataFill(charData.name + "_bestDistance", newData);
            List<SerialFillerData> currentSkinData = SerialFiller.SearchDataFill(charData.name + "_currentSkinId", newData);
            List<SerialFillerData> skinCapData = SerialFiller.SearchDataFill(charData.name + "_skinIdCap", newData);
            List<SerialFillerData> hatIdData = SerialFiller.SearchDataFill(charData.name + "_hatId", newData);
            charData.level = (int)levelData[0].Value;
            charData.xp = (int)xpData[0].Value;
            charData.bestDistance = (int)bestDistanceData[0].Value;
            charData.currentSkinId = (int)currentSkinData[0].Value;
            charData.skinIdCap = (int)skinCapData[0].Value;
            charData.hatId = (int)hatIdData[0].Value;
        }

        saveAllData();
        
    }

    public int getTotalNumHats() 
    {
        return hatList.Count;
    }

    /// <summary>
    /// Rebuilds the four text lists from the rate table and keeps row order. Rows whose _type
    /// matches none of the four names are ignored. Only game_over rows parse _value, as a distance
    /// threshold; int.Parse throws if it is not a whole number.
    /// </summary>
    void setRates()
    {
        gameOverRateStack = new List<GameOverRate>();
        collectRateStack = new List<GameOverRate>();
        splashRatesStack = new List<GameOverRate>();
        hintStack = new List<GameOverRate>();
        GameOverRates rateData = GameObject.Find("Google2uDatabase").GetComponent<GameOverRates>();
        
        for( int i = 0 ; i < rateData.Rows.Count ; i ++ )
		{
			if (rateData.Rows[i]._type == "game_over")
            {
                GameOverRate newRate;
                newRate = new GameOverRate();
                newRate.body = rateData.Rows[i]._body;
                newRate.value = int.Parse(rateData.Rows[i]._value);
                gameOverRateStack.Add(newRate);
            }
            else if (rateData.Rows[i]._type == "collect_bone")
            {
                GameOverRate newRate;
                newRate = new GameOverRate();
                newRate.body = rateData.Rows[i]._body;
                newRate.value = 0;
                collectRateStack.Add(newRate);
            }
            else if (rateData.Rows[i]._type == "game_over_splash")
            {
                GameOverRate newRate;
                newRate = new GameOverRate();
                newRate.body = rateData.Rows[i]._body;
                newRate.value = 0;
                splashRatesStack.Add(newRate);
            }
            else if (rateData.Rows[i]._type == "hint")
            {
                GameOverRate newRate;
                newRate = new GameOverRate();
                newRate.body = rateData.Rows[i]._body;
                newRate.value = 0;
                hintStack.Add(newRate);
            }

        }
    }

    /// <summary>
    /// Returns the body of the first game_over row whose threshold is above the distance, so rows
    /// must be in ascending threshold order.
    /// </summary>
    public string getGameOverRate(float distanceRun)
    {
        for(int i = 0 ; i < gameOverRateStack.Count ; ++i)
        {
            GameOverRate thisRate = gameOverRateStack[i];
            if (distanceRun < thisRate.value) 
            {
                return thisRate.body;
            }
        }

        // Beyond every threshold, the last row is used: with thresholds 100 and 500, a distance of
        // 50 gives the first text, and both 300 and 900 give the second.
        return gameOverRateStack[gameOverRateStack.Count - 1].body;

    }

    /// <summary>
    /// The int overload of Random.Range excludes its upper bound, so each index from 0 to Count-1
    /// is equally likely. The list must not be empty.
    /// </summary>
    public string getCollectRate()
    {
        int stackSize = collectRateStack.Count;
        int idToUse = Random.Range(0, stackSize);
        return collectRateStack[idToUse].body;

    }

    /// <summary>
    /// Uses the same uniform pick as getCollectRate, over the splash texts.
    /// </summary>
    public string getSplashRate() 
    {
        int stackSize = splashRatesStack.Count;
        int idToUse = Random.Range(0, stackSize);
        return splashRatesStack[idToUse].body;
    }

    /// <summary>
    /// Uses the same uniform pick as getCollectRate, over the hints.
    /// </summary>
    public string getHint() 
    {
        int stackSize = hintStack.Count;
        int idToUse = Random.Range(0, stackSize);
        return hintStack[idToUse].body;
    }

    public void setCurrentCharacter(int charId) 
    {
         currentCharacterId = charId;
    }

    /// <summary>
    /// Each value falls back to its default when its key was never saved. A first launch therefore
    /// starts with 100 coins, sound and music on, and a multiplier of 1.
    /// </summary>
    void setGlobalPlayerData() 
    {
        coins = savedInt("coins", 100);
        startWarp = savedInt("startWarp", 0);
        tutorialCompleted = savedBool("tutorialCompleted", false);
        overallBestDistance = savedInt("overallBestDistance", 0);
        soundOn = savedBool("soundOn", true);
        musicOn = savedBool("musicOn", true);
        coinMultiplier = savedInt("coinMultiplier", 1);
        fg = savedBool("fg", true);
        firstRun = savedBool("firstRun", true);


        // Parsed the same way as in processSavedBytes: split on commas, with empty pieces dropped.
        string hatListAsString = savedString("hatList", string.Empty);
        string[] stringToArr = hatListAsString.Split(","[0]);

        hatList = new List<string>();
        
        for (int i = 0; i < stringToArr.Length; i++)
        {
            if (stringToArr[i] != string.Empty)
            {
                hatList.Add(stringToArr[i]);
            }

        }
    }

    /// <summary>
    /// Builds one Character per dog row, in row order. Static stats come from the row, and progress
    /// comes from prefs keyed by the dog's name. Each SKU is passed to IAPManager if an instance
    /// exists, and IAPManager is initialized once, after all rows are added.
    /// </summary>
    void setCharacterData()
    {
        // The row count is read once into i; j walks the rows.
        for (int i = dogsData.Rows.Count, j = 0; j < i; ++j)
        {
            DogsRow rowData = dogsData.Rows[j];
            Character newCharacter = new Character();
            newCharacter.characterType = rowData._type;
            newCharacter.name = rowData._type;
            newCharacter.fullName = rowData._full_name;
            newCharacter.breed = rowData._breed;

            // The comma-separated lists hold one value per level, so element n is the stat at
            // level n. A malformed entry makes Parse throw.
            string[] chargeTimes = rowData._charge_times.Split(","[0]);
            newCharacter.chargeTimes = new float[chargeTimes.Length];
            for (int z = 0; z < chargeTimes.Length; z++)
            {
                newCharacter.chargeTimes[z] = float.Parse(chargeTimes[z]);
            }

            string[] xpCaps = rowData._xp_caps.Split(","[0]);
            newCharacter.xpCaps = new int[xpCaps.Length];
            for (int z=0; z < xpCaps.Length;z++ ) {
                newCharacter.xpCaps[z] = int.Parse(xpCaps[z]);
            }

            string[] turningSpeeds = rowData._turning_speeds.Split(","[0]);
            newCharacter.turningSpeeds = new float[turningSpeeds.Length];
            for (int z = 0; z < turningSpeeds.Length; z++)
            {
                newCharacter.turningSpeeds[z] = float.Parse(turningSpeeds[z]);
            }

            string gender = rowData._gender;
            // Any other value leaves gender null.
            if(gender == "BOY")
            {
                newCharacter.gender = Good.BOY;
            }else if(gender == "GIRL"){
                newCharacter.gender = Good.GIRL;
            }

            // Defaults to the table's _level when nothing is saved, then caps the level at 4.
            // Negative levels, meaning not owned, pass through unchanged.
            newCharacter.level = savedInt(newCharacter.name + "_level", int.Parse(rowData._level));
            if(newCharacter.level > 4)
            {
                newCharacter.level = 4;
            }
            newCharacter.xp = savedInt(newCharacter.name + "_xp", 0);
            newCharacter.bestDistance = savedInt(newCharacter.name + "_bestDistance", 0);
            newCharacter.sku = rowData._sku;
            newCharacter.numOfSkins = int.Parse(rowData._num_of_skins);
            newCharacter.currentSkinId = savedInt(newCharacter.name + "_currentSkinId", 0);
            newCharacter.skinIdCap = savedInt(newCharacter.name + "_skinIdCap", 0);
            newCharacter.hatId = savedInt(newCharacter.name + "_hatId", 0);
            string[] skinUnlocks = rowData._skin_unlocks.Split(","[0]);
            newCharacter.skinUnlocks = new int[skinUnlocks.Length];
            for (int z = 0; z < skinUnlocks.Length; z++)
            {
                newCharacter.skinUnlocks[z] = int.Parse(skinUnlocks[z]);
            }

            // SKUs are registered only if an IAPManager instance already exists at this point.
            if (IAPManager._instance) 
            {
                IAPManager._instance.addNewCharacterSku(newCharacter.sku);
            }
            availableDogs.Add(newCharacter);

        }
        if (IAPManager._instance)
        {
            IAPManager._instance.initIAPManager();
        }
    }



    
    /// <summary>
    /// Returns the stored value when the key exists, and otherwise the given default; savedBool and
    /// savedString follow the same pattern.
    /// </summary>
    public int savedInt(string tagStr, int defaultVal)
    {
        int targetInt;
        bool exists = P31Prefs.hasKey(tagStr);
        if (exists)
        {
            targetInt = P31Prefs.getInt(tagStr);
        }
        else
        {
            targetInt = defaultVal;
        }

        return targetInt;
    }

    public bool savedBool(string tagStr, bool defaultVal)
    {
        bool targetBool;
        bool exists = P31Prefs.hasKey(tagStr);
        if (exists)
        {
            targetBool = P31Prefs.getBool(tagStr);
        }else{
            targetBool = defaultVal;
        }
        
        return targetBool;
    }

    public string savedString(string tagStr, string defaultVal)
    {
        string targetString;
        bool exists = P31Prefs.hasKey(tagStr);
        if (exists)
        {
            targetString = P31Prefs.getString(tagStr);
        }
        else
        {
            targetString = defaultVal;
        }
        
        return targetString;
    }

    /// <summary>
    /// Once the key is removed, the next savedInt, savedBool or savedString call returns its
    /// default.
    /// </summary>
    public void clearSavedValue(string tagStr)
    {
        Debug.Log("DELETING RECORD FOR  " + tagStr);
        P31Prefs.removeObjectForKey(tagStr);
    }


    /// <summary>
    /// Writes the same keys the loaders read. The hat list is comma-joined, so a hat id containing
    /// a comma would come back as two ids. availableItems, currentCharacterId and playerRuns are
    /// not written.
    /// </summary>
    public void saveAllData()
    {
        Debug.Log(">>>>>>>>> SAVING ALL DATA <<<<<<<<<<<");
        P31Prefs.setInt("coins", coins);
        P31Prefs.setInt("startWarp", startWarp);
        P31Prefs.setInt("overallBestDistance", overallBestDistance);
        P31Prefs.setBool("tutorialCompleted", tutorialCompleted);
        P31Prefs.setBool("soundOn", soundOn);
        P31Prefs.setBool("musicOn", musicOn);
        P31Prefs.setInt("coinMultiplier", coinMultiplier);
        P31Prefs.setBool("fg", fg);
        P31Prefs.setBool("firstRun", firstRun);


        string hatListAsString = string.Join(",", hatList.ToArray());
        P31Prefs.setString("hatList", hatListAsString);

        for (int i = 0; i < availableDogs.Count; i++)
        {
            Character charData = availableDogs[i];
            P31Prefs.setInt(charData.name + "_level", charData.level);
            P31Prefs.setInt(charData.name + "_xp", charData.xp);
            P31Prefs.setInt(charData.name + "_bestDistance", charData.bestDistance);
            P31Prefs.setInt(charData.name + "_currentSkinId", charData.currentSkinId);
            P31Prefs.setInt(charData.name + "_skinIdCap", charData.skinIdCap);
            P31Prefs.setInt(charData.name + "_hatId", charData.hatId);
        }
    }

    /// <summary>
    /// Does nothing unless SocialManager reports a connection.
    /// </summary>
    public void onSaveToGoogleCloud() 
    {
        //save logged in user save file to GPG save cloud
        if (SocialManager.connectedToSocial)
        {
            GPG_CloudSaveSystem.Instance.SaveToCloud();
        }
    }

    /// <summary>
    /// Also does nothing without a connection; restored bytes arrive through processSavedBytes.
    /// </summary>
    public void onLoadFromGoogleCloud()
    {
        //load pre saved data file from cloud to use on local machine
        if (SocialManager.connectedToSocial)
        {
            GPG_CloudSaveSystem.Instance.LoadFromCloud();
        }
    }

    /// <summary>
    /// The ids and value types here must stay in step with the lookups and casts in
    /// processSavedBytes.
    /// </summary>
    public byte[] getByteData()
    {
        // Starts from an empty fill and turns on filling, so each Break call below is appended to
        // this save's list instead of being returned alone.
        SerialFiller.DataFill = new List<SerialFillerData>();
        SerialFiller.IsFilling = true;

        SerialFiller.Break(coins, "coins");
        SerialFiller.Break(startWarp, "startWarp");
        SerialFiller.Break(overallBestDistance, "overallBestDistance");
        SerialFiller.Break(tutorialCompleted, "tutorialCompleted");
        SerialFiller.Break(soundOn, "soundOn");
        SerialFiller.Break(musicOn, "musicOn");
        SerialFiller.Break(coinMultiplier, "coinMultiplier");
        SerialFiller.Break(fg, "fg");
        SerialFiller.Break(firstRun, "firstRun");


        string hatListAsString = string.Join(",", hatList.ToArray());
        SerialFiller.Break(hatListAsString, "hatList");

        for (int i = 0; i < availableDogs.Count; i++)
        {
            Character charData = availableDogs[i];
            SerialFiller.Break(charData.level, charData.name + "_level");
            SerialFiller.Break(charData.xp, charData.name + "_xp");
            SerialFiller.Break(charData.bestDistance, charData.name + "_bestDistance");
            SerialFiller.Break(charData.currentSkinId, charData.name + "_currentSkinId");
            SerialFiller.Break(charData.skinIdCap, charData.name + "_skinIdCap");
            SerialFiller.Break(charData.hatId, charData.name + "_hatId");
        }

        // Serializes the collected entries into the returned byte array.
        byte[] newBytes = SerialFiller.BreakDataFill();

        return newBytes;
    }

    /// <summary>
    /// Keeps the first instance across scene loads. Later copies destroy their whole GameObject,
    /// along with any other components on it.
    /// </summary>
    void setInstance() 
    {
        if (_instance == null) 
		{
			_instance = this;
			DontDestroyOnLoad(this.gameObject);
		} 
        else
		{
			Destroy(this.gameObject);
		}
    }

    /// <summary>
    /// GameObject.Find only finds active objects, so an active object named Google2uDatabase must
    /// exist or the GetComponent calls fail.
    /// </summary>
    void findComponents() 
    {
        dataHolder = GameObject.Find("Google2uDatabase");
        dogsData = dataHolder.GetComponent<Dogs>();
        itemData = dataHolder.GetComponent<Items>();
        gachaData = dataHolder.GetComponent<Gacha>();
    }

    /// <summary>
    /// Every table row is in availableDogs, so this returns true for a locked dog too.
    /// </summary>
    public bool isCharacterAvailable(string charId) 
    {
        for (int i = 0; i < availableDogs.Count; i++)
        {
            Character data = availableDogs[i];
            if (data.characterType == charId) 
            {
                return true;
            }
        }

        return false;
    }

    public bool isItemAvailable(string itemId) 
    {
        int itemIndex = availableItems.IndexOf(itemId);
        if (itemIndex == -1) 
        {
            return false;
        }

        return true;

    }

    /// <summary>
    /// Grants a dog by name. A dog with a level below 0 is set to level 0 and the method returns
    /// true. An owned dog instead gets xp set to its current level's cap and the method returns
    /// false, so the next checkCharacterForLevelUp can raise it. A name that matches no dog also
    /// returns true.
    /// </summary>
    public bool addNewCharacter(string charName) 
    {
        int charId = getCharacterIdFromName(charName);
        for (int i = 0; i < availableDogs.Count; i++)
        {
            
            Character data = availableDogs[i];
            if (data.name == charName)
            {
                if (data.level < 0)
                {
                    data.level = 0;
                    return true;// show new character screen
                }
                else 
                {
                    data.xp = getCharacterXpCap(charId);
                    return false;
                }

            }
        }

        return true;
    }

    /// <summary>
    /// Returns the list index of the first matching name, or -1.
    /// </summary>
    public int getCharacterIdFromName(string charName) 
    {
        for (int i = 0; i < availableDogs.Count; i++)
        {
            Character data = availableDogs[i];
            if (data.name == charName)
            {
                return i;
            }
        }

        return -1;
    }

     /// <summary>
     /// Appends without a duplicate check, unlike addNewHat.
     /// </summary>
     public void addNewItem(string itemId) 
     {
        availableItems.Add(itemId);
    }

    public string getItemName(string itemId) 
    {
        ItemsRow thisRow = itemData.GetRow(itemId);
        string itemFullName = thisRow._full_name;
        return itemFullName;
    }

    public string getCharacterFullName(int id )
    {
        string fullName = availableDogs[id].fullName;
        return fullName;
    }

    public string getCharacterName(int id )
    {
        string name = availableDogs[id].name;
        return name;
    }

    public string getCharacterBreed(int id )
    {
        string breed = availableDogs[id].breed;
        return breed;
    }

    public int getCharacterNumOfSkins(int id)
    {
        int numSkins = availableDogs[id].numOfSkins;
        return numSkins;

    }

    /// <summary>
    /// Caps at 4 like setCharacterData; negative levels are returned as they are.
    /// </summary>
    public int getCharacterLevel(int id)
    {
        int level = availableDogs[id].level;
        if (level > 4)
        {
            level = 4;
        }
        return level;
    }

    public string getCharacterSku(int id) 
    {
        return availableDogs[id].sku;
    }

    /// <summary>
    /// Subtracts without a balance check, so coins can fall below zero.
    /// </summary>
    public void spendCoins(int amount) 
    {
        coins -= amount;
    }

    public void addCoins(int amount)
    {
        coins += amount;
    }

    /// <summary>
    /// Keeps only the higher score for that dog, but saves on every call.
    /// </summary>
    public void addNewScore(int charId, int newScore) 
    {
        Character data = availableDogs[charId];

        if (newScore > data.bestDistance) 
        {
            data.bestDistance = newScore;
        }
        saveAllData();
    }

    /// <summary>
    /// Duplicates each prize by its odds: odds 3 and 1 give four entries, so the first prize is
    /// drawn 75% of the time, and odds 0 never appear.
    /// </summary>
    void setGachalist() 
    {
        gachaList = new List<GachaPrize>();
        for (int i = gachaData.Rows.Count, j = 0; j < i; ++j)
        {
            GachaRow rowData = gachaData.Rows[j];
            int rowOdds = int.Parse(rowData._odds);

            for (int c=0; c < rowOdds;c++) 
            {
                GachaPrize newPrize;
                newPrize = new GachaPrize();
                newPrize.id = rowData._name;
                newPrize.name = rowData._name;
                newPrize.fullName = rowData._full_name;
                newPrize.type = rowData._type;
                newPrize.amount = int.Parse(rowData._amount);
                gachaList.Add(newPrize);
            }
        }
    }

    /// <summary>
    /// A uniform pick over the duplicated entries, which weights prizes by their odds.
    /// </summary>
    public GachaPrize getRandomGacha() 
    {
        int itemCount = gachaList.Count;
        int query = Random.Range(0, itemCount); 
        GachaPrize result = gachaList[query];
        return result;
    }

    /// <summary>
    /// Returns the first entry with id "rex", or the first entry when none matches.
    /// </summary>
    public GachaPrize getFirstGacha() 
    {
        for (int i = 0; i < gachaList.Count; i++)
        {
            GachaPrize gp = gachaList[i];
            if (gp.id == "rex") 
            {
                return gp;
            }
        }

        return gachaList[0];
    }

    /// <summary>
    /// Requires at least one owned dog (level 0 or more), since the loop keeps drawing until it
    /// picks one.
    /// </summary>
    public Character getRandomCharacter() 
    {
        int itemCount = availableDogs.Count;
        bool canSel = false;
        while (!canSel) 
        {
            int query = Random.Range(0, itemCount); 
            Character result = availableDogs[query];
            if (result.level >= 0) 
            {
                canSel = true;
                return result;
            }

        }

        return new Character();
    }

    public string getCharacterPrefab() 
    {
        return availableDogs[currentCharacterId].name;
    }

    /// <summary>
    /// Indexes chargeTimes by level, so the current dog must have a level from 0 up to the array's
    /// last index.
    /// </summary>
    public float getCurrentChargeTime() 
    {
        return availableDogs[currentCharacterId].chargeTimes[availableDogs[currentCharacterId].level];
    }

    public float getCharacterChargeTime(int idToUse) 
    {
        // A locked dog (level -1) shows its first level's stats on the home screen.
        return availableDogs[idToUse].chargeTimes[Mathf.Max(0, availableDogs[idToUse].level)];
    }

    public string getCurrentZoneName() 
    {
        return "Hipster Park";
    }

    /// <summary>
    /// Lower bounds are inclusive: 0.8 gives AWESOME and 0.55 gives GOOD.
    /// </summary>
    public string getTurnSpeedStr(float turnSpeed) 
    {
        if (turnSpeed >= 0.8f)
        {
            return "AWESOME";
        }
        else if (turnSpeed >= 0.6f)
        {
            return "GREAT";
        }
        else if (turnSpeed >= 0.5f)
        {
            return "GOOD";
        }
        else if (turnSpeed >= 0.4f)
        {
            return "OK";
        }
        else 
        {
            return "POOR";
        }
    }

    /// <summary>
    /// Lower bounds are inclusive: 0.75 gives FAST and 0.5 gives OK.
    /// </summary>
    public string getChargeSpeedStr(float turnSpeed)
    {
        if (turnSpeed >= 0.8f)
        {
            return "SUPER";
        }
        else if (turnSpeed >= 0.7f)
        {
            return "FAST";
        }
        else if (turnSpeed >= 0.6f)
        {
            return "GOOD";
        }
        else if (turnSpeed >= 0.5f)
        {
            return "OK";
        }
        else
        {
            return "SLOW";
        }
    }

    public void addXpToCurrentCharacter(int amount) 
    {
        addXpToCharacter(currentCharacterId, amount);
    }

    /// <summary>
    /// Only accumulates xp; leveling happens in checkCharacterForLevelUp.
    /// </summary>
    void addXpToCharacter(int characterId, int amount) 
    {
        availableDogs[characterId].xp += amount;
    }

    public int getCharacterXp(int characterId) 
    {
        return availableDogs[characterId].xp;
    }

    /// <summary>
    /// Indexes xpCaps by level, so the dog's level must be 0 or more.
    /// </summary>
    public int getCharacterXpCap(int characterId) 
    {
        int currentLevel = availableDogs[characterId].level;
        return availableDogs[characterId].xpCaps[currentLevel];
    }

    public int getCharacterSkinCapId(int id) 
    {
        return availableDogs[id].skinIdCap;
    }

    /// <summary>
    /// Raises at most one level per call and carries over the excess xp. With caps 100 and 200 at
    /// level 0 and 250 xp, one call gives level 1 with 150 xp and returns true; the next call
    /// returns false. The xp cap is read before the level-cap test, so xpCaps must have an entry at
    /// the top level too.
    /// </summary>
    public bool checkCharacterForLevelUp(int characterId) 
    {
        Character charObject = availableDogs[characterId];
        int currentXpNeeded = getCharacterXpCap(characterId);
        int currentLevelCap = getCharacterLevelCap(characterId);
        Debug.Log("current level " + charObject.level.ToString());
        Debug.Log("current level cap" + currentLevelCap.ToString());

        if (charObject.xp >= currentXpNeeded && charObject.level < currentLevelCap )
        {
            charObject.xp = charObject.xp - currentXpNeeded;
            charObject.level++;
            return true;
        }

        return false;
    }

    /// <summary>
    /// The last index of chargeTimes: five charge times give a cap of 4.
    /// </summary>
    public int getCharacterLevelCap(int characterId) 
    {
        int maxLevelId = availableDogs[characterId].chargeTimes.Length;
        maxLevelId--;
        return maxLevelId;
    }

    public bool checkCurrentCharacterForLevelUp() 
    {
        return checkCharacterForLevelUp(currentCharacterId);
    }

    public void processCurrentCharacterLevelUp() 
    {
        processLevelUp(currentCharacterId);
    }


    /// <summary>
    /// Reads skinUnlocks at the dog's level as it stands, so calling it after
    /// checkCharacterForLevelUp uses the new level's entry. A positive value raises skinIdCap and
    /// calls GameOverManager, which must then exist. Coins are awarded either way.
    /// </summary>
    public void processLevelUp(int characterId) 
    {

        Character charObject = availableDogs[characterId];
        int currentLevel = charObject.level;
        int idCapModifier = charObject.skinUnlocks[currentLevel];
        if (idCapModifier > 0) 
        {
            charObject.skinIdCap += idCapModifier;
            GameOverManager._instance.showColorUnlocked();
            GameOverManager._instance.showNewStuff();
        }
        addCoins(levelUpCoinAmount);
        Debug.Log("process level up for " + charObject.name + " to level " + currentLevel);
    }

    public void newRun() 
    {
        playerRuns++;
    }

    public void resetRuns() 
    {
        playerRuns = 0;
    }

    /// <summary>
    /// Grows with the runs played: 3 runs at cost 30 give 90, and 0 runs give 0. The product is
    /// already an integer, so the floor leaves it unchanged.
    /// </summary>
    public int getContinuePrice() 
    {
        int query = Mathf.FloorToInt(playerRuns * continueCost);
        return query;
    }

    public void increaseStartWarp(int amount) 
    {
        startWarp += amount;
    }

    /// <summary>
    /// Clamps negative levels to 0 so a locked dog shows its first level's turning speed.
    /// </summary>
    public float getCharacterTurningSpeed(int charId)
    {
        int currentLevel = Mathf.Max(0, availableDogs[charId].level);
        return availableDogs[charId].turningSpeeds[currentLevel];
    }

    public float getCurrentCharacterTurningSpeed()
    {
        return getCharacterTurningSpeed(currentCharacterId);
    }

    /// <summary>
    /// Deletes only each dog's xp and level keys, then rebuilds the list from the table and prefs.
    /// Best distance, skins, hat and the global values therefore reload as saved. Rebuilding also
    /// registers the SKUs with IAPManager again.
    /// </summary>
    public void clearAllData() 
    {
        for (int i = 0; i < availableDogs.Count; i++) 
        {
            Character charObject = availableDogs[i];
            clearSavedValue(charObject.name + "_xp");
            clearSavedValue(charObject.name + "_level");
            charObject = null;
        }
        availableDogs.Clear();
        setCharacterData();
    }

    /// <summary>
    /// Changes memory only; the unlocks persist at the next saveAllData.
    /// </summary>
    public void unlockAllCharacters() 
    {
        for (int i = 0; i < availableDogs.Count; i++)
        {
            Character charObject = availableDogs[i];
            if (charObject.level < 0)
            {
                charObject.level = 0;
            }
        }
    }

    /// <summary>
    /// Unlocks the first locked dog with this SKU. Returns false when no dog matches or every match
    /// is already owned.
    /// </summary>
    public bool unlockCharacterFromSku(string skuToUse) 
    {
        for (int i = 0; i < availableDogs.Count; i++)
        {
            Character charObject = availableDogs[i];
            if ((charObject.sku == skuToUse) && (charObject.level < 0))
            {
                charObject.level = 0;
                return true;
            }
        }

        return false;
    }

    public int getBestDistance(int charId) 
    {
        int bestScore = availableDogs[charId].bestDistance;
        return bestScore;
    }

    public void setCurrentCharacterMaterial(int charId, int idToUse) 
    {
        availableDogs[charId].currentSkinId = idToUse;
    }

    public int getCurrentCharacterMateral()
    {
        int charId = currentCharacterId;
        return availableDogs[charId].currentSkinId;
    }

    public int getCharacterMateral(int id) 
    {
        return availableDogs[id].currentSkinId;
    }

    public void setTutorialComplete() 
    {
        tutorialCompleted = true;
        saveAllData();
    }

    public bool getTutorialComplete()
    {
        return tutorialCompleted;
    }

    /// <summary>
    /// A strict greater-than, so tying the best does not count; prefs are saved only when a new
    /// best is set.
    /// </summary>
    public bool checkForNewBestScore(int newScore) 
    {
        if (newScore > overallBestDistance)
        {
            overallBestDistance = newScore;
            saveAllData();
            return true;
        }
        else 
        {
            return false;
        }
    }

    /// <summary>
    /// Removes the gacha entries of every dog at or past the last xpCaps index: five caps means
    /// level 4. An entry matches when its id equals the dog's name.
    /// </summary>
    public void sweepGachList() 
    {
        for (int i = 0; i < availableDogs.Count; i++)
        {
            Character charObject = availableDogs[i];
            if (charObject.level >= charObject.xpCaps.Length - 1) 
            {
                removeFromGacha(charObject.name);
            }
        }
    }

    /// <summary>
    /// After RemoveAt, the index steps back so the entry that shifted into slot i is checked too;
    /// this clears every duplicate created by the odds.
    /// </summary>
    void removeFromGacha(string id) 
    {
        Debug.Log("REMOVING " + id + " FROM GACHA");
        for (int i = 0; i < gachaList.Count; i++)
        {
            string charId = gachaList[i].id;
            if (charId == id) 
            {
                Debug.Log("REMOVED @ " + i);
                gachaList.RemoveAt(i);
                i--;
            }
        }
    }

    public void setNewCoinMultiplier(int valToUse) 
    {
        coinMultiplier = valToUse;
        saveAllData();
    }

    /// <summary>
    /// Picks uniformly from multiplierStack.
    /// </summary>
    public int getRandomMultiplierData()
    {
        int idToUse = Random.Range(0, multiplierStack.Length);
        int amountToUse = multiplierStack[idToUse];
        return amountToUse; 
    }

    /// <summary>
    /// Changes memory only; the hat is persisted at the next saveAllData.
    /// </summary>
    public void addNewHat(string newHat) 
    {
        int i = hatList.IndexOf(newHat);
        if (i == -1) 
        {
            hatList.Add(newHat);
        }
    }

    public int getCharacterHatId(int idToUse)
    {
        return availableDogs[idToUse].hatId;
    }

    /// <summary>
    /// Returns the hat stored on the current character's record.
    /// </summary>
    public int getCurrentHatId() 
    {
        int charId = currentCharacterId;
        int currentHatId = getCharacterHatId(charId);
        return currentHatId;
    }

    public void setCharacterHatId(int idToUse, int hatId) 
    {
        availableDogs[idToUse].hatId = hatId;
    }

    public void setCurrentHatId(int hatId)
    {
        int charId = currentCharacterId;
        setCharacterHatId(charId, hatId);
    }
}

/// <summary>
/// Per-dog record: table stats in arrays indexed by level, plus progress fields that PlayerData
/// saves under the dog's name. A level below 0 marks a dog that is not owned.
/// </summary>
public class Character
{
    public string type;
    public string name;
    public string characterType;
    public string fullName;
    public string breed;
    public string gender;
    public string sku;
    public float[] chargeTimes;
    public int[] xpCaps;
    public int[] skinUnlocks;
    public float[] turningSpeeds;
    public int level;
    public int xp;
    public int bestDistance;
    public int numOfSkins;
    public int currentSkinId;
    public int skinIdCap;
    public int hatId;
}

/// <summary>
/// Gender strings assigned by setCharacterData when the table's _gender value matches.
/// </summary>
public class Good 
{
    public static string BOY = "BOY";
    public static string GIRL = "GIRL";
}
