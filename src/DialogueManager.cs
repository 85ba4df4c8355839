/*
 * Shows a spoken dialogue box. StartDialogue opens it by setting the animator's IsOpen flag, shows
 * the speaker name, replaces any queued sentences with the given Dialogue's sentences and displays
 * the first one. Each later DisplayNextSentence call dequeues one sentence and starts a coroutine
 * that types it character by character, playing a voice clip for certain letters. When the queue
 * is empty, the next call closes the box. The sentences queue is the state shared between these
 * calls.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable] // add this to make it visisble violation in inspector - check here: https://docs.unity3d.com/ScriptReference/SerializeField.html
public class Dialogue // is a class type that holds a name (ptrw) and the sentences-type-object for a given suspect
{
    // add this to the visible var name and let's you have line breaks in the inspector
    public string name;
    [TextArea(3, 10)] // we can't have a lot of sentences in one line.. so let's break down
    public string[] sentences; // array
}

public class DialogueManager : MonoBehaviour
{
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI dialogueText;
    public Animator animator;
    private Queue<string> sentences; // Queue is a type similar to Array(takes items that are assigned) 

    /// <summary>
    /// TypeSentenceLetterByLetter indexes this array from 0 to 13, so it needs at least 14 clips or
    /// a matching letter throws an index error.
    /// </summary>
    public AudioClip[] voices;
    public AudioSource voiceSource;

    void Start()
    {
        // The queue is created in Start, so a StartDialogue call that runs before this object's
        // Start would find it null.
        sentences = new Queue<string>();
    }

    public void StartDialogue(Dialogue dialogue)
    {
        animator.SetBool("IsOpen", true);

        nameText.text = dialogue.name;

        sentences.Clear(); // for reseting conversation upon reinitiating

        // loop the sentence
        foreach(string sentence in dialogue.sentences) // use enquue
        {
            sentences.Enqueue(sentence);
        }

        // Shows the first sentence right away; a Dialogue with no sentences ends the dialogue at
        // once.
        DisplayNextSentence();
    }

    public void DisplayNextSentence()
    {
        if(sentences.Count == 0) // end conversation
        {
            EndDialogue();
            return;
        }

        string sentence = sentences.Dequeue();

        // Stops a sentence that is still being typed, so advancing early replaces it instead of
        // running two typing coroutines on the same text.
        StopAllCoroutines();
        StartCoroutine(TypeSentenceLetterByLetter(sentence));
    }


    IEnumerator TypeSentenceLetterByLetter(string sentence)
    {
        dialogueText.text = "";
        foreach(char letter in sentence.ToCharArray())
        {
            dialogueText.text += letter;
            // Only lowercase letters are matched and the letter groups don't overlap, so each
            // character plays at most one clip. h, s, z, capitals, digits, spaces and punctuation
            // stay silent. For "bat", b plays voices[0], a plays voices[11] and t plays voices[3].
            if(letter.Equals('p') || letter.Equals('b') || letter.Equals('d'))
            {
                voiceSource.Stop(); // for pausing leter overlaps
                voiceSource.clip = voices[0];
                voiceSource.Play();   
            }
            if (letter.Equals('f') || letter.Equals('v') || letter.Equals('w'))
            {
                voiceSource.Stop();
                voiceSource.clip = voices[1];
                voiceSource.Play();  
            }
            if (letter.Equals('r'))
            {
                voiceSource.Stop();
                voiceSource.clip = voices[2];
                voiceSource.Play();  
            }
            if (letter.Equals('t'))
            {
                voiceSource.Stop();
                voiceSource.clip = voices[3];
                voiceSource.Play();  
            }
            if (letter.Equals('l'))
            {
                voiceSource.Stop();
                voiceSource.clip = voices[4];
                voiceSource.Play();  
            }
            if (letter.Equals('k') || letter.Equals('g') || letter.Equals('c') || letter.Equals('q'))
            {
                voiceSource.Stop();
                voiceSource.clip = voices[5];
                voiceSource.Play();  
            }
            if (letter.Equals('x'))
            {
                voiceSource.Stop();
                voiceSource.clip = voices[6];
                voiceSource.Play();  
            }
            if (letter.Equals('m') || letter.Equals('n'))
            {
                voiceSource.Stop();
                voiceSource.clip = voices[7];
                voiceSource.Play();  
            }
            if (letter.Equals('j'))
            {
                voiceSource.Stop();
                voiceSource.clip = voices[8];
                voiceSource.Play();  
            }
            if (letter.Equals('i') || letter.Equals('y'))
            {
                voiceSource.Stop();
                voiceSource.clip = voices[9];
                voiceSource.Play();  
            }
            if (letter.Equals('e'))
            {
                voiceSource.Stop();
                voiceSource.clip = voices[10];
                voiceSource.Play();  
            }
            if (letter.Equals('a'))
            {
                voiceSource.Stop();
                voiceSource.clip = voices[11];
                voiceSource.Play();  
            }
            if (letter.Equals('u'))
            {
                voiceSource.Stop();
                voiceSource.clip = voices[12];
                voiceSource.Play();  
            }
            if (letter.Equals('o'))
            {
                voiceSource.Stop();
                voiceSource.clip = voices[13];
                voiceSource.Play();  
            }


            // Each character waits six frames, about a tenth of a second at 60 frames per second,
            // so a 30-character sentence takes 180 frames.
            for(int i = 0; i < 6; i++) // simulate typing
            {
                yield return null;
            }
        }
    }

    void EndDialogue()
    {
        // This only closes the box; the name and the last sentence text are left as they were.
        animator.SetBool("IsOpen", false);
    }
}
