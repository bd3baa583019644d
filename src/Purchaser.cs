/*
 * Sets up Unity IAP with four non-consumable product IDs, starts a purchase for the product a UI
 * button picks, and applies the reward when the store reports success. Start calls
 * InitializePurchasing once, and the store later answers through OnInitialized, which fills the
 * two static fields that IsInitialized checks. BuyNonConsumable maps a button index to a product
 * ID, stores it in VIP_Password and hands it to BuyProductID. ProcessPurchase then compares the
 * bought product against that same stored ID before it writes PlayerPrefs, tells Thanks_Obj which
 * message to show and re-enables Buy_Obj.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so the controller outlives scene reloads and is shared by every Purchaser instance;
    /// it stays null until OnInitialized runs.
    /// </summary>
    private static IStoreController m_StoreController;          // unity語言專屬的購買系統
    private static IExtensionProvider m_StoreExtensionProvider; // 平台語言專屬的購買系統
    public GameObject Buy_Obj;
    public _100_GameIAP Thanks_Obj;

    /// <summary>
    /// Product ID of the most recent purchase request; ProcessPurchase grants a reward only when
    /// the bought product matches it.
    /// </summary>
    private static string VIP_Password;

    void Awake() { }

    void Start()
    {
        // Skips initialization when an earlier instance already received a controller during this
        // run.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    //初始化購買系統
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        // 定義提供UGS服務的對象，模塊是必須的，默認使用StandardPurchasingModule
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // 添加一個非消耗性產品
        builder.AddProduct("forestvip", ProductType.NonConsumable);
        // Each ID registered here must also appear in BuyNonConsumable and ProcessPurchase, or it
        // can be neither bought nor rewarded.
        builder.AddProduct("forest30", ProductType.NonConsumable);
        builder.AddProduct("forest120", ProductType.NonConsumable);
        builder.AddProduct("forest300", ProductType.NonConsumable);


        // 初始化系統
        UnityPurchasing.Initialize(this, builder);
    }

    //檢查初始化完成
    private bool IsInitialized()
    {
        // Both references are set only in OnInitialized, so this stays false until the store has
        // answered successfully.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    //Button呼叫按鈕，在Unity中Button會喚起此方法
    public void BuyNonConsumable(int Password)
    {
        // Button index 0 to 3 selects forestvip, forest30, forest120 or forest300; any other index
        // leaves VIP_Password as the previous call set it.
        switch (Password)
        {
            case 0:
                VIP_Password = "forestvip";
                break;

            case 1:
                VIP_Password = "forest30";
                break;

            case 2:
                VIP_Password = "forest120";
                break;

            case 3:
                VIP_Password = "forest300";
                break;
        }


        BuyProductID(VIP_Password);
    }

    //購買處理
    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // Looks the ID up among the products registered in InitializePurchasing; the null
            // check below covers an ID that was never registered.
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("購買產品: '{0}'", (product.definition.id)));

                //Buy the product, expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("產品ID找尋失敗，或該商品已經無法購買");
            }
        }
        else
        {
            Debug.Log("初始化失敗");
        }
    }

    //OnInitialized:初始化成功後自動呼叫此方法
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("初始化成功");
        m_StoreController = controller;   //unity語言專屬的購買系統
        m_StoreExtensionProvider = extensions;    //平台語言專屬的購買系統
    }

    //OnInitializeFailed:初始化失敗後自動呼叫此方法
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("初始化失敗，初始化失敗原因為:" + error);
    }

    //ProcessPurchase:購買成功後自動呼叫此方法
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        //使用者付款成功後，取得gameEvent的App內購物品ID
        if (string.Equals(args.purchasedProduct.definition.id, VIP_Password, System.StringComparison.Ordinal))
        {
            // The VIP product sets the VIP flag, while each donation pack sets its own flag and
            // adds to Prop_2; for example, forest120 turns a Prop_2 of 2 into 17. The case then
            // passes 1 to 4 to BuySuccess to pick the thank-you message.
            switch (VIP_Password)
            {
                case "forestvip":
                    Debug.Log("感謝你購買移除廣告!");
                    PlayerPrefs.SetInt("VIP", 999);
                    Thanks_Obj.BuySuccess(1);
                    break;

                case "forest30":
                    Debug.Log("感謝購買支持禮包!");
                    PlayerPrefs.SetInt("Donate_30", 999);
                    PlayerPrefs.SetInt("Prop_2", PlayerPrefs.GetInt("Prop_2") + 3);
                    Thanks_Obj.BuySuccess(2);
                    break;

                case "forest120":
                    Debug.Log("感謝購買贊助禮包!");
                    PlayerPrefs.SetInt("Donate_120", 999);
                    PlayerPrefs.SetInt("Prop_2", PlayerPrefs.GetInt("Prop_2") + 15);
                    Thanks_Obj.BuySuccess(3);
                    break;

                case "forest300":
                    Debug.Log("感謝購買乾爹禮包!");
                    PlayerPrefs.SetInt("Donate_300", 999);
                    PlayerPrefs.SetInt("Prop_2", PlayerPrefs.GetInt("Prop_2") + 40);
                    Thanks_Obj.BuySuccess(4);
                    break;

                default:
                    break;
            }

            // Turning Buy_Obj off and on again makes its components run OnDisable and OnEnable, so
            // anything they read on enable is refreshed after the reward is saved.
            Buy_Obj.gameObject.SetActive(false);
            Buy_Obj.gameObject.SetActive(true);
        }
        else
        {
            // An ID that differs from VIP_Password, such as one that was not requested in this
            // session, is only logged, and the method still reports the purchase as complete.
            Debug.Log("發生錯誤，無法辨識商品!");
        }

        //可以把Pending參數設定為defaultAction
        return PurchaseProcessingResult.Complete;
    }

    //OnPurchaseFailed購買失敗後自動呼叫此方法
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("購買失敗: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    //恢復購買
    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring is attempted only on iOS and macOS players, through the Apple extension; every
        // other platform just logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            // The callback receives only a result flag; any restored products arrive through
            // ProcessPurchase.
            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result +
                    ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
}
