/*
 * Holds game-wide settings: preference keys, prices, weapon stat tables and static flags shared by
 * the scene scripts. Awake stores the instance and resets isPressed and isWin, because static
 * fields keep their values across scene loads. InitSprite sets map and isWin and fills camSize.
 * PointerListener sets isPressed and zoom, and reads isWin to choose between a paid revive and
 * leaving the level.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Global : MonoBehaviour {
    public static Global instance = null;

    internal static String KEY_COIN = "COIN";
    internal static String KEY_LEVEL = "KEY_LEVEL";

    internal static string KEY_EQUIT1 = "KEY_EQUIT1";
    internal static string KEY_EQUIT2 = "KEY_EQUIT2";

    internal static string KEY_QUALITY = "KEY_QUALITY";

    /// <summary>
    /// This is the coin cost PointerListener deducts for a revive; with 2500 coins, a revive leaves
    /// 1500.
    /// </summary>
    internal static int PRICE_SAVEME = 1000;
    internal static int PRICE_WIN = 1500;

    /// <summary>
    /// Shifting 1 by 0 sets only bit zero, so by default the mask covers layer 0 alone.
    /// </summary>
    public LayerMask hitMask = 1 << 0;
    internal static string[] WEAPON_NAME =
    {
        "PISTOL",
        "ASSAULT RIFLE",
        "CROWBAR",
        "SHOTGUN",
        "CROSSBOW",
        "ROCKET LAUCHER",
    };

    /// <summary>
    /// Each WEAPON_DETAIL table has ten rows laid out as its first-row comment says. Within this
    /// table the cost rises in steps of 100, from 500 to 1400, while the other two columns change
    /// by fixed steps.
    /// </summary>
    internal static int[][] WEAPON_DETAIL_1 = new int[][]
    {
            new int[]{500, 55, 15},     //COST, DAMAGE, FIRERATE, 
            new int[]{600, 60, 14},
            new int[]{700, 65, 13},
            new int[]{800, 70, 12},
            new int[]{900, 75, 11},
            new int[]{1000, 80, 10},
            new int[]{1100, 85, 9},
            new int[]{1200, 90, 8},
            new int[]{1300, 95, 7},
            new int[]{1400, 100, 6},
    };
    internal static int[][] WEAPON_DETAIL_2 = new int[][]
        {
            new int[]{1000, 45, 20},     //COST, DAMAGE, FIRERATE, 
            new int[]{1200, 50, 19},
            new int[]{1400, 55, 18},
            new int[]{1600, 60, 17},
            new int[]{1800, 65, 16},
            new int[]{2000, 70, 15},
            new int[]{2200, 75, 14},
            new int[]{2400, 80, 13},
            new int[]{2600, 85, 12},
            new int[]{2800, 90, 11},
        };
    internal static int[][] WEAPON_DETAIL_3 = new int[][]
        {
            new int[]{1000, 80, 5},     //COST, DAMAGE, FIRERATE, 
            new int[]{1200, 90, 5},
            new int[]{1400, 100, 5},
            new int[]{1600, 110, 5},
            new int[]{1800, 120, 5},
            new int[]{2000, 130, 5},
            new int[]{2200, 140, 5},
            new int[]{2400, 150, 5},
            new int[]{2600, 160, 5},
            new int[]{2800, 170, 5},
        };
     internal static int[][] WEAPON_DETAIL_4 = new int[][]
        {
            new int[]{2000, 20, 18},     //COST, DAMAGE, FIRERATE, 
            new int[]{2200, 23, 17},
            new int[]{2400, 25, 16},
            new int[]{2600, 30, 15},
            new int[]{2800, 35, 14},
            new int[]{3000, 40, 13},
            new int[]{3200, 45, 12},
            new int[]{3400, 50, 11},
            new int[]{3600, 55, 10},
            new int[]{3800, 60, 9},
        };
      internal static int[][] WEAPON_DETAIL_5 = new int[][]
        {
            new int[]{2000, 400, 10},     //COST, DAMAGE, FIRERATE, 
            new int[]{2200, 450, 10},
            new int[]{2400, 500, 10},
            new int[]{2600, 550, 10},
            new int[]{2800, 600, 10},
            new int[]{3000, 650, 10},
            new int[]{3200, 700, 10},
            new int[]{3400, 750, 10},
            new int[]{3600, 800, 10},
            new int[]{3800, 850, 10}
        };
   internal static int[][] WEAPON_DETAIL_6 = new int[][]
        {
            new int[]{5000, 30, 100},     //COST, DAMAGE, FIRERATE, 
            new int[]{6000, 40, 100},
            new int[]{7000, 50, 100},
            new int[]{8000, 60, 100},
            new int[]{9000, 70, 100},
            new int[]{10000, 80, 100},
            new int[]{11000, 90, 100},
            new int[]{12000, 100, 100},
            new int[]{13000, 110, 100},
            new int[]{14000, 120, 100},
        };
    internal static string[] SKU = new string[]
    {
        "com.valriro.death.shooter.zombie.1",
        "com.valriro.death.shooter.zombie.5",
        "com.valriro.death.shooter.zombie.20",
        "com.valriro.death.shooter.zombie.50",
    };
    public Vector2 camSize;
    void Awake()
    {
        isPressed = false;
        instance = this;
        isWin = false;
    }
    /// <summary>
    /// Awake does not reset this flag, so a true value set in one scene carries into the next.
    /// </summary>
    internal static bool zoom
    {
        get;
        set;
    }
    internal static bool isPressed;
    /// <summary>
    /// InitSprite sets this true once the last wave has finished spawning. That switches
    /// PointerListener state 9 from a paid revive to loading the weapon scene.
    /// </summary>
    internal static bool isWin;
    /// <summary>
    /// InitSprite.Awake fills this with the level index saved under KEY_LEVEL, and it is used for
    /// the map lookup and the mission display.
    /// </summary>
    internal static int map;
}
