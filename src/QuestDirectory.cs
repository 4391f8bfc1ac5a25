/*
 * Stores display data for each quest in an array with one slot per QUEST value before NULL, read
 * by plain index.
 */
using UnityEngine;

[System.Serializable]
public class QuestContent
{
    public QUEST id;
    public Sprite icon;
    public string title;
    public string reqBef;
    public string reqAft;

    public SimpleEquation count;
}

public class QuestDirectory : MonoBehaviour
{
    [SerializeField]
    QuestContent[] node = new QuestContent[(int)QUEST.NULL];

    public QuestContent Get(int index)
    {
        return node[index];
    }
}
