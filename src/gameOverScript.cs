using UnityEngine;

public class gameOverScript : MonoBehaviour {
    private Ray ray;
    private RaycastHit hit;
    private Vector2 touchPos;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Touch is checked before the mouse. Both act only on the frame the touch begins or the
        // button is pressed.
        if (Input.touchCount > 0)
        {//igrica za mobil
            ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
            if (Input.GetTouch(0).phase == TouchPhase.Began && Physics.Raycast(ray, out hit))
            {
                
                // The button is matched by GameObject name, so it needs a collider with exactly
                // this name.
                if (hit.transform.name == "DaButton")
                {
                    Application.LoadLevel("menuScene");
                }
            }
        }
        else if (Input.GetMouseButtonDown(0))
        {//igrica v razvojalniku
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.name == "DaButton")
                {
                    Application.LoadLevel("menuScene");
                }
            }     
        }
	}
}
