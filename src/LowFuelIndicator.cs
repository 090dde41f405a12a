using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LowFuelIndicator : MonoBehaviour
{
    public GameObject FuleObject;

    private float timer = 0.3f;
    private bool showFuel = true;

    void Start()
    {
        
    }
    /// <summary>
    /// Restarts the blink each time the object is enabled; the phase in showFuel carries over from
    /// the last run.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(IndicateLowFuel());
    }
    void OnDisable()
    {
        StopAllCoroutines();
    }
    /// <summary>
    /// Toggles FuleObject every 0.3 seconds and then starts itself again, giving an endless blink.
    /// </summary>
    IEnumerator IndicateLowFuel()
    {
        yield return new WaitForSeconds(timer);
        FuleObject.SetActive(showFuel);
        showFuel = !showFuel;
        StartCoroutine(IndicateLowFuel());

    }
    // Update is called once per frame

    void Update()
    {
        
    }
}
