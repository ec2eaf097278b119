/*
 * Holds only a public ScoreLoaded flag and a private integer sum.
 */
using UnityEngine;


public class GameCenter : MonoBehaviour {

	public bool ScoreLoaded;
	
	private int sum;

}
