/*
 * Asset of text lines, linked through NextOne to a following Talkment.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "new Talkment", menuName = "#New Talkment")]
public class Talkment : ScriptableObject
{
    [TextArea] public string[] 内容;
    public Talkment NextOne;
    public string OF;
}
