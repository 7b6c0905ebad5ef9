/*
 * Scene singleton set in Awake, holding the enemies' Enemy_Health components.
 */
using UnityEngine;

public class Enemy_Manager : MonoBehaviour
{
	public static Enemy_Manager Instance;
	public Enemy_Health[] healthScripts;
	
	void Awake()
	{
		Instance = this;
	}
}
