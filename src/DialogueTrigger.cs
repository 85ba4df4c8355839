using UnityEngine;

public class DialogueTrigger : MonoBehaviour
{  
    public Dialogue dialogue; // make a reference to the Dialogue class
    bool hasNotEnteredBefore = true;
    public void OnTriggerEnter(Collider other) 
    {
        if (hasNotEnteredBefore && other.CompareTag("Player"))
        {
            // Looks the manager up on every trigger, so exactly one DialogueManager should be in
            // the scene.
            FindObjectOfType<DialogueManager>().StartDialogue(dialogue); // referencing the class object methods and variables
            hasNotEnteredBefore = false;
        }
    }
}
