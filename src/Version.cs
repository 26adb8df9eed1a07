using UnityEngine;

/// <summary>
/// Each frame, parses the text asset as an integer and passes it to a NumberSystem found once at
/// Start.
/// </summary>
public class Version : MonoBehaviour {
  public TextAsset versionFile;
  private NumberSystem numberSystem;
  
  void Start () {
    numberSystem = GetComponent<NumberSystem>();
  }
    
  void Update () {
    if (numberSystem) {
      // The text must hold only an integer, or int.Parse throws a FormatException on every frame.
      numberSystem.UpdateNumbers(int.Parse(versionFile.text));
    }
  }
}
