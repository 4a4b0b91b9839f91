/*
 * Moves scrollBoard up one unit every scrollDelay seconds, starting at Start, until its world y
 * reaches 500.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CreditScroll : MonoBehaviour
{

	private void Start ()
	{
		StartCoroutine(scroll());
	}

	private void Update ()
	{
		
	}

	[SerializeField]
	private GameObject scrollBoard;
	[SerializeField]
	private float scrollDelay;
	private IEnumerator scroll()
	{
		while(scrollBoard.transform.position.y < 500)
		{
			scrollBoard.transform.position += new Vector3(0,1,0);
			yield return new WaitForSeconds(scrollDelay);	
		}
	}
}
