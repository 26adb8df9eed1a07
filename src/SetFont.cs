/*
 * In Awake, gives this TextMesh the material and font numbered fontChoice (1 to 3) from the main
 * camera's FontFactory; other values leave them unchanged.
 */
using UnityEngine;

public class SetFont : TortavioBehaviour {
	
	public int fontChoice = 1;
	
	override protected void Awake() {
		base.Awake();
	
		switch(fontChoice) {
		
			case 1:
				renderer.material = Camera.main.GetComponent<FontFactory>().material1;
				GetComponent<TextMesh>().font = Camera.main.GetComponent<FontFactory>().font1;
				break;
			case 2:
				renderer.material = Camera.main.GetComponent<FontFactory>().material2;
				GetComponent<TextMesh>().font = Camera.main.GetComponent<FontFactory>().font2;
				break;
			case 3:
				renderer.material = Camera.main.GetComponent<FontFactory>().material3;
				GetComponent<TextMesh>().font = Camera.main.GetComponent<FontFactory>().font3;
				break;
		
		}
	}
}
