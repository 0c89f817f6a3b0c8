/*
 * Spawns a catalogue of Loot objects at Start: seven passes, one per entry of lvl and namegen,
 * each instantiating obj once per sprite in spr. Count serves as each item's id and also feeds its
 * stat bonuses and cost, so later items come out stronger, while g counts items so that evry10,
 * the item level, rises after every ten.
 */
using UnityEngine;
using System.Collections.Generic;
using Lexic;

public class Generation : MonoBehaviour {
    public List<Sprite> spr;
    public List<string> namelist;
    public NameGenerator[] namegen;

    public GameObject obj;
    public int Count;
    public string base_name;
    public int evry10;
    public int g;

    public int mutltiplication;

    public invo.rare[] lvl;

    public int base_agi;
    public int base_def;
    public int base_str;
    public int bonus_agi;
    public int bonus_def;
    public int bonus_str;

    public bool boost_agi;
    public bool boost_str;
    public bool boost_def;

    // Use this for initialization
    void Start () {
        // j indexes lvl and namegen, so each needs at least seven entries.
        for (int j = 0; j < 7; j++)
        {
            for (int i = 0; i < spr.Count; i++)
            {
                GameObject thisobj;
                Loot temp_item;
                thisobj = Instantiate(obj);
                temp_item = thisobj.GetComponent<Loot>();

                if(boost_agi==true)
                bonus_agi = Count + (int)(Random.Range(Count*0.5f, Count));
                if (boost_def == true)
                    bonus_def = Count + (int)(Random.Range(Count * 0.5f, Count));
                if (boost_str == true)
                    bonus_str = Count + (int)(Random.Range(Count * 0.5f, Count));

                temp_item.atk = base_agi + (bonus_agi);
                temp_item.def = base_def + (bonus_def);
                temp_item.mtk = base_str + (bonus_str);

                temp_item.id = Count;
                
                // Values 91 to 99 pass, a 9% chance per stat; a hit adds 30% truncated plus j, so
                // atk 20 at j 2 becomes 28.
                bool lucky = Random.Range(0, 100) > 90;
                if (lucky)
                {
                    temp_item.atk += ((int)(temp_item.atk * 0.3f) + (int)(j + 0.3f));

                }
                lucky = Random.Range(0, 100) > 90;
                if (lucky)
                {
                    temp_item.def += ((int)(temp_item.def * 0.3f) + (int)(j + 0.3f));

                }
                lucky = Random.Range(0, 100) > 90;
                if (lucky)
                {
                    temp_item.mtk += ((int)(temp_item.mtk * 0.3f) + (int)(j + 0.3f));
                }
                temp_item.ilvl = evry10;
                temp_item.rare = lvl[j];

 
                // The value is 42..56, since the upper bound is excluded.
                int multiplier = Random.Range(42,57);


                // Cost and sell use only the agi-side stats without the lucky bonus; with base 5,
                // bonus 15, Count 10, multiplier 50 and j 2, cost is 30 times 50 plus 2, which is
                // 1502.
                temp_item.cost = ((base_agi + bonus_agi) + (int)(Count + 0.3f)) * multiplier + (int)(j+0.6f);
                temp_item.sell = (int)(((base_agi + bonus_agi) + (int)(((i + 1) / 2) * 0.3f)) * multiplier * 0.9f);
                temp_item.icon = spr[i];
                string thisname = namegen[j].GetNextRandomName();
                // Setting the component's name renames the GameObject, which the next line
                // overwrites, so only rname keeps the bare generated name.
                temp_item.name = thisname;
                temp_item.rname = thisname;
                thisobj.name = Count.ToString()+ base_name + thisname;
                Count++;
                g++;
                if (g>=10)
                {
                    g = 0;
                    evry10++;
                }

            }
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
