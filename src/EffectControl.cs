/*
 * Removes its effect object fxAnimTime seconds after it starts.
 */
using UnityEngine;

public class EffectControl : MonoBehaviour
{
    public float fxAnimTime;

    private void Start()
    {
        Destroy(gameObject, fxAnimTime);
    }
}
