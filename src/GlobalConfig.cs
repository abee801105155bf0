/*
 * Holds the current session choice (level, type, difficulty, car, setup) and persistent progress,
 * stored through PlayerPrefsHelper under formatted keys. Scores are a spendable balance
 * (TOTAL_SCORES) plus a cumulative total (ALL_SCORES) that TOTAL_SCORES raises on each gain.
 * Unlock methods deduct the cost from the balance once and then set a flag of 1. Level progress is
 * a won flag per level and type plus an unlocked flag per level. The difficulty getters turn
 * CURRENT_DIFFICULTY into multipliers.
 */
using UnityEngine;

public static class GlobalConfig
{
    public static int CURRENT_LEVEL = 0;
    public static ELevelType CURRENT_TYPE = ELevelType.Stardard;
    public static EDifficulty CURRENT_DIFFICULTY = EDifficulty.Easy;
    public static int SELECTED_CAR = -1;

    private static string KEY_SCORES = "TOTAL_SCORES";
    private static string KEY_ALL_SCORES = "ALL_SCORES";
    private static string KEY_ALL_SCORES_INDEX = "ALL_SCORES_INDEX";
    private static string KEY_CAR = "CAR_{0}";
    /// <summary>
    /// {0} is the car index and {1} the weapon slot index; the _2_ pattern below holds second
    /// weapons the same way.
    /// </summary>
    private static string KEY_FIRST_WEAPON = "WEAPON_{0}_1_{1}";
    private static string KEY_SECOND_WEAPON = "WEAPON_{0}_2_{1}";
    private static string KEY_ARMOR = "ARMOR_{0}_1";
    private static string KEY_LEVEL = "LEVEL_{0}";
    /// <summary>
    /// string.Format fills {1} with the ELevelType member name, so renaming an enum member makes
    /// earlier saved progress unreadable under the new key.
    /// </summary>
    private static string KEY_PROGRESS = "LEVEL_PROGRESS_{0}_{1}";
    private static string KEY_LAST_CAR_INDEX = "LAST_CAR_INDEX";
    /// <summary>
    /// SAVED_ keys hold the chosen loadout per car, separate from the unlock flags. Weapons read -1
    /// when nothing is saved; armor is stored as 0 or 1.
    /// </summary>
    private static string KEY_SAVED_CAR_FIRST_WEAPON = "SAVED_{0}_F";
    private static string KEY_SAVED_CAR_SECOND_WEAPON = "SAVED_{0}_S";
    private static string KEY_SAVED_CAR_ARMOR = "SAVED_{0}_A";

    public static int TOTAL_SCORES
    {
        get
        {
            // While UnlockCheck.Unlock() is true the getter reports a fixed 5000, whatever is
            // stored; the setter still writes the stored key.
            int scores = UnlockCheck.Unlock()?5000:PlayerPrefsHelper.GetInt(KEY_SCORES, 0);
            if (Debug.isDebugBuild)
                Debug.Log("Return scores: " + scores);
            return scores;
        }
        set
        {
            // Only an increase feeds ALL_SCORES and analytics: going from 300 to 450 adds 150.
            // Spending (a lower value) is stored without touching the total.
            if (value > TOTAL_SCORES)
            {
                ALL_SCORES += value - TOTAL_SCORES;
                SafeAnalytics.LootAppend("scores", value - TOTAL_SCORES);
            }

            if (Debug.isDebugBuild)
                Debug.Log("Set scores: " + value);
            PlayerPrefsHelper.SetInt(KEY_SCORES, value);
        }
    }

    public static int ALL_SCORES
    {
        get
        {
            int scores = PlayerPrefsHelper.GetInt(KEY_ALL_SCORES, 0);
            if (Debug.isDebugBuild)
                Debug.Log("Return all scores: " + scores);
            return scores;
        }
        set
        {
            if (Debug.isDebugBuild)
                Debug.Log("Set all scores: " + value);
            PlayerPrefsHelper.SetInt(KEY_ALL_SCORES, value);

            // Each threshold exceeded at a position above the stored index becomes the new index
            // and is reported once. For example, setting 5200 with index 1 stored records 2 and
            // then 3, because each step rereads the index just written.
            for (int i = 0; i < ScoresLevels.Length; i++)
            {
                if (value > ScoresLevels[i] && i > PlayerPrefsHelper.GetInt(KEY_ALL_SCORES_INDEX, -1))
                {
                    if (Debug.isDebugBuild)
                        Debug.Log("Set Scores Level: " + i);
                    PlayerPrefsHelper.SetInt(KEY_ALL_SCORES_INDEX, i);
                    SafeAnalytics.Custom("scores_reached_level_"+i);
                }
            }
        }
    }

