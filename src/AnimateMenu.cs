/*
 * Steps an integer offset toward a target so that other code can read it and slide a menu. Each
 * Animate call stores the target in animateAnchor and the start in animateDistance, picks a
 * direction and raises menuAnimating. Update then moves animateDistance by animationStep once per
 * frame until it reaches or passes the anchor. Left and Down count downward, and Right and Up
 * count upward. Nothing here moves a transform.
 */
using UnityEngine;

public class AnimateMenu : MonoBehaviour {
  public bool menuAnimating;
  public int animationStep = 10;
  private int animationDirection;
  private enum animationEnum { Left, Right, Up, Down }
  public int animateAnchor;
  /// <summary>
  /// This is the running value that Update changes. It is not clamped to the anchor, so the last
  /// step can pass it.
  /// </summary>
  public int animateDistance;
  public int animateLeftLimit;
  public int animateRightLimit;
  public int animateUpLimit;
  public int animateDownLimit;
  
  void SetAnchorAndDistance(int a, int d) {
    animateAnchor = a;
    animateDistance = d;
  }
  
  public void AnimateLeft(int a, int d) {
    SetAnchorAndDistance(a, d);
    animationDirection = (int)animationEnum.Left;
    menuAnimating = true;
  }

  public void AnimateRight(int a, int d) {
    SetAnchorAndDistance(a, d);
    animationDirection = (int)animationEnum.Right;
    menuAnimating = true;
  }

  public void AnimateUp(int a, int d) {
    SetAnchorAndDistance(a, d);
    animationDirection = (int)animationEnum.Up;
    menuAnimating = true;
  }

  public void AnimateDown(int a, int d) {
    SetAnchorAndDistance(a, d);
    animationDirection = (int)animationEnum.Down;
    menuAnimating = true;
  }

  void Update () {  
    if (menuAnimating) {
      switch (animationDirection) {
        
        // Move Left, or Down
        case (int)animationEnum.Left:
        case (int)animationEnum.Down:
          // For example, with distance 100, anchor 75 and step 10, the value goes 90, 80, 70 and
          // then stops at 70, because 70 is not greater than 75.
          if (animateDistance > animateAnchor) {
            animateDistance = animateDistance - animationStep;
          } else {
            menuAnimating = false;
          }
          break;

        // Move Right, or Up
        case (int)animationEnum.Right:
        case (int)animationEnum.Up:
          // If the start is already at or past the anchor, the first frame only clears
          // menuAnimating.
          if (animateDistance < animateAnchor) {
            animateDistance = animateDistance + animationStep;
          } else {
            menuAnimating = false;
          }
          break;          
      }
    }
  }
}
