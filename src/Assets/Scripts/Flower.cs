/*
 * Growing flower tied to a TreeController. Once a second it advances an age counter: it widens
 * over the first 50 ticks, holds full size until tick 150, then shrinks and is destroyed after
 * tick 200. The tree's first loot ingredient yields 2 only at full size. If the tree is gone, the
 * flower applies gethealthcur to all five player stats and destroys itself.
 */
using UnityEngine;

public class Flower : MonoBehaviour {

    public TreeController treec;
    public float tlife;
    public float gethealthmax;
    public float gethealthcur;
    public int ilife;
    void Awake()
    {
        tlife = 0f;
        ilife = 0;
        transform.localScale = new Vector3(0f, 1f, 1f);
    }
        // Update is called once per frame
        void Update () {

        tlife += Time.deltaTime;
        // One tick per elapsed second, so the full life is about 200 seconds.
        if(tlife > 1f)
        {
            tlife = 0f;
            ilife++;

            if (treec == null)
            {
                GameObject.Find("GameController").GetComponent<GameController>().playerData.ChangeStats(gethealthcur,gethealthcur,gethealthcur,gethealthcur,gethealthcur);

                Destroy(gameObject);
                return;
            }


            if(ilife < 50)
            {
                treec.loot.ingredients[0].count = 1;
                transform.localScale = new Vector3(ilife / 50f, 1f, 1f);
            }else if (ilife > 150)
            {
                treec.loot.ingredients[0].count = 1;
                // At tick 175, the width is 1 - 25/50 = 0.5.
                transform.localScale = new Vector3(1f - (ilife-150) / 50f, 1f, 1f);
            }
            else
            {
                treec.loot.ingredients[0].count = 2;
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
            // Height and depth follow width: a width of 0.5 gives 0.75 on both, so the flower
            // never drops below half size on those axes.
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.x * 0.5f + 0.5f, transform.localScale.x * 0.5f + 0.5f);
            // Truncated to a whole number: a width of 0.5 with gethealthmax at 30 gives 15.
            gethealthcur = (int)(transform.localScale.x * gethealthmax);
            if (ilife > 200)
            {
                Destroy(gameObject);
                
            }
        }
        
    }
}
