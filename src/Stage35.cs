/*
 * Adds random artifacts to the base setup. Four copies of each of three artifact prefabs, twelve
 * objects in all, are placed at random integer x and y from -200 to 199, with z fixed at -5.
 */
using UnityEngine;

public class Stage35 : BaseStage {

	public GameObject artifact1;
	public GameObject artifact2;
	public GameObject artifact3;
	
	public override void Start ()
	{
		base.Start ();
	
		for (int i = 0; i < 4; i++) {
		
			Vector3 p = new Vector3(Random.Range (-200,200),Random.Range (-200,200), -5);
		
			Instantiate (artifact1, p, Quaternion.identity);
		} 
		
		for (int i = 0; i < 4; i++) {
		
			Vector3 p = new Vector3(Random.Range (-200,200),Random.Range (-200,200), -5);
		
			Instantiate (artifact2, p, Quaternion.identity);
		} 
		
		for (int i = 0; i < 4; i++) {
		
			Vector3 p = new Vector3(Random.Range (-200,200),Random.Range (-200,200), -5);
		
			Instantiate (artifact3, p, Quaternion.identity);
		}
	}
}
