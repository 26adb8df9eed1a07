using UnityEngine;

/// <summary>
/// Marks the object to survive scene loads. This happens in Start, so it only takes effect after
/// the object's first frame.
/// </summary>
public class PreserveObject : MonoBehaviour {
	void Start() {
		DontDestroyOnLoad(gameObject);
  }
}
