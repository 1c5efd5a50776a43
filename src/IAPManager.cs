using System;
using System.Collections.Generic;
using UnityEngine; 
using UnityEngine.UI;
using UnityEngine.Purchasing;
using Prime31;



/// <summary>
/// Kept across scenes. It registers the skus added through addNewCharacterSku with Unity Purchasing
/// and caches their localized store data.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{

    public static IAPManager _instance;
    /**  ui elements for iap **/
    public Text priceTx;
    /// <summary>
    /// Static, so they outlive a destroyed instance. IsInitialized requires both to be set.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    // PRODUCT IDENTIFIERS
    public List<string> characterSkuId;
    //info for all
    public static List<CharacterProduct> characterProductList;
    static Action<bool> acf;
    void Awake(){
        setInstance();
        setSkuList();
    }
    void setSkuList(){
        // Skus must be added after this and before initIAPManager. Products are registered only
        // once, at initialisation.
        characterSkuId = new List<string>();
       
    }
    public void initIAPManager(){
        if (m_StoreController == null){
            InitializePurchasing();
        }
    }
    void setInstance(){
        // A second instance destroys itself. The first survives scene loads.
        if(_instance==null){
            _instance=this;
            DontDestroyOnLoad(gameObject);
        }else{
            Destroy(gameObject);
        }
    }
    public void InitializePurchasing() 
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            Debug.Log("ALREADY INITED");
            return;
        }
        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
    
        for (int i = 0; i < characterSkuId.Count; i++) {
            string sku = characterSkuId[i];
            // Registered as non-consumable, so the store tracks ownership and purchases can be
            // restored.
            builder.AddProduct(sku, ProductType.NonConsumable);
        }
        // The result arrives asynchronously in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    public void BuyConsumable()
    {
    }
    public void BuyCharacter(){
        // Buys the sku of the character currently shown on the home screen.
        BuyProductID(HomeUiManager._instance.currentCharacterSku);
    }
    public void BuySubscription()
    {
    }
    static string kProductNameAppleSubscription =  "io.garnevio.good.dogs.park.run";

    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);
            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    /// <summary>
    /// Restored products are delivered through ProcessPurchase, the same path as new purchases.
    /// </summary>
    public void RestorePurchases()
    {
        Debug.Log("ATTEMPTING TO RESTORE PURCHASES");
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");
            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
    // --- IStoreListener
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
        // Rebuilt from store metadata. Until this runs, getPriceFromSku returns "NA".
        characterProductList = new List<CharacterProduct>();
        foreach (var item in m_StoreController.products.all)
        {
            CharacterProduct cp;
            cp = new CharacterProduct();
                        cp.sku = item.definition.id;
            cp.price = item.metadata.localizedPriceString;
            cp.shortName = item.metadata.localizedTitle;
            cp.longName = item.metadata.localizedDescription;
            characterProductList.Add(cp);
        }
    }
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
    }
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A character product has been purchased by this user.
		string purchasedId = args.purchasedProduct.definition.id;
		// Unlocks, saves locally and to the cloud, then refreshes the home screen. Returning
		// Complete tells the store not to redeliver this purchase.
		PlayerData._instance.unlockCharacterFromSku(purchasedId);
        PlayerData._instance.saveAllData();
        PlayerData._instance.onSaveToGoogleCloud();
        HomeManager._instance.refreshHome();
        HomeUiManager._instance.refresh();

        
        // Return a flag indicating wether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 

        return PurchaseProcessingResult.Complete;
    }
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
    public void addNewCharacterSku(string skuToAdd){
        characterSkuId.Add(skuToAdd);
    }
    /// <summary>
    /// Returns the localized price string, or "NA" when the store is not ready or the sku is
    /// unknown.
    /// </summary>
    public string getPriceFromSku(string skuToFind){
        if(characterProductList==null){
            return "NA";
        }
        for (int i = 0; i < characterProductList.Count; i++) {
            if(characterProductList[i].sku==skuToFind){
                return characterProductList[i].price;
            }
        }
        return "NA";
    }



}
