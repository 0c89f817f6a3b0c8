using UnityEngine;

/// <summary>
/// Item data: Generation fills it in, and Item reads it to display the card. cost is charged on buy
/// and sell is paid on sell.
/// </summary>
public class Loot : MonoBehaviour
{
    
    public int iam;
    public string rname;
    public Sprite icon;
    public string Description;
    public invo.rare rare;
    public int cost;
    public int sell;
    public int ilvl;


    public int atk;
    public int def;
    public int mtk;
    public int id;


    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
