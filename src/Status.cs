/*
 * Empty component: its Start and Update hooks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Status : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
