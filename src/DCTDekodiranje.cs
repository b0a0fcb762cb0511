/*
 * Reads the newest saved block-DCT image file, decodes it and draws the result stretched over the
 * screen. Start picks the file. Branje parses a 5-byte header and unpacks the remaining bytes into
 * a bit list. DekodiranjeDo14 turns those bits into coefficient values, ReCikCak lays them into
 * 8×8 blocks per channel, AlgoritemIDCT turns them back into pixels and IzrisNoveSlike builds the
 * texture that OnGUI draws. The encoding steps (BranjeSlike, AlgoritemFDCT, CikCak, KodiranjeDo14,
 * Shranjevanje) produce the same format in reverse. Every step reads the shared list or grid
 * filled by the one before, so the call order is fixed.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class DCTDekodiranje : MonoBehaviour //preroba "slike" s pomočjo DCT algoritma
{
    const double ulomek = 0.25; // => to je 1/4 zaradi uporabe FDCT -> IDCT
    const int N = 7; //kompresija 8 x 8 matrik
    const int OVERFLOW = 2033;

    /// <summary>
    /// Bytes of the output file built by Shranjevanje: five header bytes, then the packed bit
    /// stream.
    /// </summary>
    private byte[] array;
    private string path;
    private byte[] buffer;

    private int screenHeight;
    private int screenWidth;

    private Texture2D textureDCT; //vključuje dekodirano sliko

    public Texture2D slika;
    public Texture2D kompresija; //vključuje željeno kompresijo s pomočjo DCT

    /// <summary>
    /// Count of the highest-frequency diagonals that AlgoritemFDCT zeroes. It is stored in header
    /// byte 4, so it must be 0–255. At 15 or more, every coefficient of a block is zeroed.
    /// </summary>
    public int faktorStiskanja;

    /// <summary>
    /// Filled by IzracunCosinus as cos[x, u] = cos((2x+1)uπ/16), and read by both transforms, so it
    /// must be filled before either runs.
    /// </summary>
    double[,] cos = new double[8, 8]; //zapis za 0 - 7
    /// <summary>
    /// Inside Branje this briefly holds the pixel width from the header before it becomes a block
    /// count. numStolpec does the same with the height.
    /// </summary>
    private int numVrstica;// število blokov po širini
    private int numStolpec;// število blokov po višini

    /// <summary>
    /// Three channel grids (red, green, blue) of DCT coefficients, indexed [u + 8·blockX, v +
    /// 8·blockY]. They are written by AlgoritemFDCT or ReCikCak and read by cikcakanje or
    /// AlgoritemIDCT.
    /// </summary>
    private List<int[,]> matrikaRGB = new List<int[,]>();
    /// <summary>
    /// Level-shifted pixel grids in red, green, blue order, used as FDCT input.
    /// </summary>
    private List<int[,]> matrikaFDCT = new List<int[,]>();
    /// <summary>
    /// Decoded pixel values clamped to 0–255, one grid per channel, sized to whole blocks.
    /// </summary>
    private List<int[,]> matrikaIDCT = new List<int[,]>();

    /// <summary>
    /// Coefficients in zigzag order, 64 per block. The red blocks come first, then green, then
    /// blue. Within a channel the block column numX is the outer loop and numY the inner one.
    /// </summary>
    private List<int> cikCak = new List<int>();
    /// <summary>
    /// One bool per bit of the file after the header, in the order the code words are read or
    /// written.
    /// </summary>
    private List<bool> datoteka = new List<bool>();
    private List<bool> kodirniNiz = new List<bool>();
    /// <summary>
    /// Length of the current zero run. KodiranjeDo14 keeps it between 1 and 63, so it fits
    /// nicle2bin's 6 bits.
    /// </summary>
    private int numNicel;

    private bool Naprej = true;
    public string potDoDatoteke = string.Empty;

    /// <summary>
    /// Bit index shared by Branje and DodajDolzino. It must be 0 before each DodajDolzino call, or
    /// the writes start mid-array.
    /// </summary>
    private int tmpVelikost;
    /// <summary>
    /// Read position in cikCak that carries across all odcikcakanje calls. It starts at its default
    /// of 0 and advances 64 per block.
    /// </summary>
    private int seq;
    private int[,] tmpRed;
    private int[,] tmpGreen;
    private int[,] tmpBlue;
    private Color barva;

    public bool izbiraPostopka;

    /// <summary>
    /// Equals C(0)·C(k) for k &gt; 0, the IDCT weight when exactly one of u and v is zero.
    /// </summary>
    double temp = (1 / Math.Sqrt(2));

    void Start() //ob zagonu na niz se opravi funkcija
    {
        // Screen may not be read in field initializers, so the sizes are taken here.
        screenHeight = Screen.height;
        screenWidth = Screen.width;
        // Branje gives this texture the width and height from the file's header, and every block
        // count and buffer size comes from them.
        slika = new Texture2D(screenWidth, screenHeight, TextureFormat.RGB24, false);        

        // Takes the newest file: the array is sorted by the time each file was written. With no
        // file there is nothing to decode and nothing is shown.
        string[] datoteke = Directory.GetFiles(Application.persistentDataPath + "/", "*.DCT.bin");
        if (datoteke.Length == 0)
            return;
        Array.Sort(datoteke, (a, b) => File.GetLastWriteTimeUtc(a).CompareTo(File.GetLastWriteTimeUtc(b)));
        potDoDatoteke = datoteke[datoteke.Length - 1];
        // Branje overwrites this from header byte 4.
        faktorStiskanja = 0;
        preberiPixle();     
    }

    private void preberiPixle()
    {      
        // Branje reads the file first, so slika has the size in its header. Block counts round
        // up, so a partial edge strip still gets a whole 8×8 block. For example, 300 pixels gives
        // 37 full blocks plus 1, so 38.
        Branje();
        // Branje has already set these the same way. The grids below use the rounded-up size, so
        // block reads at the right and top edges stay in range.
        numVrstica = slika.width / 8;
        numStolpec = slika.height / 8;

        if (slika.width % 8 != 0)
            numVrstica++;
        if (slika.height % 8 != 0)
            numStolpec++;

        matrikaFDCT.Clear();
        matrikaRGB.Clear();
        matrikaIDCT.Clear();
        // The tmp grids are only filled by BranjeSlike on the encoding side. They are allocated
        // here with the same padded size as the others.
        tmpRed = new int[numVrstica * 8, numStolpec * 8];
        tmpGreen = new int[numVrstica * 8, numStolpec * 8];
        tmpBlue = new int[numVrstica * 8, numStolpec * 8];
        matrikaRGB.Add(new int[numVrstica * 8, numStolpec * 8]);
        matrikaRGB.Add(new int[numVrstica * 8, numStolpec * 8]);
        matrikaRGB.Add(new int[numVrstica * 8, numStolpec * 8]);

        matrikaIDCT.Add(new int[numVrstica * 8, numStolpec * 8]);
        matrikaIDCT.Add(new int[numVrstica * 8, numStolpec * 8]);
        matrikaIDCT.Add(new int[numVrstica * 8, numStolpec * 8]);

        // Fixed order: the cosine table must exist before the IDCT, cikCak must be filled before
        // ReCikCak consumes it, and matrikaIDCT must be complete before the texture is built.
        IzracunCosinus();
        DekodiranjeDo14();
        ReCikCak();
        AlgoritemIDCT();
        IzrisNoveSlike();
    }
    private void ReCikCak()
    {
        // The channel, numX, numY nesting must match CikCak exactly, or values land in the wrong
        // blocks.
        for (int iter = 0; iter < 3; iter++)
        {
            for (int numX = 0; numX < numVrstica; numX++)
            {
                for (int numY = 0; numY < numStolpec; numY++)
                {
                    odcikcakanje(iter, numX * 8, numY * 8);
                }
            }
        }
    }

    /// <summary>
    /// Inverse of cikcakanje. It uses the same 64 positions in the same order, so a change to one
    /// must be mirrored in the other. cikCak must hold 64 values per block per channel, or indexing
    /// past its end throws.
    /// </summary>
    private void odcikcakanje(int numMatrika, int x, int y)
    {
        matrikaRGB[numMatrika][x, y] = cikCak[seq++];
        matrikaRGB[numMatrika][x, y + 1] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 1, y] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 2, y] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 1, y + 1] = cikCak[seq++];
        matrikaRGB[numMatrika][x, y + 2] = cikCak[seq++];
        matrikaRGB[numMatrika][x, y + 3] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 1, y + 2] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 2, y + 1] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 3, y] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 4, y] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 3, y + 1] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 2, y + 2] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 1, y + 3] = cikCak[seq++];
        matrikaRGB[numMatrika][x, y + 4] = cikCak[seq++];
        matrikaRGB[numMatrika][x, y + 5] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 1, y + 4] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 2, y + 3] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 3, y + 2] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 4, y + 1] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 5, y] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 6, y] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 5, y + 1] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 4, y + 2] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 3, y + 3] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 2, y + 4] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 1, y + 5] = cikCak[seq++];
        matrikaRGB[numMatrika][x, y + 6] = cikCak[seq++];
        matrikaRGB[numMatrika][x, y + 7] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 1, y + 6] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 2, y + 5] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 3, y + 4] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 4, y + 3] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 5, y + 2] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 6, y + 1] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 7, y] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 7, y + 1] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 6, y + 2] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 5, y + 3] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 4, y + 4] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 3, y + 5] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 2, y + 6] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 1, y + 7] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 2, y + 7] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 3, y + 6] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 4, y + 5] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 5, y + 4] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 6, y + 3] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 7, y + 2] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 7, y + 3] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 6, y + 4] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 5, y + 5] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 4, y + 6] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 3, y + 7] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 4, y + 7] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 5, y + 6] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 6, y + 5] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 7, y + 4] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 7, y + 5] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 6, y + 6] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 5, y + 7] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 6, y + 7] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 7, y + 6] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 7, y + 7] = cikCak[seq++];
    }

    /// <summary>
    /// Each bit that starts a code word picks the parser: 1 starts a value and 0 starts a zero run.
    /// Each parser returns the index of the last bit it read, and the loop's iter++ then moves to
    /// the first bit of the next code word.
    /// </summary>
    private void DekodiranjeDo14()
    {
        cikCak.Clear();
        for (int iter = 0; iter < datoteka.Count; iter++)
        {
            if (datoteka[iter])
                iter = bin2dec(iter);
            else
                iter = dodajNicle(iter);
        }
    }

    /// <summary>
    /// Reads up to 6 bits after the 0 marker as a big-endian count and appends that many zeros. For
    /// example, 000110 adds 6 zeros. Zero padding at the end of the last byte reads as a run of
    /// length 0 and adds nothing. A stream that ends early yields fewer bits.
    /// </summary>
    private int dodajNicle(int trenutniIndex)
    {
        List<bool> niz = new List<bool>();
        for (int iter = 0; iter < 6; iter++)
        {
            if (trenutniIndex + 1 < datoteka.Count)
                niz.Add(datoteka[++trenutniIndex]);
        }
        numNicel = 0;
        for (int iter = 0; iter < niz.Count; iter++)
        {
            numNicel <<= 1;
            numNicel += Convert.ToInt32(niz[iter]);
        }
        for (int iter = 0; iter < numNicel; iter++)
        {
            cikCak.Add(0);
        }
        return trenutniIndex;
    }

    /// <summary>
    /// Parses a value code word: a sign bit, a 4-bit big-endian length, then that many big-endian
    /// magnitude bits. For example, 1 1 0011 101 gives sign negative, length 3 and magnitude 5, so
    /// it appends -5.
    /// </summary>
    private int bin2dec(int trenutniIndex)
    {
        bool negativniPredznak = datoteka[++trenutniIndex];
        List<bool> niz = new List<bool>();

        for (int iter = 0; iter < 4; iter++)
        {
            if (trenutniIndex + 1 < datoteka.Count)
                niz.Add(datoteka[++trenutniIndex]);
        }
        int dolzina = 0;
        for (int iter = 0; iter < niz.Count; iter++)
        {
            dolzina <<= 1;
            dolzina += Convert.ToInt32(niz[iter]);
        }

        niz.Clear();
        // With a length of 0, no bits are read and the value is 0.
        for (int iter = 0; iter < dolzina; iter++)
        {
            if (trenutniIndex + 1 < datoteka.Count)
                niz.Add(datoteka[++trenutniIndex]);
        }
        int stevilo = 0;
        for (int iter = 0; iter < niz.Count; iter++)
        {
            stevilo <<= 1;
            stevilo += Convert.ToInt32(niz[iter]);
        }

        if (negativniPredznak)
            stevilo *= -1;

        cikCak.Add(stevilo);
        return trenutniIndex;
    }

    /// <summary>
    /// Header layout: bytes 0–1 hold the width and bytes 2–3 the height, both big-endian, and byte
    /// 4 holds faktorStiskanja. The bit stream follows from byte 5.
    /// </summary>
    private void Branje() //učitaj kodirano datoteko
    {
        byte[] bin = File.ReadAllBytes(potDoDatoteke);
        numVrstica = 0;
        numStolpec = 0;
        for (int iter = 0; iter < 2; iter++)
        {
            // The high byte is shifted by 8 and the low byte by 0. For example, bytes 1 and 44
            // give 256 + 44 = 300.
            numVrstica += Convert.ToInt32(bin[iter]) << ((1 - iter) * 8);
        }
        for (int iter = 2; iter < 4; iter++)
        {
            numStolpec += Convert.ToInt32(bin[iter]) << ((3 - iter) * 8);
        }
        faktorStiskanja = Convert.ToInt32(bin[4]);

        // slika takes the width and height from the header, so a file saved at another screen
        // size decodes on its own grid. The block counts are taken from slika's size, rounded up
        // to whole blocks.
        slika.Resize(numVrstica, numStolpec);
        numVrstica = slika.width / 8;
        numStolpec = slika.height / 8;

        if (slika.width % 8 != 0) //velikost delov se mora ujemati z velikostjo slike (jo zaokroži pri podatkih)
            numVrstica++;
        if (slika.height % 8 != 0) //velikost delov se mora ujemati z velikostjo slike (jo zaokroži pri podatkih)
            numStolpec++;

        datoteka.Clear();
        bool[] temporaryDolzina = new bool[8];
        // Each byte is unpacked least significant bit first, which matches Shranjevanje setting
        // bit k with 1 << k. The same 8-entry array is reused and fully overwritten for each byte.
        for (int iter = 5; iter < bin.Length; iter++)
        {
            tmpVelikost = 0;
            temporaryDolzina = DodajDolzino(temporaryDolzina, 8, bin[iter]);
            tmpVelikost = 0;
            do
            {
                datoteka.Add(temporaryDolzina[tmpVelikost++]);
            } while (tmpVelikost < 8);
        }
    }

    /// <summary>
    /// Writes the velikost low bits of dolzina into poljeBit from position tmpVelikost on, lowest
    /// bit first. For example, 5 gives true, false, true, then false for the rest. It advances
    /// tmpVelikost as it goes and returns the same array.
    /// </summary>
    private bool[] DodajDolzino(bool[] poljeBit, int velikost, int dolzina)
    {
        for (int iter = 0; iter < velikost; iter++)
        {

            poljeBit[tmpVelikost] = Convert.ToBoolean(dolzina % 2);
            dolzina = dolzina >> 1;
            tmpVelikost++;
        }
        return poljeBit;
    }

    /// <summary>
    /// Packs datoteka into bytes after the header, rounding the byte count up. For example, 13 bits
    /// need 2 bytes, so the array has 7 bytes.
    /// </summary>
    private void Shranjevanje() //pripravimo kodirano datoteko
    {
        int count = datoteka.Count / 8;
        if (datoteka.Count % 8 != 0)
            count++;
        array = new byte[count + 5];

        /* Shranitev dimenzij prvih 4-ih bajtov */
        array[0] = Convert.ToByte((uint)(slika.width << 16) >> 24);
        array[1] = Convert.ToByte((uint)(slika.width << 24) >> 24);
        array[2] = Convert.ToByte((uint)(slika.height << 16) >> 24);
        array[3] = Convert.ToByte((uint)(slika.height << 24) >> 24);

        // Convert.ToByte throws an OverflowException for values above 255.
        array[4] = Convert.ToByte(faktorStiskanja);

        int iterNoveSlike = 0;
        int iterTabele = 5;
        // Bit k goes to bit k % 8 of byte 5 + k / 8. Bits left over in the last byte stay 0, which
        // is the padding dodajNicle later reads as an empty run.
        for (int i = 4; i < datoteka.Count + 4; i++)
        {
            if (datoteka[i - 4])
                array[iterTabele] |= (byte)(1 << iterNoveSlike);
            iterNoveSlike++;
            if (iterNoveSlike == 8)
            {
                iterNoveSlike = 0;
                iterTabele++;
            }
        }
    }

    /// <summary>
    /// Table entry [x, u] is the DCT basis cos((2x+1)uπ/16). For example, row u = 0 is all 1, and
    /// cos[0, 4] = cos(π/4) ≈ 0.707.
    /// </summary>
    private void IzracunCosinus()
    {
        for (int iter = 0; iter < 8; iter++)
        {
            for(int iter2 = 0; iter2 < 8; iter2++)
            {
                cos[iter, iter2] = Math.Cos((((2 * iter) + 1) * iter2 * Math.PI) / 16);
            }
        }
    }

    /// <summary>
    /// Turns colour channels into integers from -128 to 127. For example, 1.0 gives 255 − 128 = 127
    /// and 0.0 gives -128. Positions outside slika get 0, which decodes back to mid grey 128.
    /// </summary>
    private void BranjeSlike() //priprava na DCT slike - vrednosti se zamaknejo za 128
    {
        for (int idxX = 0; idxX < screenWidth; idxX++)
        {
            for (int idxY = 0; idxY < screenHeight; idxY++)
            {
                if (idxX >= slika.width || idxY >= slika.height)
                {
                    tmpRed[idxX, idxY] = 0;
                    tmpGreen[idxX, idxY] = 0;
                    tmpBlue[idxX, idxY] = 0;
                }
                else
                {
                    barva = slika.GetPixel(idxX, idxY);
                    tmpRed[idxX, idxY] = Mathf.RoundToInt(barva.r * 255 - 128);
                    tmpGreen[idxX, idxY] = Mathf.RoundToInt(barva.g * 255 - 128);
                    tmpBlue[idxX, idxY] = Mathf.RoundToInt(barva.b * 255 - 128);
                }
            }
        }
        matrikaFDCT.Add(tmpRed);
        matrikaFDCT.Add(tmpGreen);
        matrikaFDCT.Add(tmpBlue);
    }

    /// <summary>
    /// Computes each coefficient of each 8×8 block per channel, unless it falls in the zeroed
    /// high-frequency corner.
    /// </summary>
    private void AlgoritemFDCT() //Dejanski algoritem FDCT; roller coaster algoritem
    {
        for (int iter = 0; iter < 3; iter++)
        {
            for (int numX = 0; numX < numVrstica; numX++)
            {
                for (int numY = 0; numY < numStolpec; numY++)
                {
                    for (int u = 0; u < 8; u++)
                    {
                        for (int v = 0; v < 8; v++)
                        {
                            // This zeroes the coefficients where u + v > 14 − faktorStiskanja. For
                            // example, a value of 3 zeroes u + v of 12, 13 and 14, which is 3 + 2
                            // + 1 = 6 coefficients per block. A value of 0 keeps all 64.
                            if ((N - u + (N - v)) < faktorStiskanja)
                                matrikaRGB[iter][u + numX * 8, v + numY * 8] = 0;
                            else
                                matrikaRGB[iter][u + numX * 8, v + numY * 8] = FDCT(u, v, numX, numY, matrikaFDCT[iter]);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pixel x pairs with v and y pairs with u. IDCT uses the same pairing, so the two stay
    /// inverses of each other.
    /// </summary>
    private int FDCT(int u, int v, int numX, int numY, int[,] barva)
    {
        numY = numY * 8;
        numX = numX * 8;
        double sum = 0;
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                sum += barva[x + numX, y + numY] * cos[y, u] * cos[x, v];
            }
        }
        // The (int) cast truncates toward zero, so 3.9 becomes 3 and -3.9 becomes -3. For a flat
        // block with shifted value s, the DC is 64·s·0.25·0.5 = 8s. For example, s = -28 gives
        // -224.
        return (int)(sum * ulomek * C(u) * C(v));
    }

    /// <summary>
    /// Normalisation weight: 1/√2 for index 0 and 1 otherwise.
    /// </summary>
    private double C(int vrednost) //načeloma stalna funkcija
    {
        return ((vrednost > 0) ? (1) : (1 / Math.Sqrt(2)));
    }

    /// <summary>
    /// Walks the block by anti-diagonals of increasing u + v, alternating direction. The
    /// coefficients AlgoritemFDCT zeroes therefore form the tail of each 64-value group, and
    /// KodiranjeDo14 can code them as one final run.
    /// </summary>
    private void cikcakanje(int numMatrika, int x, int y)
    {
        cikCak.Add(matrikaRGB[numMatrika][x, y]);
        cikCak.Add(matrikaRGB[numMatrika][x, y + 1]);
        cikCak.Add(matrikaRGB[numMatrika][x + 1, y]);
        cikCak.Add(matrikaRGB[numMatrika][x + 2, y]);
        cikCak.Add(matrikaRGB[numMatrika][x + 1, y + 1]);
        cikCak.Add(matrikaRGB[numMatrika][x, y + 2]);
        cikCak.Add(matrikaRGB[numMatrika][x, y + 3]);
        cikCak.Add(matrikaRGB[numMatrika][x + 1, y + 2]);
        cikCak.Add(matrikaRGB[numMatrika][x + 2, y + 1]);
        cikCak.Add(matrikaRGB[numMatrika][x + 3, y]);
        cikCak.Add(matrikaRGB[numMatrika][x + 4, y]);
        cikCak.Add(matrikaRGB[numMatrika][x + 3, y + 1]);
        cikCak.Add(matrikaRGB[numMatrika][x + 2, y + 2]);
        cikCak.Add(matrikaRGB[numMatrika][x + 1, y + 3]);
        cikCak.Add(matrikaRGB[numMatrika][x, y + 4]);
        cikCak.Add(matrikaRGB[numMatrika][x, y + 5]);
        cikCak.Add(matrikaRGB[numMatrika][x + 1, y + 4]);
        cikCak.Add(matrikaRGB[numMatrika][x + 2, y + 3]);
        cikCak.Add(matrikaRGB[numMatrika][x + 3, y + 2]);
        cikCak.Add(matrikaRGB[numMatrika][x + 4, y + 1]);
        cikCak.Add(matrikaRGB[numMatrika][x + 5, y]);
        cikCak.Add(matrikaRGB[numMatrika][x + 6, y]);
        cikCak.Add(matrikaRGB[numMatrika][x + 5, y + 1]);
        cikCak.Add(matrikaRGB[numMatrika][x + 4, y + 2]);
        cikCak.Add(matrikaRGB[numMatrika][x + 3, y + 3]);
        cikCak.Add(matrikaRGB[numMatrika][x + 2, y + 4]);
        cikCak.Add(matrikaRGB[numMatrika][x + 1, y + 5]);
        cikCak.Add(matrikaRGB[numMatrika][x, y + 6]);
        cikCak.Add(matrikaRGB[numMatrika][x, y + 7]);
        cikCak.Add(matrikaRGB[numMatrika][x + 1, y + 6]);
        cikCak.Add(matrikaRGB[numMatrika][x + 2, y + 5]);
        cikCak.Add(matrikaRGB[numMatrika][x + 3, y + 4]);
        cikCak.Add(matrikaRGB[numMatrika][x + 4, y + 3]);
        cikCak.Add(matrikaRGB[numMatrika][x + 5, y + 2]);
        cikCak.Add(matrikaRGB[numMatrika][x + 6, y + 1]);
        cikCak.Add(matrikaRGB[numMatrika][x + 7, y]);
        cikCak.Add(matrikaRGB[numMatrika][x + 7, y + 1]);
        cikCak.Add(matrikaRGB[numMatrika][x + 6, y + 2]);
        cikCak.Add(matrikaRGB[numMatrika][x + 5, y + 3]);
        cikCak.Add(matrikaRGB[numMatrika][x + 4, y + 4]);
        cikCak.Add(matrikaRGB[numMatrika][x + 3, y + 5]);
        cikCak.Add(matrikaRGB[numMatrika][x + 2, y + 6]);
        cikCak.Add(matrikaRGB[numMatrika][x + 1, y + 7]);
        cikCak.Add(matrikaRGB[numMatrika][x + 2, y + 7]);
        cikCak.Add(matrikaRGB[numMatrika][x + 3, y + 6]);
        cikCak.Add(matrikaRGB[numMatrika][x + 4, y + 5]);
        cikCak.Add(matrikaRGB[numMatrika][x + 5, y + 4]);
        cikCak.Add(matrikaRGB[numMatrika][x + 6, y + 3]);
        cikCak.Add(matrikaRGB[numMatrika][x + 7, y + 2]);
        cikCak.Add(matrikaRGB[numMatrika][x + 7, y + 3]);
        cikCak.Add(matrikaRGB[numMatrika][x + 6, y + 4]);
        cikCak.Add(matrikaRGB[numMatrika][x + 5, y + 5]);
        cikCak.Add(matrikaRGB[numMatrika][x + 4, y + 6]);
        cikCak.Add(matrikaRGB[numMatrika][x + 3, y + 7]);
        cikCak.Add(matrikaRGB[numMatrika][x + 4, y + 7]);
        cikCak.Add(matrikaRGB[numMatrika][x + 5, y + 6]);
        cikCak.Add(matrikaRGB[numMatrika][x + 6, y + 5]);
        cikCak.Add(matrikaRGB[numMatrika][x + 7, y + 4]);
        cikCak.Add(matrikaRGB[numMatrika][x + 7, y + 5]);
        cikCak.Add(matrikaRGB[numMatrika][x + 6, y + 6]);
        cikCak.Add(matrikaRGB[numMatrika][x + 5, y + 7]);
        cikCak.Add(matrikaRGB[numMatrika][x + 6, y + 7]);
        cikCak.Add(matrikaRGB[numMatrika][x + 7, y + 6]);
        cikCak.Add(matrikaRGB[numMatrika][x + 7, y + 7]);
    }

    private void CikCak() //algoritem zigzag za DCT (uporabljeno za prenos)
    {
        for (int iter = 0; iter < 3; iter++)
        {
            for (int numX = 0; numX < numVrstica; numX++)
            {
                for (int numY = 0; numY < numStolpec; numY++)
                {
                    cikcakanje(iter, numX * 8, numY * 8);
                }
            }
        }
    }

    /// <summary>
    /// Writes each nonzero value as 1, sign, 4-bit length, magnitude. Each run of zeros is written
    /// as 0 followed by a 6-bit count. Runs are cut at every 64-value block boundary.
    /// </summary>
    private void KodiranjeDo14()
    {
        for (int i = 0; i < cikCak.Count; i++)
        {
            // Starts a new code buffer for each value. After a zero run, nicle2bin's bits stay in
            // the buffer and go out together with the following value when dec2bin saves.
            kodirniNiz = new List<bool>();
            if (cikCak[i] != 0)
                dec2bin(cikCak[i]);
            else
            {
                numNicel = 1;
                // A zero run never crosses a 64-value block boundary, so each block's coding
                // starts fresh, and it stops at 63, the most the 6-bit count holds; a 64th zero is
                // then coded as the value 0.
                while (i + 1 != cikCak.Count && cikCak[i + 1] == 0 && (i + 1) % 64 != 0 && numNicel < 63)
                {
                    i++;
                    numNicel++;
                }
                nicle2bin(numNicel);
                // If the run ends inside the block, the next value is coded straight away.
                // At the block end the run alone is saved.
                if ((i + 1) % 64 != 0)
                {
                    i++;
                    dec2bin(cikCak[i]);
                }
                else //saj EOB
                    ShraniKodirniNiz();
            }
        }
    }

    /// <summary>
    /// Appends the buffered code word to the stream. It is the only step that moves kodirniNiz into
    /// datoteka.
    /// </summary>
    private void ShraniKodirniNiz()
    {
        for (int i = 0; i < kodirniNiz.Count; i++)
        {
            datoteka.Add(kodirniNiz[i]);
        }
    }

    /// <summary>
    /// Writes a 0 marker, then the count in big-endian binary, left-padded to 6 bits. For example,
    /// 6 becomes 0 000110. The padding only reaches 6 bits for counts up to 63, which KodiranjeDo14
    /// guarantees.
    /// </summary>
    private void nicle2bin(int stevilo)
    {
        kodirniNiz.Add(false);
        List<bool> niz = new List<bool>();
        do
        {
            niz.Add(Convert.ToBoolean(stevilo % 2));
            stevilo >>= 1;
        } while (stevilo > 0);
        while (niz.Count < 6)
        {
            niz.Add(false);
        }
        niz.Reverse();
        for (int i = 0; i < niz.Count; i++)
        {
            kodirniNiz.Add(niz[i]);
        }
    }

    /// <summary>
    /// For example, -5 becomes 1 (value), 1 (negative), 0011 (length 3), 101. A 0 passed here still
    /// yields one magnitude bit, so it is coded as 1 0 0001 0.
    /// </summary>
    private void dec2bin(int stevilo)
    {
        //pretvori decimalno v binarno
        bool negativen = false;
        if (stevilo < 0)
        {
            negativen = true;
            stevilo *= -1;
        }

        List<bool> niz = new List<bool>();
        do
        {
            niz.Add(Convert.ToBoolean(stevilo % 2));
            stevilo >>= 1;
        } while (stevilo > 0);
        niz.Reverse();

        // The magnitude bit count, written in 4 bits, lets bin2dec know how many bits to read
        // next.
        bool[] dolzina = vrniDolzino(niz.Count);


        kodirniNiz.Add(true);
        kodirniNiz.Add(negativen);

        for (int i = 0; i < 4; i++)
        {
            kodirniNiz.Add(dolzina[i]);
        }
        for (int i = 0; i < niz.Count; i++)
        {
            kodirniNiz.Add(niz[i]);
        }
        ShraniKodirniNiz();
    }

    /// <summary>
    /// Returns a length from 0 to 15 as 4 big-endian bits. For example, 3 becomes false, false,
    /// true, true.
    /// </summary>
    private bool[] vrniDolzino(int dolzina)
    {
        bool[] tabelaDolzine = new bool[4];
        switch (dolzina)
        {
            case 0: tabelaDolzine[0] = false; tabelaDolzine[1] = false; tabelaDolzine[2] = false; tabelaDolzine[3] = false; break;
            case 1: tabelaDolzine[0] = false; tabelaDolzine[1] = false; tabelaDolzine[2] = false; tabelaDolzine[3] = true; break;
            case 2: tabelaDolzine[0] = false; tabelaDolzine[1] = false; tabelaDolzine[2] = true; tabelaDolzine[3] = false; break;
            case 3: tabelaDolzine[0] = false; tabelaDolzine[1] = false; tabelaDolzine[2] = true; tabelaDolzine[3] = true; break;
            case 4: tabelaDolzine[0] = false; tabelaDolzine[1] = true; tabelaDolzine[2] = false; tabelaDolzine[3] = false; break;
            case 5: tabelaDolzine[0] = false; tabelaDolzine[1] = true; tabelaDolzine[2] = false; tabelaDolzine[3] = true; break;
            case 6: tabelaDolzine[0] = false; tabelaDolzine[1] = true; tabelaDolzine[2] = true; tabelaDolzine[3] = false; break;
            case 7: tabelaDolzine[0] = false; tabelaDolzine[1] = true; tabelaDolzine[2] = true; tabelaDolzine[3] = true; break;
            case 8: tabelaDolzine[0] = true; tabelaDolzine[1] = false; tabelaDolzine[2] = false; tabelaDolzine[3] = false; break;
            case 9: tabelaDolzine[0] = true; tabelaDolzine[1] = false; tabelaDolzine[2] = false; tabelaDolzine[3] = true; break;
            case 10: tabelaDolzine[0] = true; tabelaDolzine[1] = false; tabelaDolzine[2] = true; tabelaDolzine[3] = false; break;
            case 11: tabelaDolzine[0] = true; tabelaDolzine[1] = false; tabelaDolzine[2] = true; tabelaDolzine[3] = true; break;
            case 12: tabelaDolzine[0] = true; tabelaDolzine[1] = true; tabelaDolzine[2] = false; tabelaDolzine[3] = false; break;
            case 13: tabelaDolzine[0] = true; tabelaDolzine[1] = true; tabelaDolzine[2] = false; tabelaDolzine[3] = true; break;
            case 14: tabelaDolzine[0] = true; tabelaDolzine[1] = true; tabelaDolzine[2] = true; tabelaDolzine[3] = false; break;
            case 15: tabelaDolzine[0] = true; tabelaDolzine[1] = true; tabelaDolzine[2] = true; tabelaDolzine[3] = true; break;
        }
        return tabelaDolzine;
    }

    /// <summary>
    /// Rebuilds each pixel of each 8×8 block per channel from its 64 coefficients in matrikaRGB.
    /// </summary>
    private void AlgoritemIDCT() //Dekompresija - glavni algoritem IDCT
    {
        for (int iter = 0; iter < 3; iter++)
        {
            for (int numX = 0; numX < numVrstica; numX++)
            {
                for (int numY = 0; numY < numStolpec; numY++)
                {
                    for (int x = 0; x < 8; x++)
                    {
                        for (int y = 0; y < 8; y++)
                        {
                            matrikaIDCT[iter][x + numX * 8, y + numY * 8] = IDCT(x, y, numX, numY, matrikaRGB[iter]);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The three branches apply C(u)·C(v): 0.5 when both are zero, 1/√2 when exactly one is zero,
    /// and 1 otherwise. For a block holding only a DC of D, every pixel is D·0.5·0.25 + 128, so the
    /// DC of -224 gives -28 + 128 = 100.
    /// </summary>
    private int IDCT(int x, int y, int numX, int numY, int[,] matrika)
    {
        numX = numX * 8;
        numY = numY * 8;
        double sum = 0;
        for (int u = 0; u < 8; u++)
        {
            for (int v = 0; v < 8; v++)
            {
                if ((v == 0 && u != 0) || (v != 0 && u == 0))
                    sum += temp * matrika[u + numX, v + numY] * cos[x, v] * cos[y, u];
                else if (v != 0 && u != 0)
                    sum += matrika[u + numX, v + numY] * cos[x, v] * cos[y, u];
                else
                    sum += 0.5 * matrika[u + numX, v + numY] * cos[x, v] * cos[y, u];
            }
        }
        // Undoes the -128 shift and clamps to 0–255, so coefficient rounding can't produce
        // out-of-range colours.
        sum = Math.Round(sum * ulomek + 128);
        return (sum > 255) ? 255 : (sum < 0 ? 0 : (int)sum);
    }

    private void IzrisNoveSlike() //izris dekodirane slike znotraj njenih dimenzij
    {
        // The texture has slika's size, which OnGUI stretches over the screen. Padding from the
        // rounded-up blocks is skipped.
        textureDCT = new Texture2D(slika.width, slika.height);
        for (int u = 0; u < numVrstica * 8; u++)
        {
            for (int v = 0; v < numStolpec * 8; v++)
            {
                if (u < slika.width && v < slika.height)
                    textureDCT.SetPixel(u, v, new Color(matrikaIDCT[0][u, v] / 255f, matrikaIDCT[1][u, v] / 255f, matrikaIDCT[2][u, v] / 255f));
            }
        }
        // SetPixel only changes the CPU copy, and Apply uploads it so the texture draws with the
        // new pixels.
        textureDCT.Apply();
    }

    void Update()
    {
    }
    /// <summary>
    /// Runs on each GUI event. Until a file has been decoded, textureDCT is null and nothing is
    /// drawn.
    /// </summary>
    void OnGUI()
    {
        if (textureDCT != null) GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), textureDCT);
    }
}
