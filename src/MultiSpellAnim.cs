/*
 * Each time the object is enabled, hides every spell object, then reveals them in list order with
 * delayBetweenSpell seconds between each.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultiSpellAnim : MonoBehaviour
{
    [SerializeField] private float delayBetweenSpell = 0.2f;
    [SerializeField] private List<GameObject> spell = new List<GameObject>();

    private IEnumerator DoAnim()
    {
        for (int i = 0; i < spell.Count; i++)
        {
            spell[i].SetActive(true);
            // Uses scaled time, so a zero time scale holds the reveal; disabling the object stops
            // the coroutine.
            yield return new WaitForSeconds(delayBetweenSpell);
        }
    }

    private void OnEnable()
    {
        for (int i = 0; i < spell.Count; i++)
        {
            spell[i].SetActive(false);
        }
        StartCoroutine(DoAnim());    
    }
}