    private static int[] ScoresLevels = new[]
    {
        500,
        1000,
        2500,
        5000,
        7500,
        10000,
        12500,
        15000,
        20000,
    };

    public static bool CanUnlock(int cost)
    {
        // Compares against the TOTAL_SCORES getter, so in unlock mode any cost up to 5000 passes.
        return cost <= TOTAL_SCORES;
    }

    public static bool CarIsUnlocked(CarManager car, int index)
    {
        // A cost of zero or less makes the car free, so it counts as unlocked without a stored
        // flag.
        return car.Setup.CarCost <= 0 || PlayerPrefsHelper.GetInt(string.Format(KEY_CAR, index), 0) == 1;
    }

    public static bool FirstWeaponIsUnlocked(CarManager car, int carIndex, int weaponIndex)
    {
        // A weaponIndex other than 0 or 1 skips the free check and relies on the stored flag
        // alone.
        if (weaponIndex == 0 && car.Setup.FirstWeapon0Cost <= 0 ||
            weaponIndex == 1 && car.Setup.FirstWeapon1Cost <= 0)
            return true;
        return PlayerPrefsHelper.GetInt(string.Format(KEY_FIRST_WEAPON, carIndex, weaponIndex), 0) == 1;
    }

    public static bool SecondWeaponIsUnlocked(CarManager car, int carIndex, int weaponIndex)
    {
        if (weaponIndex == 0 && car.Setup.SecondWeapon0Cost <= 0 ||
            weaponIndex == 1 && car.Setup.SecondWeapon1Cost <= 0)
            return true;
        return PlayerPrefsHelper.GetInt(string.Format(KEY_SECOND_WEAPON, carIndex, weaponIndex), 0) == 1;
    }

    public static bool ArmorIsUnlocked(CarManager car, int carIndex)
    {
        return car.Setup.ArmorCost <= 0 || PlayerPrefsHelper.GetInt(string.Format(KEY_ARMOR, carIndex), 0) == 1;
    }

    public static void UnlockCar(CarManager car, int index)
    {
        // The cost is deducted only if the car is not yet unlocked, so calling again does not
        // charge twice. The flag is written in both cases, and no balance check is made here.
        if (!CarIsUnlocked(car, index))
        {
            TOTAL_SCORES -= car.Setup.CarCost;
            SafeAnalytics.LootConsume("scores", car.Setup.CarCost, "car_"+index);
        }
        PlayerPrefsHelper.SetInt(string.Format(KEY_CAR, index), 1);
    }

    public static void UnlockFirstWeapon(CarManager car, int carIndex, int weaponIndex)
    {
        if (!FirstWeaponIsUnlocked(car, carIndex, weaponIndex))
        {
            // A weaponIndex of 0 or below selects the slot-0 cost and anything else the slot-1
            // cost; the analytics label follows the same split.
            TOTAL_SCORES -= weaponIndex <= 0 ? car.Setup.FirstWeapon0Cost : car.Setup.FirstWeapon1Cost;
            if (weaponIndex <= 0)
                SafeAnalytics.LootConsume("scores", car.Setup.FirstWeapon0Cost, "car_" + carIndex + "_first_weapon0");
            else
                SafeAnalytics.LootConsume("scores", car.Setup.FirstWeapon1Cost, "car_" + carIndex + "_first_weapon1");
        }
        PlayerPrefsHelper.SetInt(string.Format(KEY_FIRST_WEAPON, carIndex, weaponIndex), 1);
    }

    public static void UnlockSecondWeapon(CarManager car, int carIndex, int weaponIndex)
    {
        if (!SecondWeaponIsUnlocked(car, carIndex, weaponIndex))
        {
            TOTAL_SCORES -= weaponIndex <= 0 ? car.Setup.SecondWeapon0Cost : car.Setup.SecondWeapon1Cost;
            if (weaponIndex <= 0)
                SafeAnalytics.LootConsume("scores", car.Setup.SecondWeapon0Cost, "car_" + carIndex + "_second_weapon0");
            else
                SafeAnalytics.LootConsume("scores", car.Setup.SecondWeapon1Cost, "car_" + carIndex + "_second_weapon1");
        }
        PlayerPrefsHelper.SetInt(string.Format(KEY_SECOND_WEAPON, carIndex, weaponIndex), 1);
    }

    public static void UnlockArmor(CarManager car, int carIndex)
    {
        if (!ArmorIsUnlocked(car, carIndex))
        {
            TOTAL_SCORES -= car.Setup.ArmorCost;
            SafeAnalytics.LootConsume("scores", car.Setup.ArmorCost, "armor_for_car_"+carIndex);
        }
        PlayerPrefsHelper.SetInt(string.Format(KEY_ARMOR, carIndex), 1);
    }

