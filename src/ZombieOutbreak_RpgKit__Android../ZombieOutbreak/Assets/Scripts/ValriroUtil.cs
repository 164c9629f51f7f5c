using UnityEngine;

public class ValriroUtil
{
    //every enemy in play goes back to its pool
    public static void destroyEnemies()
    {
        ObjectPoolerManager pools = ObjectPoolerManager.Instance;
        foreach (ObjectPooler pooler in new[] { pools.enemy1Pooler, pools.enemy2Pooler, pools.enemy3Pooler })
        {
            foreach (GameObject enemy in pooler.pooledObjects)
            {
                // Back to the pool; the lists keep every copy.
                enemy.SetActive(false);
            }
        }
    }
}
