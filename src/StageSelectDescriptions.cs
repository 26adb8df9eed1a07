/*
 * Slides this stage button's description panel between leftStop and rightStop. ToggleDescription
 * collapses the other stage buttons and spawns a planet selector 15 units to the right, whose
 * paused sprite follows the stage's PlayerPrefs value; it sets shift to 1 if the stage is
 * unlocked. ToggleDescriptionUp destroys the selector and sets shift to 2. Update slides right on
 * 1 and left on 2, and ShiftLeft or ShiftRight resets shift to 0 at the stop.
 */
using UnityEngine;

public class StageSelectDescriptions : MonoBehaviour
{
	public GameObject planetSelectorPrefab;
	public GameObject descriptionPrefab;
	
	private GameObject description;
	private GameObject planetSelector;
	
	private int leftStop = -265;
	private int rightStop = -35;
	private int shift;
	
	void Start()
	{
		description = Instantiate(descriptionPrefab, new Vector3(leftStop,-68,-50), Quaternion.identity) as GameObject;
		description.transform.parent = transform;
	}

	public void ToggleDescription()
	{
		// While a selector exists the button is already open, so a repeated call does nothing.
		if (planetSelector != null) return;
		
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("StageSelectButton");
		foreach (GameObject button in buttons)
		{
			if (button != this.gameObject) {
				button.SendMessage("ToggleDescriptionUp");
			}
		}
		
		Vector3 tempPos = transform.position;
		tempPos.x = tempPos.x + 15;
		planetSelector = Instantiate(planetSelectorPrefab, tempPos, Quaternion.identity) as GameObject;
		if (PlayerPrefs.GetInt(this.gameObject.GetComponent<StageSelectStageStatus>().stage) == 1)
		{
			planetSelector.GetComponent<PackedSprite>().PlayAnim(0,1);
		}
		else
		{
			planetSelector.GetComponent<PackedSprite>().PlayAnim(0,0);
		}
		planetSelector.GetComponent<PackedSprite>().PauseAnim();
	
			
		if (StageUnlockSystem.IsStageUnlocked(this.gameObject.GetComponent<StageSelectStageStatus>().stage))
		{
			shift = 1;	
			
		}		
	}
	
	public void ToggleDescriptionUp()
	{
		if (planetSelector != null) 
		{
			Destroy(planetSelector);
		}

		if (description.transform.position.y < 175) 
		{
			shift = 2;	
		}
	}
	
	void ShiftLeft()
	{
		// At 300 units per second and 60 frames per second each step is 5 units; a step past the
		// stop is corrected on the next frame, which snaps to the stop and sets shift to 0.
		float speed = Time.deltaTime * 300;
		
		// shift left
		Vector3 temp = description.transform.position;
		if (temp.x > leftStop)
		{
			temp.x -= speed;
		}
		else
		{
			temp.x = leftStop;
			shift = 0;
		}
		
		description.transform.position = temp;
	}
	
	void ShiftRight()
	{
		float speed = Time.deltaTime * 300;
		
		// shift right
		Vector3 temp = description.transform.position;
		if (temp.x < rightStop)
		{
			temp.x += speed;
		}
		else
		{
			temp.x = rightStop;
			shift = 0;
		}
		
		description.transform.position = temp;
	}

	void Update()
	{
		if (shift > 0)
		{
			if (shift == 1)
			{
				ShiftRight();
			}
			
			if (shift == 2)
			{
				ShiftLeft();
			}
		}	
	}
}
