/*
 * Adds an empty component whose Start and Update do nothing.
 */
using UnityEngine;

public  class BackgroundAdjustment : MonoBehaviour
{
	void  Start (){
	}
	
	void  Update (){
	}
}
