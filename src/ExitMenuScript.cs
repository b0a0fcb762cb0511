using UnityEngine;

public class ExitMenuScript : MonoBehaviour {

	//mobile
	private Ray ray; //sledimo premikom prsta
	private RaycastHit hit; //misel udari v objekt
	private Vector2 touchPos; //pozicija prsta

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	//mobile
		 if (Input.touchCount > 0) {
						// Touch is checked first, and the mouse branch runs only when no finger is
						// down, so on a device one tap is not handled twice. Like the mouse, a
						// touch acts only on the frame it begins.
						ray = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
			if(Input.GetTouch (0).phase == TouchPhase.Began && Physics.Raycast(ray, out hit)) {
								// The buttons are matched by GameObject name, so renaming DaButton
								// or NeButton in the scene breaks this check.
								if(hit.transform.name == "DaButton") {
									Application.Quit(); 
				}else if(hit.transform.name == "NeButton") {
										Application.LoadLevel("menuScene");}
						}
				} else if(Input.GetMouseButtonDown(0)){
						ray=Camera.main.ScreenPointToRay(Input.mousePosition);
						if(Physics.Raycast(ray,out hit)) {
						//iff hit exit or no
								if(hit.transform.name == "DaButton") {
									Application.Quit(); 
				}else if(hit.transform.name == "NeButton") {
										Application.LoadLevel("menuScene");}
						}
				}
	}

}
