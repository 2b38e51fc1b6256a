/*
 * Builds one persistent root object that creates and wires the game's long-lived services, along
 * with the event hub, back-key quit prompt, localization, Android in-app billing and
 * video-recording helpers it relies on. The first Game to wake becomes the static instance and
 * survives scene loads. It runs Init in a fixed order, then raises OnGameInitialized; any later
 * copy destroys itself. Other classes reach shared state through Game.Instance: GameQuitChecker
 * subscribes to EventManager's ad events, and AndroidGamePaymentManager reads product ids from
 * PurchaseManager and reports validated purchases through OnPurchaseSucceed. Billing runs as a
 * chain of store callbacks: setup, product retrieval, purchase, consume, then server validation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using LitJsonExtension;
using UnityEngine;
using CyviNo;
using DG.Tweening;
using DG.Tweening.Core;


#region unity3d sdk event modle

/// <summary>
/// Root component holding every game-wide service; code elsewhere reaches the services through the
/// static Instance rather than through scene references.
/// </summary>
public class Game : MonoBehaviour
{
	public const string PREFIX_PLAYERPREF = "Colossal";

	/// <summary>
	/// Set only by the first Awake to run, so it stays null until that object has woken.
	/// </summary>
	public static Game Instance;

	public Clock Clock;

	public SFXController SFXController;

	public MusicController MusicController;

	public AssetManager AssetManager;

	public TouchBlockerController DialogTouchBlocker;

	public TouchBlockerController UITouchBlocker;

	public PurchaseManager PurchaseManager;

	public GameQuitChecker GameQuitChecker;

	public ExceptionHandler ExceptionHandler;

	public SceneManager SceneManager;

	public GameEventManager EventManager;

	public InputTouchHandler InputTouchHandler;

	public UmengHandler UmengHandler;

	public Transform MiscRoot;

	public ChartboostHandler ChartboostHandler;

	/// <summary>
	/// Starts as a no-op delegate, so invoking it with no listeners does nothing; being static,
	/// listeners outlive any single Game object.
	/// </summary>
	public static Action ObserversOnAppFocus = () => { };

	public UUIDHelper UUIDHelper;

	public TextCenter TextCenter;

	public SlotMachine SlotMachine;

	private Transform _trans;

	#region init procedure

	/// <summary>
	/// Singleton guard: the first instance initializes everything, and a duplicate (for example one
	/// placed in a scene loaded later) removes its whole GameObject.
	/// </summary>
	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			// Keeps the game updating while unfocused; OnApplicationFocus then throttles the frame
			// rate instead of letting the game stop.
			Application.runInBackground = true;
			_trans = transform;
			// Because the helper objects are parented to this transform, they share this
			// cross-scene lifetime.
			DontDestroyOnLoad(gameObject);
			Init();
			// Raised only after Init returns, so listeners can rely on every service field being
			// assigned.
			EventManager.OnGameInitialized();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Order matters: InitNormalObjects must come first because InitPaymentPlugins calls
	/// PurchaseManager.Init and Awake raises an event on EventManager. Every helper created here is
	/// parented to _trans, which Awake assigns before calling Init.
	/// </summary>
	private void Init()
	{
		Debuger.EnableLog = Config.LOGGING;
		InitNormalObjects();
		InitMiscRoot();
		InitSceneManager();
		InitAssetManager();
		InitTouchBlockerControllers();
		InitPaymentPlugins();
		InitChartBoostHandler();
		InitGameQuitChecker();
		InitInputTouchHandler();
		InitAnalytics();
		InitOthers();
	    InitTweenEngine();
        InitScreenLockedSetting();
		FindSFXController();
		FindMusicController();
	}

    private void InitScreenLockedSetting()
    {
        // Keeps the screen from sleeping while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

	/// <summary>
	/// Creates the plain (non-component) services; they live only as references held by this
	/// object.
	/// </summary>
	private void InitNormalObjects()
	{
		Clock = new Clock();

		Preload.AddListener(Clock.SyncTimeDiff);

		PurchaseManager = new PurchaseManager();
		ExceptionHandler = new ExceptionHandler();
		EventManager = new GameEventManager();
		TextCenter = new TextCenter();
		UUIDHelper = new UUIDHelper();
	}

	private void InitMiscRoot()
	{
		// A named child container for miscellaneous objects, kept alive across scenes with the
		// root.
		MiscRoot = new GameObject("__MiscRoot").transform;
		MiscRoot.transform.parent = _trans;
	}

	private void InitSceneManager()
	{
		var go = new GameObject("__SceneManager");
		SceneManager = go.AddComponent<SceneManager>();
		go.transform.parent = _trans;
	}

	private void InitGameQuitChecker()
	{
		var go = new GameObject("__GameQuitChecker");
		GameQuitChecker = go.AddComponent<GameQuitChecker>();
		go.transform.parent = _trans;
	}

	private void InitInputTouchHandler()
	{
		var go = new GameObject("__InputTouchHandler");
		InputTouchHandler = go.AddComponent<InputTouchHandler>();
		go.transform.parent = _trans;
	}

	private void InitChartBoostHandler()
	{
		var go = new GameObject("__ChartBoostHandler");
		ChartboostHandler = go.AddComponent<ChartboostHandler>();
		go.transform.parent = _trans;
	}

    private void InitTweenEngine()
    {
        // Turns on DOTween's recycling of all tweens by default and its safe mode, with verbose
        // logging, and preallocates room for 2000 tweeners and 30 sequences.
        DOTween.Init(true, true, LogBehaviour.Verbose)
                    .SetCapacity(2000,30);
    }

	private void InitOthers()
	{
        // These services are reached through Singleton<T> rather than held as fields on Game.
        Singleton<VideoRecorder>.Instance.Init();
        Singleton<LocalizationManager>.Instance.Init();
		
		Debuger.Log("Facebook enable");
		Singleton<FacebookManager>.Instance.Init();
		
		Debuger.Log("everyplay android enable");
	}

	/// <summary>
	/// Looks up an object that must already exist in the first loaded scene under this exact name
	/// rather than creating one.
	/// </summary>
	private void FindSFXController()
	{
		var go = GameObject.Find("__SFXController");
		SFXController = go.GetComponent<SFXController>();
		DebugUtils.Assert(SFXController != null, "SFXController is null");
	}

	private void FindMusicController()
	{
		var go = GameObject.Find("__MusicController");
		MusicController = go.GetComponent<MusicController>();
		DebugUtils.Assert(MusicController != null, "MusicController is null");
	}

	private void InitAssetManager()
	{
		var go = new GameObject("__AssetManager");
		AssetManager = go.AddComponent<AssetManager>();
		go.transform.parent = _trans;
	}

	/// <summary>
	/// Two separate blocker controllers are created, one for the dialog root and one for the UI
	/// root; the local go is reused for the second object.
	/// </summary>
	private void InitTouchBlockerControllers()
	{
		var go = new GameObject("__DialogTouchBlockerController");
		DialogTouchBlocker = go.AddComponent<TouchBlockerController>();
		DialogTouchBlocker.RootType = TouchBlockerRootType.Dialog;
		go.transform.parent = _trans;
		go = new GameObject("__UIBlockerController");
		UITouchBlocker = go.AddComponent<TouchBlockerController>();
		UITouchBlocker.RootType = TouchBlockerRootType.UI;
		go.transform.parent = _trans;
	}

	private void InitAnalytics()
	{
		var go = new GameObject("__UmengHandler");
		UmengHandler = go.AddComponent<UmengHandler>();
		go.transform.parent = _trans;
	}

	#endregion

	/// <summary>
	/// Listeners accumulate on the static delegate and run each time the app regains focus; adding
	/// the same listener twice makes it run twice.
	/// </summary>
	public void AddAppFocusListener(Action listener)
	{
		ObserversOnAppFocus += listener;
	}

	/// <summary>
	/// Particles are hidden while the screen mask is shown and shown again when it is removed.
	/// </summary>
	public void ScreenMaskPop(bool isMaskActive)
	{
		ParticleManager.SetParticlesActive(!isMaskActive);
	}

	private void InitPaymentPlugins()
	{
		Debuger.Log("InitPaymentPlugins()...");
		PurchaseManager.Init();
	}
	

	/// <summary>
	/// Runs at 30 fps in focus and drops to 1 fps out of focus; focus listeners fire only when
	/// focus is gained.
	/// </summary>
	private void OnApplicationFocus(bool focusStatus)
	{
		if (focusStatus)
		{
			Application.targetFrameRate = 30;
			if (ObserversOnAppFocus != null)
			{
				ObserversOnAppFocus();
			}
		}
		else
		{
			Application.targetFrameRate = 1;
		}
	}
}

#endregion

#region Game Event 

/// <summary>
/// Central event hub. Each field is a public delegate pre-set to a no-op lambda, so raising it
/// needs no null check. Subscribers should use += because assigning with = replaces every existing
/// listener.
/// </summary>
public class GameEventManager
{
    /// <summary>
    /// 游戏客户端初始化完成事件
    /// </summary>
    public Action OnGameInitialized = () => { };

    /// <summary>
    /// 获取到游戏服务器配置信息时
    /// </summary>
    public Action OnSettingsLoaded = () => { };

	public Action AfterSlotMachineInstanceSet = () => {};

    #region OnPurchaseSucceed

    /// <summary>
    /// （值类型） 充值成功事件
    /// </summary>
    public Action<string> OnPurchaseSucceed = (a) => { };

    #endregion

    #region OnCollectBonusSucceed

    /// <summary>
    /// 领取Bonus硬币成功事件
    /// </summary>
    public Action OnCollectBonusSucceed = () => { };
    /// <summary>
    /// 收货联网返回的领取Bonus的硬币数
    /// </summary>
    public Action<int> OnCollectBonusResultReceived = (a) => { };
    /// <summary>
    /// （值类型） Bonus领取按钮显示状态改变
    /// </summary>
    public Action<bool> OnCollectBonusEntranceActiveChanged = (a) => { };
    public Action<bool> OnCollectBonusEnabled = (a) => { };
    /// <summary>
    /// （值类型） 领取Bonus剩余时间改变事件
    /// </summary>
    public Action<int> OnCollectBonusRemainTimeChanged    = (a) => { };
    /// <summary>
    /// 领取Bonus剩余时间改变延时显示事件
    /// </summary>
    public Action<int> OnCollectBonusRemainTimeHideChecked= (a) => { };

    #endregion

    /// <summary>
    /// 硬币不足事件 
    /// </summary>
    public Action OnCoinNotEnough = () => { };

    /// <summary>
    /// 一个对话框被弹出时
    /// </summary>
    public Action OnDialogPopUp = () => { };

    /// <summary>
    /// 隐藏所有对话框事件
    /// </summary>
    public Action OnAllDialogHidden = () => { };

    /// <summary>
    /// 显示广告开始事件
    /// </summary>
    public Action OnShowAdStarted = () => { };

    /// <summary>
    /// 显示广告退出事件
    /// </summary>
    public Action OnShowAdExited = () => { };

    public Action<string> OnSceneChangedFrom = (a) => { };

    /// <summary>
    /// 场景下载准备开始事件
    /// </summary>
    public Action<string> OnSceneBundlesDownloadStart     = (a) => { };

    /// <summary>
    /// 在下载中事件
    /// </summary>
    public Action<string,float> OnSceneBundlesDownloading = (a,b) => { };

    /// <summary>
    /// 在下载中事件
    /// </summary>
    public Action<string, float> OnBundleDownloading = (a, b) => { };

    /// <summary>
    /// 下载完成时事件
    /// </summary>
    public Action<string> OnSceneBundlesDownloadFinished  = (a) => { };
	
    /// <summary>
    /// 视频广告观看完成回调
    /// </summary>
	public ChartboostHandler.RewardVideoCompletedCallback OnRewardVideoCompleted = (l, i) => { };
	

    /// <summary>
    /// 请求重登陆保证观察者连接的完整性
    /// </summary>
    public void ReLogin()
    {
        // Reloads the entrance scene directly through Application.LoadLevel, not through Game's
        // SceneManager.
        Application.LoadLevel(Config.ENTRANCE_SCENE);
    }

    /// <summary>
    /// Success and failure take the same path: both reload the entrance scene.
    /// </summary>
    public void OnLoginSucceed()
    {
        ReLogin();
    }

    public void OnLoginFailed()
    {
        ReLogin();
    }

    /// <summary>
    /// Unlike ReLogin, this goes through the game's SceneManager component.
    /// </summary>
    public void OnFacebookLogOut()
    {
        Game.Instance.SceneManager.LoadScene(Config.ENTRANCE_SCENE);  
    }
}

#endregion 

#region GameQuitChecker

/// <summary>
/// 游戏退出检查脚本
/// </summary>
public class GameQuitChecker : MonoBehaviour
{
	#region internal

	/// <summary>
	/// 退出提示对话框来源文件路径
	/// </summary>
	private string dialogSourcePath
	{
		// Reads the dialog path from Config on every access rather than caching it.
		get { return Config.ResourcesConf["quit_dialog"].ToString(); }
	}

	#endregion

	#region commands

	/// <summary>
	/// True while the quit dialog is open; Update stops checking input, so repeated Escape presses
	/// cannot stack more dialogs.
	/// </summary>
	private bool _keepWindow;


	/// <summary>
	/// Starts false, so no quit prompt appears until a scene load or Activate enables it.
	/// </summary>
	private bool _available;

	/// <summary>
	/// 检测是否正在进行游戏退出请求并做相应的操作
	/// </summary>
	private void CheckAndDealQuitOperation()
	{
		Check();
	}

	/// <summary>
	/// 检测游戏退出请求并做相应的操作
	/// </summary>
	private void Check()
	{
		// Bails out when disabled (entrance scene, bonus game, ad) or when the server config turns
		// the quit dialog off.
		if (!_available)
			return;
		if (!Config.Table["has_quit_dialog"].ToBool())
			return;
		// In Unity, the Android back button reports as KeyCode.Escape.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			_keepWindow = true;
			// The OK and Cancel handlers are passed as Action values under the keys the dialog
			// template reads; both reset _keepWindow.
			DialogBaseTemplate.Open(dialogSourcePath,
									new Hashtable()
									{
									{ "OnClickOK", (Action)ClickQuitEnsureBtn },
									{ "OnClickCancel", (Action)ClickQuitCancelBtn }
				}, false);
		}
	}


	/// <summary>
	/// 点击退出确认按钮会触发的事件
	/// </summary>
	private void ClickQuitEnsureBtn()
	{
		Debug.Log("Click Quit Ensure Btn");
		_keepWindow = false;
		Application.Quit();
	}

	/// <summary>
	/// 点击退出取消按钮会触发的事件
	/// </summary>
	private void ClickQuitCancelBtn()
	{
		_keepWindow = false;
	}

	private void DeActivate()
	{
		_available = false;
	}

	private void Activate()
	{
		_available = true;
	}
	#endregion

	#region events registers

	/// <summary>
	/// Links availability to bonus games and ads. The SlotMachine events are static, while the ad
	/// events live on the shared EventManager, so Game.Instance must already exist here.
	/// </summary>
	private void Start()
	{
		SlotMachine.OnBonusGameStarted += DeActivate;
		SlotMachine.OnBonusGameExited  += Activate;
		Game.Instance.EventManager.OnShowAdStarted += DeActivate;
		Game.Instance.EventManager.OnShowAdExited += Activate;
	}

	private void OnDestory()
	{
		SlotMachine.OnBonusGameStarted -= DeActivate;
		SlotMachine.OnBonusGameExited -= Activate;
		Game.Instance.EventManager.OnShowAdStarted -= DeActivate;
		Game.Instance.EventManager.OnShowAdExited -= Activate;
	}

	#endregion

	/// <summary>
	/// Runs every frame, but skips input polling while the dialog is open.
	/// </summary>
	private void Update()
	{
		if (_keepWindow)
			return;

		CheckAndDealQuitOperation();
	}

	private void OnLevelWasLoaded(int level)
	{
		// Recomputed on every scene load, so a DeActivate from an earlier ad or bonus game is
		// overridden here.
		_available = Application.loadedLevelName != Config.ENTRANCE_SCENE;
		// Clears the open-dialog flag, since a scene change leaves no quit dialog showing.
		_keepWindow = false;
	}
}

#endregion 

#region Language

/// <summary>
/// 语言管理类
/// </summary>
public class LocalizationManager : MonoBehaviour
{

	/// <summary>
	/// Called from Awake, so the language switches as soon as this component exists; Init only
	/// logs.
	/// </summary>
	private void InitLanguageByConfig()
	{		
		Debuger.Log("LocalizationManager, default culture is : "+SmartLocalization.LanguageManager.Instance.defaultLanguage );		
		Debuger.Log("LocalizationManager(), init before culture is : " + SmartLocalization.LanguageManager.Instance.CurrentlyLoadedCulture);
		// Keeps the localization manager alive across scene loads, like the Game root.
		SmartLocalization.LanguageManager.SetDontDestroyOnLoad();
		SmartLocalization.LanguageManager.Instance.ChangeLanguage(culture);
		Debuger.Log("LocalizationManager(), init after culture is : " + SmartLocalization.LanguageManager.Instance.CurrentlyLoadedCulture);
	}

	/// <summary>
	/// 服务器配置的文字语言
	/// </summary>
	private string culture
	{
		get
		{
			// Culture code supplied by server configuration through Config.Table.
			return Config.Table["culture"].ToString();
		}
	}

	public void Init()
	{
		Debuger.Log("LocalizationManager.Init()");
	}

	/// <summary>
	/// 根据键值获取语言本地化后的文本
	/// </summary>
	public string GetTextValue(string key)
	{
		// Fails the debug assert for an unknown key before looking the key up.
		DebugUtils.Assert(SmartLocalization.LanguageManager.Instance.HasKey(key), "Localization Not has the key -> " + key);
		Debuger.Log("GetTextValue key "+key+", value "+SmartLocalization.LanguageManager.Instance.GetTextValue(key));
		return SmartLocalization.LanguageManager.Instance.GetTextValue(key);
	}

	private void Awake()
	{
		InitLanguageByConfig();
	}
    
}

#endregion 

#region IAPMaster

/// <summary>
/// 谷歌应用内计费管理类
/// </summary>
public class AndroidGamePaymentManager : MonoBehaviour
{
	/// <summary>
	/// Becomes true only after the store has both connected and returned product details.
	/// </summary>
	private static bool _isInited = false;

	/// <summary>
	/// Registers every configured product id, subscribes the purchase handlers, then starts the
	/// store. The store reports through OnBillingConnected, which requests product details, and
	/// OnRetriveProductsFinised then sets _isInited.
	/// </summary>
	public static void init()
	{
		InitProducts();

		//Subscribe for purchase events
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;

		//Subscribe for store initialisation event
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

		//loadStore
		SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore();
	}

	/// <summary>
	/// The store reports the outcome of a started purchase later, through OnProductPurchased.
	/// </summary>
	public static void purchase(string SKU)
	{
		if (SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased("android.test.purchased"))
		{
			consume("android.test.purchased");

		}
		else {

			//launching purchase flow
			SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(SKU);

		}
	}

	public static void consume(string SKU)
	{
		SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(SKU);
	}

	public static bool isInited
	{
		get { return _isInited; }
	}

	/// <summary>
	/// Each successful purchase is consumed right away, so the product can be bought again.
	/// </summary>
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
	{
		consume(purchase.SKU);
	}

	/// <summary>
	/// Coins are only requested from the server after the store confirms the consume.
	/// </summary>
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
	{
		AddCoinToServer(purchase);
	}

	/// <summary>
	/// Entry point of the purchase chain: purchased, then consume, then OnProductConsumed, then
	/// AddCoinToServer, then server validation, then ClientCallback, then OnPurchaseSucceed. The
	/// store response is logged whether or not the purchase succeeded.
	/// </summary>
	private static void OnProductPurchased(BillingResult result)
	{
		if (result.isSuccess)
		{
			DebugUtils.Assert(Game.Instance.EventManager.OnPurchaseSucceed != null, "Game.Instance.OnPurchaseSucceed == null");
			DebugUtils.Assert(result.purchase != null, "OnProductPurchased.result.prucase == null");
		   // consume purchase
			OnProcessingPurchasedProduct(result.purchase);
		}

		Debuger.Log("Purchased Responce: " + result.response.ToString() + " " + result.message);
		if (result.purchase != null)
			Debuger.Log(result.purchase.originalJson);
	}

	/// <summary>
	/// Receives back the purchase object that AddCoinToServer handed to PurcaseVlidate and raises
	/// OnPurchaseSucceed with its SKU.
	/// </summary>
	private static void ClientCallback(object purchase)
	{
		string sku = (purchase as GooglePurchaseTemplate).SKU;
		Debuger.Log("ClientCallback:" + sku);
		Game.Instance.EventManager.OnPurchaseSucceed(sku);
	}

	private static void AddCoinToServer(GooglePurchaseTemplate purchase)
	{
		// 拼装数据
		Debuger.Log("AddCoinToServer purchase = " + purchase.SKU);
		// Packs the store's purchase fields, including order id and token, for server-side
		// validation; the state enum is sent as its name.
		var hashTable = new Hashtable()
					{
        { "order_id",       purchase.orderId        },
        { "package_name",   purchase.packageName    },
        { "product_id",     purchase.SKU            },
        { "purchase_token", purchase.token          },
        { "purchase_state", purchase.state.ToString()},
        { "purchase_time",  purchase.time           }
    };
		AppData.User.PurcaseVlidate(hashTable, ClientCallback, purchase);
	}

	private static void OnProductConsumed(BillingResult result)
	{
		if (result.isSuccess)
		{
			OnProcessingConsumeProduct(result.purchase);
		}
	}

	private static void OnBillingConnected(BillingResult result)
	{
		// Unsubscribes itself first, so a later setup event does not request product details
		// again.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		if (result.isSuccess)
		{
			//Store connection is Successful. Next we loading product and customer purchasing details
			SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();

			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinised;
		}
	}


	private static void OnRetriveProductsFinised(BillingResult result)
	{
		// One-shot handler, removed before checking the result.
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinised;

		if (result.isSuccess)
		{
			//Store initialisation is finished and you ready to make a purchase
			_isInited = true;
		}
	}

	/// <summary>
	/// Reads each entry of the configured product list as a JSON object and adds its productID to
	/// the store's product list.
	/// </summary>
	private static void InitProducts()
	{
		var PRODUCTS = Game.Instance.PurchaseManager.Products;

		foreach (var product in PRODUCTS)
		{
			Hashtable pr = (product as JsonData).ToHashtable();

			SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(pr["productID"].ToString());
		}
	}
}
#endregion 

#region IAPProductLoader

/// <summary>
/// 应用内游戏物品加载器
/// </summary>
public class IAPProductsLoader : MonoBehaviour
{
}
#endregion 

#region PurchaseManager

/// <summary>
/// 游戏币获取管理类
/// </summary>
public class PurchaseManager
{
    /// <summary>
    /// Resource path of the product catalogue.
    /// </summary>
    private const string CONFIG_PATH = "Configs/all_products";

    private Hashtable _productsConfig;
    private ArrayList _products;

    /// <summary>
    /// Loaded once on first access and cached; later reads return the same Hashtable.
    /// </summary>
    public Hashtable ProductsConfig
    {
        get
        {
            if (_productsConfig == null)
            {
                _productsConfig = ConfigLoader.LoadFromResource(CONFIG_PATH);
            }
            return _productsConfig;
        }
    }

    /// <summary>
    /// Built lazily from the products node of ProductsConfig, so first access also loads the
    /// config.
    /// </summary>
    public ArrayList Products
    {
        get
        {
            if (_products == null)
            {
                _products = (ProductsConfig["products"] as JsonData).ToArrayList();
            }
            return _products;
        }
    }

    /// <summary>
    /// Linear scan comparing productID strings exactly; each entry is converted to a Hashtable on
    /// every call, and an id that matches no entry yields null.
    /// </summary>
    public Hashtable GetProductInfo(string productId)
    {
        foreach (var product in Products)
        {
            Hashtable productNode = (product as JsonData).ToHashtable();
            var curProductId = productNode["productID"].ToString();
            if(curProductId == productId){
                return productNode;
            }
        }
        return null;
    }
    /// <summary>
    /// 初始化IAP
    /// </summary>
    public void Init()
    {
        // isInited turns true only after product details arrive, so calling Init again before then
        // runs init again.
        if (!AndroidGamePaymentManager.isInited)
        {
            AndroidGamePaymentManager.init();
        }
    }

    public void Purchase(string sku)
    {
        AndroidGamePaymentManager.purchase(sku);
    }
}

#endregion


#region VideoRecordView
public class VideoRecordView : MonoBehaviour
{
    private SwithButtonView _switchButton;

    public VideoRecordView()
    {
    }
    
    /// <summary>
    /// Asserts that a switch child is present, since Start uses it without checking.
    /// </summary>
    void Awake()
    {
        _switchButton = GetComponentInChildren<SwithButtonView>();
        DebugUtils.Assert(_switchButton != null, "switch button should not be null!");

    }

    /// <summary>
    /// On unsupported devices the button is made non-interactive; IsOn still reads On, which is
    /// false there anyway.
    /// </summary>
    private void Start()
    {
        if (!Singleton<VideoRecorder>.Instance.IsSupported)
        {
            _switchButton.IsOn = false;
            var btn = GetComponentInChildren<UnityEngine.UI.Button>();
            btn.interactable = false;
        }
        _switchButton.IsOn = Singleton<VideoRecorder>.Instance.On;
        // The switch writes straight to the stored preference, which the recording methods check
        // on each call.
        _switchButton.SwitchOnCallback = () => { Singleton<VideoRecorder>.Instance.On = true; };
        _switchButton.SwitchOffCallback = () => { Singleton<VideoRecorder>.Instance.On = false; };

    }
}
#endregion   

#region VideoRecorder
public class VideoRecorder : MonoBehaviour
{
	private bool _isSupported = false;
	/// <summary>
	/// PlayerPrefs key under which the recording preference is stored.
	/// </summary>
	string OnKey
	{
		get
		{
			return "Colossal_VideoRecord";
		}
	}

    /// <summary>
    /// Split yields more than one piece only if the OS string contains Android OS 5. For example,
    /// Android OS 5.0.1 splits into two pieces and returns false. Otherwise the result comes from
    /// Everyplay.
    /// </summary>
    public bool IsSupported 
    {
        get 
        {
			Debuger.Log("SystemInfo.operatingSystem " + SystemInfo.operatingSystem);
			if(SystemInfo.operatingSystem.Split(new string[]{"Android OS 5"}, System.StringSplitOptions.None).Length>1)
				return false;
			Debuger.Log("is supported ? Everyplay.IsRecordingSupported() "+Everyplay.IsRecordingSupported()+ " is supported "+Everyplay.IsSupported()+"_isSupported "+_isSupported);                      
            return Everyplay.IsRecordingSupported();
        }
    }
    
    /// <summary>
    /// Defaults to true when no preference was saved, and is false on unsupported devices
    /// regardless of what is stored; the setter stores the value even then.
    /// </summary>
    public bool On
    {
        get
        {
            if (!IsSupported) return false;
            var def = true;
            return PlayerPrefsExtension.GetBool(OnKey, def);
        }
        set
        {
            PlayerPrefsExtension.SetBool(OnKey, value);
        }
    }

    /// <summary>
    /// Every recording method except ShowSharingModal is skipped when recording is off.
    /// </summary>
    public void StartRecording()
    {
        if (!On) return;
        Everyplay.StartRecording();
    }

    public void StopRecording()
    {
        if (!On) return;
        Everyplay.StopRecording();
    }
    
    /// <summary>
    /// Stops recording, then attaches the win amount as metadata under the key win.
    /// </summary>
    public void StopRecording(ulong winAmount)
    {
        if (!On) return;
        Everyplay.StopRecording();
        Dictionary<string, object> metaData = new Dictionary<string, object>();
        metaData.Add("win", winAmount);
        Everyplay.SetMetadata(metaData);
    }
    
    public void ShowSharingModal()
    {
        Everyplay.ShowSharingModal();
    }

    public void Init()
    {
        Everyplay.Initialize();
    }

    public void PlayLastRecording()
    {
        if (!On) return;
        
        Everyplay.PlayLastRecording();
    }

    /// <summary>
    /// Sets _isSupported, which OnApplicationFocus checks before pausing or resuming.
    /// </summary>
    void OnReadyForRecording(bool enabled)
    {
		Debug.Log("OnReadyForRecording enabled "+enabled+"is support "+Everyplay.IsRecordingSupported());
        if (enabled)
        {
			_isSupported = Everyplay.IsRecordingSupported();                       
            
        }
    }

    void RecordingStarted()
    {
        Debuger.Log("VideoRecorder, everyplay RecordingStarted");
    }

    void RecordingStopped()
    {
        Debuger.Log("VideoRecorder, everyplay RecordingStopped");
    }
    
    void Awake()
    {
		// Puts Everyplay in low-memory mode before any recording starts.
		Everyplay.SetLowMemoryDevice(true);
        Everyplay.ReadyForRecording += OnReadyForRecording;
		Everyplay.RecordingStarted += RecordingStarted;
		Everyplay.RecordingStopped += RecordingStopped;
    }
    
    /// <summary>
    /// Removes the same three handlers Awake added, so the static Everyplay events hold no
    /// reference to a destroyed component.
    /// </summary>
    void OnDestroy() {
        Everyplay.ReadyForRecording -= OnReadyForRecording;
        Everyplay.RecordingStarted -= RecordingStarted;
        Everyplay.RecordingStopped -= RecordingStopped;
    }
	/// <summary>
	/// Pauses recording when focus is lost and resumes it when focus returns, but only after the
	/// ready callback has reported support.
	/// </summary>
	void OnApplicationFocus(bool focusStatus)
	{
		if (!_isSupported) return;
		if (focusStatus)
		{
			Everyplay.ResumeRecording();
		}
		else
		{
			Everyplay.PauseRecording();
		}
	}
}

#endregion
