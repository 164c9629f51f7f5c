/*
 * One wave of enemies: when it comes (mTime), how many (mSize), where (mPos) and which of the
 * three enemy pools it uses (mLevel).
 */
using UnityEngine;

public class GroupEnemyModel
{
    public float mTime;
    public int mSize;
    public Vector3 mPos;
    public int mLevel;
    public GroupEnemyModel(float time, int size, Vector3 pos, int level)
    {
        mTime = time;
        mSize = size;
        mPos = pos;
        mLevel = level;
    }
}
