/*
 * Holds a level that starts at 1, rises by one per LevelUp up to maxLevel, and goes back to 1 on
 * reset.
 */
using UnityEngine;

public class HasLevel : MonoBehaviour
{
    public int level = 1;
    public int maxLevel = 4;


    public int Level()
    {
        return level;
    }

    public void LevelUp()
    {
        if (level < maxLevel)
        {
            level++;
        }
    }

    public void OnReset()
    {
        level = 1;
    }
}
