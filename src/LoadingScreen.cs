using UnityEngine;

/// <summary>
/// Shows a full-screen image for at least waitTime seconds. After that, and once no scene is
/// loading, it spawns the stage prefab and destroys itself.
/// </summary>
public class LoadingScreen : TortavioBehaviour {
  public Texture2D loadingScreenTexture;
  public float waitTime = 3f;
  public GameObject fpsMeter;
  public GameObject stageToLoad;
  private float waitTimer = 0f;
  private bool loadLevel;

  protected override void Awake() {
    base.Awake();
    // The meter is placed at (0.1, 0.85, 0) with this object's rotation.
    Instantiate(fpsMeter, new Vector3(0.1f, 0.85f, 0), transform.rotation);
  }
  
  void OnGUI() {
    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadingScreenTexture);
  }
  
  void Update() {
    // The timer counts scaled time, so with Time.timeScale at 0 it never reaches waitTime.
    waitTimer = waitTimer + Time.deltaTime;
    if (waitTimer >= waitTime) {
      loadLevel = true;
    }
    
    // The check for a scene still loading keeps the stage from spawning in the middle of a load.
    // The timer alone is not enough.
    if ((Application.isLoadingLevel == false) && (loadLevel == true)) {
      Instantiate(stageToLoad, transform.position, transform.rotation);
      Destroy(gameObject);
    }
  }
}
