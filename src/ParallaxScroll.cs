/*
 * Builds the background at start: for each ScrollLayer it spawns count copies of the prefab, each
 * shifted by a random x and y within plus or minus range, either singly or as a tileCountX by
 * tileCountY grid. Spawned objects are parented here and, unless marked nonParallaxLayer, get the
 * layer's scroll speed for their ParallaxLayer.
 */
using UnityEngine;

[System.Serializable]
public class ScrollLayer
{
    public GameObject parallaxLayerPrefab;
    public bool nonParallaxLayer;
    public Vector2 position;
    public float layerDepth;
    public float layerScrollSpeed;
    public float range;
    public bool isTile;
    public int tileCountX;
    public int tileCountY;
	public int count = 1;
}

public class ParallaxScroll : TortavioBehaviour 
{
	public ScrollLayer[] parallaxScrollLayers;
	
	void Start()
	{
		foreach(ScrollLayer layer in this.parallaxScrollLayers)
		{
			for(int i = 0; i < layer.count; i++)
			{
				// One random offset per copy, shared by every tile of its grid.
				float randomX = Random.Range(-layer.range, layer.range);
				float randomY = Random.Range(-layer.range, layer.range);
				if(layer.isTile)
				{
					// Each tile steps x and y by the sprite size.
					for(int tileX = 0; tileX < layer.tileCountX; tileX++)
					{
						for(int tileY = 0; tileY < layer.tileCountY; tileY++)
						{
							// The instance is created first because the step needs its
							// PackedSprite size; e.g. width 256 puts tile 2 at x + 512.
							Vector3 vec = new Vector3(layer.position.x + randomX, layer.position.y + randomY, layer.layerDepth);
							GameObject parallaxLayer = Instantiate(layer.parallaxLayerPrefab, vec, Quaternion.identity) as GameObject;
							PackedSprite packedSprite = parallaxLayer.GetComponent<PackedSprite>();
							
							vec.x += (packedSprite.width * tileX);
							vec.y += (packedSprite.height * tileY);
							
							parallaxLayer.transform.position = vec;
							if(!layer.nonParallaxLayer)
							{
								parallaxLayer.GetComponent<ParallaxLayer>().scrollSpeed = layer.layerScrollSpeed;
							}
							parallaxLayer.transform.parent = this.transform;
						}
					}
				}
				else
				{
					Vector3 vec = new Vector3(layer.position.x + randomX, layer.position.y + randomY, layer.layerDepth);
					GameObject parallaxLayer = Instantiate(layer.parallaxLayerPrefab, vec, Quaternion.identity) as GameObject;
					// Non-parallax prefabs need no ParallaxLayer component, since it is only
					// looked up when the flag is off.
					if(!layer.nonParallaxLayer)
					{
						parallaxLayer.GetComponent<ParallaxLayer>().scrollSpeed = layer.layerScrollSpeed;
					}
					parallaxLayer.transform.parent = this.transform;
				}
			}
		}
	}
}
