/*
 * Holds three font and material pairs set in the Unity inspector, with no methods.
 */
using UnityEngine;

public class FontFactory : TortavioBehaviour
{
	public Font font1;
	public Material material1;
	
	public Font font2;
	public Material material2;
	
	public Font font3;
	public Material material3;
}
