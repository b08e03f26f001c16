/*
 * Hides the assigned effect object on wake, and VerEfecto shows it again under this object's
 * parent.
 */
using UnityEngine;

public class ControlEfectoAlCoger : MonoBehaviour
{
    public GameObject efectoAlCoger;

    void Awake()
    {
        if (efectoAlCoger != null)
        {
            efectoAlCoger.SetActive(false);
        }
    }

    public void VerEfecto()
    {
        if (efectoAlCoger != null)
        {
            // Reparenting takes the effect out from under this object, so deactivating this object
            // no longer hides it.
            efectoAlCoger.transform.parent = gameObject.transform.parent;
            efectoAlCoger.SetActive(true);
        }
    }
}
