/*
 * Captures the screen into a texture, compresses it with an 8×8 block DCT, and keeps both the
 * encoded bytes and a reconstructed preview. preberiPixle runs the encoder in a fixed order:
 * cosine table, centered pixels into matrikaFDCT, forward DCT with a high-frequency cutoff into
 * matrikaRGB, zigzag into cikCak, bit coding into datoteka, byte packing with a 5-byte header into
 * array, then inverse DCT into matrikaIDCT and a new texture. The steps pass data through shared
 * fields rather than parameters, so each one reads what the previous one left. Branje,
 * DekodiranjeDo14 and ReCikCak walk the same format backwards from a file into matrikaRGB. The GUI
 * shows the capture and writes array to disk only when the save button is pressed.
 */
using UnityEngine;
using System.Collections;
using System;

public class DCTKodiranje : MonoBehaviour {

	private int screenHeight;
	private int screenWidth;
	/// <summary>
	/// cos[i,j] holds cos((2i+1)·j·π/16): the first index is the pixel position inside a block, the
	/// second the frequency; both transforms read it, so IzracunCosinus must run before them.
	/// </summary>
	private double[,] cos = new double[8,8];
	/// <summary>
	/// The 1/4 scale applied in both FDCT and IDCT; together with C(0)=1/√2 it makes the two
	/// transforms invert each other up to rounding.
	/// </summary>
	private const double ulomek = 0.25;
	/// <summary>
	/// Largest index inside a block; AlgoritemFDCT measures the distance from the corner (7,7) with
	/// it.
	/// </summary>
	private const int N = 7;
	private const int OVERFLOW = 2033;
	/// <summary>
	/// After AlgoritemFDCT these three padded planes hold the DCT coefficients of red, green and
	/// blue; odcikcakanje writes decoded coefficients into the same arrays.
	/// </summary>
	private System.Collections.Generic.List<int[,]> matrikaRGB = new System.Collections.Generic.List<int[,]>();//Tukaj so shranjene vsakokratne vrednosti RGB
	/// <summary>
	/// Input of the forward transform: BranjeSlike appends the three centered pixel planes (value −
	/// 128), index 0 red.
	/// </summary>
	private System.Collections.Generic.List<int[,]> matrikaFDCT = new System.Collections.Generic.List<int[,]>();
	/// <summary>
	/// Reconstructed 0–255 channel values written by AlgoritemIDCT and read by IzrisNoveSlike.
	/// </summary>
	private System.Collections.Generic.List<int[,]> matrikaIDCT = new System.Collections.Generic.List<int[,]>();
	/// <summary>
	/// Bytes written to disk: a 5-byte header followed by datoteka packed eight bits per byte.
	/// </summary>
	private byte[] array;
	private string path;
	private byte[] buffer;

	/// <summary>
	/// Coefficients in zigzag order, 64 per block, all red blocks first, then green, then blue;
	/// filled by appending, and KodiranjeDo14's (i+1)%64 block test holds only if it started empty.
	/// </summary>
	private System.Collections.Generic.List<int> cikCak = new System.Collections.Generic.List<int>();
	/// <summary>
	/// The coded bit stream, one bool per bit, in the order it is packed into and read from the
	/// file.
	/// </summary>
	private System.Collections.Generic.List<bool> datoteka = new System.Collections.Generic.List<bool>();
	/// <summary>
	/// Scratch bits of one value token, or of a zero run plus the value after it, until
	/// ShraniKodirniNiz appends them to datoteka.
	/// </summary>
	private System.Collections.Generic.List<bool> kodirniNiz = new System.Collections.Generic.List<bool>();	
	private bool Naprej =true;
	public string potDoDatoteke = string.Empty;
	private Texture2D textureDCT;
	public Texture2D slika;
	public Texture2D kompresija;
	/// <summary>
	/// Cutoff for dropped coefficients; Screenshoot sets it to 5 and Shranjevanje stores it in
	/// header byte 4.
	/// </summary>
	public int faktorStiskanja;
	public bool izbiraPostopka;
	/// <summary>
	/// Number of 8-pixel blocks along the width (first array index), rounded up; numStolpec counts
	/// the same along the height.
	/// </summary>
	private int numVrstica;
	private int numStolpec;
	private int numNicel;
	/// <summary>
	/// Shared write index for DodajDolzino; callers set it to 0 before each byte.
	/// </summary>
	private int tmpVelikost;
	/// <summary>
	/// Read position in cikCak for odcikcakanje; it advances by 64 per block and ReCikCak does not
	/// reset it, so it must be 0 before a fresh decode.
	/// </summary>
	private int seq;
	private int[,] tmpRed;
	private int[,] tmpGreen;
	private int[,] tmpBlue;
	/// <summary>
	/// 1/√2, the C(0) weight IDCT applies when exactly one of the two frequencies is zero.
	/// </summary>
	private double temp=(1/Math.Sqrt(2));
	private Color barva; 
	private Texture2D slika2;//array z barvami



