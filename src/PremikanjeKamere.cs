/*
 * Drives whichever camera is currently main. The perspective "Main Camera" is panned by one-finger
 * drags and kept inside a fixed rectangle. The "Secondary Camera" is pinned to one spot.
 */
using UnityEngine;

public class PremikanjeKamere : MonoBehaviour {
    private float speed = 0.01f;
    bool mainCam = true;
    private Vector2 touchPos;
    public float globalniZamikX;
    public float globalniZamikY;
	// Use this for initialization
	void Start () {
        if (Camera.mainCamera.name == "Secondary Camera")
        {
            mainCam = false;
        }
        else if (Camera.mainCamera.name == "Main Camera")
        {
            mainCam = true;
        }
 
        if (mainCam)
        {
            // Only the main camera is reset, to height 10 over the origin. Later pans keep this
            // height.
            Camera.mainCamera.transform.position = new Vector3(0, 10, 0);
        }
    }
	
	// Update is called once per frame
	void Update () {
       
        // The name is checked again every frame, so switching the main camera takes effect on the
        // next frame.
        if(Camera.mainCamera.name=="Secondary Camera")
        {
           mainCam= false;
        }
        else if (Camera.mainCamera.name == "Main Camera")
        {
            mainCam= true;
        }

        if (Input.touchCount > 0)
        {
            touchPos = Input.GetTouch(0).position;
        }
        if (Input.GetMouseButton(0))
        {
            touchPos = Input.mousePosition;
        }

        if (mainCam) //glavna kamera - perspektivna
        {
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 delta = Input.GetTouch(0).deltaPosition;
                Vector3 pozicija = Camera.mainCamera.transform.position;
                // Drag axes are crossed at 0.01 units per pixel: vertical finger motion moves x
                // and horizontal motion moves z. A 100-pixel drag upward lowers x by 1.
                Camera.mainCamera.transform.position = new Vector3(pozicija.x - delta.y * speed, pozicija.y, pozicija.z + delta.x * speed);
               

                // Clamping after the move keeps x within -5.5..5.5 and z within -3.5..3.5.
                Vector3 pos = new Vector3(Mathf.Clamp(Camera.mainCamera.transform.position.x, -5.5f, 5.5f), pozicija.y,
                    Mathf.Clamp(Camera.mainCamera.transform.position.z, -3.5f, 3.5f));
                Camera.mainCamera.transform.position = pos;
            }
        }
        else //sekundarna kamera - ortografska
        {
            Camera.mainCamera.transform.position = new Vector3(-11.6f, 6.1f, -0.37f);
        }
	}
    void OnGUI()
    {
    }
}
