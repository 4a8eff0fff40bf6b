/*
 * Passes each collider that enters this trigger to the assigned onTriggerEnter delegate as its
 * game object.
 */
using UnityEngine;
using BRAVANIA.UI;

public class TutorialTriggerArea : MonoBehaviour
{
    public VoidDelegate onTriggerEnter;

    private void OnTriggerEnter(Collider other)
    {
        // Called without a null check, so the delegate must be set before anything enters the
        // trigger.
        onTriggerEnter(other.gameObject);
    }
}
