/*
 * Runs a grid tower-defence level in Unity: it fills a 20×12 terrain grid from one of three map
 * layouts, places rock and cube models for blocked cells, and computes a monster route from the
 * left entry cell to the right exit cell with a Dijkstra-style search. Start loads the map, draws
 * it, finds the route and spawns the first wave. Update then handles touch input every frame and
 * spawns a new wave whenever no object tagged TagMonster remains. Touches drive building mode,
 * where a preview tower follows the touch and a confirm touch turns it into a tower that blocks
 * its cell and raises the route cost of the cells around it. The teren, razdalje and ocetje grids
 * are shared state: the map loaders and tower placement write teren, Dijkstra fills razdalje and
 * ocetje, and the path helpers read ocetje back into a point list handed to each spawned monster,
 * while OnGUI draws buttons, counters and volume sliders.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class GlavnaSkripta : MonoBehaviour {
	private const int size_sirine = 20;
	private const int size_visine = 12;
	/// <summary>
	/// Half of (grid size - 1): subtracting it from a cell index centres the grid on the world
	/// origin, so column 0 maps to x = -9.5 and column 19 to x = 9.5; visina_na_pol does the same
	/// for rows on the z axis.
	/// </summary>
	private const float sirina_na_pol = 9.5f;
	private const float visina_na_pol = 5.5f;

	GameObject dctDecode;
	public GameObject DCTkodiraj;
	public GameObject DCTdekodiraj;
	/// <summary>
	/// Holds the object spawned by the screenshot touch; while it is non-null, further screenshot
	/// touches spawn nothing.
	/// </summary>
	GameObject dct;
	public Texture2D screenshot_icon;
	public Texture2D galerija_icon;
	private float backgroundVolume;
	private float fireTowerVolume = 0f;
	private float stoneTowerVolume = 0f;
	private float waterTowerVolume = 0f;

	public Texture2D fire_icon;
	public Texture2D stone_icon;
	public Texture2D ice_icon;
	public Texture2D OK_icon;
	public Texture2D Cancel_icon;
	public Texture2D buildingMode_icon;

	public Texture2D camera_icon;
	public Texture2D play_icon;
	public Texture2D val_icon;
	public Texture2D life_icon;
	public Texture2D points_icon;

	public Camera camera1;
	public Camera camera2;

	public GameObject ognjeniStolp;
	public GameObject kamnitiStolp;
	public GameObject ledeniStolp;
	private GameObject zacasniStolp;



	public GameObject kamen;
	/// <summary>
	/// Touch position scaled into grid units by ce_je_touch: the screen's x fraction times 6 goes
	/// to the grid's row axis and its y fraction times 10 to the column axis.
	/// </summary>
	private float y_dolzina_procent = 0;
	private float x_dolzina_procent = 0;
	private Vector2 touchPos;
	private float visina_zaslona = 0;
	private float sirina_zaslona = 0;
	public GameObject mob;
	private GameObject ovira = null;
	public GameObject kockaaaa;
	public GameObject monsterOgnjeni;
	public GameObject MonsterKamniti;
	public GameObject MonsterVodni;

	private Vector2 pivotPoint;

	/// <summary>
	/// postavljanje_stolpa is true while a preview tower (zacasniStolp) follows the touch;
	/// buildingMode controls which buttons are drawn and which camera is active.
	/// </summary>
	private bool postavljanje_stolpa = false;
	private bool buildingMode = false;
	private int stevec_pomikanje = 0;

	private int stevec = 0;
	private bool test = false;
	private int vrednost_Dijkstra;
	private int vstopY;
	private int izhodY;
	private string izpisi = string.Empty;
	private float rotAngle = 90;
	private List<GameObject> stolpi = new List<GameObject>();
	private List<sosedi> vsiSosedi = new List<sosedi>();
	/// <summary>
	/// Current route as grid cells, start first, plus one cell past the exit; the confirm touch
	/// refuses to build on any cell in it.
	/// </summary>
	private List<oce> naj_pot = new List<oce>();
	/// <summary>
	/// Cells already taken as current by the running search; vsiSosedi above is reused by Dijkstra
	/// for the neighbours of the current cell.
	/// </summary>
	private List<pozicija> zePrebrani =new List<pozicija>();

	private Vector3 izbrani;
	private Vector3 spawnSpot;
	private int val;
	private int posasti_na_val;

	/// <summary>
	/// Route as points on the 40-times scaled grid, 40 points per cell step, given to each spawned
	/// monster.
	/// </summary>
	private List<Vector2> idealneTocke = new List<Vector2>();

	private GameObject tekst;
	public GameObject tekst_GO;

	private List<posast>posasti = new List<posast>();

	/// <summary>
	/// Route cost from the search start to each cell, Int32.MaxValue where not reached; ocetje
	/// holds each cell's predecessor on the cheapest route found, (-1, -1) for none.
	/// </summary>
	private int[,] razdalje = new int[size_sirine,size_visine];
	private oce[,] ocetje = new oce[size_sirine,size_visine];
	/// <summary>
	/// Cell codes: 0 free, positive values are the extra cost of entering a cell near towers, -1 a
	/// tower, -2 border, -3 rock, -4 other obstacles drawn as cubes; any negative cell is
	/// impassable for the search.
	/// </summary>
	private int[,] teren = new int[size_sirine,size_visine];
	private int domet = 1; //domet stolpov

	public int zivljenja = 100;
	public int skupne_tocke = 1000;
	public int tocke_za_stolp = 50;

	/// <summary>
	/// Sets every cell to 0, so the whole grid is free before a map loader runs.
	/// </summary>
	private void nastavi_teren(){
		for (int j = 0; j < size_sirine; j++) {
			for (int k = 0; k < size_visine; k++) {
				teren [j, k] = 0;
			}
		} 
	}

	private void nalozi_prvo_mapo(){
		// Entry and exit are both on row 7; rows 0 and 11 and columns 0 and 19 become border
		// except the entry and exit openings, then -4 lines run along rows 4 and 6 for columns 2
		// to 7, with a diagonal of -4 cells at columns 9 to 11.
		vstopY = 7;
		izhodY = 7;
		for (int j = 0; j < size_sirine; j++) {
			for (int k = 0; k < size_visine; k++) {
				teren [j, k] = 0;
				if (k==0 || k == size_visine-1 || (j==0 && k!=vstopY) || (j==size_sirine-1 && k!=izhodY)){
					teren [j, k] = -2;	
				}			
				
			}
		} 

		for (int i = 2; i < 8; i++) {
			teren [i, 4] = -4;
			teren [i, 6] = -4;
		}
		teren [9, 3] = -4;
		teren [10, 4] = -4;
		teren [11, 5] = -4;
		teren [10, 6] = -4;
		teren [9, 7] = -4;

		for (int j = 0; j<size_sirine;j++)
		{
			for(int k = 0;k<size_visine;k++)
			{
				// Marks rock where the index times 40 falls in a rectangle: k*40 in [120, 360)
				// gives rows 3 to 8 and j*40 in [520, 640) gives columns 13 to 15.
				if (k*40>=120 && k*40<360 && j*40>=520 && j*40<640)
					teren[j,k] = -3;
			}
		}
	}

	public void nalozi_tretjo_mapo(){
		// Entry on row 3, exit on row 9; the else-if chain gives border priority over rock and
		// rock over -4, and writes 0 everywhere else, so no prior reset is needed.
		vstopY = 3;
		izhodY = 9;
		for (int j = 0; j <  size_sirine; j++) {
			for (int k = 0; k < size_visine; k++) {
				if (k == 0 || k == size_visine - 1 || (j == 0 && k != vstopY) || (j == size_sirine - 1 && k != izhodY)) {
					teren [j, k] = -2;	
				}	else if (k*40>=40 && k*40<200 && j*40>=160 && j*40<280){
					teren[j,k]=-3;
				}	else if (k*40>=280 && k*40<400 && j*40>=80 && j*40<240){
					teren[j,k]=-3;
				}	else if ( ( (j>=10 && j<=16 && k==8) || ((j==9 || j==10 || j==11) && (k>=2 && k<=5)) ) ){
					teren[j,k] = -4;
				}	else{
					teren [j, k] = 0;
				}

			}
		} 
	}

	public void nalozi_drugo_mapo(){
		// Entry on row 7, exit on row 8; the loop walls in the whole border and puts a 3×3 rock
		// block at columns 8 to 10, rows 4 to 6.
		izhodY = 8;
		vstopY = 7;
		for (int j = 0; j < size_sirine; j++) {
			for (int k = 0; k < size_visine; k++) {
				teren [j, k] = 0;
				if (j == 0 || j == size_sirine - 1 || k == 0 || k == size_visine - 1) {
					teren [j, k] = -2;	
				}
				if (k >= 4 && k <= 6 && j >= 8 && j <= 10) {
					teren [j, k] = -3;	
				}
			}
		} 
		// The loop has turned the entry and exit cells into border as well, so they are reopened
		// after it.
		teren [0, vstopY] = 0;
		teren [size_sirine - 1, izhodY] = 0;

		// Single rocks placed symmetrically about column 9 on rows 3, 4, 6 and 7.
		teren [5, 3] = -3;
		teren [13, 3] = -3;
		teren [4, 4] = -3;
		teren [14, 4] = -3;
		teren [4, 6] = -3;
		teren [14, 6] = -3;
		teren [5, 7] = -3;
		teren [13, 7] = -3;
	}

	//ustvari seznam vseh možnih sosedov, ki so še znotraj zaslona in niso voda
	//nastavi x in Y podatka sosedov ter jih vstavi v seznam 
	public List<sosedi> vrniSosedeCelice(int X, int Y) {
		// Returns up to four orthogonal neighbours with teren >= 0; column 0 and rows 0 and
		// size_visine - 1 are excluded by the bounds, so the search never steps back onto the
		// entry column. The one sosed struct is reused, and each Add stores a copy because sosedi
		// is a value type.
		List<sosedi> vsiSosedi = new List<sosedi>();

		sosedi sosed;
		sosed = new sosedi();
		// sosed pred X 
		if (X - 1 >= 1 && teren[X - 1,Y] >= 0) {
			sosed.x = X - 1;
			sosed.y = Y;
			vsiSosedi.Add (sosed);
		}
		// sosed za X
		if (X + 1 < size_sirine && teren[ X + 1,Y] >= 0) {
			sosed.x = X + 1;
			sosed.y = Y;
			vsiSosedi.Add (sosed);
		}
		// sosed pod Y
		if (Y + 1 < size_visine - 1 && teren[X,Y + 1] >= 0) {
			sosed.x = X;
			sosed.y = Y + 1;
			vsiSosedi.Add (sosed);
		}
		// sosed nad Y
		if (Y - 1 >= 1 && teren[X,Y - 1] >= 0) {
			sosed.x = X;
			sosed.y = Y - 1;
			vsiSosedi.Add (sosed);
		}

		return vsiSosedi;
	}

	/// <summary>
	/// Linear scan of zePrebrani, so each lookup costs one pass over every cell visited so far in
	/// the current search.
	/// </summary>
	public bool vrniAliPrebrano(int x, int y){
		for(int i=0;i<zePrebrani.Count;i++){
			if(zePrebrani[i].x == x && zePrebrani[i].y == y)
			{
				return true;
			}
		}
		return false;
	}

	// dijkstra algoritem
	public int Dijkstra (int zacX, int zacY){
		// določitev starta -1,-1
		oce naj = new oce ();
		// prejsnja is a struct, so each assignment into ocetje below stores its own copy even
		// though the same variable is reused.
		oce prejsnja = new oce ();
		naj.x = -1;
		naj.y = -1;
		// razdalje max vrednosti + ocetje = vsa naj
		for (int j = 0; j < size_sirine; j++) {
			for (int k = 0; k < size_visine; k++) {
				razdalje [j, k] = Int32.MaxValue;
				ocetje [j, k] = naj;
			}
		}
		razdalje [zacX, zacY] = 0;

		pozicija trenutna = new pozicija ();
		// trenutna starts off the grid; the first pass always takes the selection branch because
		// the right-move check requires stevec_dolzine_pota < 240.
		trenutna.x = -1;
		trenutna.y = -1;

	
		// One step per grid cell (20 × 12 = 240), unless a cell with no neighbours ends the search
		// early.
		int stevec_dolzine_pota = 240;
		bool naredil_premik=false;

		while(stevec_dolzine_pota!=0){
			// če je desno od trenutne celice prosto polje, se premaknemo naprej v desno
			if(stevec_dolzine_pota<240 && trenutna.x < size_sirine-1 && trenutna.y < size_visine-1 && trenutna.y > 0 && teren[trenutna.x+1,trenutna.y]==0){
				trenutna.x = trenutna.x+1;
				
				naredil_premik = true;
			}
			
			if(!naredil_premik){
				// Picks the unvisited non-negative cell with the smallest distance; cells still at
				// Int32.MaxValue never pass the strict < test, so if none qualify trenutna keeps
				// its previous value.
				int min_pot = Int32.MaxValue;
				for(int j = 0; j < size_sirine; j++){
					for(int k = 0; k < size_visine; k++){
						if(!vrniAliPrebrano(j, k) && teren[j,k]>=0){
							if(razdalje[j, k] < min_pot){
								min_pot = razdalje[j, k];
								trenutna.x = j;
								trenutna.y = k;
							}
						}
					}
				}
			}
			
			naredil_premik =false;
			// trenutna is a struct, so the list stores a copy and later moves do not change
			// entries already added.
			zePrebrani.Add (trenutna); //dodaj trenutno točko v seznam obiskanih
			stevec_dolzine_pota--;
			vsiSosedi = vrniSosedeCelice (trenutna.x, trenutna.y);
			// Returns 0 when the current cell has no passable neighbour, and
			// skupna_funkcija_za_pot then keeps the previous route.
			if (vsiSosedi.Count == 0) {
				return 0;
			}
			foreach(sosedi sosed in vsiSosedi)
			{
				// The cost of a step is the neighbour's teren value: from a cell at distance 0
				// into a cell beside one tower gives 0 + 10 = 10, into a free cell 0 + 0 = 0.
				int dolzina_poti = razdalje[trenutna.x, trenutna.y] + teren[sosed.x, sosed.y];
				if(dolzina_poti < razdalje[sosed.x, sosed.y])
				{
					razdalje[sosed.x, sosed.y] = dolzina_poti;
					prejsnja.x = trenutna.x;
					prejsnja.y = trenutna.y;
					ocetje[sosed.x, sosed.y] = prejsnja;
				}
			}
			// geting rid of same group of neighbours
			vsiSosedi.Clear ();
		}
		// Clears the visited list so the next search starts fresh; 1 signals that ocetje holds a
		// usable result.
		zePrebrani.Clear ();
		return 1;
	}

	// v pravem redosledu vrne točke najboljše poti
	public List<oce> idealna_pot_za_monsterja(int targetX, int targetY)
	{
		// Walks predecessors back from the target, inserting each cell at the front so the list
		// runs start to target. The loop stops at the first cell whose predecessor has x or y
		// equal to -1, so the start cell is left out, and a target never reached gives an empty
		// list.
		List<oce> naj_pot = new List<oce> ();
		oce naj = new oce ();
		naj.x = targetX;
		naj.y = targetY;
		while (ocetje [naj.x, naj.y].x!= -1 && ocetje [naj.x, naj.y].y != -1) {	
			naj_pot.Insert (0, naj);
			naj = ocetje[naj.x,naj.y];
		}
		return naj_pot;
	}

	//vrne seznam vseh točk na poti med zaporednimi celicami
	public List<Vector2>idealna_pot_v_tockah(List<oce>celice,int zacX, int zacY){
		// Turns each pair of consecutive cells into 40 points one unit apart on the grid scaled by
		// 40, so a route of n cells gives 40 × (n - 1) points; fewer than two cells give an empty
		// list.
		List<Vector2> usePoints = new List<Vector2> ();

		pozicija trenutnaCelica;
		pozicija nasledniceCelica;
		pozicija trenutnaTocka;
		int smerX=0;
		int smerY=0;


		//od prve do zadnje celice
		for(int i=0; i<celice.Count-1; i++){
			//prva celica
			trenutnaCelica= new pozicija();
			trenutnaCelica.x = celice[i].x * 40;	//pretvori v metre
			trenutnaCelica.y = celice[i].y * 40;	//pretvori v metre
			//druga celica
			nasledniceCelica= new pozicija();
			nasledniceCelica.x = celice[i+1].x * 40;	//pretvori v metre
			nasledniceCelica.y = celice[i+1].y * 40;	//pretvori v metre
			//smer poti
			smerX = (nasledniceCelica.x - trenutnaCelica.x)/40;
			smerY = (nasledniceCelica.y - trenutnaCelica.y)/40;
			
			// več iteracija od ene do druge točki
			for(int j=1;j<=40;j++){
				trenutnaTocka = new pozicija();
				// trenutna točka v tekmi
				trenutnaTocka.x = trenutnaCelica.x + (smerX)*j;
				trenutnaTocka.y = trenutnaCelica.y + (smerY)*j;
				// dodaj točko v seznam prehodenih + pretvori tip pozicije v tip vector2
				usePoints.Add(new Vector2(trenutnaTocka.x,trenutnaTocka.y));
			}
		}

		return usePoints;
	}

	//poračuna novo najboljšo pot od podane točke do izhoda
	private void skupna_funkcija_za_pot(int trenutniX, int trenutniY){

		vrednost_Dijkstra = Dijkstra (trenutniX, trenutniY);
		if (vrednost_Dijkstra == 1) {
			// On success the route to the exit cell (size_sirine - 1, izhodY) gets the start cell
			// inserted in front, since idealna_pot_za_monsterja leaves it out.
			naj_pot = idealna_pot_za_monsterja (size_sirine - 1, izhodY ); 
			//dodaj start v pot tam kjer je
			oce zacetek = new oce ();
			zacetek.x = trenutniX;
			zacetek.y = trenutniY;
			naj_pot.Insert (0, zacetek); 
			//dodaj cilj v pot na desno stran tik ob področje
			zacetek.y = naj_pot [naj_pot.Count-1].y;
			zacetek.x = naj_pot [naj_pot.Count-1].x + 1; 
			naj_pot.Add (zacetek);
			idealneTocke = idealna_pot_v_tockah (naj_pot, 0, vstopY);
		}
	}

	//funkcija ki narise karto
	public void narisi_mapo()
	{
		// izbrani and spawnSpot set here are overwritten by UstvariPosasti before they are used.
		izbrani= new Vector3 (0, 0, 0);
		spawnSpot = new Vector3 (izbrani.x-sirina_na_pol,izbrani.y ,izbrani.z-visina_na_pol);
		// Cell (j, k) is placed at world (j - 9.5, y, k - 5.5); rock cells get two rock models
		// with random rotation about the vertical axis, and every other non-zero cell gets a cube
		// at height 1.
		for(int j = 0; j<size_sirine;j++)
		{
			for(int k = 0; k<size_visine;k++)
			{
				if(teren[j,k] == -3)
				{
					// narisi dve kamnite ploskvi
					ovira = (GameObject)Instantiate(kamen,new Vector3(j-sirina_na_pol,0,k-visina_na_pol),Quaternion.identity);
					ovira.transform.RotateAround(new Vector3(0,1,0),UnityEngine.Random.value*360);
					ovira = (GameObject)Instantiate(kamen,new Vector3(j-sirina_na_pol,0,k-visina_na_pol),Quaternion.identity);
					ovira.transform.RotateAround(new Vector3(0,1,0),UnityEngine.Random.value*360);
				}
				else if(teren[j,k] != 0)	//izriši vodne kocke
				{
					ovira = (GameObject)Instantiate(kockaaaa,new Vector3(j-sirina_na_pol,1,k-visina_na_pol),Quaternion.identity);
				}
			}
		}
	}

	// okolici stolpa prišteje 10
	public void nastavi_okolico_stolpa(int x, int y){
		// The tower cell becomes -1, so it is no longer a search neighbour and no longer accepts a
		// tower.
		teren [x, y] = -1;

		int dodatni_domet = 10;
		int zacY = y - domet;
		int koncY = y + domet;
		int zacX = x - domet;
		int koncX = x + domet;
		// Clamps the square of radius domet to the grid; with domet 1 a tower at (0, 5) covers
		// columns 0 to 1 and rows 4 to 6.
		while (zacY < 0) {
			zacY += 1;
		}
		while (koncY >= size_visine) {
			koncY -= 1;
		}
		while (zacX < 0) {
			zacX += 1;
		}
		while (koncX >=  size_sirine) {
			koncX -= 1;
		}

		for (int i = zacX; i <= koncX; i++) {
			for (int j = zacY; j <= koncY; j++) {
				// Only passable cells gain the extra cost; towers add up, so a cell next to two
				// towers costs 20 to enter.
				if (teren [i, j] >= 0) {
					teren [i, j] += dodatni_domet;
				}
			}
		}

	}

	/// <summary>
	/// Order matters: the terrain must be loaded before it is drawn and before the first route
	/// search, which needs vstopY and izhodY set by the loader.
	/// </summary>
	void Start () {
		camera1.enabled = true;
		camera2.enabled = false;

		//volume
		backgroundVolume = 1f;
		waterTowerVolume = 0f;
		stoneTowerVolume = 0f;
		fireTowerVolume = 0f;

		visina_zaslona = Screen.height;
		sirina_zaslona = Screen.width;
		val = 0;
		posasti_na_val = 3;

		nastavi_teren ();

		nalozi_drugo_mapo ();


		narisi_mapo ();

		skupna_funkcija_za_pot(0, vstopY);
		
		UstvariPosasti();
	}

	private void UstvariPosasti(){
		// Spawns size_sirine (20) monsters, cycling stone, fire and water by i % 3: 7 stone (i =
		// 0, 3, …, 18), 7 fire and 6 water.
		val += 1;
		
		for (int i = 0; i < size_sirine; i++) {
			izbrani = new Vector3(0, 1, vstopY);
			// spawnSpot is (0 - 9.5, 0, vstopY - 5.5), the world position of grid cell (0,
			// vstopY).
			spawnSpot = new Vector3(izbrani.x - sirina_na_pol, 0, izbrani.z - visina_na_pol);
			// Each call builds a new point list, so each monster gets its own list unless the
			// search fails and idealneTocke keeps the previous one.
			skupna_funkcija_za_pot (0, vstopY);
			if (i % 3 == 0) {
				GameObject noviMonster =(GameObject)Instantiate(MonsterKamniti,spawnSpot,Quaternion.identity);
				MonsterGOScript monsterScript = noviMonster.GetComponent<MonsterGOScript>(); 
				monsterScript.naj_pot = idealneTocke;
			}
			else if (i % 3 == 1) {
				GameObject noviMonster =(GameObject)Instantiate(monsterOgnjeni,spawnSpot,Quaternion.identity);
				MonsterGOScript monsterScript = noviMonster.GetComponent<MonsterGOScript>(); 
				monsterScript.naj_pot = idealneTocke;
			} else {
				GameObject noviMonster =(GameObject)Instantiate(MonsterVodni,spawnSpot,Quaternion.identity);
				MonsterGOScript monsterScript = noviMonster.GetComponent<MonsterGOScript>(); 
				monsterScript.naj_pot = idealneTocke;
			}

		}
		
	}

	private void ce_je_touch(){
		// Touches in the left 15% of the screen, where the buttons sit, leave the stored grid
		// position unchanged, so the preview does not jump there.
		if (touchPos.x / Screen.width > 0.15) {
			y_dolzina_procent = (touchPos.x / Screen.width) * 6; 
			x_dolzina_procent = (touchPos.y / Screen.height) * 10;
		}

		float cameraCentreX = Camera.mainCamera.transform.position.x;
		float cameraCentreY = Camera.mainCamera.transform.position.z;

		// Example with the camera at the origin and a touch at the screen centre:
		// x_dolzina_procent = 5 and y_dolzina_procent = 3, so point1 = RoundToInt(9.5) = 10 and
		// point2 = RoundToInt(5.5) = 6, as RoundToInt rounds halves to even.
		int point1 = Mathf.RoundToInt (x_dolzina_procent + cameraCentreX + 4.5f ); //lokacija x koordinate na zaslonu
		int point2 = Mathf.RoundToInt (y_dolzina_procent - cameraCentreY + 2.5f );  //lokacija y koordinate na zaslonu


		if (postavljanje_stolpa) {
			// The z coordinate is mirrored: with point1 = 10 and point2 = 6 the preview sits at
			// (0.5, 0, -0.5).
			zacasniStolp.transform.position = new Vector3 (point1 - sirina_na_pol, 0, -(point2 - visina_na_pol));

		}

		// These touch areas mirror the OnGUI rectangles vertically, because touch positions count
		// from the bottom of the screen and GUI positions from the top.
		Rect buildingModeButton = new Rect (visina_zaslona * 0.01f, visina_zaslona * 0.15f - visina_zaslona * 0.1f, visina_zaslona * 0.08f, visina_zaslona * 0.08f);
		Rect galerija_izpis = new Rect (sirina_zaslona * 0.81f, visina_zaslona * 0.15f - visina_zaslona * 0.1f, visina_zaslona * 0.08f, visina_zaslona * 0.08f); 
		Rect fireBuilding = new Rect (visina_zaslona * 0.01f, visina_zaslona * 0.27f - visina_zaslona * 0.1f, visina_zaslona * 0.08f, visina_zaslona * 0.08f);
		Rect stoneBuilding = new Rect (visina_zaslona * 0.01f, visina_zaslona * 0.39f - visina_zaslona * 0.1f, visina_zaslona * 0.08f, visina_zaslona * 0.08f);
		Rect iceBuilding = new Rect (visina_zaslona * 0.01f, visina_zaslona * 0.51f - visina_zaslona * 0.1f, visina_zaslona * 0.08f, visina_zaslona * 0.08f);
		Rect confirm = new Rect (visina_zaslona * 0.01f, visina_zaslona * 0.97f - visina_zaslona * 0.1f - visina_zaslona * 0.1f, visina_zaslona * 0.08f, visina_zaslona * 0.08f);
		Rect cancel = new Rect (visina_zaslona * 0.01f, visina_zaslona * 0.85f - visina_zaslona * 0.1f - visina_zaslona * 0.1f, visina_zaslona * 0.08f, visina_zaslona * 0.08f);
		Rect camera = new Rect (visina_zaslona * 0.01f, visina_zaslona * 0.73f - visina_zaslona * 0.1f - visina_zaslona * 0.1f, visina_zaslona * 0.08f, visina_zaslona * 0.08f);
		Rect screenshot_izpis = new Rect (sirina_zaslona * 0.8f, visina_zaslona - visina_zaslona * 0.08f - visina_zaslona * 0.08f, visina_zaslona * 0.08f, visina_zaslona * 0.08f);
		Rect val_icon = new Rect (sirina_zaslona * 0.8f, visina_zaslona - visina_zaslona * 0.21f - visina_zaslona * 0.08f, visina_zaslona * 0.08f, visina_zaslona * 0.08f);


		// A DCTkodiraj object is created only while dct is null; a touch on the wave-icon area
		// drops the reference without destroying the object, allowing another one.
		if (screenshot_izpis.Contains (new Vector2 (touchPos.x, touchPos.y))) {
			if (dct == null) {
				dct = (GameObject)Instantiate(DCTkodiraj, new Vector3(0,0,0), Quaternion.identity);
			}
		} else if(val_icon.Contains (new Vector2 (touchPos.x, touchPos.y))) {
			dct = null;
		}

		if (buildingModeButton.Contains (new Vector2 (touchPos.x, touchPos.y))) {
			buildingMode = true;
		}

		// Leaving building mode also cancels any placement and destroys the preview.
		if (camera.Contains (new Vector2 (touchPos.x, touchPos.y))) {
			buildingMode = false;
			postavljanje_stolpa = false;				
			if (zacasniStolp != null) {
				Destroy (zacasniStolp.transform.gameObject);
			}
			zacasniStolp = null;
		}



		if (galerija_izpis.Contains (new Vector2 (touchPos.x, touchPos.y))) {
			Application.LoadLevel("menuScene");
		}



		// Only one preview exists at a time; a tower-type touch is ignored while one is already
		// following the touch.
		if (buildingMode == true){
			if (zacasniStolp == null) {
				if (fireBuilding.Contains (new Vector2 (touchPos.x, touchPos.y))) {
					zacasniStolp =(GameObject)Instantiate(ognjeniStolp,new Vector3(0,0,0),Quaternion.identity);
					postavljanje_stolpa = true;
				} else if (stoneBuilding.Contains (new Vector2 (touchPos.x, touchPos.y))) {
					zacasniStolp = (GameObject)Instantiate(kamnitiStolp,new Vector3(0,0,0),Quaternion.identity);
					postavljanje_stolpa = true;
				} else if (iceBuilding.Contains (new Vector2 (touchPos.x, touchPos.y))) {
					zacasniStolp = (GameObject)Instantiate(ledeniStolp,new Vector3(0,0,0),Quaternion.identity);
					postavljanje_stolpa = true;
				}
			} 
		}

		// Requires enough points for a tower. naj.y = 11 - point2, the same row the preview's z
		// maps back to: with point1 = 10 and point2 = 6 both give column 10, row 5.
		if (confirm.Contains (new Vector2 (touchPos.x, touchPos.y)) && (skupne_tocke - tocke_za_stolp >= 0)) {
			oce naj = new oce();
			naj.x = point1;
			naj.y = (int) -(point2 - visina_na_pol - visina_na_pol);
			// Contains compares oce values field by field, so any cell of the current route is
			// refused; the route is not recomputed here, the next wave's spawning does that.
			if (!naj_pot.Contains(naj)) {
			if (teren [naj.x,naj.y] >= 0) {
				if(zacasniStolp != null && postavljanje_stolpa == true)
				{
					izpisi = naj.x.ToString() +"  "+ naj.y.ToString();
					postavljanje_stolpa = false;
					stolpi.Add (zacasniStolp);
					// Recovers the grid cell from the preview's world position by adding the half
					// sizes back.
					int zacX = (int)(zacasniStolp.transform.position.x + sirina_na_pol);
					int zacY = (int)(zacasniStolp.transform.position.z + visina_na_pol);
						nastavi_okolico_stolpa (zacX, zacY);
					zacasniStolp = null;
					skupne_tocke -= tocke_za_stolp;
				}
			} 
			} 
				else{
					Debug.Log("Ne moreš postaviti stolpa na trenutno optimalno pot!");
				}
		}
		// Cancel acts only in building mode and discards the preview without spending points.
		if (cancel.Contains (new Vector2 (touchPos.x, touchPos.y)) && buildingMode == true) {	
			postavljanje_stolpa = false;				
			if (zacasniStolp != null) {
					Destroy (zacasniStolp.transform.gameObject);
				}
			zacasniStolp = null;
		} 

	}

	/// <summary>
	/// Chooses the camera from the buildingMode field: camera1 in building mode, camera2 otherwise.
	/// </summary>
	private void menjajKamero(bool postavljanje_stolpa){
		if (buildingMode == true) {
			camera1.enabled = true;
			camera2.enabled = false;
		} else {
			camera1.enabled = false;
			camera2.enabled = true;
		}
	}

	void Update () {		
		// Checked first each frame, so the scene load starts as soon as lives reach zero.
		if (zivljenja <= 0) {
			Application.LoadLevel("gameOverScene" );
		}

		menjajKamero (postavljanje_stolpa);

		// touchPos keeps the last touch when no finger is down, and ce_je_touch still runs each
		// frame with that stored position.
		if (Input.touchCount > 0) {
			touchPos = Input.GetTouch (0).position;
		}

		ce_je_touch ();

		// A new wave starts once no object tagged TagMonster remains; this tag search runs every
		// frame.
		GameObject[] gos = GameObject.FindGameObjectsWithTag("TagMonster");
		if(gos.Length <1){
			UstvariPosasti();
		}
	}



	void OnGUI () {

		//lokacija vseh gumbov na zaslonu
		Rect buildingMode = new Rect (visina_zaslona * 0.01f, visina_zaslona * 0.85f, visina_zaslona * 0.08f, visina_zaslona * 0.08f);
		Rect galerija_izpis = new Rect (sirina_zaslona * 0.81f, visina_zaslona * 0.85f, visina_zaslona * 0.08f, visina_zaslona * 0.08f); 
		Rect fireBuilding = new Rect (visina_zaslona * 0.01f, visina_zaslona * 0.73f, visina_zaslona * 0.08f, visina_zaslona * 0.08f);
		Rect stoneBuilding = new Rect (visina_zaslona * 0.01f, visina_zaslona * 0.61f, visina_zaslona * 0.08f, visina_zaslona * 0.08f);
		Rect iceBuilding = new Rect (visina_zaslona * 0.01f, visina_zaslona * 0.49f, visina_zaslona * 0.08f, visina_zaslona * 0.08f);
		Rect confirm = new Rect (visina_zaslona * 0.01f, visina_zaslona * 0.03f + visina_zaslona * 0.1f, visina_zaslona * 0.08f, visina_zaslona * 0.08f);
		Rect cancel = new Rect (visina_zaslona * 0.01f, visina_zaslona * 0.15f + visina_zaslona * 0.1f, visina_zaslona * 0.08f, visina_zaslona * 0.08f);
		Rect camera = new Rect (visina_zaslona * 0.01f, visina_zaslona * 0.27f + visina_zaslona * 0.1f, visina_zaslona * 0.08f, visina_zaslona * 0.08f);
		Rect screenshot_izpis = new Rect (sirina_zaslona * 0.82f, visina_zaslona * 0.08f, visina_zaslona * 0.08f, visina_zaslona * 0.08f);
		Rect tekst_za_vale = new Rect (sirina_zaslona * 0.82f, visina_zaslona * 0.18f, visina_zaslona * 0.08f, visina_zaslona * 0.08f);

		Rect val_label = new Rect (visina_zaslona * 0.8f * 0.8f - visina_zaslona * 0.1f, visina_zaslona * 0.01f, visina_zaslona * 0.1f * 0.7f, visina_zaslona * 0.08f * 0.7f);
		Rect life_label = new Rect(visina_zaslona * 0.6f * 0.8f - visina_zaslona * 0.1f, visina_zaslona * 0.01f, visina_zaslona * 0.12f * 0.7f, visina_zaslona * 0.08f * 0.7f);
		Rect gemite_label = new Rect (visina_zaslona * 0.37f * 0.8f - visina_zaslona * 0.1f, visina_zaslona * 0.01f, visina_zaslona * 0.13f * 0.7f, visina_zaslona * 0.08f * 0.7f);
		Rect val_prikaz = new Rect (visina_zaslona * 0.72f * 0.8f - visina_zaslona * 0.1f, visina_zaslona * 0.01f, visina_zaslona * 0.08f * 0.7f, visina_zaslona * 0.08f * 0.7f);
		Rect life_icon = new Rect (visina_zaslona * 0.51f * 0.8f - visina_zaslona * 0.1f, visina_zaslona * 0.01f, visina_zaslona * 0.08f * 0.7f, visina_zaslona * 0.08f * 0.7f);
		Rect points_icon = new Rect (visina_zaslona * 0.29f * 0.8f - visina_zaslona * 0.1f, visina_zaslona * 0.01f, visina_zaslona * 0.08f * 0.7f, visina_zaslona * 0.08f * 0.7f);

		// this.buildingMode is the field; the local Rect named buildingMode shadows it inside this
		// method.
		if (this.buildingMode == false) {
			GUI.DrawTexture (buildingMode, buildingMode_icon);
		} else {
			GUI.DrawTexture (fireBuilding, fire_icon);
			GUI.DrawTexture (stoneBuilding, stone_icon);
			GUI.DrawTexture (iceBuilding, ice_icon);
			GUI.DrawTexture (confirm, OK_icon);
			GUI.DrawTexture (cancel, Cancel_icon);
			GUI.DrawTexture (camera, play_icon);
		
		}

		GUI.DrawTexture (screenshot_izpis, screenshot_icon);
		GUI.DrawTexture (galerija_izpis, galerija_icon);


		GUI.DrawTexture (points_icon, this.points_icon);
		GUI.DrawTexture (val_prikaz, val_icon);
		GUI.DrawTexture (life_icon, this.life_icon);

		GUI.color = Color.white;
		GUI.Box (life_label, zivljenja.ToString ());
		GUI.Box (val_label, val.ToString ());
		GUI.Box (gemite_label, skupne_tocke.ToString());

		GUI.color = Color.black;

		//backwoundmusic
		backgroundVolume = GUI.HorizontalSlider (new Rect (25, 5, visina_zaslona * 0.08f, sirina_zaslona * 0.05f), backgroundVolume, 0.0f, 1.0f);
		// audio is this object's AudioSource; the slider value is written to it on every GUI call.
		audio.volume = backgroundVolume;
		
		// fireTower
		fireTowerVolume = GUI.HorizontalSlider (new Rect (25, 35, visina_zaslona * 0.08f, sirina_zaslona * 0.05f), fireTowerVolume, 0.0f, 1.0f);
		// Towers are looked up by tag on every GUI call, so towers placed later also get the
		// current slider value.
		GameObject[] ft = GameObject.FindGameObjectsWithTag("TagFireTower");
		int len = ft.Length;
		if (len > 0) {
			for (int i = 0; i < len; i ++) {
				ft[i].audio.volume = fireTowerVolume;
			}
		}

		// stoneTower
		GameObject[] st = GameObject.FindGameObjectsWithTag("TagStoneTower");
		len = st.Length;
		if (len > 0) {
			for (int i = 0; i < len; i ++) {
				st[i].audio.volume = fireTowerVolume;
			}
		}

		// waterTower
		GameObject[] wt = GameObject.FindGameObjectsWithTag("TagWaterTower");
		len = wt.Length;
		if (len > 0) {
			for (int i = 0; i < len; i ++) {
				wt[i].audio.volume = fireTowerVolume;
			}
		}
	}

	// struct, ki vsebuje lokacijo posasti in njeno pot
	public struct posast
	{
		public GameObject monster;
		public List<pozicija> naj_pot;
		public int x;
		public int y;
		public float hitrost;
		public int index_na_poti;
	}

	/// <summary>
	/// Grid cell coordinates for the search's current cell, the visited list and the scaled route
	/// points.
	/// </summary>
	public struct pozicija
	{
		public int x;
		public int y;
	}

	/// <summary>
	/// Grid cell used as a predecessor in ocetje and as a route step; (-1, -1) means no
	/// predecessor, and being a struct it compares by field values in List.Contains.
	/// </summary>
	public struct oce
	{
		public int x;
		public int y;
	}
	

	/// <summary>
	/// A neighbouring cell returned by vrniSosedeCelice.
	/// </summary>
	public struct sosedi
	{
		public int x;
		public int y;
	}


}
