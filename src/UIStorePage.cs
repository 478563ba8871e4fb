using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Events;

using ClientProto;
#if UNITY_PURCHASING
using UnityEngine.Purchasing.Security;
#endif

public class UIStorePage : MonoBehaviour, IStoreListener
{
    [SerializeField]
    private Button m_CloseButton;
    [SerializeField]
    private GameObject m_ProductContent;
    [SerializeField]
    private GameObject m_ProductItemPrefab;
    [SerializeField]
    private Sprite[] m_ChipsImageSprites;

    private readonly string[] m_ProductIds = {
        "com.alsatro.chi.new.10000gold",
        "com.alsatro.chi.new.25000gold",
        "com.alsatro.chi.new.50000gold",
        "com.alsatro.chi.new.100000gold",
        "com.alsatro.chi.new.200000gold",
        "com.alsatro.chi.new.500000gold"
    };

    private string[] m_NameChangeProductIds = {
        "PF.new.10000gold",
        "PF.new.25000gold",
        "PF.new.50000gold",
        "PF.new.100000gold",
        "PF.new.200000gold",
        "PF.new.500000gold"
    };
    
    private string[] m_NameChangeProductIds_2 = {
        "PF.new2.10000gold",
        "PF.new2.25000gold",
        "PF.new2.50000gold",
        "PF.new2.100000gold",
        "PF.new2.200000gold",
        "PF.new2.500000gold"
    };

    private IGooglePlayStoreExtensions m_GooglePlayStoreExtensions;
    private ITransactionHistoryExtensions m_TransactionHistoryExtensions;

    private readonly string[] m_ProductNames = {
        "10000gold",
        "25000gold",
        "50000gold",
        "100000gold",
        "200000gold",
        "500000gold"
    };

    private readonly string[] m_ProductNamesForShow = {
        "100,000",
        "275,000",
        "650,000",
        "1,400,000",
        "3,000,000",
        "8,000,000"
    };

    private readonly string[] m_ProductNamesShowForSkin5AndSkin6 = {
        "100,000",
        "275,000",
        "650,000",
        "1,400,000",
        "3,000,000",
        "8,000,000"
    };
    
    private readonly string[] m_ProductNamesShowForSkin6 = {
        "1,000",
        "2,750",
        "6,500",
        "14,000",
        "30,000",
        "80,000"
    };

    private string[] _realProductNamesForShow;
    private string[] m_SourceProductIds;
    
    public static IStoreController m_Controller = null;
    public static Product m_ProductWaitServer = null;

    private Dictionary<string, UIStorePageItem> m_ProductItemsDic = new Dictionary<string, UIStorePageItem>();

    private bool m_IsGooglePlayStoreSelected;
    private bool m_IsCloudMoolahStoreSelected;
    private bool m_FetchReceiptPayloadOnPurchase = false;
    private bool m_PurchaseInProgress;

    void Start()
    {
        m_CloseButton.onClick.AddListener(() =>
        {
            GameObject.Destroy(gameObject);
        });
        
        if (m_Controller != null)
        {
            Debug.Log("initialized ok");
            
            return;
        }

        if (LoginManager.IsSkin5 || LoginManager.IsSkin6)
        {
            _realProductNamesForShow = m_ProductNamesShowForSkin5AndSkin6;

            if (LMMonoSingleton<LoginManager>.GetInstance().IsShowStore && LoginManager.IsSkin6)
            {
                _realProductNamesForShow = m_ProductNamesShowForSkin6;
            }
        }
        else
        {
            _realProductNamesForShow = m_ProductNamesForShow;

            if (LMMonoSingleton<LoginManager>.GetInstance().IsShowStore && LoginManager.IsSkin23())
            {
                _realProductNamesForShow = m_ProductNamesShowForSkin6;
            }
        }
        
        var purchasingModule = StandardPurchasingModule.Instance();
		var builder = ConfigurationBuilder.Instance(purchasingModule);
        
        m_IsGooglePlayStoreSelected = Application.platform == RuntimePlatform.Android &&
                                      purchasingModule.appStore == AppStore.GooglePlay;
        
        m_IsCloudMoolahStoreSelected = false;

        string PrefixString = LMMonoSingleton<LoginManager>.GetInstance().GetProductIdsPrefixByPackageId;
        
        string[] sourceProducts = null;

        if (string.IsNullOrEmpty(PrefixString))
        {
            sourceProducts = m_ProductIds;
        }
        else if (LoginManager.IsSkin5 || LoginManager.IsSkin6)
        {
            for (int i = 0; i < m_NameChangeProductIds.Length; i++)
            {
                m_NameChangeProductIds[i] =  m_NameChangeProductIds[i].Replace("PF", PrefixString);
            }

            sourceProducts = m_NameChangeProductIds;
        }
        else
        {
            for (int i = 0; i < m_NameChangeProductIds_2.Length; i++)
            {
                m_NameChangeProductIds_2[i] =  m_NameChangeProductIds_2[i].Replace("PF", PrefixString);
            }

            sourceProducts = m_NameChangeProductIds_2;
        }

        m_SourceProductIds = sourceProducts;
        for (var index = 0; sourceProducts != null && index < sourceProducts.Length; ++index)
        {
            builder.AddProduct(sourceProducts[index], ProductType.Consumable,
                new IDs {{sourceProducts[index], GooglePlay.Name}});
        }

        UnityPurchasing.Initialize(this, builder);
        Debug.Log("start initiialize now");
        LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().SubscribeEvent(GlobalEventDef.EVENT_CMD_STORE_ADD_CHIPS, HandleAddChips);
    }

