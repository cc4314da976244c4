using UnityEngine;
using Boo.Lang;


#pragma strict
#pragma downcast
/// <summary>
/// Has no behaviour.
/// </summary>
public  class BackgroundAdjustment : MonoBehaviour
{
	void  Start (){
	}
	
	void  Update (){
	}
}
