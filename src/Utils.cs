using UnityEngine;

public class Utils {
    /// <summary>
    /// Squared length avoids a square root; compare it only against a squared distance.
    /// </summary>
    public static float SquareDistance(Vector3 a, Vector3 b) {
        return
	        (a.x - b.x) * (a.x - b.x) +
	        (a.y - b.y) * (a.y - b.y) +
	        (a.z - b.z) * (a.z - b.z);
    }
    
    // Quick compare of distances - returns -1 if Vector3 a is closer then dist from Vector3 b. 0 for equal and 1 for greater.
	public static int QuickDistanceCompare(Vector3 a, Vector3 b, float dist) {
        float sqDist = SquareDistance(a, b);
        // Example: points 3 apart with dist 5 compare 9 against 25, returning -1.
        float sqLimit = dist * dist;
        if (sqDist > sqLimit) {
            return 1;
        } else if (sqDist < sqLimit) {
            return -1;
        }
        return 0;
    }
    
    // Returns the angle in degrees between the forward vector of the specified transform and the target's world point. -180 - 180 
    public static float Angle(Transform a, Vector3 b) {
        // Makes b local to a; Atan2(x, y) measures from local +Y, positive toward +X.
        Vector3 v = a.InverseTransformPoint(b).normalized;
        return Mathf.Atan2(v.x, v.y) * Mathf.Rad2Deg;
    }
    
    // Returns an integer between 0 - 36 of equally distributed frames, one per 10 degrees.
    public static int GetFrameAngle(Transform a, Vector3 b) {
        // Example: 45 degrees gives 4, so frame 14; -45 degrees gives -4, so frame 22.
        int result = (int)(Angle(a, b) * 0.1f);
        if (result <= 18)
            return 18 - result;
        return 54 - result;
    }
}
