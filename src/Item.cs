/*
 * Shows one Loot as a draggable card: Start fills its texts, icons and colours from loot and
 * invo.me and records the enclosing DropZone as both drop and lastdrop. A zone's OnDrop sets drop
 * and calls check_change, which charges or pays invo.me.money when the card crosses a shop
 * boundary; the end-drag that follows reparents the card, notifies invo.me and refreshes drop.
 * Update hides the card outside a horizontal band and recomputes Candrag, which OnBeginDrag needs
 * before it creates the placeholder. only_img cards skip Update and dragging.
 */
using UnityEngine;
using UnityEngine.UI;    
using UnityEngine.EventSystems;

public class Item : MonoBehaviour, IDragHandler, IPointerDownHandler, IBeginDragHandler, IEndDragHandler  {

    public int iam;

    public Text txtname;
    public Text txtdescription;
    public Text txt_stat;
    public Image img;
    public Image img_stat;
    public Loot loot;
    public Image imgatk;
    public Image imgdef;
    public Image imgmtk;
    public Image imgpri;
    public Image imgback;
    public Text txtatk;
    public Text txtdef;
    public Text txtmtk;
    public Text txtpri;
    public bool canmove;
    public DropZone drop;
    public DropZone lastdrop;
    public Image[] mono;
    public Text[] alltxt;
    public bool only_img;
    public Vector3 vv;





    // Use this for initialization
    void Start () {
        // Collected once, so images or texts added later are not toggled by Update; the search
        // also includes this object's own components.
        mono = this.gameObject.GetComponentsInChildren<Image>();
        alltxt = this.gameObject.GetComponentsInChildren<Text>();

        this.transform.localScale = Vector3.one;

        imgatk.sprite = invo.me.type[0];
        imgdef.sprite= invo.me.type[1];
        imgmtk.sprite = invo.me.type[2];
        imgpri.sprite = invo.me.type[3];

        // The rarity enum's numeric value indexes invo.me.color, which needs an entry for every
        // rarity used.
        imgback.color =  invo.me.color[(int)loot.rare];


        txtatk.text = loot.atk.ToString();
        txtdef.text = loot.def.ToString();
        txtmtk.text = loot.mtk.ToString();
        txtpri.text = loot.cost.ToString();
        // The search starts at this object and walks up; lastdrop equal to drop means the first
        // check_change compares against the starting zone.
        drop = this.gameObject.GetComponentInParent<DropZone>();
        lastdrop = drop;
        txtname.text = loot.rname;
        txtname.color = invo.me.color[(int)loot.rare];
        iam = loot.iam;

        img.sprite = loot.icon;
    }

    public void check_change()
    {
        Debug.Log("check_change");

        // Shop to non-shop is a buy, non-shop to shop a sale that also destroys the card; moves
        // between two shops or two non-shops only update lastdrop. Buying a 1502 card with 2000
        // leaves 498.
        if (lastdrop.shop && !drop.shop)
        {
            Debug.Log("Check buy");
            invo.me.money = invo.me.money - loot.cost;
            invo.me.Info("buy" + loot.rname + " for +" + loot.sell);
            invo.me.son_sell.Play();
            drop.refresh();

            if(placeholder!=null)
                Destroy(placeholder);
        }
        else  if (!lastdrop.shop && drop.shop)
        {
            Debug.Log("Check sell");
            invo.me.son_sell.Play();
            invo.me.money = invo.me.money + loot.sell;
            invo.me.Info("Sell " + loot.rname + " for +" + loot.sell);
            drop.refresh();
            if (placeholder != null)
                Destroy(placeholder);

            Destroy(this.gameObject);
        }

        lastdrop = drop;
    }


