/*
 * Initialises the Prime31 Facebook combo plugin when this object's Start runs.
 */
using UnityEngine;
using Prime31;

public class IniciaFacebook : MonoBehaviour
{
    void Start()
    {
        FacebookCombo.init();
    }
}
