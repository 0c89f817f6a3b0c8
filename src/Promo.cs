/*
 * Shows a promotional picture that opens a store page when it is pressed. Start shows a bundled
 * default image and requests a remote config keyed by GameID. If the reply splits on "###" into at
 * least five parts, it replaces the store URL, the picture location, the ad network name and the
 * mode, then loads the new picture. If the request fails, the inspector defaults are used and the
 * mode is set to "0".
 */
using UnityEngine.EventSystems;
using UnityEngine;
using System.Collections;

public class Promo : MonoBehaviour, IPointerDownHandler
{

    public GameObject AutoPromoPrefab;

    public string AutoPromoPicture;

    public string ModeAgressif;

    public float Delay;

    public string defaultAdNetwork;

    public string defaultMarketUrl;

    private Texture defaultTexture;


    private WWW loadedtexture;

    private MeshRenderer BtMoreMeshRender;



    private string ServerPath = "http://promo.example/adz/_call.php?game=" ;
	public int GameID=65;
	public string AutoPromoMarketUrl="https://play.google.com/store/apps/details?id=com.garvaro.actionmovie"; 

    public string CurrentAdNetwork = "ad";

   
    public bool hasNetwork = true;
    private bool hasClicked;

    void Start()
    {
        StartCoroutine("GetDistantConfig");

        gameObject.GetComponent<UnityEngine.UI.RawImage>().texture=(Resources.Load("DefaultPromoPic") as Texture);
	}


	//udpate value from server : 

	IEnumerator GetDistantConfig() {

        WWW www = new WWW(ServerPath + GameID);


        yield return www;

        // check if no DNS 
        if (www.error == null)
		{

            var reply = www.text ;
            string[] delimiters = {"###"} ;

            // Part 0 of the reply is skipped. With fewer than five parts, no field changes and no
            // picture download starts.
            ArrayList arr = new ArrayList(reply.Split(delimiters, System.StringSplitOptions.None));

            if (arr.Count > 4)
            {
                string marketUrl = arr[1] as string;
                // A store URL that fails the http/https check leaves the previous
                // AutoPromoMarketUrl in place, while the other fields are still replaced.
                if (IsWebUrl(marketUrl))
                {
                    AutoPromoMarketUrl = marketUrl;
                }
                AutoPromoPicture = arr[2] as string;
                CurrentAdNetwork = arr[3] as string;
                ModeAgressif = arr[4] as string;

                StartCoroutine(loadDistantPromoPic());
            }
            else
            {
                Debug.Log("Unexpected promo config format");
            }
        }

		else {
			
			// No network connection !
            Debug.Log("WWW Error: "+ www.error);

            // Records the failure in the public hasNetwork flag and falls back to the
            // inspector-set store URL and ad network.
            hasNetwork = false;

            AutoPromoMarketUrl=defaultMarketUrl ;
			CurrentAdNetwork=defaultAdNetwork;
			ModeAgressif="0";

		}

	}

    // load an external promo picture
    IEnumerator loadDistantPromoPic(){

		loadedtexture= new WWW("http://"+AutoPromoPicture);

		Debug.Log("Loading assigné"+AutoPromoPicture);


        yield return loadedtexture;

		Debug.Log("texture Chargée");
		
		// If the download fails, the bundled default image is assigned again instead.
		if (hasNetwork && loadedtexture.error == null){
			gameObject.GetComponent<UnityEngine.UI.RawImage>().texture=loadedtexture.texture;
			Debug.Log("Network Loading External promo pic");

        }else{
			gameObject.GetComponent<UnityEngine.UI.RawImage>().texture=(Resources.Load("DefaultPromoPic") as Texture);
			Debug.Log("No Network assignin default promo pic");
        }
    }







    /// <summary>
    /// Accepts only absolute URIs whose scheme is http or https. Null and relative strings fail
    /// TryCreate and return false.
    /// </summary>
    private static bool IsWebUrl(string url)
    {
        System.Uri uri;
        return System.Uri.TryCreate(url, System.UriKind.Absolute, out uri)
            && (uri.Scheme == System.Uri.UriSchemeHttps || uri.Scheme == System.Uri.UriSchemeHttp);
    }

    // jump to our appstore
    public void OnPointerDown(PointerEventData eventData) {

		// Opens whatever URL is current at the moment of the press. That is the serialized value
		// until a config reply replaces it, or defaultMarketUrl after a failed request.
		Application.OpenURL(AutoPromoMarketUrl);
	}




    void Update() {}



}