	// Update is called once per frame
	void Update () {
        
        if(only_img==true)
        {
            return;
        }
        vv = transform.position;
        
        // fake_occlusion.x is the right edge and .y the left edge of the visible band in world x:
        // with 1000 and -50, a card at 1200 is hidden. The flags are rewritten every frame.
        if (vv.x > invo.me.fake_occlusion.x || vv.x < invo.me.fake_occlusion.y )
        {
            
            foreach (Image temp in mono)
            {
                temp.enabled = false;
            }
            foreach (Text temp in alltxt)
            {
                temp.enabled = false;
            }
        }
        else
        {
            
            foreach (Image temp in mono)
            {
                temp.enabled = true;
            }
            foreach (Text temp in alltxt)
            {
                temp.enabled = true;
            }
        }




        // Candrag is recalculated every frame, so any other assignment lasts at most one frame;
        // outside a shop it is always true. A shop card costing 1502 with 1000 money stays put,
        // because OnBeginDrag then creates no placeholder.
        if (drop.shop == true)
        {
            if(invo.me.money >= loot.cost)
            {
                Candrag = true;
                
            }
            else
            {
                Candrag = false;
            }
        }
        else
        {
            Candrag = true;

            

        }



    }


    #region DND

    public Transform parentToReturnTo = null;
    public Transform placeholderParent = null;
    public GameObject placeholder = null;

    public bool Candrag = true;
    public bool result_craft;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (only_img == true)
        {
            return;
        }
        Debug.Log("OnBeginDrag" + Candrag);
        if (Candrag == false)
        {
            return;
        }


        // create placeholder slot on drag object source
        placeholder = new GameObject();
        placeholder.transform.SetParent(this.transform.parent);
        LayoutElement le = placeholder.AddComponent<LayoutElement>();
        le.preferredWidth = this.GetComponent<LayoutElement>().preferredWidth;
        le.preferredHeight = this.GetComponent<LayoutElement>().preferredHeight;
        le.flexibleWidth = 0;
        le.flexibleHeight = 0;

        placeholder.transform.SetSiblingIndex(this.transform.GetSiblingIndex());

        // change parent to return
        parentToReturnTo = this.transform.parent;
        placeholderParent = parentToReturnTo;
        // change root 
        this.transform.SetParent(this.transform.parent.parent);
        // cant block movement same item box raycasts
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // No placeholder means the drag was refused at its start, so moving and releasing are
        // ignored.
        if (placeholder == null)
        {
            return;
        }
        if (only_img == true)
        {
            return;
        }
        this.transform.position = eventData.position;

        if (placeholder.transform.parent != placeholderParent)
        {
            placeholder.transform.SetParent(placeholderParent);
        }

        int newSiblingIndex = placeholderParent.childCount;
        for (int i = 0; i < placeholderParent.childCount; i++)
        {
            if (this.transform.position.x < placeholderParent.GetChild(i).position.x)
            {
                newSiblingIndex = i;
                if (placeholder.transform.GetSiblingIndex() < newSiblingIndex)
                {
                    newSiblingIndex--;
                }
                break;
            }
        }

        placeholder.transform.SetSiblingIndex(newSiblingIndex);
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        if (placeholder == null)
        {
            return;
        }
        if (only_img == true)
        {
            return;
        }
        Debug.Log("OnEndDrag");
        

        // parentToReturnTo is the original parent unless a DropZone's OnDrop replaced it with the
        // receiving zone.
        this.transform.SetParent(parentToReturnTo);
        this.transform.SetSiblingIndex(placeholder.transform.GetSiblingIndex());
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        Destroy(placeholder);
        
        // A crafting result reports craft_finish once and clears its flag, so later drags call
        // global_change.
        if(result_craft == true)
        {
            invo.me.craft_finish();
            result_craft = false;
        }
        else
            invo.me.global_change();

        
        // drop is the zone last set by OnDrop, or the starting zone when the card went back home.
        drop.refresh();

        
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A click on a crafting result finishes the craft and moves the card straight into
        // zone_hand without any drag.
        if(result_craft== true)
        {
            invo.me.craft_finish();

            result_craft = false;

            transform.SetParent(invo.me.zone_hand.transform);

           
        }

    }
    #endregion

}
