/*
 * Takes the text already in txt at Awake, clears it, and adds it back one character every 0.06
 * seconds, so 100 characters take about 6 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TypeWriter : MonoBehaviour {
    public Text txt;
    public string story;

    // Use this for initialization
    void Awake()
    {
        story = txt.text;
       
        txt.text = string.Empty;
        StartCoroutine("PlayText");


    }

    IEnumerator PlayText()
    {
        foreach (char c in story)
        {
            txt.text += c;
            yield return new WaitForSeconds(0.06f);
        }
    }
}
