/*
 * Gives every script one shared place to find the seven object pools. Instance is null until Awake
 * runs, and the last manager to wake holds it.
 */
using UnityEngine;

public class ObjectPoolerManager : MonoBehaviour {
    public static ObjectPoolerManager Instance { get; private set; }
    public ObjectPooler AudioPooler;
    public ObjectPooler blood1Pooler;
    public ObjectPooler blood2Pooler;
    public ObjectPooler blood3Pooler;
    public ObjectPooler enemy1Pooler;
    public ObjectPooler enemy2Pooler;
    public ObjectPooler enemy3Pooler;
    private void Awake()
    {
        Instance = this;
    }
}
