/*
 * Holds dragged Item cards: entering with a drag points the item's placeholder here unless the
 * zone already has maxcount items, leaving points it back, and a drop makes this zone the item's
 * drop zone and return parent. igot is rebuilt from child Items at Start, in refresh and before
 * each capacity check. Each frame a Fixsize zone resizes to its child count, and a zone of type
 * stuff sums its items' stats into invo.me. With ExecuteInEditMode, Update also runs in the
 * editor.
 */
using UnityEngine;
using UnityEngine.UI;    
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System.Linq;

[ExecuteInEditMode]
public class DropZone : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler {

    public List<Item> igot;
    public int maxcount;
    public int count;
    public bool shop;
    public bool Fixsize;
    public bool icon_only;
    public invo.imake typ;
    public bool candrag;
    public bool result_craft;
    public bool can_replace;

    // Use this for initialization
    public void Start () {
        igot = this.gameObject.GetComponentsInChildren<Item>().ToList();
        
    }

    public void cancel_craft() {
    }

    public void refresh()
    {

        igot = this.gameObject.GetComponentsInChildren<Item>().ToList();
        if (typ == invo.imake.craft)
        {
        }
    }
    
    // Update is called once per frame
    public void Update () {

        if (Fixsize == true)
        {
            // childCount includes any placeholder sitting here, so the zone widens one slot while
            // a card hovers: three cards plus a placeholder give 528.
            count = this.gameObject.transform.childCount;

            this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(132 * count, this.gameObject.GetComponent<RectTransform>().sizeDelta.y);
        }

        // The equipment zone rereads its cards and rebuilds the totals from zero every frame.
        if (typ == invo.imake.stuff)
        {
            refresh();
            invo.me.atk = 0;
            invo.me.def = 0;
            invo.me.mtk = 0;
            foreach (Item item in igot)
            {
                if (item != null)
                {
                    invo.me.atk += item.loot.atk;
                    invo.me.def += item.loot.def;
                    invo.me.mtk += item.loot.mtk;
                }
            }
            invo.me.Info("Atk: " + invo.me.atk.ToString() + "     Def: " + invo.me.def.ToString() + "     Pow: " + invo.me.mtk.ToString());
        }

        if (typ == invo.imake.craft)
        {
            

        }

    }


    public void OnPointerEnter(PointerEventData eventData)
    {
		if(eventData.pointerDrag == null)
			return;
        igot = this.gameObject.GetComponentsInChildren<Item>().ToList();
        // A full zone leaves placeholderParent alone, so the placeholder stays where it is; a
        // maxcount of zero rejects every entry.
        if (igot.Count >= maxcount)
        {
            return ;
        }
        Item d = eventData.pointerDrag.GetComponent<Item>();
		if(d != null) {
		d.placeholderParent = this.transform;
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		if(eventData.pointerDrag == null)
			return;
		
			Item d = eventData.pointerDrag.GetComponent<Item>();
		
			
		
		// Resets only while this zone is still the target, so leaving here does not undo a target
		// another zone has since set.
		if(d != null && d.placeholderParent==this.transform) {
			
		d.placeholderParent = d.parentToReturnTo;
		}			
		
	}

	public void OnDrop(PointerEventData eventData)
	{
        Debug.Log(eventData.pointerDrag.name + " was dropped on " + gameObject.name);
        Item d = eventData.pointerDrag.GetComponent<Item>();
        // A null placeholder means OnBeginDrag returned early, for instance for a shop card the
        // player cannot afford, so the drop is ignored.
        if (d != null && d.placeholder == null)
        {
            return;
        }

        igot = this.gameObject.GetComponentsInChildren<Item>().ToList();
        if (igot.Count >= maxcount)
        {
            return ;
        }


            if (eventData.pointerDrag.GetComponent<Item>() != null) {
			    // drop is set before check_change, which compares it with lastdrop to tell a buy
			    // from a sale.
			    eventData.pointerDrag.GetComponent<Item>().drop = this;
                eventData.pointerDrag.GetComponent<Item>().check_change();
            }
			
            if (d != null)
            {
                d.parentToReturnTo = this.transform;
            }

            Debug.Log("after drop");
        
	}



}
