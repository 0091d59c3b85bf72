/*
 * Fades a loading overlay out by lowering its image alpha in fixed steps every 0.05 seconds until
 * it reaches zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingHandler : MonoBehaviour {

    public Image LoadingLayer;
    public float alphaDecreaseAmount;
	void Start () {
        StartCoroutine(LoadIt());
	}
	
    IEnumerator LoadIt()
    {
        // With alpha 1 and a step of 0.1, the loop runs ten times, about half a second.
        while(LoadingLayer.color.a>0)
        {
            Color temp = LoadingLayer.color;
            temp.a -= alphaDecreaseAmount;
            LoadingLayer.color = temp;
            yield return new WaitForSeconds(0.05f);
        }

    }
}
