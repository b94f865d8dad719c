/*
 * Toggles between two GameObjects so that exactly one of ui and obj is active after each Switch
 * call.
 */
using UnityEngine;
/// <summary>
/// 用来在FluxUI和ObjectUI间切换
/// </summary>
public class Swicher : MonoBehaviour {
	//第一部分UI,flash类型，也就是Flux
	public GameObject ui;
	//第二部分UI，也就是物体本身的UI
	public GameObject obj;
	public void Switch(){
		if(ui.activeSelf){
			ui.SetActive(false);
			obj.SetActive(true);
		}
		else{			
			ui.SetActive(true);
			obj.SetActive(false);
		}
	}
}
