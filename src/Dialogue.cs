/*
 * Holds the tutorial's sentences, edited in the Inspector as multi-line text boxes.
 */
using UnityEngine;

[System.Serializable]
public class Dialogue
{

    [TextArea(3,10)]
    public string[] sentences;
}
