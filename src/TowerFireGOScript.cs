/*
 * Picks the nearest monster tagged TagMonster within range. Each frame it then advances the shot
 * counter i by HitrostIzstrelka and moves its one reusable projectile from the tower toward the
 * target by i/100. When i passes 100, it subtracts Moc from the monster's Health and restarts the
 * counter, so one shot takes about 100 / HitrostIzstrelka frames. The target is dropped when it
 * dies or is beyond range after a hit.
 */
using UnityEngine;

public class TowerFireGOScript : MonoBehaviour
{
    public float Moc;
    public float DelayIzstrelka;
    public float HitrostIzstrelka;
    float i;
    public GameObject Metek;
    GameObject mob;
    GameObject ZacasniMetek;
    bool tarca;
    public float domet;

    void Start()
    {
        // The projectile is created once, below the ground at y -10, and afterwards only
        // repositioned.
        ZacasniMetek = (GameObject)Instantiate(Metek, new Vector3(transform.position.x, -10, transform.position.z), Quaternion.identity);
    }

    GameObject poisciMonsterja() //najde blizjega monstra iz liste monstrov
    {
        GameObject[] seznam; //seznam monstrov
        seznam = GameObject.FindGameObjectsWithTag("TagMonster");
        GameObject najblizji = null;
        // Squared ground-plane distances are compared against domet, so domet works as a squared
        // range: a domet of 25 reaches 5 units.
        float min_razdalja = domet;
        Vector3 pozicija = transform.position;
        pozicija.y = 0;
        foreach (GameObject monster in seznam)
        {
            Vector3 pozicijaCilja = monster.transform.position;
            pozicijaCilja.y = 0;
            Vector3 direction = pozicijaCilja - pozicija;
            float trenutnaRazdalja = direction.sqrMagnitude;
            if (trenutnaRazdalja < min_razdalja)
            {
                najblizji = monster;
                min_razdalja = trenutnaRazdalja;
            }
        }
        if (najblizji != null)
        {
            // tarca is only set true here, so the firing branch runs only after a search found
            // something.
            tarca = true;
        }
        return najblizji;

    }
    
    void Update()
    {
        if (tarca && mob != null)
        {
            i += HitrostIzstrelka; 
            MonsterGOScript script = mob.GetComponent<MonsterGOScript>();
            //zvok igrice ob streljaju
            if ((i - HitrostIzstrelka < 2) && (!audio.isPlaying))
            {
                audio.PlayOneShot(audio.clip);
            }
            if (i > 100)
            {
                script.Health -= Moc;
                Vector3 pozicija = transform.position;
                pozicija.y = 0;
                Vector3 pozicijaCilja = mob.transform.position;
                pozicijaCilja.y = 0;
                if ((pozicijaCilja - pozicija).sqrMagnitude > domet)
                {
                    tarca = false;
                }
                i = 0.1f; //cooldown za streljanje
            }
            if (script.Health < 0)
            {
                tarca = false;
                mob = null;
            }
            else
            {
                // Moves i/100 of the way horizontally while the height falls from 2 to 0.8 at i =
                // 100.
                ZacasniMetek.transform.position = new Vector3(transform.position.x + (mob.transform.position.x - transform.position.x) / 100 * i, 2 - 0.012f * i, transform.position.z + (mob.transform.position.z - transform.position.z) / 100 * i);
            }
        }
        else
        {
            mob = poisciMonsterja();
            if (mob == null)
            {
                ZacasniMetek.transform.position = new Vector3(0, -10, 0);
            }
            // Every newly found target starts from a fresh shot.
            i = 0.1f;
        }
    }

}
