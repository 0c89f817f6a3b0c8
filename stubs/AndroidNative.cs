// Stand-in for the Android Native plug-in's ads and billing services (not rebuilt): SA_Singleton,
// AndroidAdMobController (prints and records each call), AndroidInAppPurchaseManager (a store that
// connects, owns nothing and answers every purchase unpaid, each answer on a later frame, as a store
// does), BillingResult, GooglePurchaseTemplate, AndroidInventory, AndroidMessage and the plug-in's
// example billing manager GameBillingManagerExample. The Action... members are public static delegates,
// so a test can raise a paid result itself; nothing here ever answers paid.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// One component of type T, on its own object kept across scenes; made on first use, again if destroyed.
public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				var go = new GameObject(typeof(T).Name);
				_instance = go.AddComponent<T>();
				DontDestroyOnLoad(go);
			}
			return _instance;
		}
	}
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
	// host-side: every call asked of the ad service, in order: "Init <id>", "SetInterstisialsUnitID <id>",
	// "LoadInterstitialAd", "ShowInterstitialAd". Static, so it outlives the controller object.
	public static List<string> calls = new List<string>();

	public void Init(string id) { Record("Init " + id); }
	public void SetInterstisialsUnitID(string id) { Record("SetInterstisialsUnitID " + id); }
	public void LoadInterstitialAd() { Record("LoadInterstitialAd"); }
	public void ShowInterstitialAd() { Record("ShowInterstitialAd"); }

	static void Record(string call)
	{
		calls.Add(call);
		Debug.Log("AdMob (stand-in): " + call);
	}
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	public const int BILLING_RESPONSE_RESULT_OK = 0;
	public const int BILLING_RESPONSE_RESULT_USER_CANCELED = 1;

	public static Action<BillingResult> ActionProductPurchased = delegate { };
	public static Action<BillingResult> ActionProductConsumed = delegate { };
	public static Action<BillingResult> ActionBillingSetupFinished = delegate { };
	public static Action<BillingResult> ActionRetrieveProducsFinished = delegate { };

	// The SKUs added with addProduct.
	public List<string> products = new List<string>();
	AndroidInventory _inventory = new AndroidInventory();

	public AndroidInventory inventory { get { return _inventory; } }

	public void addProduct(string sku)
	{
		if (!products.Contains(sku)) products.Add(sku);
	}

	public void loadStore()
	{
		StartCoroutine(Answer(() => Raise(ActionBillingSetupFinished, new BillingResult(BILLING_RESPONSE_RESULT_OK, "Setup successful."))));
	}

	public void retrieveProducDetails()
	{
		StartCoroutine(Answer(() =>
		{
			_inventory = new AndroidInventory();
			Raise(ActionRetrieveProducsFinished, new BillingResult(BILLING_RESPONSE_RESULT_OK, "Inventory refresh done."));
		}));
	}

	// Nothing is paid here: the store answers that the purchase was not made.
	public void purchase(string sku)
	{
		var template = new GooglePurchaseTemplate { SKU = sku, originalJson = "" };
		StartCoroutine(Answer(() => Raise(ActionProductPurchased, new BillingResult(BILLING_RESPONSE_RESULT_USER_CANCELED, "Purchase not made: the stand-in store takes no payment.", template))));
	}

	// The answer comes on a later frame than the question.
	IEnumerator Answer(Action answer)
	{
		int asked = Time.frameCount;
		while (Time.frameCount <= asked) yield return null;
		answer();
	}

	static void Raise(Action<BillingResult> action, BillingResult result)
	{
		if (action != null) action(result);
	}
}

public class BillingResult
{
	int _response;
	string _message;
	GooglePurchaseTemplate _purchase;

	public BillingResult(int response, string message) : this(response, message, null) { }

	public BillingResult(int response, string message, GooglePurchaseTemplate purchase)
	{
		_response = response;
		_message = message;
		_purchase = purchase;
	}

	public int response { get { return _response; } }
	public string message { get { return _message; } }
	public GooglePurchaseTemplate purchase { get { return _purchase; } }
	public bool isSuccess { get { return _response == AndroidInAppPurchaseManager.BILLING_RESPONSE_RESULT_OK; } }
	public bool isFailure { get { return !isSuccess; } }
}

public class GooglePurchaseTemplate
{
	public string SKU;
	public string originalJson;
}

public class AndroidInventory
{
	public List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();

	public bool IsProductPurchased(string sku)
	{
		return purchases.Exists(p => p.SKU == sku);
	}
}

public class AndroidMessage
{
	public string title, message;

	public static AndroidMessage Create(string title, string message)
	{
		Debug.Log("AndroidMessage (stand-in): " + title + ": " + message);
		return new AndroidMessage { title = title, message = message };
	}
}

// The plug-in's example billing manager, as the game calls it.
public static class GameBillingManagerExample
{
	public static void purchase(string sku)
	{
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(sku);
	}
}
