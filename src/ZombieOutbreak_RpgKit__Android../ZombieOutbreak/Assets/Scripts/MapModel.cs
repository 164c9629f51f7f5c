/*
 * One map: the player's start position and rotation, and its waves in order, copied from the
 * arguments into a list of their own.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapModel
{
    public Vector3 mPos;
    public Vector3 mRot;
    public List<GroupEnemyModel> mEnemies;
    public MapModel(Vector3 pos, Vector3 rot, params GroupEnemyModel[] enemies)
    {
        mPos = pos;
        mRot = rot;
        mEnemies = new List<GroupEnemyModel>(enemies);
    }
}
