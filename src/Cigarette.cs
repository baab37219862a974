/*
 * Loops forever: lets the particle emitter run for 3 seconds, then stops it for a random 8 to 20
 * seconds before restarting it.
 */
using UnityEngine;
using System.Collections;

public class Cigarette : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(CigarreteAction());
	}
	
	IEnumerator CigarreteAction()
	{
		while(true)
		{
			yield return new WaitForSeconds(3f);
			gameObject.particleEmitter.emit = false;
			yield return new WaitForSeconds(Random.Range(8.0f,20.0f));
			gameObject.particleEmitter.emit = true;
		}
		
	}
}
