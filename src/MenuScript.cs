using UnityEngine;

public class MenuScript : MonoBehaviour {
    private Ray ray;
    private RaycastHit hit;
    private Vector2 touchPos;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Touch is checked first, so while any finger is down the mouse branch is skipped. Like
        // the mouse, this branch acts only on the frame the touch begins.
        if (Input.touchCount > 0)
        {//igrica za mobil
            ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
            
            if (Input.GetTouch(0).phase == TouchPhase.Began && Physics.Raycast(ray, out hit))
            {
                // Buttons are matched by GameObject name. Each button needs a collider and exactly
                // this name, or the ray finds nothing to act on.
                if (hit.transform.name == "IgrajButton")
                {
                    Application.LoadLevel("scene1");
                }
                else if (hit.transform.name == "IzhodButton")
                {
                    Application.LoadLevel("exitMenuScene");
                }
				else if(hit.transform.name == "GalerijaButton")
                {
					Application.LoadLevel("Galerija");
                }
            }
        }
        else if (Input.GetMouseButtonDown(0))
        {//igrica v rzvojalniku
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.name == "IgrajButton")
                {
                    Application.LoadLevel("scene1");
                }
                else if (hit.transform.name == "IzhodButton")
                {
                    Application.LoadLevel("exitMenuScene");
                }
				else if(hit.transform.name == "GalerijaButton")
				{
					Application.LoadLevel("Galerija");
				}
            }
        }
	}
}
