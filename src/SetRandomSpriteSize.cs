/*
 * Gives the sprite a random square size on Start.
 */
using UnityEngine;

public class SetRandomSpriteSize : TortavioBehaviour 
{
    public int min;
    public int max;


    void Start()
    {
        // The integer overload leaves out max, so min 10 and max 20 give 10 to 19.
        int size = Random.Range(min, max);

        GetComponent<PackedSprite>().SetSize(size, size);
    }
}
