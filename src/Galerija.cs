/*
 * Decodes picture files ending in .DCT.bin from the app's persistent data folder and shows them
 * one at a time, stepping through them on touch. Each file has a 5-byte header with width, height
 * and a factor, followed by a bit stream of tokens. Branje unpacks the stream into datoteka, and
 * DekodiranjeDo14 turns the tokens into the flat cikCak sequence. ReCikCak lays that sequence out
 * as 8x8 coefficient blocks per color channel, AlgoritemIDCT turns the blocks into pixels, and
 * IzrisNoveSlike builds the texture that OnGUI draws. Most steps pass data through shared fields
 * rather than arguments, so NaslednjaSlika resets those fields and calls the steps in a fixed
 * order. The encode steps, BranjeSlike through AlgoritemFDCT, CikCak, KodiranjeDo14 and
 * Shranjevanje, must keep the same token format, zig-zag order and bit order as the decoder.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

//----------------------------------------------
// Moduli za delo z datotekami
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
//----------------------------------------------
public class Galerija : MonoBehaviour
{
    /// <summary>
    /// These images are drawn by OnGUI over the left and right thirds of the screen, where Update
    /// reacts to taps; they are not GUI buttons themselves.
    /// </summary>
    public Texture2D naprejButton;
    public Texture2D nazajButton;

    byte[] array;
    string path;

    byte[] buffer;

    /// <summary>
    /// Arms navigation. A tap in the middle third sets it, and a left or right tap steps one
    /// picture and clears it, so each step needs a middle tap first. It starts false, so the first
    /// step also needs one.
    /// </summary>
    bool en_dotik;

    Texture2D textureDCT;
    /// <summary>
    /// Position in filePaths of the picture shown. Update wraps it around at both ends.
    /// </summary>
    int index_slike;

    /// <summary>
    /// Scale used by both transform sums. Together with C(0)·C(0) = 0.5, it makes a flat block
    /// round-trip exactly (see IDCT).
    /// </summary>
    const double ulomek = 0.25;

    /// <summary>
    /// N + 1 is the block side of 8 used by FDCT and IDCT. AlgoritemFDCT also uses N in its
    /// frequency cut.
    /// </summary>
    const int N = 7, OVERFLOW = 2033;
    int screenHeight;
    int screenWidth;

    public Texture2D slika;
    public Texture2D kompresija;
    public int faktorStiskanja;
    public bool izbiraPostopka;

    /// <summary>
    /// Block counts along slika's width (numVrstica) and height (numStolpec), rounded up. Branje
    /// also uses them briefly to hold the raw header width and height.
    /// </summary>
    int numVrstica = 0;
    int numStolpec = 0;
    int numNicel = 0;
    /// <summary>
    /// tmpVelikost is the write position that DodajDolzino advances, so callers reset it first. seq
    /// is ReCikCak's read position in cikCak and must be 0 before a picture is decoded.
    /// </summary>
    int tmpVelikost = 0;
    int seq = 0;

    /// <summary>
    /// Level-shifted pixel values from BranjeSlike, one array per channel, sized to whole blocks.
    /// </summary>
    int[,] tmpRed;
    int[,] tmpGreen;
    int[,] tmpBlue;

    Color barva;

    string[] filePaths;

    /// <summary>
    /// cos[i, j] holds cos((2i+1)jπ/16) for pixel index i and frequency j. IzracunCosinus fills it.
    /// </summary>
    double[,] cos = new double[8, 8];

    /// <summary>
    /// matrikaRGB holds coefficient blocks per channel (red, green, blue), written by AlgoritemFDCT
    /// or ReCikCak. matrikaFDCT holds shifted pixels for the forward transform, and matrikaIDCT
    /// holds the rebuilt 0..255 pixels.
    /// </summary>
    List<int[,]> matrikaRGB = new List<int[,]>();
    List<int[,]> matrikaFDCT = new List<int[,]>();
    List<int[,]> matrikaIDCT = new List<int[,]>();
    /// <summary>
    /// Coefficients of all blocks in zig-zag order, 64 per block, channel after channel.
    /// </summary>
    List<int> cikCak = new List<int>();

    /// <summary>
    /// datoteka is the token bit stream after the header. kodirniNiz collects the current token
    /// while encoding.
    /// </summary>
    List<bool> datoteka = new List<bool>();
    List<bool> kodirniNiz = new List<bool>();

    bool Naprej = true;

    /// <summary>
    /// Path of the file being decoded. NaslednjaSlika sets it and Branje reads it.
    /// </summary>
    public string potDoDatoteke = string.Empty;

    /// <summary>
    /// 1/√2, the C(u)·C(v) weight that IDCT uses when exactly one frequency index is 0.
    /// </summary>
    double temp = 1 / Math.Sqrt(2);

    string besedilo = string.Empty;

    void Start()
    {    
        // Screen may not be read in field initializers, so the sizes are taken here.
        screenHeight = Screen.height;
        screenWidth = Screen.width;
        // Placeholder size. Branje resizes slika to each file's header size.
        slika = new Texture2D(screenWidth, screenHeight, TextureFormat.RGB24, false);
        
        // filePaths is set only here, so the list stays fixed for the life of this component.
        filePaths = Directory.GetFiles(Application.persistentDataPath + "/", "*.DCT.bin");

        if(filePaths.Length > 0){
            NaslednjaSlika();
        }
    }

    void NaslednjaSlika(){
         // index_slike must lie within filePaths. Both callers first check that the list is not
         // empty.
         potDoDatoteke = filePaths[index_slike];
            numVrstica = 0;
            numStolpec = 0;
            numNicel = 0;
            tmpVelikost = 0;
            seq = 0;
            // IzracunCosinus below refills cos with the same table for every picture.
            cos = new double[8, 8];
            matrikaRGB = new List<int[,]>();
            matrikaFDCT = new List<int[,]>();
            matrikaIDCT = new List<int[,]>();
            cikCak = new List<int>();
            datoteka = new List<bool>();
            kodirniNiz = new List<bool>();
            // Branje reads the file first, so slika has the size in its header. Block counts round
            // up. For example, a width of 1080 gives 135 blocks and a width of 1081 gives 136. The
            // last partial block is padded, and the padding is dropped when drawing.
            Branje();
            numVrstica = slika.width / 8;
            numStolpec = slika.height / 8;
            if (slika.width % 8 != 0)
            {
                numVrstica++;
            }
            if (slika.height % 8 != 0)
            {
                numStolpec++;
            }

            matrikaFDCT.Clear();
            matrikaRGB.Clear();
            matrikaIDCT.Clear();

            // The arrays cover whole blocks. For a width of 1081, each has 136 × 8 = 1088 entries
            // along the width.
            tmpRed = new int[numVrstica * 8, numStolpec * 8];
            tmpGreen = new int[numVrstica * 8, numStolpec * 8];
            tmpBlue = new int[numVrstica * 8, numStolpec * 8];

            matrikaRGB.Add(new int[numVrstica * 8, numStolpec * 8]);
            matrikaRGB.Add(new int[numVrstica * 8, numStolpec * 8]);
            matrikaRGB.Add(new int[numVrstica * 8, numStolpec * 8]);

            matrikaIDCT.Add(new int[numVrstica * 8, numStolpec * 8]);
            matrikaIDCT.Add(new int[numVrstica * 8, numStolpec * 8]);
            matrikaIDCT.Add(new int[numVrstica * 8, numStolpec * 8]);

            IzracunCosinus();


            // The steps must run in this order. Branje has filled datoteka, decoding turns it into
            // cikCak, ReCikCak places the coefficients into 8x8 blocks, and the IDCT turns those
            // blocks back into pixel values.
            DekodiranjeDo14();
            ReCikCak();
            AlgoritemIDCT();

            IzrisNoveSlike();
    }
    /// <summary>
    /// Walks the blocks in the same order as CikCak (channel, then width block, then height block),
    /// so the i-th 64 values of cikCak land in the i-th block. It reads 3 × numVrstica × numStolpec
    /// × 64 values.
    /// </summary>
    void ReCikCak()
    {
        for (int numMatrika = 0; numMatrika < 3; numMatrika++)
        {
            for (int i = 0; i < numVrstica; i++)
            {
                for (int j = 0; j < numStolpec; j++)
                {
                    odcikcakanje(numMatrika, i * 8, j * 8);
                }
            }
        }
    }
    /// <summary>
    /// Fills the 8x8 block at (x, y) from cikCak along anti-diagonals, starting at [0,0], and
    /// advances seq by 64. The order must match cikcakanje entry for entry, or coefficients land in
    /// the wrong place.
    /// </summary>
    void odcikcakanje(int numMatrika, int x, int y)
    {
        matrikaRGB[numMatrika][x + 0, y + 0] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 0, y + 1] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 1, y + 0] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 2, y + 0] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 1, y + 1] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 0, y + 2] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 0, y + 3] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 1, y + 2] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 2, y + 1] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 3, y + 0] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 4, y + 0] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 3, y + 1] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 2, y + 2] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 1, y + 3] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 0, y + 4] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 0, y + 5] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 1, y + 4] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 2, y + 3] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 3, y + 2] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 4, y + 1] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 5, y + 0] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 6, y + 0] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 5, y + 1] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 4, y + 2] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 3, y + 3] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 2, y + 4] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 1, y + 5] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 0, y + 6] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 0, y + 7] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 1, y + 6] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 2, y + 5] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 3, y + 4] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 4, y + 3] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 5, y + 2] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 6, y + 1] = cikCak[seq++];
        matrikaRGB[numMatrika][x + 7, y + 0] = cikCak[seq++];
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
    /// A 1 bit starts a value token (bin2dec) and a 0 bit starts a zero run (dodajNicle). Each
    /// helper returns the index of the last bit it used, and the loop's i++ moves past it. Padding
    /// bits in the last byte are 0, so they read as a run whose count comes out 0 and adds nothing.
    /// </summary>
    void DekodiranjeDo14()
    {
        cikCak.Clear();
        for (var i = 0; i < datoteka.Count; i++)
        {
            if (datoteka[i])
            {
                i = bin2dec(i);
            }
            else
            {
                i = dodajNicle(i);
            }
        }
    }
    /// <summary>
    /// Reads the 6-bit run length after the 0 bit, most significant bit first, and appends that
    /// many zeros. For example, 0 000101 appends 5 zeros. Near the end of the stream, fewer bits
    /// are read.
    /// </summary>
    int dodajNicle(int trenutniIndex)
    {
        List<bool> listaNicel = new List<bool>();
        for (int i = 0; i < 6; i++)
        {
            if (trenutniIndex + 1 < datoteka.Count)
            {
                listaNicel.Add(datoteka[++trenutniIndex]);
            }
        }
        numNicel = 0;
        for (int j = 0; j < listaNicel.Count; j++)
        {
            numNicel = numNicel << 1;
            numNicel += Convert.ToInt32(listaNicel[j]);
        }
        for (int i = 0; i < numNicel; i++)
        {
            cikCak.Add(0);
        }
        return trenutniIndex;
    }
    /// <summary>
    /// A value token after the 1 bit is a sign bit, a 4-bit length, then that many magnitude bits,
    /// all most significant first. For example, 1 1 0011 101 gives -5 and 1 0 0001 0 gives 0.
    /// </summary>
    int bin2dec(int trenutniIndex)
    {
        bool predznak = datoteka[++trenutniIndex];
        List<bool> tmp = new List<bool>();
        for (int i = 0; i < 4; i++)
        {
            if (trenutniIndex + 1 < datoteka.Count)
            {
                tmp.Add(datoteka[++trenutniIndex]);
            }
        }
        int size = 0;
        for (int i = 0; i < tmp.Count; i++)
        {
            size = size << 1;
            size += Convert.ToInt32(tmp[i]);
        }
        tmp.Clear();

        for (int i = 0; i < size; i++)
        {
            if (trenutniIndex + 1 < datoteka.Count)
            {
                tmp.Add(datoteka[++trenutniIndex]);
            }
        }
        int dec = 0;
        for (int i = 0; i < tmp.Count; i++)
        {
            dec = dec << 1;
            dec += Convert.ToInt32(tmp[i]);
        }
        if (predznak)
        {
            dec *= -1;
        }
        cikCak.Add(dec);
        return trenutniIndex;
    }

    /// <summary>
    /// Bytes 0-1 hold the width and bytes 2-3 the height, both high byte first, and byte 4 holds
    /// the factor. For example, 0x04 0x38 gives 1080. Every later byte is unpacked into datoteka
    /// lowest bit first, the order Shranjevanje packs bits in.
    /// </summary>
    void Branje()
    {
        byte[] rawBytes = File.ReadAllBytes(potDoDatoteke);

        numVrstica = 0;
        numStolpec = 0;
        for (int i = 0; i < 2; i++)
        {
            numVrstica += Convert.ToInt32(rawBytes[i]) << ((1 - i) * 8);
        }
        for (int i = 2; i < 4; i++)
        {
            numStolpec += Convert.ToInt32(rawBytes[i]) << ((3 - i) * 8);
        }
        faktorStiskanja = Convert.ToInt32(rawBytes[4]);
        // slika takes the width and height read above, so a file saved at another screen size or
        // orientation decodes on its own grid. The block grid comes from slika's size.
        slika.Resize(numVrstica, numStolpec);
        numVrstica = slika.width / 8;
        numStolpec = slika.height / 8;
        if (slika.width % 8 != 0)
        {
            numVrstica++;
        }
        if (slika.height % 8 != 0)
        {
            numStolpec++;
        }

        datoteka.Clear();
        bool[] tabela = new bool[8];
        for (int i = 5; i < rawBytes.Length; i++)
        {
            // DodajDolzino writes at tmpVelikost and leaves it at 8. So it is reset before the
            // call, and reset again before the 8 bits are copied out.
            tmpVelikost = 0;
            tabela = DodajDolzino(tabela, 8, rawBytes[i]);
            tmpVelikost = 0;
            do
            {
                datoteka.Add(tabela[tmpVelikost++]);
            } while (tmpVelikost < 8);
        }
    }
    /// <summary>
    /// Writes velikost bits of dolzina into poljeBit from index tmpVelikost on, lowest bit first,
    /// and moves tmpVelikost past them. For example, 6 with velikost 8 gives 0,1,1,0,0,0,0,0.
    /// </summary>
    bool[] DodajDolzino(bool[] poljeBit, int velikost, int dolzina)
    {
        for (int i = 0; i < velikost; i++)
        {
            poljeBit[tmpVelikost] = Convert.ToBoolean(dolzina % 2);
            dolzina = dolzina >> 1;
            tmpVelikost++;
        }
        return poljeBit;
    }
    /// <summary>
    /// Builds array in the layout Branje reads, from slika's size, faktorStiskanja and datoteka.
    /// After the 5-byte header it holds bits/8 bytes rounded up, so 20 bits take 3 bytes, and the
    /// high bits left over in the last byte stay 0.
    /// </summary>
    void Shranjevanje()
    {
        int tmp = (datoteka.Count / 8);
        if (datoteka.Count % 8 != 0)
        {
            tmp++;
        }
        array = new byte[tmp + 5];
        // (uint)(w << 16) >> 24 keeps bits 8-15 of the width and (w << 24) >> 24 keeps bits 0-7,
        // so sizes must fit in 16 bits. For example, 1080 = 0x0438 gives 0x04 then 0x38.
        array[0] = Convert.ToByte((uint)(slika.width << 16) >> 24);
        array[1] = Convert.ToByte((uint)(slika.width << 24) >> 24);
        array[2] = Convert.ToByte((uint)(slika.height << 16) >> 24);
        array[3] = Convert.ToByte((uint)(slika.height << 24) >> 24);
        array[4] = Convert.ToByte(faktorStiskanja);

        int bit = 0;
        int counter = 5;
        // Bit k of datoteka goes to bit k % 8 of byte 5 + k / 8. The loop index runs 4 ahead,
        // which i - 4 undoes.
        for (int i = 4; i < datoteka.Count + 4; i++)
        {
            if (datoteka[i - 4])
            {
                array[counter] |= (byte)(1 << bit);
            }
            bit++;
            if (bit == 8)
            {
                bit = 0;
                counter++;
            }
        }
    }
    /// <summary>
    /// Must run before AlgoritemFDCT or AlgoritemIDCT, both of which read cos.
    /// </summary>
    void IzracunCosinus()
    {
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                cos[i, j] = Math.Cos((2 * i + 1) * j * Math.PI / 16);
            }
        }
    }
    /// <summary>
    /// Stores each channel as value*255 - 128, so 1.0 gives 127 and 0 gives -128. Entries past
    /// slika's edge are 0, the shifted form of mid-grey 128. The loop runs over the screen size, so
    /// the tmp arrays must cover it. matrikaFDCT ends up holding these same arrays, not copies.
    /// </summary>
    void BranjeSlike()
    {
        for (int x = 0; x < screenWidth; x++)
        {
            for (int y = 0; y < screenHeight; y++)
            {
                if (x >= slika.width || y >= slika.height)
                {
                    tmpRed[x, y] = 0;
                    tmpGreen[x, y] = 0;
                    tmpBlue[x, y] = 0;
                    continue;
                }
                barva = slika.GetPixel(x, y);
                tmpRed[x, y] = Mathf.RoundToInt(barva.r * 255.0f - 128.0f);
                tmpGreen[x, y] = Mathf.RoundToInt(barva.g * 255.0f - 128.0f);
                tmpBlue[x, y] = Mathf.RoundToInt(barva.b * 255.0f - 128.0f);
            }
        }

        //param1 = dodaj prvo matriko v seznam
        matrikaFDCT.Add(tmpRed);
        //param2 = dodaj drugo matriko v seznam
        matrikaFDCT.Add(tmpGreen);
        //param3 = dodaj tretjo matriko v seznam
        matrikaFDCT.Add(tmpBlue);
    }
    /// <summary>
    /// Computes each channel's coefficients, block by block, into matrikaRGB. Entries with (7 - u)
    /// + (7 - v) &lt; faktorStiskanja are set to 0 without being computed. For example, a factor of
    /// 0 keeps all 64, and a factor of 3 zeroes every u + v of 12 or more, the 6 highest-frequency
    /// entries.
    /// </summary>
    void AlgoritemFDCT()
    {
        for (int numMatrika = 0; numMatrika < 3; numMatrika++)
        {
            for (int i = 0; i < numVrstica; i++)
            {
                for (int j = 0; j < numStolpec; j++)
                {
                    for (int u = 0; u < 8; u++)
                    {
                        for (int v = 0; v < 8; v++)
                        {
                            if ((N - u) + (N - v) < faktorStiskanja)
                            {
                                matrikaRGB[numMatrika][u + i * 8, v + j * 8] = 0;
                            }
                            else
                            {
                                matrikaRGB[numMatrika][u + i * 8, v + j * 8] = FDCT(u, v, i, j, matrikaFDCT[numMatrika]);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sums over the 8x8 block at block position (numX, numY), pairing pixel axis x with frequency
    /// v and y with u. It then scales by 0.25·C(u)·C(v) and truncates toward zero. For example, a
    /// flat block of shifted value c gives 64c · 0.25 · 0.5 = 8c at u = v = 0 and 0 elsewhere.
    /// </summary>
    int FDCT(int u, int v, int numX, int numY, int[,] barva)
    {
        numY *= N + 1;
        numX *= N + 1;

        double suma = 0;//ultimate suma
        for (int x = 0; x < N + 1; x++)
        {
            for (int y = 0; y < N + 1; y++)
            {
                suma += barva[x + numX, y + numY] * cos[y, u] * cos[x, v];
            }
        }
        return (int)(suma * ulomek * C(u)* C(v));
    }

    /// <summary>
    /// Gives 1 for positive indices and 1/√2, the same value as temp, for index 0.
    /// </summary>
    double C(int vrednost)
    {
        if (vrednost > 0)
        {
            return 1;
        }
        return 1 / Math.Sqrt(2);
    }
    /// <summary>
    /// Appends block (x, y) of a channel to cikCak, low frequencies first, so the zeroed
    /// high-frequency tail becomes long zero runs. odcikcakanje must list the same 64 positions in
    /// the same order.
    /// </summary>
    void cikcakanje(int numMatrika, int x, int y)
    {
        cikCak.Add(matrikaRGB[numMatrika][x + 0, y + 0]);
        cikCak.Add(matrikaRGB[numMatrika][x + 0, y + 1]);
        cikCak.Add(matrikaRGB[numMatrika][x + 1, y + 0]);
        cikCak.Add(matrikaRGB[numMatrika][x + 2, y + 0]);
        cikCak.Add(matrikaRGB[numMatrika][x + 1, y + 1]);
        cikCak.Add(matrikaRGB[numMatrika][x + 0, y + 2]);
        cikCak.Add(matrikaRGB[numMatrika][x + 0, y + 3]);
        cikCak.Add(matrikaRGB[numMatrika][x + 1, y + 2]);
        cikCak.Add(matrikaRGB[numMatrika][x + 2, y + 1]);
        cikCak.Add(matrikaRGB[numMatrika][x + 3, y + 0]);
        cikCak.Add(matrikaRGB[numMatrika][x + 4, y + 0]);
        cikCak.Add(matrikaRGB[numMatrika][x + 3, y + 1]);
        cikCak.Add(matrikaRGB[numMatrika][x + 2, y + 2]);
        cikCak.Add(matrikaRGB[numMatrika][x + 1, y + 3]);
        cikCak.Add(matrikaRGB[numMatrika][x + 0, y + 4]);
        cikCak.Add(matrikaRGB[numMatrika][x + 0, y + 5]);
        cikCak.Add(matrikaRGB[numMatrika][x + 1, y + 4]);
        cikCak.Add(matrikaRGB[numMatrika][x + 2, y + 3]);
        cikCak.Add(matrikaRGB[numMatrika][x + 3, y + 2]);
        cikCak.Add(matrikaRGB[numMatrika][x + 4, y + 1]);
        cikCak.Add(matrikaRGB[numMatrika][x + 5, y + 0]);
        cikCak.Add(matrikaRGB[numMatrika][x + 6, y + 0]);
        cikCak.Add(matrikaRGB[numMatrika][x + 5, y + 1]);
        cikCak.Add(matrikaRGB[numMatrika][x + 4, y + 2]);
        cikCak.Add(matrikaRGB[numMatrika][x + 3, y + 3]);
        cikCak.Add(matrikaRGB[numMatrika][x + 2, y + 4]);
        cikCak.Add(matrikaRGB[numMatrika][x + 1, y + 5]);
        cikCak.Add(matrikaRGB[numMatrika][x + 0, y + 6]);
        cikCak.Add(matrikaRGB[numMatrika][x + 0, y + 7]);
        cikCak.Add(matrikaRGB[numMatrika][x + 1, y + 6]);
        cikCak.Add(matrikaRGB[numMatrika][x + 2, y + 5]);
        cikCak.Add(matrikaRGB[numMatrika][x + 3, y + 4]);
        cikCak.Add(matrikaRGB[numMatrika][x + 4, y + 3]);
        cikCak.Add(matrikaRGB[numMatrika][x + 5, y + 2]);
        cikCak.Add(matrikaRGB[numMatrika][x + 6, y + 1]);
        cikCak.Add(matrikaRGB[numMatrika][x + 7, y + 0]);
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
    /// <summary>
    /// Flattens the blocks in the order ReCikCak reads them back: channel, then width block, then
    /// height block. It only appends, so cikCak must be empty beforehand.
    /// </summary>
    void CikCak()
    {
        for (int numMatrika = 0; numMatrika < 3; numMatrika++)
        {
            for (int i = 0; i < numVrstica; i++)
            {
                for (int j = 0; j < numStolpec; j++)
                {
                    cikcakanje(numMatrika, i * 8, j * 8);
                }
            }
        }
    }
    /// <summary>
    /// Encodes cikCak into datoteka. A zero run never crosses a 64-value block boundary, so every
    /// block starts with a fresh token, and it stops at 63, so a 64th zero is coded as the value 0.
    /// </summary>
    void KodiranjeDo14()
    {
        for (var i = 0; i < cikCak.Count; i++)
        {
            // Each pass writes one token, or two when a zero run is followed by a value. Starting
            // kodirniNiz anew keeps bits from carrying over.
            kodirniNiz = new List<bool>();

            if (cikCak[i] == 0)
            {//izracunaj koliko nicel
                numNicel = 1;
                // The run stops at a non-zero value, at 63, or at a block's last entry, where (i +
                // 1) % 64 == 0. For example, a block whose last 10 entries are 0 gives one run
                // token of 10, written alone by the else branch below.
                while (((i + 1) < cikCak.Count) && cikCak[i + 1] == 0 && (i + 1) % 64 != 0 && numNicel < 63)
                {
                    numNicel++;
                    i++;
                }

                nicle2bin(numNicel);

                // If the run stopped before the block ended, the next value is written
                // straight after it. If the run reached the block end, the run alone is written
                // out.
                if ((i + 1) % 64 != 0)
                {
                    i++;
                    dec2bin(cikCak[i]);
                }
                else
                {
                    ShraniKodirniNiz();
                }
            }
            else
            {
                dec2bin(cikCak[i]);
            }
        }
    }
    void ShraniKodirniNiz()
    {
        for (int i = 0; i < kodirniNiz.Count; i++)
        {
            datoteka.Add(kodirniNiz[i]);
        }
    }
    /// <summary>
    /// Adds a 0 bit, then stevilo as 6 bits most significant first, to kodirniNiz without writing
    /// it out; the caller's next dec2bin or ShraniKodirniNiz writes it. For example, 5 gives 0
    /// 000101. KodiranjeDo14 keeps counts within 1..63.
    /// </summary>
    void nicle2bin(int stevilo)
    {
        kodirniNiz.Add(false);
        List<bool> tabela = new List<bool>();
        do
        {
            tabela.Add(Convert.ToBoolean(stevilo % 2));
            stevilo = stevilo >> 1;
        } while (stevilo > 0);
        while (tabela.Count < 6)
        {
            tabela.Add(false);
        }
        tabela.Reverse();
        for (int i = 0; i < tabela.Count; i++)
        {
            kodirniNiz.Add(tabela[i]);
        }
    }
    /// <summary>
    /// Writes a value token and flushes kodirniNiz, including any run token nicle2bin placed before
    /// it. The magnitude is written in binary with no leading zeros, and 0 still takes one digit.
    /// For example, -5 gives 1 1 0011 101 and 0 gives 1 0 0001 0.
    /// </summary>
    void dec2bin(int stevilo)
    {
        bool predznak = false;
        if (stevilo < 0)
        {
            predznak = true;
            stevilo *= -1;
        }
        List<bool> tabela = new List<bool>();
        do
        {
            tabela.Add(Convert.ToBoolean(stevilo % 2));
            stevilo = stevilo >> 1;
        } while (stevilo > 0);
        tabela.Reverse();

        bool[] velikost = vrniDolzino(tabela.Count);

        kodirniNiz.Add(true);
        kodirniNiz.Add(predznak);
        for (int i = 0; i < 4; i++)
        {
            kodirniNiz.Add(velikost[i]);
        }
        for (int i = 0; i < tabela.Count; i++)
        {
            kodirniNiz.Add(tabela[i]);
        }
        ShraniKodirniNiz();
    }
    /// <summary>
    /// Returns dolzina as 4 bits, most significant first, for 0 to 15. Any other length leaves all
    /// four false.
    /// </summary>
    bool[] vrniDolzino(int dolzina)
    {
        bool[] velikost = new bool[4];
        switch (dolzina)
        {
            case 0:

                velikost[0] = false;
                velikost[1] = false;
                velikost[2] = false;
                velikost[3] = false;
                break;
            case 1:

                velikost[0] = false;
                velikost[1] = false;
                velikost[2] = false;
                velikost[3] = true;
                break;
            case 2:

                velikost[0] = false;
                velikost[1] = false;
                velikost[2] = true;
                velikost[3] = false;
                break;
            case 3:

                velikost[0] = false;
                velikost[1] = false;
                velikost[2] = true;
                velikost[3] = true;
                break;
            case 4:
                velikost[0] = false;
                velikost[1] = true;
                velikost[2] = false;
                velikost[3] = false;
                break;
            case 5:
                velikost[0] = false;
                velikost[1] = true;
                velikost[2] = false;
                velikost[3] = true;


                break;
            case 6:

                velikost[0] = false;
                velikost[1] = true;
                velikost[2] = true;
                velikost[3] = false;
                break;
            case 7:

                velikost[0] = false;
                velikost[1] = true;
                velikost[2] = true;
                velikost[3] = true;
                break;
            case 8:

                velikost[0] = true;
                velikost[1] = false;
                velikost[2] = false;
                velikost[3] = false;
                break;
            case 9:

                velikost[0] = true;
                velikost[1] = false;
                velikost[2] = false;
                velikost[3] = true;
                break;
            case 10:

                velikost[0] = true;
                velikost[1] = false;
                velikost[2] = true;
                velikost[3] = false;
                break;
            case 11:

                velikost[0] = true;
                velikost[1] = false;
                velikost[2] = true;
                velikost[3] = true;
                break;
            case 12:
                velikost[0] = true;
                velikost[1] = true;
                velikost[2] = false;
                velikost[3] = false;

                break;
            case 13:

                velikost[0] = true;
                velikost[1] = true;
                velikost[2] = false;
                velikost[3] = true;
                break;
            case 14:

                velikost[0] = true;
                velikost[1] = true;
                velikost[2] = true;
                velikost[3] = false;
                break;
            case 15:

                velikost[0] = true;
                velikost[1] = true;
                velikost[2] = true;
                velikost[3] = true;
                break;
        }
        return velikost;
    }
    /// <summary>
    /// Rebuilds every pixel of every block from matrikaRGB into matrikaIDCT. Each pixel is one
    /// 64-term IDCT call, so each block of each channel costs 4096 terms.
    /// </summary>
    void AlgoritemIDCT()
    {
        //param1 = st ponovitev za koliko matrik je bila FDCT uporabljena
        for (int numMatrika = 0; numMatrika < 3; numMatrika++)
        {
            //param1 = st ponovitev po vrsticah v matriki za FDCT
            for (int i = 0; i < numVrstica; i++)
            {
                //param1 = st ponovitev po stolpcih v matriki za FDCT
                for (int j = 0; j < numStolpec; j++)
                {
                    for (int x = 0; x < 8; x++)
                    {
                        for (int y = 0; y < 8; y++)
                        {
                            matrikaIDCT[numMatrika][x + i * 8, y + j * 8] = IDCT(x, y, i, j, matrikaRGB[numMatrika]);
                        }
                    }

                }
            }
        }
    }
    /// <summary>
    /// Weights each coefficient by C(u)·C(v): 0.5 when both indices are 0, temp when exactly one
    /// is, and 1 otherwise. The axis pairing is the same as in FDCT. It then scales by 0.25, adds
    /// back the 128 shift, rounds and clamps to 0..255. For example, a block holding only 8c at
    /// [0,0] gives 0.5 · 8c · 0.25 + 128 = c + 128 everywhere, undoing FDCT.
    /// </summary>
    int IDCT(int x, int y, int numX, int numY, int[,] matrika)
    {
        numX = numX * (N + 1);
        numY = numY * (N + 1);

        double suma = 0;
        for (int u = 0; u < N + 1; u++)
        {
            for (int v = 0; v < N + 1; v++)
            {
                if (v == 0 && u != 0 || v != 0 && u == 0)
                {
                    suma += temp * matrika[u + numX, v + numY] * cos[x, v] * cos[y, u];
                }
                else if (v != 0 && u != 0)
                {
                    suma += matrika[u + numX, v + numY] * cos[x, v] * cos[y, u];
                }
                else
                {
                    suma += 0.5 * matrika[u + numX, v + numY] * cos[x, v] * cos[y, u];
                }
            }
        }
        suma = Math.Round(suma * ulomek + 128);
        // Zeroed or truncated coefficients can push a sum outside 0..255, so it is clamped.
        return suma > 0xFF ? 0xFF : suma < 0x00 ? 0x00 : (int)suma;
    }
    /// <summary>
    /// Pixels in the padding blocks beyond slika's size are skipped. The texture has slika's size,
    /// and OnGUI stretches it over the screen. The previous picture's texture is destroyed.
    /// </summary>
    void IzrisNoveSlike()
    {
        if (textureDCT != null)
        {
            Destroy(textureDCT);
        }
        textureDCT = new Texture2D(slika.width, slika.height);
        for (int x = 0; x < numVrstica * 8; x++)
        {
            for (int y = 0; y < numStolpec * 8; y++)
            {
                if (x < slika.width && y < slika.height)
                {
                    // Color takes 0..1 per channel, so the 0..255 values are divided by 255.
                    textureDCT.SetPixel(x, y, new Color((float)matrikaIDCT[0][x, y] / 255, (float)matrikaIDCT[1][x, y] / 255, (float)matrikaIDCT[2][x, y] / 255));
                }
            }
        }
        // Apply uploads the pixels set above; until it runs, the texture does not show them.
        textureDCT.Apply();
    }

    /// <summary>
    /// Only the first touch counts. Left goes back and right goes forward, each wrapping around the
    /// list. The new picture is decoded inside this call.
    /// </summary>
    private void Update()
    {
        Vector2 position = new Vector2(0f, 0f);
        bool IsTouched = false;

        if (Input.touchCount > 0)
        {
            position = Input.GetTouch(0).position;
            IsTouched = true;
        }

        // Integer division. On a 1080-wide screen each third is 360 pixels, so right starts at
        // 720.
        Rect left = new Rect(0, 0, Screen.width / 3, Screen.height);
        Rect middle = new Rect(Screen.width / 3, 0, Screen.width / 3, Screen.height);
        Rect right = new Rect(Screen.width * 2 / 3, 0, Screen.width / 3, Screen.height);

        if (IsTouched)
        {
            if (left.Contains(position) && en_dotik)
            {
                en_dotik = false;
                if(index_slike>0){
                    index_slike--;
                }else{
                    index_slike = filePaths.Length-1;
                }
                if(filePaths.Length > 0){
                    NaslednjaSlika();
                }
            }
            if (right.Contains(position) && en_dotik)
            {
                en_dotik = false;
                //desno
                if(index_slike<filePaths.Length-1){
                    index_slike++;
                }else{
                    index_slike=0;
                }
                if(filePaths.Length > 0){
                    NaslednjaSlika();
                }
            }
            if (middle.Contains(position))
            {
                en_dotik = true;
                //srednji
            }          
        }
    }

    /// <summary>
    /// Stretches the decoded picture over the whole screen. Until a picture exists, a box with a
    /// waiting text fills the left half. The X button loads the scene named menuScene.
    /// </summary>
    void OnGUI()
    {
        if (textureDCT != null)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), textureDCT);
        }
        else
        {
            GUI.Box(new Rect(0, 0, Screen.width * 0.5f, Screen.height), "Pocakajte trenutek");
        }
        if (GUI.Button(new Rect(Screen.width * 0.90f, 0, Screen.width * 0.1f, Screen.height * 0.06f), "X"))
        {
            Application.LoadLevel("menuScene");
        }
        // Heights come from Screen.width, so the images keep their shape whatever the screen
        // height.
        Rect NapredButton = new Rect(Screen.width * 0.72f, Screen.height * 0.9f, Screen.width * 0.18f, Screen.width * 0.08f);

        GUI.DrawTexture(NapredButton, naprejButton);

        Rect NazajButton = new Rect(Screen.width * 0.1f, Screen.height * 0.9f, Screen.width * 0.18f, Screen.width * 0.08f);

        GUI.DrawTexture(NazajButton, nazajButton);
    }
}
