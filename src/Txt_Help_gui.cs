/*
 * Rewrites a Text component every frame according to doo. It reads money, item names and levels
 * from GameManager, prices for the current page from Menu, score, combo and info from easy, or the
 * system clock. str serves as a prefix, or as the whole text in basic mode. Once easy.me reports
 * the run finished, the object is shown or hidden according to active_at_end. Some modes, such as
 * nothing and best_score, have no branch and leave the text unchanged.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Txt_Help_gui : MonoBehaviour
{
    public enum Do 
    {
        basic,
        Money,
        best_score,
        cost_car,
        cost_perso,
        cost_weapon,
        score,
        life,
        info,
        combo,
        time,
        name_perso,
        name_car,
        name_weapon,
        level_perso,
        level_car,
        level_weapon,
        ilvl,
        nothing
    };

    public Do doo;

    public Text txt;

    public string str;

    public bool active_at_end;
    public int iam;

    // Use this for initialization
    void Start()
    {
        txt = GetComponent<Text>();
        // The shared font is applied only when GameManager provides one. Otherwise the component
        // keeps its own font.
        if(GameManager.me.police != null)
        {
            txt.font = GameManager.me.police;
        }
        
    }

    /// <summary>
    /// Clears the shared message that Do.info labels display.
    /// </summary>
    public void after()
    {
        easy.me.info = string.Empty;
    }

    // Update is called once per frame
    void Update()
    {

        // Only this finish check tests easy.me for null. The score, combo and info modes below
        // read easy.me directly, so they need it to exist.
        if(easy.me != null)
        if(easy.me.isfinish)
        {
            gameObject.SetActive(active_at_end);

        }

        if (doo == Do.Money)
        {
            txt.text =  str + GameManager.me.money.ToString();


        }else if (doo == Do.cost_car)
        {

            // The price is Cost times the page index: Cost 100 on page 3 shows str followed by
            // "300". Page 0 shows a price of 0. The text is blanked once the item on that page is
            // owned.
            if(!GameManager.me.car[Menu.me.page].igot)
            {
                txt.text = str + Menu.me.Cost*Menu.me.page ;

            }
            else
            {
                txt.text =string.Empty ;

            }
            

        }
        else if (doo == Do.cost_perso)
        {
            if (!GameManager.me.perso[Menu.me.page].igot)
            {
                txt.text = str + Menu.me.Cost * Menu.me.page;

            }
            else
            {
                txt.text = string.Empty;

            }

        }

        else if (doo == Do.cost_weapon)
        {

            if (!GameManager.me.weapon[Menu.me.page].igot)
            {
                txt.text = str + Menu.me.Cost * Menu.me.page;

            }
            else
            {
                txt.text = string.Empty;

            }

        }else if (doo == Do.basic)
        {
            txt.text = str;


        }
        else if (doo == Do.score)
        {

            // A score of zero shows nothing rather than "0". The combo mode follows the same rule.
            if (easy.me.score != 0)
            {
                txt.text = easy.me.score.ToString();
            }
            else
            {
                txt.text = string.Empty;
            }

        }else if (doo == Do.combo)
        {

            if (easy.me.combo != 0)
            {
                txt.text =  str + easy.me.combo.ToString();
            }
            else
            {
                txt.text = string.Empty;
            }
        }
            else if (doo == Do.info)
        {
            txt.text = easy.me.info;

        }
        else if (doo == Do.time)
        {
            // Minutes are zero-padded but hours are not, so 9:05 appears as "9:05".
            txt.text = System.DateTime.Now.Hour.ToString() + ":" + System.DateTime.Now.Minute.ToString("00");

        }
        else if (doo == Do.name_perso)
        {
            // The name and level modes index by iam, not by the menu page.
            txt.text =  str + GameManager.me.perso[iam].name;

        }
        else if (doo == Do.name_car)
        {
            txt.text = str + GameManager.me.car[iam].name;

        }
        else if (doo == Do.name_weapon)
        {
            txt.text =  str + GameManager.me.weapon[iam].name;

        }
        else if (doo == Do.level_perso)
        {
            txt.text = str + GameManager.me.perso[iam].level.ToString() ;

        }
        else if (doo == Do.ilvl)
        {
            txt.text =  str + GameManager.me.ilvl.ToString();

        }

    }
}
