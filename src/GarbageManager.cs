using UnityEngine;
using System;

class GarbageManager: MonoBehaviour
{
  // This interval needs to be tuned based on the ammount of lag
  // and the build target.
  public int frameFreq = 30;
  void Update () 
  {
    // Forces a full collection every frameFreq frames; frameFreq of zero would throw on the
    // modulo.
    if ( Time.frameCount % frameFreq == 0 )
      GC.Collect ();
  }
}