    void OnDestroy()
    {
        _realProductNamesForShow = null;
        m_Controller = null;
        LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_STORE_ADD_CHIPS, HandleAddChips);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("initialized success");
		m_Controller = controller;
        m_GooglePlayStoreExtensions = extensions.GetExtension<IGooglePlayStoreExtensions>();
        m_TransactionHistoryExtensions = extensions.GetExtension<ITransactionHistoryExtensions>();

		InitUI();

        Debug.Log("Available items:");
        foreach (var item in controller.products.all)
        {
            if (item.availableToPurchase)
            {
                Debug.Log(string.Join("-",
                    new[]
                    {
                        item.metadata.localizedTitle,
                        item.metadata.localizedDescription,
                        item.metadata.isoCurrencyCode,
                        item.metadata.localizedPrice.ToString(),
                        item.metadata.localizedPriceString,
                        item.transactionID,
                        item.receipt
                    }));
            }
        }

        AddProductItems(m_Controller.products.all);
        LogProductDefinitions();
        
        m_ProductWaitServer = null;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Billing failed to initialize!");
        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                // Ask the user if billing is disabled in device settings.
                Debug.Log("Billing disabled!");
                break;
            case InitializationFailureReason.NoProductsAvailable:
                // Developer configuration error; check product metadata.
                Debug.Log("No products available for purchase!");
                break;
        }
        
        m_ProductWaitServer = null;
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason reason)
    {
        Debug.Log("purcase faild" + item.definition.id);
        Debug.Log(reason);
        
        Debug.Log(string.Format("Store specific error code: {0}",
            m_TransactionHistoryExtensions.GetLastStoreSpecificPurchaseErrorCode()));
        
        if (m_TransactionHistoryExtensions.GetLastPurchaseFailureDescription() != null)
        {
            Debug.Log("Purchase failure description message: " +
                      m_TransactionHistoryExtensions.GetLastPurchaseFailureDescription().message);
        }

        ShowPurchasePrompt(enMessageBoxType.enMessageBoxType_OK, "Purchase Failed",
            String.Format("Purchase failed"), type =>
            {
                UGUITools.Pop(UGUITools.S_MESSAGEBOX);
            });

        m_PurchaseInProgress = false;
        m_ProductWaitServer = null;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
        Debug.Log("Receipt: " + e.purchasedProduct.receipt);
        
        m_PurchaseInProgress = false;

        if (e.purchasedProduct.definition.payouts != null)
        {
            Debug.Log("Purchase complete, paying out based on defined payouts");
            foreach (var payout in e.purchasedProduct.definition.payouts)
            {
                Debug.Log(string.Format("Granting {0} {1} {2} {3}", payout.quantity, payout.typeString, payout.subtype,
                    payout.data));
            }
        }

        m_ProductWaitServer = e.purchasedProduct;
        
        var request = new CS_SUBS_ADD_CHIPS
        {
            cmd = (int)command.CMD_ADD_CHIPS,
            productId = e.purchasedProduct.definition.id,
            receipt = e.purchasedProduct.receipt,
            transactionID = e.purchasedProduct.transactionID,
        };
        
        string jsonData = JsonUtility.ToJson(request);
        
        NetworkManager.Send(jsonData, false);

        m_ProductWaitServer = null;

        return PurchaseProcessingResult.Complete;
    }

    private void InitUI()
    {
        ClearProductItems();
    }

    private void ClearProductItems()
    {
        foreach (var Item in m_ProductItemsDic)
        {
            GameObject.Destroy(Item.Value.gameObject);
        }
        m_ProductItemsDic.Clear();
    }
    
    private void AddProductItems(Product[] products)
    {
        ClearProductItems();

        if (products == null)
        {
            Debug.LogError("Have no products form server.");
        }

        for (var i = 0; i < products.Length; i++)
        {
            var storeObj = GameObject.Instantiate(m_ProductItemPrefab.gameObject);
            storeObj.transform.SetParent(m_ProductContent.transform, false);
            storeObj.SetActive(true);

            var storeItem = storeObj.GetComponent<UIStorePageItem>();
            storeItem.SetProduct(_realProductNamesForShow[i], products[i], PurchaseButtonClick,
                m_ChipsImageSprites[i < m_ChipsImageSprites.Length ? i : m_ChipsImageSprites.Length - 1]);

            m_ProductItemsDic[products[i].definition.id] = storeItem;
        }
    }

    private void ShowTips(string content)
    {
        var uiGo = UGUITools.Push(UGUITools.S_TIPSPAGE);
        if (uiGo)
        {
            var uiTipsPage = uiGo.GetComponent<UITipsPage>();
            if (uiTipsPage != null)
            {
                uiTipsPage.OpenTipsPage(content);
            }
        }
    }
    
    private void ShowPurchasePrompt(enMessageBoxType type, string title, string content,
        HandleMessageBoxDelegate callback)
    {
        var uiGo = UGUITools.Push(UGUITools.S_MESSAGEBOX);
        if (uiGo)
        {
            var uiMessageBoxPage = uiGo.GetComponent<UIMessageBoxPage>();
            if (uiMessageBoxPage != null)
            {
                uiMessageBoxPage.OpenMessageBox(type, title, content, callback);
            }
        }
    }

    public void PurchaseButtonClick(string productID)
    {
        if (m_ProductWaitServer != null)
        {
            ShowPurchasePrompt(enMessageBoxType.enMessageBoxType_OK, "Purchasing",
                String.Format("Please wait. Purchasing is in progress."), type =>
                {
                    UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                });

            return;
        }
        
        if (m_PurchaseInProgress)
        {
            Debug.Log("Please wait, purchase in progress");
            return;
        }

        if (m_Controller == null)
        {
            Debug.LogError("Purchasing is not initialized");
            ShowTips("Store error");
            return;
        }

        if (m_Controller.products.WithID(productID) == null)
        {
            Debug.LogError("No product has id " + productID);
            ShowTips("Store error");
            return;
        }

        string productName = string.Empty;
        
        for (int i = 0; i < m_SourceProductIds.Length; i++)
        {
            if (m_SourceProductIds[i].Equals(productID))
            {
                productName = _realProductNamesForShow[i];
            }
        }

        ShowPurchasePrompt(enMessageBoxType.enMessageBoxType_OK_CACNEL, "BUY",
            String.Format("Do you want to buy {0} chips ?", productName), type =>
            {
                UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                switch (type)
                {
                    case enBoxType.OK:
                        m_PurchaseInProgress = true;
                        m_Controller.InitiatePurchase(m_Controller.products.WithID(productID), "developerPayload");
                        break;
                    case enBoxType.CANCEL:
                        break;
                }
            });
    }
    
    void HandleAddChips(int iEventID, System.Object args)
    {
        EventArgs_StoreAddChips eventArgs = (EventArgs_StoreAddChips)args;
        LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(eventArgs.balance);

        if (LMMonoSingleton<LoginManager>.GetInstance().IsShowStore)
        {
            if (LoginManager.IsSkin6 || LoginManager.IsSkin23())
            {
                eventArgs.addMoney = eventArgs.addMoney / 100;
            }
        }

        ShowPurchasePrompt(enMessageBoxType.enMessageBoxType_OK, "Purchase Success",
            String.Format("Purchase {0} success.", MoneyConvert.GetThousandsSeparator(eventArgs.addMoney)), type =>
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(GlobalEventDef.EVENT_CMD_CHANGE_HEAD_CHIPS, null);
                UGUITools.Pop(UGUITools.S_MESSAGEBOX);
            });

        m_Controller.ConfirmPendingPurchase(m_ProductWaitServer);
        m_ProductWaitServer = null;
    }
    
    private void LogProductDefinitions()
    {
        var products = m_Controller.products.all;
        foreach (var product in products)
        {
            Debug.Log(string.Format("id: {0}\nstore-specific id: {1}\ntype: {2}\nenabled: {3}\n",
                product.definition.id,
                product.definition.storeSpecificId,
                product.definition.type.ToString(),
                product.definition.enabled ? "enabled" : "disabled"));
        }
    }

    void OnApplicationFocus(bool isFocus)
    {
        if (isFocus)
        {
            NetworkManager.SetGetHeartBeatTimeNow();
        }
    }
}