    public static int GetLevelProgress(int index)
    {
        int progress = 0;

        // Yields 0, 1 or 2, one point each for a won standard run and a won hard run of this
        // level.
        if (LevelIsWon(index, ELevelType.Stardard))
            progress++;

        if (LevelIsWon(index, ELevelType.Hard))
            progress++;

        return progress;
    }

    public static bool LevelIsWon(int index, ELevelType type)
    {
        // A standard run also counts as won once the next level is unlocked: level 2 reads as won
        // when LEVEL_3 is set, even without its own progress flag. Hard runs need their own flag.
        return (PlayerPrefsHelper.GetInt(string.Format(KEY_PROGRESS, index, type), 0) == 1) || (type == ELevelType.Stardard && LevelIsUnlocked(index+1, ELevelType.Stardard));
    }

    public static void LevelWon(int index, ELevelType type)
    {
        PlayerPrefsHelper.SetInt(string.Format(KEY_PROGRESS, index, type), 1);
        // Unlocking index + 1 opens both the next level's standard run and this level's hard run.
        UnlockLevel(index + 1);
        SafeAnalytics.LevelWin("level_"+index, type.ToString());
    }

    public static void UnlockLevel(int levelIndex)
    {
        PlayerPrefsHelper.SetInt(string.Format(KEY_LEVEL, levelIndex), 1);
    }

    public static bool LevelIsUnlocked(int levelIndex, ELevelType type)
    {
        if (type == ELevelType.Stardard)
        {
            //First level is unlocked anyway
            if (levelIndex == 0)
                return true;

            if (PlayerPrefsHelper.GetInt(string.Format(KEY_LEVEL, levelIndex), 0) == 1)
                return true;

            return false;
        }
        else
        {
            // A hard run of level n opens only when level n+1 is unlocked, and level 0 gets no
            // exemption here.
            if (PlayerPrefsHelper.GetInt(string.Format(KEY_LEVEL, levelIndex+1), 0) == 1)
                return true;

            return false;
        }
    }

    public static int GetLastCarIndex()
    {
        return PlayerPrefsHelper.GetInt(KEY_LAST_CAR_INDEX, 0);
    }

    public static void SetLastCarIndex(int index)
    {
        PlayerPrefsHelper.SetInt(KEY_LAST_CAR_INDEX, index);
    }

    public static int GetFirstWeapon(int car_index)
    {
        return PlayerPrefsHelper.GetInt(string.Format(KEY_SAVED_CAR_FIRST_WEAPON, car_index), -1);
    }

    public static void SetFirstWeapon(int car_index, int weapon_index)
    {
        PlayerPrefsHelper.SetInt(string.Format(KEY_SAVED_CAR_FIRST_WEAPON, car_index), weapon_index);
    }

    public static int GetSecondWeapon(int car_index)
    {
        return PlayerPrefsHelper.GetInt(string.Format(KEY_SAVED_CAR_SECOND_WEAPON, car_index), -1);
    }

    public static void SetSecondWeapon(int car_index, int weapon_index)
    {
        PlayerPrefsHelper.SetInt(string.Format(KEY_SAVED_CAR_SECOND_WEAPON, car_index), weapon_index);
    }

    public static bool GetArmor(int car_index)
    {
        return PlayerPrefsHelper.GetInt(string.Format(KEY_SAVED_CAR_ARMOR, car_index), 0) == 1;
    }

    public static void SetArmor(int car_index, bool has_armor)
    {
        PlayerPrefsHelper.SetInt(string.Format(KEY_SAVED_CAR_ARMOR, car_index), has_armor ? 1 : 0);
    }

    /// <summary>
    /// Easy gives 0.5, Hard 1.5, and any other difficulty 1.
    /// </summary>
    public static float GetEnemyHPMod()
    {
        if (CURRENT_DIFFICULTY == EDifficulty.Easy)
            return 0.5f;
        if (CURRENT_DIFFICULTY == EDifficulty.Hard)
            return 1.5f;

        return 1;
    }

    /// <summary>
    /// Easy gives 0.75, Hard 1.25, and any other difficulty 1.
    /// </summary>
    public static float GetTimeMod()
    {
        if (CURRENT_DIFFICULTY == EDifficulty.Easy)
            return 0.75f;
        if (CURRENT_DIFFICULTY == EDifficulty.Hard)
            return 1.25f;

        return 1;
    }

    public static float GetScoresMod()
    {
        // Easy gives 1.5, Hard 2, and any other difficulty 1, so both Easy and Hard pay more than
        // the default.
        if (CURRENT_DIFFICULTY == EDifficulty.Easy)
            return 1.5f;
        if (CURRENT_DIFFICULTY == EDifficulty.Hard)
            return 2f;

        return 1;
    }

    public static CarSetup CURRENT_SETUP = new CarSetup();
}
