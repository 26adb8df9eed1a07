using UnityEngine;

public class WinConditions : MonoBehaviour {
  // In the future we can look at creating a way to have multiple win conditions
  // for multiple stages based on objectives
  
  public int requiredJumpEnergy;
}