	// Use this for initialization
	void  Start () {
		// Screen may not be read in field initializers, so the sizes are taken here.
		screenHeight = Screen.height;
		screenWidth = Screen.width;
		string[] filePaths=System.IO.Directory.GetFiles(Application.persistentDataPath+"/","*.DCT.bin");
		// The new file's number starts at the count of existing *.DCT.bin files and skips the
		// numbers in use, so with three files present the screenshot is saved as screen_3.DCT.bin,
		// and a gap left by a deleted file never overwrites a later one.
		int stevilka=filePaths.Length;
		while(System.IO.File.Exists(Application.persistentDataPath+"/screen_"+stevilka+".DCT.bin")){
			stevilka++;
		}
		potDoDatoteke=Application.persistentDataPath+"/screen_"+stevilka+".DCT.bin";
		// ReadPixels has to wait for WaitForEndOfFrame, so the capture runs as a coroutine.
		StartCoroutine(Screenshoot());
	}
	IEnumerator Screenshoot(){
		// Rendering is finished here; slika is still null, so OnGUI has drawn none of this
		// script's buttons into the captured frame.
		yield return new WaitForEndOfFrame();
		slika=new Texture2D(screenWidth,screenHeight,TextureFormat.RGB24,false);
		slika.ReadPixels(new Rect(0,0,screenWidth,screenHeight),0,0);
		slika.Apply();
		yield return 0;
		TextureScale.Point(slika, screenWidth,screenHeight);
		// With 5, coefficient (i,j) is kept only when i+j ≤ 9; see AlgoritemFDCT.
		faktorStiskanja=5;
		Naprej=false;
		preberiPixle();
	}
	/// <summary>
	/// Writes the bytes 1 to 50 to screen.bin and reads them back into buffer; any I/O exception is
	/// swallowed, leaving buffer unchanged.
	/// </summary>
	private void Test(){
		try{
			byte[] testniPodatki= new byte[50];
			for(int i=0;i<50;i++){
				testniPodatki[i]=(byte)(i+1);
			}
			System.IO.File.WriteAllBytes(Application.persistentDataPath+"/screen.bin", testniPodatki);
			buffer = System.IO.File.ReadAllBytes(Application.persistentDataPath+"/screen.bin");
		}catch{}
	}
	private void preberiPixle(){
		// Block counts round up: a 1080-pixel width gives 135 blocks, 1081 gives 136. The planes
		// are allocated at 8 times that, so every block has 64 cells, and padding cells keep the
		// default 0, mid-gray after centering.
		numVrstica= slika.width / 8;
		numStolpec = slika.height / 8;
		if(slika.width % 8 != 0 ){
			numVrstica++;
		}
		if(slika.height % 8 != 0){
			numStolpec++;
		}
		// Clearing keeps indexes 0, 1 and 2 meaning red, green and blue for this image; the Add
		// calls below rely on that.
		matrikaFDCT.Clear();
		matrikaRGB.Clear();
		matrikaIDCT.Clear();
		tmpRed=new int[numVrstica*8,numStolpec*8];
		tmpGreen=new int[numVrstica*8,numStolpec*8];
		tmpBlue=new int[numVrstica*8,numStolpec*8];
		matrikaRGB.Add(new int[numVrstica*8,numStolpec*8]);//red
		matrikaRGB.Add(new int[numVrstica*8,numStolpec*8]);//green
		matrikaRGB.Add(new int[numVrstica*8,numStolpec*8]);//blue
		matrikaIDCT.Add(new int[numVrstica*8,numStolpec*8]);//red
		matrikaIDCT.Add(new int[numVrstica*8,numStolpec*8]);//green
		matrikaIDCT.Add(new int[numVrstica*8,numStolpec*8]);//blue
		//Algoritem za izračun DCT
		IzracunCosinus();
		BranjeSlike();
		AlgoritemFDCT();
		CikCak();
		KodiranjeDo14();
		Shranjevanje();
		AlgoritemIDCT();
		IzrisNoveSlike();
	}
	/// <summary>
	/// Walks channels and blocks in the same nested order as CikCak, so the stream must be laid out
	/// exactly as CikCak wrote it.
	/// </summary>
	private void ReCikCak(){//Inverzno za cikcakanje
		for (int numMatrika = 0; numMatrika < 3; numMatrika++) {
			for (int numVer = 0; numVer < numVrstica; numVer++) {
				for (int numSte = 0; numSte < numStolpec; numSte++) {
					odcikcakanje(numMatrika,numVer*8,numSte*8);
				}
			}
		}
	}
	/// <summary>
	/// Puts the next 64 values from cikCak back at the positions cikcakanje reads them from, x
	/// being the width index; the two position lists must stay identical.
	/// </summary>
	private void odcikcakanje(int numMatrika, int x, int y){
		matrikaRGB[numMatrika][x,y]=cikCak[seq++];
		matrikaRGB[numMatrika][x,y+1]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+1,y]=cikCak[seq++];
		matrikaRGB[numMatrika][x+2,y]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+1,y+1]=cikCak[seq++];
		matrikaRGB[numMatrika][x,y+2]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x,y+3]=cikCak[seq++];
		matrikaRGB[numMatrika][x+1,y+2]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+2,y+1]=cikCak[seq++];
		matrikaRGB[numMatrika][x+3,y]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+4,y]=cikCak[seq++];
		matrikaRGB[numMatrika][x+3,y+1]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+2,y+2]=cikCak[seq++];
		matrikaRGB[numMatrika][x+1,y+3]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x,y+4]=cikCak[seq++];
		matrikaRGB[numMatrika][x,y+5]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+1,y+4]=cikCak[seq++];
		matrikaRGB[numMatrika][x+2,y+3]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+3,y+2]=cikCak[seq++];
		matrikaRGB[numMatrika][x+4,y+1]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+5,y]=cikCak[seq++];
		matrikaRGB[numMatrika][x+6,y]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+5,y+1]=cikCak[seq++];
		matrikaRGB[numMatrika][x+4,y+2]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+3,y+3]=cikCak[seq++];
		matrikaRGB[numMatrika][x+2,y+4]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+1,y+5]=cikCak[seq++];
		matrikaRGB[numMatrika][x,y+6]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x,y+7]=cikCak[seq++];
		matrikaRGB[numMatrika][x+1,y+6]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+2,y+5]=cikCak[seq++];
		matrikaRGB[numMatrika][x+3,y+4]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+4,y+3]=cikCak[seq++];
		matrikaRGB[numMatrika][x+5,y+2]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+6,y+1]=cikCak[seq++];
		matrikaRGB[numMatrika][x+7,y]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+7,y+1]=cikCak[seq++];
		matrikaRGB[numMatrika][x+6,y+2]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+5,y+3]=cikCak[seq++];
		matrikaRGB[numMatrika][x+4,y+4]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+3,y+5]=cikCak[seq++];
		matrikaRGB[numMatrika][x+2,y+6]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+1,y+7]=cikCak[seq++];
		matrikaRGB[numMatrika][x+2,y+7]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+3,y+6]=cikCak[seq++];
		matrikaRGB[numMatrika][x+4,y+5]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+5,y+4]=cikCak[seq++];
		matrikaRGB[numMatrika][x+6,y+3]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+7,y+2]=cikCak[seq++];
		matrikaRGB[numMatrika][x+7,y+3]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+6,y+4]=cikCak[seq++];
		matrikaRGB[numMatrika][x+5,y+5]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+4,y+6]=cikCak[seq++];
		matrikaRGB[numMatrika][x+3,y+7]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+4,y+7]=cikCak[seq++];
		matrikaRGB[numMatrika][x+5,y+6]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+6,y+5]=cikCak[seq++];
		matrikaRGB[numMatrika][x+7,y+4]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+7,y+5]=cikCak[seq++];
		matrikaRGB[numMatrika][x+6,y+6]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+5,y+7]=cikCak[seq++];
		matrikaRGB[numMatrika][x+6,y+7]=cikCak[seq++]; 
		matrikaRGB[numMatrika][x+7,y+6]=cikCak[seq++];
		matrikaRGB[numMatrika][x+7,y+7]=cikCak[seq++];
	}
	/// <summary>
	/// A 1 bit starts a value token read by bin2dec, a 0 bit a zero run read by dodajNicle; both
	/// return the index of their last consumed bit and the loop's i++ steps past it. Zero bits
	/// padding the last byte read as a run of 0 zeros, so they add nothing.
	/// </summary>
	private void DekodiranjeDo14(){
		cikCak.Clear();
		for(int i=0;i<datoteka.Count;i++){
			if(datoteka[i]){//Če je enica
				i=bin2dec(i);

			}else{
				i=dodajNicle(i);
			}
		}
	}
	/// <summary>
	/// Reads up to six bits after the marker, most significant first, as the run length: 0 000101
	/// appends five zeros. Near the end of the stream fewer bits are read.
	/// </summary>
	private int dodajNicle(int trenutniIndex){
		//Razreži prvih 6 za vrstico
		System.Collections.Generic.List<bool> rowArray = new System.Collections.Generic.List<bool>();
		for(int i=0;i<6;i++){
			if(trenutniIndex+1<datoteka.Count){
				rowArray.Add(datoteka[++trenutniIndex]);
			}
		}
		//Pretvori rezano v decimalno enoto.
		numNicel=0;
		for(int i=0;i<rowArray.Count;i++){
			numNicel=numNicel<<1;
			numNicel+=Convert.ToInt32(rowArray[i]);
		}
		//Dodaj numerico v cikcak
		for(int i=0; i<numNicel;i++){
			cikCak.Add(0);
		}
		
		return trenutniIndex;
	}
	/// <summary>
	/// Reads the sign bit, a 4-bit length and that many magnitude bits, most significant first: 1 1
	/// 0011 101 yields −5.
	/// </summary>
	private int bin2dec(int trenutniIndex){
		bool sign=datoteka[++trenutniIndex];
		System.Collections.Generic.List<bool> rowArray = new System.Collections.Generic.List<bool>();
		for(int i=0;i<4;i++){
			if(trenutniIndex+1<datoteka.Count){
				rowArray.Add(datoteka[++trenutniIndex]);
			}
		}
		int dolzina=0;
		for(int i=0;i<rowArray.Count;i++){
			dolzina=dolzina<<1;
			dolzina+=Convert.ToInt32(rowArray[i]);
		}
		rowArray.Clear();
		for(int i=0;i<dolzina;i++){
			if(trenutniIndex+1<datoteka.Count){
				rowArray.Add(datoteka[++trenutniIndex]);
			}
		}
		int vrednost=0;
		for(int i=0;i<rowArray.Count;i++){
			vrednost=vrednost<<1;
			vrednost+=Convert.ToInt32(rowArray[i]);
		}
		if(sign){
			vrednost*=(-1);
		}
		cikCak.Add(vrednost);
		return trenutniIndex;

	}
	/// <summary>
	/// Loads a saved file into datoteka; faktorStiskanja comes from byte 4. The block counts used
	/// afterwards come from slika's size, so slika must be set first.
	/// </summary>
	private void Branje(){//Uspešno berem
		byte[] branje=System.IO.File.ReadAllBytes(potDoDatoteke);
		numVrstica=0;
		numStolpec=0;
		for(int i=0;i<2;i++ ){
			numVrstica+=Convert.ToInt32(branje[i])<<((1-i)*8);
		}
		for(int i=2;i<4;i++ ){
			numStolpec+=Convert.ToInt32(branje[i])<<((3-i)*8);
		}		
		faktorStiskanja=Convert.ToInt32(branje[4]);
		numVrstica= slika.width / 8;
		numStolpec = slika.height / 8;
		if(slika.width % 8 != 0 ){
			numVrstica++;
		}
		if(slika.height % 8 != 0){
			numStolpec++;
		}
		datoteka.Clear();//cistim datoteko če hočem nalagat zaporedno, drugače ne
		// Each byte is expanded least significant bit first, matching Shranjevanje's packing: 0x05
		// gives true, false, true, then five false.
		bool[] dodajanje= new bool[8];
		for(int i=5;i<branje.Length;i++){
			tmpVelikost=0;//iniciializacija
			dodajanje=DodajDolzino(dodajanje,8,branje[i]);
			tmpVelikost=0;
			do{ //0 da 7
				datoteka.Add(dodajanje[tmpVelikost++]);
			}while(tmpVelikost < 8);
		}

	}
	/// <summary>
	/// Writes the low velikost bits of dolzina into poljeBit, lowest first, starting at the shared
	/// index tmpVelikost and advancing it; returns the same array it was given.
	/// </summary>
	private bool[] DodajDolzino(bool[] poljeBit, int velikost, int dolzina){
		for (int iBit=0;iBit < velikost; iBit++){
			poljeBit[tmpVelikost] =Convert.ToBoolean(dolzina % 2);
			dolzina=dolzina>>1;
			tmpVelikost++;
		}

		return poljeBit;
	}
	private void Shranjevanje(){
		// Byte count rounds up: 20 bits need 3 bytes, the last holding 4 padding zero bits, plus 5
		// header bytes.
		int dolzinaMatrike=datoteka.Count/8;
		if(datoteka.Count%8!=0){
			dolzinaMatrike++;
		}
		array = new byte[dolzinaMatrike+5];
		// Width then height as two big-endian bytes each, keeping only their low 16 bits: a width
		// of 1080 (0x0438) gives 0x04, 0x38.
		array[0]=Convert.ToByte((uint)(slika.width<<16)>>24);//Prve 2 okteta sirina slike nato 2 okteta
		array[1]=Convert.ToByte((uint)(slika.width<<24)>>24);
		array[2]=Convert.ToByte((uint)(slika.height<<16)>>24);
		array[3]=Convert.ToByte((uint)(slika.height<<24)>>24);
		array[4]=Convert.ToByte(faktorStiskanja);
		int index=0;
		int arrayIndex=5;
		// Bits fill each byte from the least significant end: bit k of datoteka lands in bit k%8
		// of byte 5+k/8; the offset of 4 is removed again by i−4.
		for(int i=4;i<(datoteka.Count+4);i++){
			if(datoteka[i-4]){
				array[arrayIndex]|=(byte)(1<<index);
			}
			index++;
			if(index==8){
				index=0;
				arrayIndex++;
			}
		}


	}
	private void IzracunCosinus(){
		for(int i=0;i<8;i++){
			for(int j=0;j<8;j++){
			
				cos[i,j] =Math.Cos( (2 * i + 1) * j * Math.PI / 16);
			}
		}
	}
	/// <summary>
	/// Branje slike.
	/// Uspesno beram slike zato sklepam da dobim prave vrednosti.
	/// </summary>
	private void BranjeSlike(){
		// The loops cover the screen size, which is slika's size here; padded cells beyond it keep
		// their default 0.
		for (int i = 0; i < screenWidth; i++) {
			for (int j = 0; j < screenHeight; j++){
				if(i>=slika.width || j>= slika.height){
					tmpRed[i,j]=0;
					tmpGreen[i,j]=0;
					tmpBlue[i,j]=0;
				}else{
					// Channel values 0–1 are scaled to 0–255 and shifted so each plane is centered
					// on zero: 1.0 → 127, 0 → −128; IDCT adds the 128 back.
					barva=slika.GetPixel(i,j);
					//Uporabimo int namesto byte, ker je podrobnost veliko večja :)
					tmpRed[i,j]=Mathf.RoundToInt(barva.r*255-128);
					tmpGreen[i,j]=Mathf.RoundToInt(barva.g*255-128);
					tmpBlue[i,j]=Mathf.RoundToInt(barva.b*255-128);
				}
			}
		}
		//Potrebno je število vrstic in stolpcev deliti z 8.
		matrikaFDCT.Add(tmpRed);
		matrikaFDCT.Add(tmpGreen);
		matrikaFDCT.Add(tmpBlue);


	}
	/// <summary>
	/// With faktorStiskanja 5, (7−i)+(7−j) &lt; 5 means i+j ≥ 10, so 15 of 64 coefficients per
	/// block are set to 0 without being computed; a factor of 0 keeps all.
	/// </summary>
	private void AlgoritemFDCT(){
		for (int numMatrika = 0; numMatrika < 3; numMatrika++) {
			for (int numVer = 0; numVer < numVrstica; numVer++) {
				for (int numSte = 0; numSte < numStolpec; numSte++) {
					for (int i = 0; i < 8; i++) {
						for (int j = 0; j < 8; j++) {
							if(N-i+(N-j)<faktorStiskanja){
								matrikaRGB[numMatrika][i + numVer * 8, j + numSte * 8] = 0;
							}else{
								matrikaRGB[numMatrika][i+numVer*8,j + numSte*8]=FDCT(i,j,numVer,numSte,matrikaFDCT[numMatrika]);
							}
						}
					}
				}	
			}
		}
	}
	/// <summary>
	/// Coefficient (u,v) pairs u with the height pixel index and v with the width index, scaled by
	/// ¼·C(u)·C(v). For a flat block of 100, (0,0) is 6400·¼·½ = 800. The int cast truncates toward
	/// zero, so −3.7 becomes −3.
	/// </summary>
	private int FDCT(int u,int v, int numX, int numY,int[,] barva){
		numY *=8;
		numX *= 8;
		double odgovor = 0;
	
		for (int x = 0; x < 8; x++) {
			for (int  y = 0; y < 8; y++) {
				odgovor += barva[x+numX,y+numY]*cos[y,u]*cos[x,v];
			}
		}
			
		return (int)((odgovor)*(ulomek)*C(u)*C(v));
	}
	/// <summary>
	/// Normalisation weight: 1/√2 for frequency 0, otherwise 1.
	/// </summary>
	private double C(int vrednost){
		return vrednost > 0 ? 1 : 1/Math.Sqrt(2);
	}
	/// <summary>
	/// Appends the block at (x,y) from (0,0) along the anti-diagonals to (7,7), so the zeroed high
	/// frequencies at the tail form long runs.
	/// </summary>
	private void cikcakanje(int numMatrika, int x, int y){
		cikCak.Add(matrikaRGB[numMatrika][x,y]);
		cikCak.Add(matrikaRGB[numMatrika][x,y+1]); 
		cikCak.Add(matrikaRGB[numMatrika][x+1,y]);
		cikCak.Add(matrikaRGB[numMatrika][x+2,y]); 
		cikCak.Add(matrikaRGB[numMatrika][x+1,y+1]);
		cikCak.Add(matrikaRGB[numMatrika][x,y+2]); 
		cikCak.Add(matrikaRGB[numMatrika][x,y+3]);
		cikCak.Add(matrikaRGB[numMatrika][x+1,y+2]); 
		cikCak.Add(matrikaRGB[numMatrika][x+2,y+1]);
		cikCak.Add(matrikaRGB[numMatrika][x+3,y]); 
		cikCak.Add(matrikaRGB[numMatrika][x+4,y]);
		cikCak.Add(matrikaRGB[numMatrika][x+3,y+1]); 
		cikCak.Add(matrikaRGB[numMatrika][x+2,y+2]);
		cikCak.Add(matrikaRGB[numMatrika][x+1,y+3]); 
		cikCak.Add(matrikaRGB[numMatrika][x,y+4]);
		cikCak.Add(matrikaRGB[numMatrika][x,y+5]); 
		cikCak.Add(matrikaRGB[numMatrika][x+1,y+4]);
		cikCak.Add(matrikaRGB[numMatrika][x+2,y+3]); 
		cikCak.Add(matrikaRGB[numMatrika][x+3,y+2]);
		cikCak.Add(matrikaRGB[numMatrika][x+4,y+1]); 
		cikCak.Add(matrikaRGB[numMatrika][x+5,y]);
		cikCak.Add(matrikaRGB[numMatrika][x+6,y]); 
		cikCak.Add(matrikaRGB[numMatrika][x+5,y+1]);
		cikCak.Add(matrikaRGB[numMatrika][x+4,y+2]); 
		cikCak.Add(matrikaRGB[numMatrika][x+3,y+3]);
		cikCak.Add(matrikaRGB[numMatrika][x+2,y+4]); 
		cikCak.Add(matrikaRGB[numMatrika][x+1,y+5]);
		cikCak.Add(matrikaRGB[numMatrika][x,y+6]); 
		cikCak.Add(matrikaRGB[numMatrika][x,y+7]);
		cikCak.Add(matrikaRGB[numMatrika][x+1,y+6]); 
		cikCak.Add(matrikaRGB[numMatrika][x+2,y+5]);
		cikCak.Add(matrikaRGB[numMatrika][x+3,y+4]); 
		cikCak.Add(matrikaRGB[numMatrika][x+4,y+3]);
		cikCak.Add(matrikaRGB[numMatrika][x+5,y+2]); 
		cikCak.Add(matrikaRGB[numMatrika][x+6,y+1]);
		cikCak.Add(matrikaRGB[numMatrika][x+7,y]); 
		cikCak.Add(matrikaRGB[numMatrika][x+7,y+1]);
		cikCak.Add(matrikaRGB[numMatrika][x+6,y+2]); 
		cikCak.Add(matrikaRGB[numMatrika][x+5,y+3]);
		cikCak.Add(matrikaRGB[numMatrika][x+4,y+4]); 
		cikCak.Add(matrikaRGB[numMatrika][x+3,y+5]);
		cikCak.Add(matrikaRGB[numMatrika][x+2,y+6]); 
		cikCak.Add(matrikaRGB[numMatrika][x+1,y+7]);
		cikCak.Add(matrikaRGB[numMatrika][x+2,y+7]); 
		cikCak.Add(matrikaRGB[numMatrika][x+3,y+6]);
		cikCak.Add(matrikaRGB[numMatrika][x+4,y+5]); 
		cikCak.Add(matrikaRGB[numMatrika][x+5,y+4]);
		cikCak.Add(matrikaRGB[numMatrika][x+6,y+3]); 
		cikCak.Add(matrikaRGB[numMatrika][x+7,y+2]);
		cikCak.Add(matrikaRGB[numMatrika][x+7,y+3]); 
		cikCak.Add(matrikaRGB[numMatrika][x+6,y+4]);
		cikCak.Add(matrikaRGB[numMatrika][x+5,y+5]); 
		cikCak.Add(matrikaRGB[numMatrika][x+4,y+6]);
		cikCak.Add(matrikaRGB[numMatrika][x+3,y+7]); 
		cikCak.Add(matrikaRGB[numMatrika][x+4,y+7]);
		cikCak.Add(matrikaRGB[numMatrika][x+5,y+6]); 
		cikCak.Add(matrikaRGB[numMatrika][x+6,y+5]);
		cikCak.Add(matrikaRGB[numMatrika][x+7,y+4]); 
		cikCak.Add(matrikaRGB[numMatrika][x+7,y+5]);
		cikCak.Add(matrikaRGB[numMatrika][x+6,y+6]); 
		cikCak.Add(matrikaRGB[numMatrika][x+5,y+7]);
		cikCak.Add(matrikaRGB[numMatrika][x+6,y+7]); 
		cikCak.Add(matrikaRGB[numMatrika][x+7,y+6]);
		cikCak.Add(matrikaRGB[numMatrika][x+7,y+7]);



	}
	
	/// <summary>
	/// Order is channel, then block along the width, then along the height; each block adds exactly
	/// 64 entries.
	/// </summary>
	private void CikCak(){
		for (int numMatrika = 0; numMatrika < 3; numMatrika++) {
			for (int numVer = 0; numVer < numVrstica; numVer++) {
				for (int numSte = 0; numSte < numStolpec; numSte++) {
					cikcakanje(numMatrika,numVer*8,numSte*8);
				}
			}
		}
	}
	
	
	/// <summary>
	/// A non-zero value becomes 1, a sign bit, a 4-bit length, then its magnitude bits, so -5 is 1
	/// 1 0011 101. A run of zeros becomes 0 plus a 6-bit count; the run never crosses a 64-value
	/// block boundary and stops at 63, so a 64th zero in a block is coded as the value 0.
	/// </summary>
	private void KodiranjeDo14(){
		for(int i=0;i<cikCak.Count;i++){
			kodirniNiz=new System.Collections.Generic.List<bool>();//čistim ga
			if(cikCak[i]!=0){//če število ni 0
				dec2bin(cikCak[i]);
			}else{
				numNicel=1;
				// The run grows while the next value exists, is zero, lies in the same block and
				// the count is below 63; a block ending in 20 zeros gives the single token 0
				// 010100.
				while(i+1 != cikCak.Count && cikCak[i+1] == 0 && (1+i)%64!=0 && numNicel<63){
					numNicel+=1;
					i+=1;
				}
				nicle2bin(numNicel);
				// Run bits are left in kodirniNiz when the run does not end a block. The following
				// value (non-zero, or the 64th zero of a block) is appended by dec2bin, which then
				// saves the run and the value together.
				if((i+1)%64!=0){
					i+=1;
					dec2bin(cikCak[i]);
				}else{//ker je 64 elementov, preberem vse v dolgi niz
					ShraniKodirniNiz();
				}
				

			}
		}
	}
	/// <summary>
	/// Appends without clearing; KodiranjeDo14 replaces kodirniNiz on each iteration.
	/// </summary>
	private void ShraniKodirniNiz(){
		for(int j=0;j<kodirniNiz.Count;j++){
			datoteka.Add(kodirniNiz[j]);
		}

	}
	/// <summary>
	/// Writes the marker 0 and the count: 5 becomes 0 000101.
	/// </summary>
	private void nicle2bin(int stevilo){
		kodirniNiz.Add(false);//da loči od celega števila
		System.Collections.Generic.List<bool> dec2bin=new System.Collections.Generic.List<bool>();
		do{
			dec2bin.Add((Convert.ToBoolean(stevilo % 2)));
			stevilo=stevilo >> 1;	
		}while(stevilo > 0);
		// The count is padded on the left to 6 bits; runs stop at 63, so it fits the 6-bit reader
		// in dodajNicle.
		while(dec2bin.Count < 6){
			dec2bin.Add(false);
		}
		dec2bin.Reverse();
		for(int i=0;i<dec2bin.Count;i++){
			kodirniNiz.Add(dec2bin[i]);
		}
	}
	/// <summary>
	/// Decimal to binary.
	/// </summary>
	/// <param name="stevilo">Stevilo.</param>
	private void dec2bin(int stevilo){
		// Magnitude bits come out lowest first and are reversed; zero still yields one bit, so 0
		// is coded as 1 0 0001 0.
		bool sign=false;
		if(stevilo<0){
			sign=true;
			stevilo*=(-1);
		}
		System.Collections.Generic.List<bool> dec2bin=new System.Collections.Generic.List<bool>();
		do{
			dec2bin.Add((Convert.ToBoolean(stevilo % 2)));
			stevilo=stevilo >> 1;
		}while(stevilo > 0);
		dec2bin.Reverse();
		// The length fits 4 bits only for 1 to 15 bits (magnitudes below 32768); vrniDolzino
		// returns 0000 for any other length.
		bool[] dolzina = vrniDolzino(dec2bin.Count);
		kodirniNiz.Add(true);
		kodirniNiz.Add(sign);
		for(int i=0;i<4;i++){
			kodirniNiz.Add(dolzina[i]);
		}
		for(int i=0;i<dec2bin.Count;i++){
			kodirniNiz.Add(dec2bin[i]);
		}
		//Dodam v datoteko
		ShraniKodirniNiz();
	}
	/// <summary>
	/// Returns dolzina as 4 bits, most significant first: 6 gives false, true, true, false.
	/// </summary>
	private bool[] vrniDolzino(int dolzina){
		bool[] bolo=new bool[4];

		switch(dolzina){
		case 0:
			bolo[0]=false;
			bolo[1]=false;
			bolo[2]=false;
			bolo[3]=false;
			break;
		case 1:
			bolo[0]=false;
			bolo[1]=false;
			bolo[2]=false;
			bolo[3]=true;
			break;
		case 2:
			bolo[0]=false;
			bolo[1]=false;
			bolo[2]=true;
			bolo[3]=false;
			break;
		case 3:
			bolo[0]=false;
			bolo[1]=false;
			bolo[2]=true;
			bolo[3]=true;
			break;
		case 4:
			bolo[0]=false;
			bolo[1]=true;
			bolo[2]=false;
			bolo[3]=false;
			break;
		case 5:
			bolo[0]=false;
			bolo[1]=true;
			bolo[2]=false;
			bolo[3]=true;
			break;
		case 6:
			bolo[0]=false;
			bolo[1]=true;
			bolo[2]=true;
			bolo[3]=false;
			break;
		case 7:
			bolo[0]=false;
			bolo[1]=true;
			bolo[2]=true;
			bolo[3]=true;
			break;
		case 8:
			bolo[0]=true;
			bolo[1]=false;
			bolo[2]=false;
			bolo[3]=false;
			break;
		case 9:
			bolo[0]=true;
			bolo[1]=false;
			bolo[2]=false;
			bolo[3]=true;
			break;
		case 10:
			bolo[0]=true;
			bolo[1]=false;
			bolo[2]=true;
			bolo[3]=false;
			break;
		case 11:
			bolo[0]=true;
			bolo[1]=false;
			bolo[2]=true;
			bolo[3]=true;
			break;
		case 12:
			bolo[0]=true;
			bolo[1]=true;
			bolo[2]=false;
			bolo[3]=false;
			break;
		case 13:
			bolo[0]=true;
			bolo[1]=true;
			bolo[2]=false;
			bolo[3]=true;
			break;
		case 14:
			bolo[0]=true;
			bolo[1]=true;
			bolo[2]=true;
			bolo[3]=false;
			break;
		case 15:
			bolo[0]=true;
			bolo[1]=true;
			bolo[2]=true;
			bolo[3]=true;
			break;
		}
		return bolo;
	}

	/// <summary>
	/// Rebuilds every pixel of every block from matrikaRGB into matrikaIDCT, traversing as
	/// AlgoritemFDCT does.
	/// </summary>
	private void AlgoritemIDCT(){
		for (int numMatrika = 0; numMatrika < 3; numMatrika++) {
			for (int numVer = 0; numVer < numVrstica; numVer++) {
				for (int numSte = 0; numSte < numStolpec; numSte++) {
					for (int i = 0; i < 8; i++) {//i in j sta raljiva po vrednostih matrike
						for (int j = 0; j < 8; j++) {
							matrikaIDCT[numMatrika][i+numVer*8,j + numSte*8]=IDCT(i,j,numVer,numSte,matrikaRGB[numMatrika]);
						}
					}
				}	
			}
		}
	}
	/// <summary>
	/// Each term is weighted by C(i)·C(j): 0.5 when both are 0, temp when exactly one is, 1
	/// otherwise, with j paired to x and i to y as in FDCT. The flat block's 800 returns
	/// 800·½·¼+128 = 228, then is clamped to 0–255.
	/// </summary>
	private int IDCT(int x,int y,  int numX,int numY,int[,] matrika){
		numX *= 8;
		numY *= 8;
		double odgovor = 0;
		for (int i = 0; i < 8; i++) {
			for (int  j = 0; j < 8; j++) {
				//tole mi je uspešno pokazalo ničle na pravem mestu
				if(j==0 && i!=0 || i==0 && j!=0){
					odgovor+=temp*matrika[i+numX,j+numY]*cos[x,j]*cos[y,i];
				}else if(j!=0 && i!=0){
					odgovor+=matrika[i+numX,j+numY]*cos[x,j]*cos[y,i];
				}else{
					odgovor+=0.5*matrika[i+numX,j+numY]*cos[x,j]*cos[y,i];
				}
			}
		}
		odgovor=Math.Round(odgovor*(ulomek)+128);//Tukaj zaokorzoram, saj pretvorje v Integer vzame samo celoštevilski del podatkov, kar ni dobro, da je 254.614 je končna vrednost 254 namesto 255.
		return odgovor>255 ? 255 : odgovor<0 ? 0 : (int)odgovor;
	}

	private void IzrisNoveSlike(){
		// Only cells inside slika are set, so padding is dropped; dividing by 255 gives Color's
		// 0–1 range.
		textureDCT = new Texture2D(screenWidth,screenHeight);
			for(int i=0;i<numVrstica*8;i++){
				for(int j=0;j<numStolpec*8;j++){
					if(i<slika.width && j<slika.height){
						textureDCT.SetPixel(i,j,new Color(((float)matrikaIDCT[0][i,j])/255,((float)matrikaIDCT[1][i,j])/255,((float)matrikaIDCT[2][i,j])/255));


					}
				}
			}
			textureDCT.Apply();
	}
	// Update is called once per frame
	void Update () {

	}
	/// <summary>
	/// While slika is set, draws it full screen with two buttons. Save writes array to the path
	/// chosen in Start; both buttons set slika to null, hiding the GUI on the next pass.
	/// </summary>
	void OnGUI(){
		if(slika!=null){
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), slika);
		}
		//Izris originalne slike
		if(slika!=null){
			if(GUI.Button (new Rect(Screen.width/5,Screen.height/5,Screen.width/5*3,Screen.height/5),"Shrani")){
				Debug.Log(potDoDatoteke);
				System.IO.File.WriteAllBytes(potDoDatoteke, array);
				textureDCT=null;
				slika=null;
			}
			if(GUI.Button (new Rect(Screen.width/5,2*Screen.height/5,Screen.width/5*3,Screen.height/5),"Zavrzi")){
				textureDCT=null;
				slika=null;
			}

		}

	}
}
