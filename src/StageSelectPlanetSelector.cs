/*
 * Start adds three random icons in a row 7 units apart and one random readout, all as children
 * that move and are destroyed with this object.
 */
using UnityEngine;

public class StageSelectPlanetSelector : MonoBehaviour
{
	public GameObject[] readouts;
	public GameObject[] icons;
	
	void Start()
	{
		Vector3 temp = this.transform.position;
		temp.x = temp.x + 6;
		temp.y = temp.y - 9;
		temp.z = temp.z - 3;
		
		for (int i = 0; i < 3; i++)
		{
			// Integer Random.Range excludes its upper bound, so every index is reachable, and
			// icons may repeat.
			GameObject icon = Instantiate(icons[Random.Range(0,icons.Length)], temp, Quaternion.identity) as GameObject;
			icon.transform.parent = transform;
			temp.x = temp.x + 7;
		}
		
		temp = this.transform.position;
		temp.x = temp.x + 12;
		temp.y = temp.y + 3;
		temp.z = temp.z - 3;
		GameObject readout = Instantiate(readouts[Random.Range(0,readouts.Length)], temp, Quaternion.identity) as GameObject;
		readout.transform.parent = transform;
	}
}
