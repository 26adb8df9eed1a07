using UnityEngine;

/// <summary>
/// Base of the game's behaviours: finds the round's GameStatus and queue system on the main
/// camera, where either may be missing (the menus have neither).
/// </summary>
public class TortavioBehaviour : MonoBehaviour {

	/// <summary>
	/// False while the object waits in its queue; scans and weapons skip inactive objects.
	/// </summary>
	public bool isActive = true;

	protected GameStatus gameStatus;
	protected TortavioQueueSystem queueSystem;

	/// <summary>
	/// Set when the application quits, so OnDestroy handlers spawn and count nothing.
	/// </summary>
	protected bool isShuttingDown;

	protected virtual void Awake() {
		Camera mainCamera = Camera.main;
		if (mainCamera) {
			gameStatus = mainCamera.GetComponent<GameStatus>();
			queueSystem = mainCamera.GetComponent<TortavioQueueSystem>();
		}
	}

	void OnApplicationQuit() {
		isShuttingDown = true;
	}
}
