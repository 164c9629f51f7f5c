/*
 * Each enable cancels any pending disable and restarts the countdown of time seconds.
 */
using UnityEngine;

public class AutoDisable : MonoBehaviour
{
    public float time;
    private void OnEnable()
    {
        CancelInvoke();
        Invoke("disable", time);
    }
    void Update()
    {
            
    }
    void disable()
    {
        this.gameObject.SetActive(false);
    }
}
