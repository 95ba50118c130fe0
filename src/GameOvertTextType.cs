/*
 * Types out the Text's starting content one character every 0.2 s, then reloads the current scene
 * 2 s after the last character.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOvertTextType : MonoBehaviour {

    public Text txt;
    public string story;

    void Awake()
    {
        story = txt.text;
        txt.text = string.Empty;
        StartCoroutine("PlayText");
    }
     IEnumerator PlayText()
    {


        // A 10-character text takes 2 s to type, so the reload comes about 4 s after Awake.
        foreach (char c in story)
        {
            txt.text += c;
            yield return new WaitForSeconds(0.2F);
        }
        Invoke("LoadLevel", 2f);
    }
    void LoadLevel() {
        Application.LoadLevel(Application.loadedLevel);
    }
}
