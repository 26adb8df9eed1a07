using UnityEngine;

public class SetGuiDepth : MonoBehaviour {
  public int depth;

  // Use this for initialization
  void Awake () {
    useGUILayout = false;
  }

  void OnGUI () {
    // GUI.depth applies per OnGUI script; lower values draw above higher ones.
    GUI.depth = depth;
  }
}
