/*
 * Component whose randomEvent method has an empty body, so calls do nothing.
 */
using UnityEngine;

public class RandomEvent : MonoBehaviour {
	
	MainClass main;

	public void randomEvent() {
	}
}
