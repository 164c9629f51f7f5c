/*
 * Holds the three maps' data. A map number picks the player's start and three waves; for example,
 * getMap(1) puts the player at (10, 0, -10) turned 90 degrees and brings waves of 4, 4 and 2
 * enemies. A number outside 0 to 2 throws IndexOutOfRangeException.
 */
using UnityEngine;

public class Maps
{
    //fresh data each call: refresh changes the waves' mTime
    public static MapModel getMap(int map)
    {
        // The whole array is built on every call, then one entry is taken, so changes made to a
        // returned map never reach the next call.
        return new MapModel[]
        {
            new MapModel(new Vector3(0, 0, 0), new Vector3(0, 0, 0),
                new GroupEnemyModel(5, 3, new Vector3(0, 0, 20), 1),
                new GroupEnemyModel(10, 4, new Vector3(15, 0, 15), 1),
                new GroupEnemyModel(10, 3, new Vector3(-15, 0, 15), 2)),
            new MapModel(new Vector3(10, 0, -10), new Vector3(0, 90, 0),
                new GroupEnemyModel(5, 4, new Vector3(30, 0, -10), 1),
                new GroupEnemyModel(10, 4, new Vector3(25, 0, 5), 2),
                new GroupEnemyModel(10, 2, new Vector3(25, 0, -25), 3)),
            new MapModel(new Vector3(-20, 0, 0), new Vector3(0, 180, 0),
                new GroupEnemyModel(5, 4, new Vector3(-20, 0, -20), 2),
                new GroupEnemyModel(10, 3, new Vector3(-35, 0, -15), 3),
                new GroupEnemyModel(10, 3, new Vector3(-5, 0, -15), 3)),
        }[map];
    }
}
