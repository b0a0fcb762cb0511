/*
 * Moves a monster one step per frame along the point list naj_pot and turns it to face the next
 * point. Towers lower its Health from outside. Once Health is negative, it adds points for its tip
 * to the object tagged TagGlavnaSkripta, spawns the matching explosion and is destroyed. If it
 * runs out of path instead, it costs that object one zivljenja.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterGOScript : MonoBehaviour
{
    public GameObject eksplozija1;
    public GameObject eksplozija2;
    public GameObject eksplozija3;
    public float Health = 100f;
    public float hitrost;
    int stevecPomikanje = 0;
    public List<Vector2> naj_pot;
    public int tip;
    public struct pozicija
    {
        public int x;
        public int y;
    }
    public int tocke_za_moba1=20;
    public int tocke_za_moba2=30;
    public int tocke_za_moba3=40;
	
	void Start ()
    {
        // Random.value lies in 0..1, so hitrost is between 0.2 and 1.2 path points per frame.
        hitrost = Random.value * 1f + 0.2f;
    }
	
    void Update()
    {
        if (Health < 0)
        {
			GameObject[] skripta = GameObject.FindGameObjectsWithTag("TagGlavnaSkripta");
			GlavnaSkripta script = skripta[0].GetComponent<GlavnaSkripta>();
            
            if(tip==1)
            {
                Instantiate(eksplozija2, new Vector3(transform.position.x, 0, transform.position.z), Quaternion.identity);
                script.skupne_tocke += tocke_za_moba1;
            }
            if (tip == 2)
            {
                Instantiate(eksplozija1, new Vector3(transform.position.x, 0, transform.position.z), Quaternion.identity);
                script.skupne_tocke += tocke_za_moba2;
            }
            if (tip == 3)
            {
                Instantiate(eksplozija3, new Vector3(transform.position.x, 0, transform.position.z), Quaternion.identity);
                script.skupne_tocke += tocke_za_moba3;
            }		
            Health = 1000;
            Destroy(transform.gameObject);
        }
        // The current index is stevecPomikanje * hitrost, rounded. This test keeps both that index
        // and the next one inside naj_pot. With hitrost 0.7 at counter 10, the index is 7 and the
        // list needs more than 9 points.
        if (naj_pot.Count > Mathf.RoundToInt(stevecPomikanje * hitrost + hitrost + 1))
        {   
            float trenutniX = naj_pot[Mathf.RoundToInt(stevecPomikanje * hitrost)].x;
            float trenutniY = naj_pot[Mathf.RoundToInt(stevecPomikanje * hitrost)].y;
            float naslednjiX = naj_pot[Mathf.RoundToInt(stevecPomikanje * hitrost) + 1].x;
            float naslednjiY = naj_pot[Mathf.RoundToInt(stevecPomikanje * hitrost) + 1].y;

            if (naslednjiX < trenutniX)
                transform.rotation = Quaternion.Euler(0, -90, 0);
            else if (naslednjiX > trenutniX)
                transform.rotation = Quaternion.Euler(0, 90, 0);
            // Checked after X, so a change in Y decides the facing when both coordinates differ.
            if (naslednjiY < trenutniY)
                transform.rotation = Quaternion.Euler(0, 180, 0);
            else if (naslednjiY > trenutniY)
                transform.rotation = Quaternion.Euler(0, 0, 0);

            // Path coordinates are divided by 40 and shifted, so the point (380, 220) lands at
            // world (0, 0, 0).
            transform.position = new Vector3(trenutniX / 40 - 9.5f, 0, trenutniY / 40 - 5.5f);
        }
        else
        {
			GameObject[] glavna = GameObject.FindGameObjectsWithTag("TagGlavnaSkripta");
			GlavnaSkripta script = glavna[0].GetComponent<GlavnaSkripta>();
			script.zivljenja--;

            Destroy(transform.gameObject);
        }
        // The counter advances once per frame, so the walking speed depends on the frame rate.
        stevecPomikanje++;
    }
}
