/*
 * Spawns a numbersPrefab child with a TextMesh, scales and colors it, and shows defaultNumber;
 * UpdateNumbers writes new values as text.
 */
using UnityEngine;

public class NumberSystem : TortavioGuiObject {

    public GameObject	numbersPrefab;
    public Color		digitColor = Color.white;
    public float		digitSize = 1.0f;
    public int			defaultNumber;

    [HideInInspector]
    public GameObject	numbers;
    private TextMesh	textMesh;

    override protected void Awake() {
        base.Awake();

        // Built in Awake so textMesh exists before any Start calls UpdateNumbers.
        numbers = Instantiate(numbersPrefab, transform.position, transform.rotation) as GameObject;
        numbers.transform.parent = transform;

        textMesh = numbers.GetComponent<TextMesh>();
    }

    void Start() {
        numbers.transform.localScale = new Vector3(digitSize, digitSize, digitSize);
        numbers.renderer.material.color = digitColor;

        UpdateNumbers(defaultNumber);
    }

    public void UpdateNumbers(int number) {
        // Writes are dropped while shutting down or inactive.
        if(!isShuttingDown && isActive) {
			textMesh.text = number.ToString();
		}
    }
}
