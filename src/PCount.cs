/*
 * Each frame, counts objects tagged Player and shows the count out of four.
 */
using System;
using UnityEngine;

[Serializable]
public class PCount : MonoBehaviour
{
	public int PlayerCount;

	public virtual void Update()
	{
		PlayerCount = GameObject.FindGameObjectsWithTag("Player").Length;
		this.guiText.text = "Players: " + PlayerCount + "/4";
	}
}
